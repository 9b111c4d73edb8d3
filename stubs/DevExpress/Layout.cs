/*
 * STAND-IN for the DevExpress docking suite (DevExpress.Xpf.Docking) and layout control
 * (DevExpress.Xpf.LayoutControl): groups place their children in one row or column, panels and
 * items and groups are shown with their caption, header or label, a DocumentGroup is a tab
 * control of DocumentPanels. Nothing docks, floats or is dragged. The layout saved to XML is the
 * visibility of the manager's own named layout items (not those of nested managers or user controls)
 * and the selected tab of each document group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using WpfGrid = System.Windows.Controls.Grid;
using DevExpress.Xpf.Docking.Base;

namespace DevExpress.Xpf.Docking
{
    /// <summary>
    /// Builds the look of the docking and layout controls from stock WPF panels, tab controls and
    /// headered controls. GroupLayout sizes each group's children and builds the caption templates.
    /// Several settings noted below are stored but change nothing.
    /// </summary>
    public enum GroupBorderStyle
    {
        Group,
        GroupBox
    }

    /// <summary>Holds the root LayoutGroup as its content.</summary>
    public class DockLayoutManager : ContentControl
    {
        public LayoutGroup LayoutRoot
        {
            get { return Content as LayoutGroup; }
            set { Content = value; }
        }

        /// <summary>
        /// The output uses this stub's own format, holding only names, visibility and selected
        /// tabs. The layout XML that DevExpress writes also records sizes and docking and floating
        /// state, so the two formats do not mix.
        /// </summary>
        public void SaveLayoutToXml(string path)
        {
            var items = Named(this).Select(x => new XElement("Item",
                new XAttribute("Name", x.Name),
                new XAttribute("Visibility", x.Visibility),
                x is DocumentGroup ? new XAttribute("SelectedTabIndex", ((DocumentGroup)x).SelectedTabIndex) : null));
            new XDocument(new XElement("DockLayout", items)).Save(path);
        }

        public void RestoreLayoutFromXml(string path)
        {
            var items = Named(this).ToDictionary(x => x.Name);
            foreach (var element in XDocument.Load(path).Root.Elements("Item"))
            {
                FrameworkElement item;
                if (!items.TryGetValue((string)element.Attribute("Name"), out item))
                {
                    continue;
                }
                item.Visibility = (Visibility)Enum.Parse(typeof(Visibility), (string)element.Attribute("Visibility"));
                var group = item as DocumentGroup;
                if (group != null && element.Attribute("SelectedTabIndex") != null)
                {
                    group.SelectedTabIndex = (int)element.Attribute("SelectedTabIndex");
                }
            }
        }

        /// <summary>The named layout items below parent, short of nested managers and user controls.</summary>
        private static IEnumerable<FrameworkElement> Named(DependencyObject parent)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                var element = child as FrameworkElement;
                if (element == null || element is DockLayoutManager || element is UserControl)
                {
                    continue;
                }
                if (!String.IsNullOrEmpty(element.Name)
                    && (element is LayoutGroup || element is LayoutPanel || element is LayoutControlItem || element is DocumentPanel))
                {
                    yield return element;
                }
                foreach (var inner in Named(element))
                {
                    yield return inner;
                }
            }
        }
    }

    /// <summary>
    /// Holds layout items: a plain group places them side by side (Orientation) below its caption,
    /// a DocumentGroup shows them as tabs. SelectedTabIndex is the selected tab; SelectedItemChanged
    /// reports its change.
    /// </summary>
    public class LayoutGroup : TabControl
    {
        private Orientation _orientation = Orientation.Horizontal;
        private string _caption;
        private bool _showCaption = true;

        public LayoutGroup()
        {
            if (!IsTabbed)
            {
                Template = GroupLayout.ItemsTemplate();
                ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(GroupPanel)));
            }
        }

        public event SelectedItemChangedEventHandler SelectedItemChanged;

        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                ShowCaptionText();
            }
        }

        public bool ShowCaption
        {
            get { return _showCaption; }
            set
            {
                _showCaption = value;
                ShowCaptionText();
            }
        }

        /// <summary>
        /// This is only stored, and the group draws no border for either value. In DevExpress,
        /// GroupBox frames the group in a box.
        /// </summary>
        public GroupBorderStyle GroupBorderStyle { get; set; }

        public Orientation Orientation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                InvalidateMeasure();
            }
        }

        public int SelectedTabIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        protected virtual bool IsTabbed
        {
            get { return false; }
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return !IsTabbed || base.IsItemItsOwnContainerOverride(item);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ShowCaptionText();
        }

        private void ShowCaptionText()
        {
            var caption = GetTemplateChild(GroupLayout.CaptionName) as TextBlock;
            if (caption != null)
            {
                caption.Text = _showCaption ? _caption : null;
                caption.Visibility = _showCaption && !String.IsNullOrEmpty(_caption) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (e.Source == this)
            {
                SelectedItemChanged?.Invoke(this, new SelectedItemChangedEventArgs(
                    e.AddedItems.Count > 0 ? e.AddedItems[0] : null,
                    e.RemovedItems.Count > 0 ? e.RemovedItems[0] : null));
            }
        }
    }

    /// <summary>Shows its DocumentPanels as tabs.</summary>
    public class DocumentGroup : LayoutGroup
    {
        protected override bool IsTabbed
        {
            get { return true; }
        }
    }

    /// <summary>The items panel of a plain LayoutGroup: one row or column of its items.</summary>
    internal class GroupPanel : WpfGrid
    {
        protected override Size MeasureOverride(Size constraint)
        {
            var owner = ItemsControl.GetItemsOwner(this) as LayoutGroup;
            GroupLayout.Arrange(this, owner == null ? Orientation.Horizontal : owner.Orientation);
            return base.MeasureOverride(constraint);
        }
    }

    public class DocumentPanel : TabItem
    {
        public object Caption
        {
            get { return Header; }
            set { Header = value; }
        }
    }

    /// <summary>Content with its caption above it.</summary>
    public class LayoutPanel : HeaderedContentControl
    {
        private object _caption;
        private bool _showCaption = true;

        public LayoutPanel()
        {
            Template = GroupLayout.HeaderedTemplate(Dock.Top);
        }

        public object Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                Header = _showCaption ? value : null;
            }
        }

        public bool ShowCaption
        {
            get { return _showCaption; }
            set
            {
                _showCaption = value;
                Header = value ? _caption : null;
            }
        }

        /// <summary>
        /// These four settings are only stored. The panel shows no close button and cannot be
        /// closed, floated or hidden from its own header, as a DevExpress panel can be.
        /// </summary>
        public bool AllowClose { get; set; }

        public bool AllowFloat { get; set; }

        public bool AllowHide { get; set; }

        public bool ShowCloseButton { get; set; }

        public GridLength ItemHeight
        {
            get { return SetItemHeight ?? GridLength.Auto; }
            set { SetItemHeight = value; }
        }

        internal GridLength? SetItemHeight { get; private set; }
    }

    /// <summary>Content with its caption to the left of it.</summary>
    public class LayoutControlItem : HeaderedContentControl
    {
        private object _caption;
        private bool _showCaption = true;

        public LayoutControlItem()
        {
            Template = GroupLayout.HeaderedTemplate(Dock.Left);
        }

        public object Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                Header = _showCaption ? value : null;
            }
        }

        public bool ShowCaption
        {
            get { return _showCaption; }
            set
            {
                _showCaption = value;
                Header = value ? _caption : null;
            }
        }

        public GridLength ItemHeight
        {
            get { return SetItemHeight ?? GridLength.Auto; }
            set { SetItemHeight = value; }
        }

        internal GridLength? SetItemHeight { get; private set; }
    }

    /// <summary>Arranges group children and builds the caption templates.</summary>
    internal static class GroupLayout
    {
        /// <summary>
        /// One row (Vertical) or column per child: a set ItemHeight, else a share of the rest for
        /// groups, panels and lists, else Auto. Leaves definitions that already fit alone.
        /// </summary>
        internal static void Arrange(WpfGrid grid, Orientation orientation)
        {
            var children = grid.Children.Cast<UIElement>().ToList();
            var sizes = children.Select(x => SizeOf(x, orientation)).ToList();
            bool vertical = orientation == Orientation.Vertical;
            var current = vertical
                ? grid.RowDefinitions.Select(x => x.Height).ToList()
                : grid.ColumnDefinitions.Select(x => x.Width).ToList();
            if (!current.SequenceEqual(sizes) || (vertical ? grid.ColumnDefinitions.Count : grid.RowDefinitions.Count) > 0)
            {
                grid.RowDefinitions.Clear();
                grid.ColumnDefinitions.Clear();
                foreach (GridLength size in sizes)
                {
                    if (vertical)
                    {
                        grid.RowDefinitions.Add(new RowDefinition { Height = size });
                    }
                    else
                    {
                        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = size });
                    }
                }
            }
            for (int i = 0; i < children.Count; i++)
            {
                WpfGrid.SetRow(children[i], vertical ? i : 0);
                WpfGrid.SetColumn(children[i], vertical ? 0 : i);
            }
        }

        private static GridLength SizeOf(UIElement child, Orientation orientation)
        {
            GridLength? itemHeight = (child as LayoutPanel)?.SetItemHeight ?? (child as LayoutControlItem)?.SetItemHeight;
            if (orientation == Orientation.Vertical && itemHeight.HasValue)
            {
                return itemHeight.Value;
            }
            bool fills = child is LayoutGroup || child is LayoutControl.LayoutGroup || child is LayoutPanel
                         || child is DockLayoutManager || child is DataGrid || child is ListBox || child is TabControl;
            return fills ? new GridLength(1, GridUnitType.Star) : GridLength.Auto;
        }

        internal const string CaptionName = "PART_Caption";

        /// <summary>The items below a caption line (a TextBlock named CaptionName).</summary>
        internal static ControlTemplate ItemsTemplate()
        {
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            var caption = new FrameworkElementFactory(typeof(TextBlock), CaptionName);
            caption.SetValue(DockPanel.DockProperty, Dock.Top);
            caption.SetValue(FrameworkElement.MarginProperty, new Thickness(2));
            caption.SetValue(UIElement.VisibilityProperty, Visibility.Collapsed);
            panel.AppendChild(caption);
            panel.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter)));
            return new ControlTemplate(typeof(ItemsControl)) { VisualTree = panel };
        }

        internal static ControlTemplate HeaderedTemplate(Dock headerDock)
        {
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            var header = new FrameworkElementFactory(typeof(ContentPresenter));
            header.SetValue(ContentPresenter.ContentSourceProperty, "Header");
            header.SetValue(DockPanel.DockProperty, headerDock);
            header.SetValue(FrameworkElement.MarginProperty, new Thickness(2));
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetValue(ContentPresenter.ContentSourceProperty, "Content");
            panel.AppendChild(header);
            panel.AppendChild(content);
            return new ControlTemplate(typeof(HeaderedContentControl)) { VisualTree = panel };
        }
    }
}

namespace DevExpress.Xpf.Docking.Base
{
    public delegate void SelectedItemChangedEventHandler(object sender, SelectedItemChangedEventArgs e);

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object item, object oldItem)
        {
            Item = item;
            OldItem = oldItem;
        }

        public object Item { get; }

        public object OldItem { get; }
    }
}

namespace DevExpress.Xpf.LayoutControl
{
    public enum LayoutGroupView
    {
        Group,
        GroupBox
    }

    /// <summary>Places its children side by side (Orientation) in a Grid, its header first.</summary>
    public class LayoutGroup : WpfGrid
    {
        private Orientation _orientation = Orientation.Horizontal;
        private object _header;
        private TextBlock _headerText;

        /// <summary>
        /// The header text becomes the first child whatever View is, so Arrange gives it a row or
        /// column of its own. In a horizontal group it therefore sits left of the items. A
        /// DevExpress layout group shows its header only in its GroupBox or tabbed view.
        /// </summary>
        public object Header
        {
            get { return _header; }
            set
            {
                _header = value;
                if (_headerText == null)
                {
                    _headerText = new TextBlock { Margin = new Thickness(2) };
                    Children.Insert(0, _headerText);
                }
                _headerText.Text = Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// This is only stored, and no box is drawn for GroupBox.
        /// </summary>
        public LayoutGroupView View { get; set; }

        public Orientation Orientation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                Docking.GroupLayout.Arrange(this, value);
            }
        }

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            Docking.GroupLayout.Arrange(this, _orientation);
        }
    }

    /// <summary>
    /// Adds nothing to LayoutGroup here. Unlike the DevExpress LayoutControl, it has no
    /// customization mode in which users rearrange items.
    /// </summary>
    public class LayoutControl : LayoutGroup
    {
    }

    /// <summary>Content with its label to the left of it.</summary>
    public class LayoutItem : HeaderedContentControl
    {
        public LayoutItem()
        {
            Template = Docking.GroupLayout.HeaderedTemplate(Dock.Left);
        }

        public object Label
        {
            get { return Header; }
            set { Header = value; }
        }
    }
}
