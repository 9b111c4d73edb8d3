/*
 * Registers a bubbling routed event on the settings control, so that elements higher in the visual
 * tree can handle it with a ShowEventHandler.
 */
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.RichEdit;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using System.Windows.Threading;

namespace EasyFirma.UserControls
{
    /// <summary>Interaction logic for SettingsUserControl.xaml</summary>
    public partial class SettingsUserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The static initializer runs the registration once per AppDomain, and WPF rejects a
        /// second registration of this name for the same owner type.
        /// </summary>
        public static RoutedEvent LoadControl = EventManager.RegisterRoutedEvent(name: "LoadControl", routingStrategy: RoutingStrategy.Bubble, handlerType: typeof(ShowEventHandler), ownerType: typeof(SettingsUserControl));
    }
}
