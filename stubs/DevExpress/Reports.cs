/*
 * STAND-IN for XtraReports (DevExpress.XtraReports.UI, .Parameters, .UserDesigner): a report, its
 * bands and its XR controls hold the properties, bindings, formatting rules, data source and
 * parameters that the program sets; nothing is laid out or rendered, so a report has no pages.
 * ExportToPdf writes a PDF with one empty page whose document information carries the
 * ExportOptions.Pdf.DocumentOptions values. FromFile checks that the template file can be read and
 * gives an empty report: the stand-in has no template format. Printing prints nothing and the end
 * user designer shows nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
    public enum ReportUnit
    {
        TenthsOfAMillimeter
    }

    public enum XRColumnSortOrder
    {
        None,
        Ascending
    }

    /// <summary>A report element; it only holds what is set on it.</summary>
    public class XRControl : Component
    {
        public XRControl()
        {
            Controls = new XRControlCollection();
            DataBindings = new XRBindingCollection();
            FormattingRules = new Collection<FormattingRule>();
            StylePriority = new StylePriority();
        }

        public string Name { get; set; }

        public float Dpi { get; set; }

        public Font Font { get; set; }

        public PaddingInfo Padding { get; set; }

        public TextAlignment TextAlignment { get; set; }

        public bool KeepTogether { get; set; }

        public PointFloat LocationFloat { get; set; }

        public SizeF SizeF { get; set; }

        public string Text { get; set; }

        public bool CanGrow { get; set; }

        public bool CanShrink { get; set; }

        public bool Multiline { get; set; }

        public bool WordWrap { get; set; }

        public string NullValueText { get; set; }

        public ValueSuppressType ProcessNullValues { get; set; }

        public StylePriority StylePriority { get; }

        public XRControlCollection Controls { get; }

        public XRBindingCollection DataBindings { get; }

        public Collection<FormattingRule> FormattingRules { get; }
    }

    public class XRControlCollection : Collection<XRControl>
    {
        public void AddRange(XRControl[] controls)
        {
            foreach (var control in controls)
            {
                Add(control);
            }
        }
    }

    public class XRBindingCollection : Collection<XRBinding>
    {
        public void AddRange(XRBinding[] bindings)
        {
            foreach (var binding in bindings)
            {
                Add(binding);
            }
        }
    }

    /// <summary>
    /// Binds PropertyName of a control to DataMember of the report's data (or to a parameter),
    /// shown with FormatString.
    /// </summary>
    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember)
            : this(propertyName, dataSource, dataMember, null)
        {
        }

        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        {
            PropertyName = propertyName;
            DataSource = dataSource;
            DataMember = dataMember;
            FormatString = formatString;
        }

        public XRBinding(Parameter parameter, string propertyName, string formatString)
            : this(propertyName, parameter, null, formatString)
        {
        }

        public string PropertyName { get; }

        public object DataSource { get; }

        public string DataMember { get; }

        public string FormatString { get; }
    }

    public class StylePriority
    {
        public bool UseFont { get; set; }

        public bool UsePadding { get; set; }

        public bool UseTextAlignment { get; set; }
    }

    public class XRLabel : XRControl
    {
    }

    public class XRLine : XRControl
    {
        public int LineWidth { get; set; }
    }

    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }

        public ImageSizeMode Sizing { get; set; }
    }

    public class XRRichText : XRControl, ISupportInitialize
    {
        public string SerializableRtfString { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>Shows or hides the controls it is added to when Condition holds.</summary>
    public class FormattingRule
    {
        public FormattingRule()
        {
            Formatting = new Formatting();
        }

        public string Name { get; set; }

        public string Condition { get; set; }

        public Formatting Formatting { get; }
    }

    public class Formatting
    {
        public DefaultBoolean Visible { get; set; }
    }

    public class FormattingRuleSheet : Collection<FormattingRule>
    {
        public void AddRange(FormattingRule[] rules)
        {
            foreach (var rule in rules)
            {
                Add(rule);
            }
        }
    }

    public class GroupField
    {
        public GroupField(string fieldName, XRColumnSortOrder sortOrder)
        {
            FieldName = fieldName;
            SortOrder = sortOrder;
        }

        public string FieldName { get; }

        public XRColumnSortOrder SortOrder { get; }
    }

    public class GroupFieldCollection : Collection<GroupField>
    {
        public void AddRange(GroupField[] fields)
        {
            foreach (var field in fields)
            {
                Add(field);
            }
        }
    }

    public abstract class Band : XRControl
    {
        public float HeightF { get; set; }

        public bool Expanded { get; set; }
    }

    public class BandCollection : Collection<Band>
    {
        public void AddRange(Band[] bands)
        {
            foreach (var band in bands)
            {
                Add(band);
            }
        }
    }

    public class DetailBand : Band
    {
        public DetailBand()
        {
            SortFields = new GroupFieldCollection();
        }

        public GroupFieldCollection SortFields { get; }
    }

    public class GroupHeaderBand : Band
    {
        public bool RepeatEveryPage { get; set; }
    }

    public class GroupFooterBand : Band
    {
    }

    public class ReportHeaderBand : Band
    {
    }

    public class ReportFooterBand : Band
    {
    }

    public class TopMarginBand : Band
    {
    }

    public class BottomMarginBand : Band
    {
    }

    public class ReportPrintOptions
    {
        public int DetailCountOnEmptyDataSource { get; set; }
    }

    /// <summary>Bands with a data source of their own.</summary>
    public abstract class XtraReportBase : Band
    {
        protected XtraReportBase()
        {
            Bands = new BandCollection();
            ReportPrintOptions = new ReportPrintOptions();
        }

        public BandCollection Bands { get; }

        public object DataSource { get; set; }

        public string DataMember { get; set; }

        public ReportPrintOptions ReportPrintOptions { get; }
    }

    public class DetailReportBand : XtraReportBase
    {
        public int Level { get; set; }
    }

    public class XtraReport : XtraReportBase, ISupportInitialize
    {
        public XtraReport()
        {
            ExportOptions = new ExportOptions();
            FormattingRuleSheet = new FormattingRuleSheet();
            Parameters = new ParameterCollection();
            PrintingSystem = new PrintingSystem();
        }

        public string DisplayName { get; set; }

        public object Tag { get; set; }

        public string Version { get; set; }

        public Margins Margins { get; set; }

        public int PageHeight { get; set; }

        public int PageWidth { get; set; }

        public PaperKind PaperKind { get; set; }

        public ReportUnit ReportUnit { get; set; }

        public float SnapGridSize { get; set; }

        public ExportOptions ExportOptions { get; }

        public FormattingRuleSheet FormattingRuleSheet { get; }

        public ParameterCollection Parameters { get; }

        public PrintingSystem PrintingSystem { get; }

        /// <summary>
        /// Checks that the template can be read and gives an empty report; the stand-in has no
        /// template format to load.
        /// </summary>
        public static XtraReport FromFile(string path, bool loadState)
        {
            using (File.OpenRead(path))
            {
            }
            return new XtraReport();
        }

        /// <summary>Builds the report's pages; the stand-in renders none.</summary>
        public void CreateDocument()
        {
        }

        public void CreateDocument(bool buildPagesInBackground)
        {
        }

        public void ExportToPdf(string path)
        {
            using (var stream = File.Create(path))
            {
                EmptyPdf.Write(stream, ExportOptions.Pdf.DocumentOptions);
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>Prints a report through its printing system; nothing is rendered or printed.</summary>
    public class ReportPrintTool
    {
        private readonly XtraReport _report;

        public ReportPrintTool(XtraReport report)
        {
            _report = report;
        }

        public PrintingSystem PrintingSystem
        {
            get { return _report.PrintingSystem; }
        }

        /// <summary>Lets the user choose the printer, then starts the (empty) print job.</summary>
        public void PrintDialog()
        {
            var document = new PrintDocument();
            using (var dialog = new System.Windows.Forms.PrintDialog { Document = document, AllowSomePages = true })
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    PrintingSystem.OnStartPrint(document);
                }
            }
        }

        /// <summary>Starts the (empty) print job on the default printer.</summary>
        public void Print()
        {
            PrintingSystem.OnStartPrint(new PrintDocument());
        }
    }
}

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter
    {
        public string Name { get; set; }

        public object Value { get; set; }

        public bool Visible { get; set; }
    }

    public class ParameterCollection : Collection<Parameter>
    {
        /// <summary>The parameter of that name, or null.</summary>
        public Parameter this[string name]
        {
            get { return this.FirstOrDefault(x => x.Name == name); }
        }

        public void AddRange(Parameter[] parameters)
        {
            foreach (var parameter in parameters)
            {
                Add(parameter);
            }
        }
    }
}

namespace DevExpress.XtraReports.UserDesigner
{
    using DevExpress.XtraReports.UI;

    public enum DesignDockPanelType
    {
        FieldList
    }

    /// <summary>Hands the designer its default report.</summary>
    public interface ReportTypeService
    {
        XtraReport GetDefaultReport();

        Type GetType(Type reportType);
    }

    /// <summary>The end user report designer; the stand-in has none and shows nothing.</summary>
    public class XRDesignForm : IDisposable
    {
        public XRDesignForm()
        {
            DesignMdiController = new XRDesignMdiController();
            ActiveDesignPanel = new XRDesignPanel();
            DesignDockManager = new XRDesignDockManager();
        }

        public XRDesignMdiController DesignMdiController { get; }

        public XRDesignPanel ActiveDesignPanel { get; }

        public XRDesignDockManager DesignDockManager { get; }

        public System.Windows.Forms.DialogResult ShowDialog()
        {
            return System.Windows.Forms.DialogResult.Cancel;
        }

        public void Dispose()
        {
        }
    }

    public class XRDesignMdiController
    {
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public void AddService(Type serviceType, object serviceInstance)
        {
            _services[serviceType] = serviceInstance;
        }

        public void OpenReport(XtraReport report)
        {
        }
    }

    public class XRDesignPanel
    {
        public string FileName { get; set; }
    }

    public class XRDesignDockManager
    {
        public XRDesignDockPanel this[DesignDockPanelType panelType]
        {
            get { return new XRDesignDockPanel(); }
        }
    }

    public class XRDesignDockPanel
    {
        public void Show()
        {
        }
    }
}
