/*
 * STAND-IN for the DevExpress WPF bars (DevExpress.Xpf.Bars, and the office colour item of
 * DevExpress.Xpf.Office.UI): BarManager shows its content and holds its bars and items, which are
 * not drawn; a bar item holds its content and command. A BarButtonItem placed in a grid's row menu
 * (TableView.RowCellMenuCustomizations) raises ItemClick when that menu entry is clicked.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors.Settings;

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

    /// <summary>Shows its content; the bars and items are only held.</summary>
    public class BarManager : ContentControl
    {
        public BarManager()
        {
            Bars = new ObservableCollection<Bar>();
            Items = new ObservableCollection<BarItem>();
        }

        public ObservableCollection<Bar> Bars { get; }

        public ObservableCollection<BarItem> Items { get; }

        public GlyphSize ToolbarGlyphSize { get; set; }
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
