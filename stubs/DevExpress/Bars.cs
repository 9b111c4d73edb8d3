/*
 * STAND-IN for the DevExpress WPF bars (DevExpress.Xpf.Bars, and the office colour item of
 * DevExpress.Xpf.Office.UI): BarManager shows each bar as a WPF ToolBar above its content, with a
 * button for each linked item that runs the item's command on the rich text editor that names the
 * manager, or a list to choose from where the command applies a chosen value (font, size, colour).
 * A BarContainerControl shows nothing itself. A BarButtonItem placed in a grid's row menu
 * (TableView.RowCellMenuCustomizations) raises ItemClick when that menu entry is clicked.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.RichEdit;

namespace DevExpress.Xpf.Bars
{
    public enum GlyphSize
    {
        Default,
        Small
    }

    public enum BarContainerType
    {
        None,
        Top
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : RoutedEventArgs
    {
    }

    /// <summary>Shows its bars as ToolBars above its content.</summary>
    public class BarManager : HeaderedContentControl
    {
        private RichEditControl _editor;

        public BarManager()
        {
            Bars = new ObservableCollection<Bar>();
            Items = new ObservableCollection<BarItem>();
            Template = Docking.GroupLayout.HeaderedTemplate(Dock.Top);
        }

        public ObservableCollection<Bar> Bars { get; }

        public ObservableCollection<BarItem> Items { get; }

        public GlyphSize ToolbarGlyphSize { get; set; }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            ShowBars(_editor);
        }

        /// <summary>Builds a ToolBar of each bar's item links, acting on editor.</summary>
        internal void ShowBars(RichEditControl editor)
        {
            _editor = editor;
            var tray = new ToolBarTray();
            foreach (var bar in Bars)
            {
                var toolBar = new ToolBar();
                foreach (var item in bar.ItemLinks.Select(x => Items.FirstOrDefault(y => y.Name == x.BarItemName)).Where(x => x != null))
                {
                    toolBar.Items.Add(ItemControl(item));
                }
                tray.ToolBars.Add(toolBar);
            }
            Header = tray;
        }

        private FrameworkElement ItemControl(BarItem item)
        {
            var format = item.Command as FormatCommand;
            if (format == null)
            {
                var routed = item.Command as RoutedUICommand;
                return new Button { Content = (item as BarButtonItem)?.Content ?? routed?.Text ?? item.Name, Command = item.Command, CommandTarget = _editor };
            }
            var box = new ComboBox { ItemsSource = format.Values, ToolTip = format.Text, MinWidth = 50 };
            var edit = item as BarEditItem;
            if (edit != null && edit.EditWidth > 0)
            {
                box.Width = edit.EditWidth;
            }
            box.SelectionChanged += (s, e) =>
            {
                if (box.SelectedItem != null && _editor != null)
                {
                    format.Execute(box.SelectedItem, _editor);
                    _editor.Focus();
                }
            };
            return box;
        }
    }

    public class Bar : FrameworkContentElement
    {
        public Bar()
        {
            ItemLinks = new ObservableCollection<BarItemLink>();
        }

        public string Caption { get; set; }

        public BarDockInfo DockInfo { get; set; }

        public ObservableCollection<BarItemLink> ItemLinks { get; }
    }

    public class BarDockInfo
    {
        public BarContainerType ContainerType { get; set; }
    }

    public class BarContainerControl : ContentControl
    {
        public BarContainerType ContainerType { get; set; }
    }

    public abstract class BarItem : FrameworkContentElement
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(BarItem));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

    }

    public class BarButtonItem : BarItem
    {
        public object Content { get; set; }

        public event ItemClickEventHandler ItemClick;

        /// <summary>Raises ItemClick and runs the command, as a click on the item does.</summary>
        internal void PerformClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs());
            if (Command != null && Command.CanExecute(null))
            {
                Command.Execute(null);
            }
        }
    }

    public class BarCheckItem : BarItem
    {
    }

    public class BarEditItem : BarItem
    {
        public double EditWidth { get; set; }

        public BaseEditSettings EditSettings { get; set; }
    }

    public abstract class BarItemLink
    {
        public string BarItemName { get; set; }
    }

    public class BarButtonItemLink : BarItemLink
    {
    }

    public class BarCheckItemLink : BarItemLink
    {
    }

    public class BarEditItemLink : BarItemLink
    {
    }

    public class BarSplitButtonItemLink : BarItemLink
    {
    }
}

namespace DevExpress.Xpf.Office.UI
{
    public class BarSplitButtonColorEditItem : Bars.BarItem
    {
    }
}
