/*
 * A Button with a drop-down arrow after its content (markup in SplitButton.xaml). Clicking the arrow
 * opens DropDownContextMenu, or the ordinary ContextMenu where no drop-down menu is set, under the
 * button; the rest of the button raises Click as usual. DropDownContextMenu is placed under the
 * button as soon as it is set, so callers may also open it by setting its IsOpen.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace EasyFirma.SubControls
{
    public partial class SplitButton : Button
    {
        private bool _pfeilGedrueckt;

        public static readonly DependencyProperty DropDownContextMenuProperty =
            DependencyProperty.Register("DropDownContextMenu", typeof(ContextMenu), typeof(SplitButton),
                new PropertyMetadata(null, DropDownContextMenuChanged));

        public SplitButton()
        {
            InitializeComponent();
        }

        public ContextMenu DropDownContextMenu
        {
            get { return (ContextMenu)GetValue(DropDownContextMenuProperty); }
            set { SetValue(DropDownContextMenuProperty, value); }
        }

        private static void DropDownContextMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var menu = e.NewValue as ContextMenu;
            if (menu != null)
            {
                menu.PlacementTarget = (UIElement)d;
                menu.Placement = PlacementMode.Bottom;
            }
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            _pfeilGedrueckt = IsPfeil(e.OriginalSource as DependencyObject);
            base.OnPreviewMouseLeftButtonDown(e);
        }

        /// <summary>
        /// A mouse click that was pressed on the arrow opens the menu instead of raising Click.
        /// </summary>
        protected override void OnClick()
        {
            if (!_pfeilGedrueckt || !(InputManager.Current.MostRecentInputDevice is MouseDevice))
            {
                base.OnClick();
                return;
            }
            var menu = DropDownContextMenu ?? ContextMenu;
            if (menu != null)
            {
                menu.PlacementTarget = this;
                menu.Placement = PlacementMode.Bottom;
                menu.IsOpen = true;
            }
        }

        /// <summary>
        /// Whether the element lies in the arrow part of the content template.
        /// </summary>
        private bool IsPfeil(DependencyObject element)
        {
            while (element != null && element != this)
            {
                var frameworkElement = element as FrameworkElement;
                if (frameworkElement != null && frameworkElement.Name == "pfeil")
                    return true;
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return false;
        }
    }
}
