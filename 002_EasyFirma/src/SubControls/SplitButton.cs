/*
 * A Button with a drop-down arrow after its content (its content template is built in code, so that
 * the menu items a window places inside a SplitButton may carry names). Clicking the arrow
 * opens DropDownContextMenu, or the ordinary ContextMenu where no drop-down menu is set, under the
 * button; the rest of the button raises Click as usual. DropDownContextMenu is placed under the
 * button as soon as it is set, so callers may also open it by setting its IsOpen.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace EasyFirma.SubControls
{
    public class SplitButton : Button
    {
        private bool _pfeilGedrueckt;

        public static readonly DependencyProperty DropDownContextMenuProperty =
            DependencyProperty.Register("DropDownContextMenu", typeof(ContextMenu), typeof(SplitButton),
                new PropertyMetadata(null, DropDownContextMenuChanged));

        public SplitButton()
        {
            ContentTemplate = CreateContentTemplate();
        }

        /// <summary>
        /// The content followed by the arrow, a small triangle in the text colour behind a thin
        /// separator line; the arrow's border is named "pfeil".
        /// </summary>
        private static DataTemplate CreateContentTemplate()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetBinding(ContentPresenter.ContentProperty, new Binding());
            content.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            panel.AppendChild(content);

            var pfeil = new FrameworkElementFactory(typeof(Border), "pfeil");
            pfeil.SetValue(Border.BackgroundProperty, Brushes.Transparent);
            pfeil.SetValue(Border.BorderBrushProperty, Brushes.Gray);
            pfeil.SetValue(Border.BorderThicknessProperty, new Thickness(1, 0, 0, 0));
            pfeil.SetValue(MarginProperty, new Thickness(4, 0, 0, 0));
            pfeil.SetValue(Border.PaddingProperty, new Thickness(4, 0, 0, 0));

            var path = new FrameworkElementFactory(typeof(Path));
            path.SetValue(Path.DataProperty, Geometry.Parse("M 0 0 L 4 4 L 8 0 Z"));
            path.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            path.SetBinding(Shape.FillProperty, new Binding { Path = new PropertyPath(TextElement.ForegroundProperty), RelativeSource = RelativeSource.Self });
            pfeil.AppendChild(path);
            panel.AppendChild(pfeil);

            return new DataTemplate { VisualTree = panel };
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
