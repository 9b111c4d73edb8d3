/*
 * STAND-IN for the DevExpress WPF grid (DevExpress.Xpf.Grid): GridControl is a WPF DataGrid whose
 * columns are GridColumns bound to FieldName. A row handle is the row's index in the grid's current
 * (sorted and filtered) view. Unbound columns ask CustomUnboundColumnData for their values and hand
 * changed values back through it. TableView holds the view settings and applies them to its grid.
 * FilterString understands the one form the program uses, "[Field] In ('a','b')". The layout
 * saved to XML is the columns' width, visibility, order and sorting. As in a DevExpress grid, the
 * focused row, the selection and the items' current item move together, a cell of a read-only
 * property is not edited, the Del key deletes no row, and the total summary is shown below the rows.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Imitates the DevExpress WPF grid with the stock WPF DataGrid. The grid, its columns and its
    /// table view pass settings and unbound cell values between one another, and the comments below
    /// mark where this stub does less than DevExpress.
    /// </summary>
    public enum AutoGenerateColumnsMode
    {
        None,
        AddNew
    }

    public delegate void GridColumnDataEventHandler(object sender, GridColumnDataEventArgs e);

    /// <summary>Asks for (IsGetData) or hands back (IsSetData) the value of an unbound cell.</summary>
    public class GridColumnDataEventArgs : EventArgs
    {
        private readonly object _row;

        internal GridColumnDataEventArgs(GridColumn column, object row, bool isGetData, object value)
        {
            Column = column;
            _row = row;
            IsGetData = isGetData;
            Value = value;
        }

        public GridColumn Column { get; }

        public bool IsGetData { get; }

        public bool IsSetData
        {
            get { return !IsGetData; }
        }

        public object Value { get; set; }

        public object GetListSourceFieldValue(string fieldName)
        {
            return DataControlBase.ReadField(_row, fieldName);
        }
    }

    public abstract class DataControlBase : DataGrid
    {
        /// <summary>
        /// Of its own name, so that compiled XAML, which sets an attribute through the dependency
        /// property of that name, finds this one before DataGrid's Boolean one; it switches that one.
        /// </summary>
        public static new readonly DependencyProperty AutoGenerateColumnsProperty =
            DependencyProperty.Register("AutoGenerateColumns", typeof(AutoGenerateColumnsMode), typeof(DataControlBase),
                new PropertyMetadata(AutoGenerateColumnsMode.None, (d, e) =>
                    d.SetValue(DataGrid.AutoGenerateColumnsProperty, (AutoGenerateColumnsMode)e.NewValue != AutoGenerateColumnsMode.None)));

        protected DataControlBase()
        {
            base.AutoGenerateColumns = false;
            CanUserAddRows = false;
            CanUserDeleteRows = false;
            IsSynchronizedWithCurrentItem = true;
        }

        /// <summary>
        /// In this stub the value is only stored and nothing reads it. In DevExpress the grid
        /// checks it when it is measured with infinite height or width, and it throws there unless
        /// the value is true.
        /// </summary>
        public static bool AllowInfiniteGridSize { get; set; }

        public new AutoGenerateColumnsMode AutoGenerateColumns
        {
            get { return (AutoGenerateColumnsMode)GetValue(AutoGenerateColumnsProperty); }
            set { SetValue(AutoGenerateColumnsProperty, value); }
        }

        /// <summary>The focused row; setting it selects that row alone and brings it into view.</summary>
        public new object CurrentItem
        {
            get { return base.CurrentItem; }
            set
            {
                SelectedItem = value;
                SetCurrentValue(CurrentItemProperty, value);
                if (value != null)
                {
                    ScrollIntoView(value);
                }
            }
        }

        public bool AutoPopulateColumns
        {
            get { return base.AutoGenerateColumns; }
            set { base.AutoGenerateColumns = value; }
        }

        public int VisibleRowCount
        {
            get { return Items.Count; }
        }

        public int GetRowHandleByVisibleIndex(int visibleIndex)
        {
            return visibleIndex;
        }

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < Items.Count ? Items[rowHandle] : null;
        }

        public int[] GetSelectedRowHandles()
        {
            return SelectedItems.Cast<object>().Select(x => Items.IndexOf(x)).ToArray();
        }

        /// <summary>The row of the selected item.</summary>
        public object GetFocusedRow()
        {
            // With several rows selected, this gives the DataGrid's SelectedItem, the first item
            // of the selection. That need not be the row DevExpress would return, since DevExpress
            // gives the row that has focus.
            return SelectedItem;
        }

        public void RefreshData()
        {
            Items.Refresh();
        }

        /// <summary>A single selected row becomes the focused row too.</summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedItems.Count == 1 && !Equals(base.CurrentItem, SelectedItem))
            {
                SetCurrentValue(CurrentItemProperty, SelectedItem);
            }
        }

        /// <summary>A cell whose field is a read-only property is not edited.</summary>
        protected override void OnBeginningEdit(DataGridBeginningEditEventArgs e)
        {
            var column = e.Column as GridColumn;
            if (column != null && column.UnboundType == UnboundColumnType.Bound && !String.IsNullOrEmpty(column.FieldName))
            {
                var property = TypeDescriptor.GetProperties(e.Row.Item)[column.FieldName];
                e.Cancel |= property != null && property.IsReadOnly;
            }
            base.OnBeginningEdit(e);
        }

        internal static object ReadField(object row, string fieldName)
        {
            if (row == null)
            {
                return null;
            }
            var property = TypeDescriptor.GetProperties(row)[fieldName];
            return property == null ? null : property.GetValue(row);
        }
    }

    public class GridControl : DataControlBase
    {
        private readonly TextBlock _summary = new TextBlock { Margin = new Thickness(2) };
        private TableView _view;

        public GridControl()
        {
            Columns.CollectionChanged += (s, e) =>
            {
                foreach (var column in Columns.OfType<GridColumn>())
                {
                    column.Owner = this;
                }
            };
        }

        public event GridColumnDataEventHandler CustomUnboundColumnData;

        public Collection<GridSummaryItem> TotalSummary { get; } = new Collection<GridSummaryItem>();

        public TableView View
        {
            get { return _view; }
            set
            {
                _view = value;
                if (value != null)
                {
                    value.Grid = this;
                    ApplyView();
                }
            }
        }

        /// <summary>Only "[Field] In ('a','b')" and the empty string are understood.</summary>
        public string FilterString
        {
            get { return _filterString; }
            set
            {
                _filterString = value;
                if (String.IsNullOrEmpty(value))
                {
                    Items.Filter = null;
                    return;
                }
                var match = Regex.Match(value, @"^\s*\[(\w+)\]\s+In\s+\((.*)\)\s*$", RegexOptions.IgnoreCase);
                if (!match.Success)
                {
                    // Every other criterion throws here. DevExpress instead parses its whole
                    // criteria language, including comparisons, And/Or, Like and more.
                    throw new ArgumentException("Filter not understood by the stand-in: " + value);
                }
                string field = match.Groups[1].Value;
                var allowed = Regex.Matches(match.Groups[2].Value, @"'([^']*)'").Cast<Match>().Select(x => x.Groups[1].Value).ToList();
                Items.Filter = row => allowed.Contains(Convert.ToString(ReadField(row, field), CultureInfo.CurrentCulture));
            }
        }

        private string _filterString;

        public void ClearSorting()
        {
            Items.SortDescriptions.Clear();
            foreach (var column in Columns)
            {
                column.SortDirection = null;
            }
        }

        public void SetCellValue(int rowHandle, string fieldName, object value)
        {
            object row = GetRow(rowHandle);
            var column = Columns.OfType<GridColumn>().FirstOrDefault(x => x.FieldName == fieldName);
            if (row == null)
            {
                return;
            }
            if (column != null && column.UnboundType != UnboundColumnType.Bound)
            {
                SetUnboundValue(column, row, value);
                var checkBox = column.GetCellContent(row) as CheckBox;
                if (checkBox != null)
                {
                    checkBox.IsChecked = value as bool?;
                }
                return;
            }
            var property = TypeDescriptor.GetProperties(row)[fieldName];
            if (property != null)
            {
                property.SetValue(row, value);
            }
        }

        internal object GetUnboundValue(GridColumn column, object row)
        {
            var args = new GridColumnDataEventArgs(column, row, true, null);
            CustomUnboundColumnData?.Invoke(this, args);
            return args.Value;
        }

        internal void SetUnboundValue(GridColumn column, object row, object value)
        {
            CustomUnboundColumnData?.Invoke(this, new GridColumnDataEventArgs(column, row, false, value));
        }

        internal void ApplyView()
        {
            ShowSummary();
            IsReadOnly = !_view.AllowEditing;
            ColumnWidth = _view.AutoWidth ? new DataGridLength(1, DataGridLengthUnitType.Star) : DataGridLength.Auto;
            if (_view.RowCellMenuCustomizations.Count > 0)
            {
                var menu = new ContextMenu();
                foreach (var item in _view.RowCellMenuCustomizations.OfType<BarButtonItem>())
                {
                    var menuItem = new MenuItem();
                    var barItem = item;
                    // The XAML loader may add an item before setting its Content.
                    menu.Opened += (s, e) => menuItem.Header = barItem.Content;
                    menuItem.Click += (s, e) => barItem.PerformClick();
                    menu.Items.Add(menuItem);
                }
                ContextMenu = menu;
            }
        }

        /// <summary>Puts the total summary line below the rows that the template shows.</summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var border = VisualTreeHelper.GetChildrenCount(this) > 0 ? VisualTreeHelper.GetChild(this, 0) as Decorator : null;
            if (border == null || border.Child == null || TotalSummary.Count == 0)
            {
                return;
            }
            (_summary.Parent as Panel)?.Children.Remove(_summary);
            var rows = border.Child;
            border.Child = null;
            var panel = new DockPanel();
            DockPanel.SetDock(_summary, Dock.Bottom);
            panel.Children.Add(_summary);
            panel.Children.Add(rows);
            border.Child = panel;
            ShowSummary();
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            ShowSummary();
        }

        /// <summary>Each summary item as "column: Count=n" or "column: Sum=s" over the shown rows.</summary>
        private void ShowSummary()
        {
            _summary.Visibility = _view != null && _view.ShowTotalSummary ? Visibility.Visible : Visibility.Collapsed;
            _summary.Text = String.Join("    ", TotalSummary.Select(item =>
            {
                var column = Columns.OfType<GridColumn>().FirstOrDefault(x => x.FieldName == item.FieldName);
                object value = item.SummaryType == SummaryItemType.Count
                    ? (object)Items.Count
                    : Items.Cast<object>().Sum(x => Convert.ToDecimal(ReadField(x, item.FieldName) ?? 0m, CultureInfo.CurrentCulture));
                return String.Format(CultureInfo.CurrentCulture, "{0}: {1}={2}", column == null ? item.FieldName : column.Header, item.SummaryType, value);
            }));
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (_view != null)
            {
                _view.RaiseEvent(new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, e.ChangedButton) { RoutedEvent = MouseDoubleClickEvent });
            }
        }

        /// <summary>
        /// The file holds only the attributes that LayoutDocument writes, in this stub's own
        /// format. DevExpress writes its own XML with more of the grid's state, so a file from one
        /// cannot be restored by the other.
        /// </summary>
        public void SaveLayoutToXml(string path)
        {
            LayoutDocument().Save(path);
        }

        public void SaveLayoutToStream(Stream stream)
        {
            LayoutDocument().Save(stream);
        }

        public void RestoreLayoutFromXml(string path)
        {
            ApplyLayout(XDocument.Load(path));
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
            ApplyLayout(XDocument.Load(stream));
        }

        private XDocument LayoutDocument()
        {
            var widths = new DataGridLengthConverter();
            return new XDocument(new XElement("GridLayout",
                Columns.OfType<GridColumn>().Select(x => new XElement("Column",
                    new XAttribute("FieldName", x.FieldName ?? String.Empty),
                    new XAttribute("Width", widths.ConvertToInvariantString(x.Width)),
                    new XAttribute("Visible", x.Visible),
                    new XAttribute("DisplayIndex", x.DisplayIndex),
                    new XAttribute("Sort", x.SortDirection.HasValue ? x.SortDirection.Value.ToString() : String.Empty)))));
        }

        private void ApplyLayout(XDocument layout)
        {
            var widths = new DataGridLengthConverter();
            Items.SortDescriptions.Clear();
            foreach (var element in layout.Root.Elements("Column"))
            {
                var column = Columns.OfType<GridColumn>().FirstOrDefault(x => x.FieldName == (string)element.Attribute("FieldName"));
                if (column == null)
                {
                    continue;
                }
                column.Width = (DataGridLength)widths.ConvertFromInvariantString((string)element.Attribute("Width"));
                column.Visible = (bool)element.Attribute("Visible");
                int displayIndex = (int)element.Attribute("DisplayIndex");
                if (displayIndex >= 0 && displayIndex < Columns.Count)
                {
                    column.DisplayIndex = displayIndex;
                }
                string sort = (string)element.Attribute("Sort");
                column.SortDirection = String.IsNullOrEmpty(sort) ? (ListSortDirection?)null : (ListSortDirection)Enum.Parse(typeof(ListSortDirection), sort);
                if (column.SortDirection.HasValue && !String.IsNullOrEmpty(column.FieldName))
                {
                    Items.SortDescriptions.Add(new SortDescription(column.FieldName, column.SortDirection.Value));
                }
            }
        }
    }

    /// <summary>
    /// A column showing FieldName of each row (through EditSettings.DisplayFormat), or, when
    /// unbound, the value that the grid's CustomUnboundColumnData supplies; Boolean values show as
    /// check boxes.
    /// </summary>
    public class GridColumn : DataGridBoundColumn
    {
        private string _fieldName;

        public string FieldName
        {
            get { return _fieldName; }
            set
            {
                _fieldName = value;
                SortMemberPath = value;
            }
        }

        public bool Visible
        {
            get { return Visibility == Visibility.Visible; }
            set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool ReadOnly
        {
            get { return IsReadOnly; }
            set { IsReadOnly = value; }
        }

        public DefaultBoolean AllowEditing
        {
            get { return IsReadOnly ? DefaultBoolean.False : DefaultBoolean.Default; }
            set { IsReadOnly = value == DefaultBoolean.False; }
        }

        public UnboundColumnType UnboundType { get; set; }

        public BaseEditSettings EditSettings { get; set; }

        internal GridControl Owner { get; set; }

        private bool ShowsCheckBox
        {
            get { return UnboundType == UnboundColumnType.Boolean || EditSettings is CheckEditSettings; }
        }

        private BindingBase CellBinding(BindingMode mode)
        {
            var binding = new Binding(FieldName) { Mode = mode };
            if (EditSettings != null && !String.IsNullOrEmpty(EditSettings.DisplayFormat) && mode == BindingMode.OneWay)
            {
                binding.StringFormat = EditSettings.DisplayFormat;
            }
            return binding;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            if (UnboundType != UnboundColumnType.Bound)
            {
                object value = Owner == null ? null : Owner.GetUnboundValue(this, dataItem);
                if (ShowsCheckBox)
                {
                    var checkBox = new CheckBox { IsChecked = value as bool?, IsEnabled = !IsReadOnly };
                    checkBox.Click += (s, e) => Owner?.SetUnboundValue(this, dataItem, checkBox.IsChecked == true);
                    return checkBox;
                }
                return new TextBlock { Text = Convert.ToString(value, CultureInfo.CurrentCulture) };
            }
            if (ShowsCheckBox)
            {
                var checkBox = new CheckBox { IsEnabled = false };
                checkBox.SetBinding(ToggleButton.IsCheckedProperty, CellBinding(BindingMode.OneWay));
                return checkBox;
            }
            var text = new TextBlock();
            if (EditSettings != null)
            {
                text.TextAlignment = ToTextAlignment(EditSettings.HorizontalContentAlignment);
            }
            text.SetBinding(TextBlock.TextProperty, CellBinding(BindingMode.OneWay));
            return text;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            if (UnboundType != UnboundColumnType.Bound)
            {
                return GenerateElement(cell, dataItem);
            }
            if (ShowsCheckBox)
            {
                var checkBox = new CheckBox();
                checkBox.SetBinding(ToggleButton.IsCheckedProperty, CellBinding(BindingMode.TwoWay));
                return checkBox;
            }
            var box = new TextBox();
            box.SetBinding(TextBox.TextProperty, CellBinding(BindingMode.TwoWay));
            return box;
        }

        private static TextAlignment ToTextAlignment(HorizontalAlignment alignment)
        {
            switch (alignment)
            {
                case HorizontalAlignment.Right:
                    return TextAlignment.Right;
                case HorizontalAlignment.Center:
                    return TextAlignment.Center;
                default:
                    return TextAlignment.Left;
            }
        }
    }

    /// <summary>View settings of a GridControl; double clicks on the grid are raised here.</summary>
    public class TableView : Control
    {
        private bool _allowEditing = true;
        private bool _autoWidth;
        private bool _showTotalSummary;

        public TableView()
        {
            RowCellMenuCustomizations = new ObservableCollection<object>();
            RowCellMenuCustomizations.CollectionChanged += (s, e) => Grid?.ApplyView();
        }

        public bool AllowEditing
        {
            get { return _allowEditing; }
            set
            {
                _allowEditing = value;
                Grid?.ApplyView();
            }
        }

        public bool AutoWidth
        {
            get { return _autoWidth; }
            set
            {
                _autoWidth = value;
                Grid?.ApplyView();
            }
        }

        /// <summary>
        /// This is only stored, so no group panel appears and rows never group. A DevExpress
        /// TableView shows its group panel unless this is set to false.
        /// </summary>
        public bool ShowGroupPanel { get; set; }

        public bool ShowTotalSummary
        {
            get { return _showTotalSummary; }
            set
            {
                _showTotalSummary = value;
                Grid?.ApplyView();
            }
        }

        /// <summary>Bar items that the grid offers in its row context menu.</summary>
        public ObservableCollection<object> RowCellMenuCustomizations { get; }

        internal GridControl Grid { get; set; }
    }

    public class GridSummaryItem
    {
        public string FieldName { get; set; }

        public SummaryItemType SummaryType { get; set; }
    }
}

namespace DevExpress.Data
{
    /// <summary>Names that a report designer shows for a data source and its fields.</summary>
    public interface IDisplayNameProvider
    {
        string GetDataSourceDisplayName();

        string GetFieldDisplayName(string[] fieldAccessors);
    }

    /// <summary>
    /// Only two of the DevExpress values exist here. DevExpress also has Integer, Decimal,
    /// DateTime, String and Object.
    /// </summary>
    public enum UnboundColumnType
    {
        Bound,
        Boolean
    }

    /// <summary>
    /// DevExpress also offers Min, Max, Average, Custom and None. This stub can only sum or count.
    /// </summary>
    public enum SummaryItemType
    {
        Sum,
        Count
    }
}
