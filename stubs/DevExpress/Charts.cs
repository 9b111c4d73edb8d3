/*
 * STAND-IN for the DevExpress WPF charts (DevExpress.Xpf.Charts) and pivot grid
 * (DevExpress.Xpf.PivotGrid): the controls hold their diagram, series, fields and data; nothing is
 * drawn or summarised, so no series point is drawn and CustomDrawSeriesPoint is never raised.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Charts
{
    /// <summary>
    /// DevExpress ScaleType also has Numerical and DateTime; this stub has only Auto and
    /// Qualitative.
    /// </summary>
    public enum ScaleType
    {
        Auto,
        Qualitative
    }

    public delegate void CustomDrawSeriesPointEventHandler(object sender, CustomDrawSeriesPointEventArgs e);

    public class CustomDrawSeriesPointEventArgs : EventArgs
    {
        public CustomDrawSeriesPointEventArgs(SeriesPoint seriesPoint, string labelText)
        {
            SeriesPoint = seriesPoint;
            LabelText = labelText;
        }

        public SeriesPoint SeriesPoint { get; }

        public string LabelText { get; set; }
    }

    public class SeriesPoint
    {
        public SeriesPoint(object argument, double value)
        {
            Argument = argument;
            Value = value;
        }

        public object Argument { get; }

        public double Value { get; }
    }

    public class ChartControl : Control
    {
        public object DataSource { get; set; }

        public Diagram Diagram { get; set; }

        public Legend Legend { get; set; }

        public event CustomDrawSeriesPointEventHandler CustomDrawSeriesPoint;

        /// <summary>Takes up changed data; the stand-in draws nothing.</summary>
        public void UpdateData()
        {
        }
    }

    public class Legend
    {
    }

    public abstract class Diagram
    {
        protected Diagram()
        {
            Series = new Collection<Series>();
        }

        public Collection<Series> Series { get; }
    }

    public class SimpleDiagram2D : Diagram
    {
    }

    public class XYDiagram2D : Diagram
    {
    }

    public abstract class Series : FrameworkContentElement
    {
        /// <summary>
        /// These members are stored and never read, so no points are made from the data source
        /// here; in DevExpress a series takes each row's ArgumentDataMember and ValueDataMember
        /// fields as its points' arguments and values.
        /// </summary>
        public object DataSource { get; set; }

        public string ArgumentDataMember { get; set; }

        public string ValueDataMember { get; set; }

        public string DisplayName { get; set; }

        public ScaleType ArgumentScaleType { get; set; }

        public bool LabelsVisibility { get; set; }
    }

    public class LineSeries2D : Series
    {
    }

    public class PieSeries2D : Series
    {
    }
}

namespace DevExpress.Xpf.PivotGrid
{
    public enum FieldArea
    {
        RowArea,
        ColumnArea,
        FilterArea,
        DataArea
    }

    /// <summary>Holds its fields and groups (as logical children, so bindings find them) and its data.</summary>
    public class PivotGridControl : Control
    {
        public PivotGridControl()
        {
            Fields = new ObservableCollection<PivotGridField>();
            Groups = new ObservableCollection<PivotGridGroup>();
            Fields.CollectionChanged += AdoptChildren;
            Groups.CollectionChanged += AdoptChildren;
        }

        public ObservableCollection<PivotGridField> Fields { get; }

        public ObservableCollection<PivotGridGroup> Groups { get; }

        public object DataSource { get; set; }

        private void AdoptChildren(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (object item in e.NewItems ?? new object[0])
            {
                AddLogicalChild(item);
            }
        }
    }

    public class PivotGridGroup : FrameworkContentElement
    {
        public string Caption { get; set; }
    }

    public class PivotGridField : FrameworkContentElement
    {
        public static readonly DependencyProperty GroupProperty =
            DependencyProperty.Register("Group", typeof(PivotGridGroup), typeof(PivotGridField));

        public string FieldName { get; set; }

        public string Caption { get; set; }

        public FieldArea Area { get; set; }

        public int GroupIndex { get; set; }

        public PivotGridGroup Group
        {
            get { return (PivotGridGroup)GetValue(GroupProperty); }
            set { SetValue(GroupProperty, value); }
        }
    }
}
