/*
 * Gives a list box a bubbling routed event that its context-menu item raises, and hides that menu
 * once loaded unless a handler was attached through OpenKunde by then.
 */
using System.Windows;
using System.Windows.Controls;

namespace EasyFirma.SubControls
{
    public partial class KundenListBox : ListBox
    {
        /// <summary>
        /// Set only by the event's add accessor and read only in ListBoxLoaded, so handlers must
        /// attach before Loaded to keep the menu visible.
        /// </summary>
        private bool _openKundeEventHandlerIsAdded;

        public static RoutedEvent OpenKundeEvent = EventManager.RegisterRoutedEvent("OpenKundeEventSolmeRel", RoutingStrategy.Bubble,
           typeof(OpenKundeEventHandler), typeof(KundenListBox));
        public delegate void OpenKundeEventHandler(object sender, RoutedEventArgs e);

        public event OpenKundeEventHandler OpenKunde
        {
            add
            {
                AddHandler(OpenKundeEvent, value);
                _openKundeEventHandlerIsAdded = true;
            }
            remove
            {
                RemoveHandler(OpenKundeEvent, value);
                
            }
        }
        public KundenListBox()
        {
            InitializeComponent();
           
        }

        private void ListBoxLoaded(object sender, RoutedEventArgs e)
        {
            if (!_openKundeEventHandlerIsAdded)
            {
                contextMenu.Visibility = Visibility.Hidden;    
            }
        }

        private void OpenKundeClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The args carry no data; WPF sets this list box as Source, so handlers must read
                // its selection themselves.
                RoutedEventArgs args = new RoutedEventArgs();
                args.RoutedEvent = OpenKundeEvent;
                RaiseEvent(args);
            }
            catch(System.Exception ex)
            {
                Konfig.Common.HandleException(ex, true, true);
            }
        }
    }
}
