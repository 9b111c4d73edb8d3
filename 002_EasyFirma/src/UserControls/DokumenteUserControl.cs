/*
 * Declares the shared state of a partial user control for business documents: setting file names,
 * cached customer, document and position lists, timers, file dialogs and report preview state. The
 * constructor loads the XAML elements, wraps an empty list of DokumentViewItem in a SolmeRelList and
 * exposes it through a ListCollectionView that becomes the DataContext, so bindings in the markup
 * work against the view rather than the raw list. Every other field here is only declared and
 * given its starting value.
 */
#region

using System;
using System.Collections.Generic;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraPrinting.Preview;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.Properties;
using EasyFirma.Reports.DataSources;
using EasyFirma.SubControls;
using EasyFirma.UserControls.ViewItems;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrintingLinks;
using DevExpress.Data;
using DevExpress.XtraPrinting;
using System.Windows.Data;
using System.Data.SqlServerCe;
using System.Windows.Controls;
using DevExpress.Xpf.Docking;
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using System.Windows.Media;
using System.Windows.Threading;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.Xpf.Core;
using System.ComponentModel;


using NotifyCollectionChangedEventArgs = System.Collections.Specialized.NotifyCollectionChangedEventArgs;
using NotifyCollectionChangedEventHandler = System.Collections.Specialized.NotifyCollectionChangedEventHandler;
using NotifyCollectionChangedAction = System.Collections.Specialized.NotifyCollectionChangedAction;

using Application = System.Windows.Application;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using Control = System.Windows.Controls.Control;
using ComboBoxItem = System.Windows.Controls.ComboBoxItem;
using MenuItem = System.Windows.Controls.MenuItem;
using ListBox = System.Windows.Controls.ListBox;
using Keys = System.Windows.Forms.Keys;
using Binding = System.Windows.Data.Binding;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using DialogResult = System.Windows.Forms.DialogResult;


#endregion

namespace EasyFirma.UserControls
{
    public partial class DokumenteUserControl : UserControl, INotifyPropertyChanged
    {
        #region variables

        #region Public Fields

        /// <summary>
        /// Names of the XML settings files for the page and the grid; each value must stay
        /// distinct, or two layouts would read and write one file.
        /// </summary>
        public const string DokumentePageSettingsK = "DokumentePageSettingsK.xml";
        public const string DokumenteGridSettingsK = "DokumenteGridSettingsK.xml";

        /// <summary>
        /// One settings file name per editor step, numbered 1 to 4 for customer, products, texts
        /// and comment.
        /// </summary>
        public const string KundeStep1SettingsK = "KundeStep1SettingsK.xml";
        public const string ProdukteStep2SettingsK = "ProdukteStep2SettingsK.xml";
        public const string TexteStep3SettingsK = "TexteStep3SettingsK.xml";
        public const string KommentarStep4SettingsK = "KommentarStep4SettingsK.xml";
        /// <summary>
        /// Unlike the constants above it has no .xml extension, so something must be appended
        /// before it forms a complete name.
        /// </summary>
        public const string ReportDokumentePreFixK = "ReportsDokumente-";

        /// <summary>
        /// Bubbling routed event through which every button handler asks the hosting window to
        /// switch controls; ShowControl is its CLR wrapper.
        /// </summary>
        public static RoutedEvent LoadControl = EventManager.RegisterRoutedEvent("LoadControl", RoutingStrategy.Bubble,
                                                                                  typeof (ShowEventHandler),
                                                                                  typeof (DokumenteUserControl));

        #endregion Public Fields

        /// <summary>
        /// Starts true, so the first check of this flag reports that the details need refreshing.
        /// </summary>
        private bool _hasToRefreshDetails = true;
        private bool _showProdukteDesKunden;
        private Guid? _tmpPositionProduktID;
        /// <summary>
        /// Stays null until a report is assigned, so code reading it must handle the null case.
        /// </summary>
        private XtraReport currentReport;
        private DokumentTyp currentDokumentTyp;
        private List<Kunde> _kundenListe;

        private List<DokumentViewItem> _itemList;
        private List<Dokument> _mainDokumentList;
        private List<Position> _positonenListe;

        #endregion variables

        #region Properties

        /// <summary>
        /// Two numbered pairs of nullable amounts and texts; null on an amount means no value has
        /// been set.
        /// </summary>
        protected decimal? _ZuAbSchlagUSt1 { get; set; }

        protected decimal? _ZuAbSchlagUSt2 { get; set; }

        protected string _ZuAbSchlagText1 { get; set; }

        protected string _ZuAbSchlagText2 { get; set; }

        #endregion Properties

        #region Events

        // The PropertyChanged event is necessary in order to indicate when property
        // values have changed.
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region constructors

        public DokumenteUserControl()
        {

            // Builds the elements declared in XAML first, so the DataContext assigned below
            // reaches the loaded element tree.
            InitializeComponent();

            Common.Dbg($"111 DokumenteUserControl");

            // Starts with an empty list, so the screen shows no documents until items are added.
            _solmeRelList = new SolmeRelList<DokumentViewItem>(new List<DokumentViewItem>());

            // The same view object is kept in the field view and used as DataContext, so sorting
            // or filtering through view changes what the bindings display.
            DataContext = view = new ListCollectionView(_solmeRelList);

            Common.Dbg($"222 DokumenteUserControl");

        }

        #endregion constructors

        #region timers

        /// <summary>
        /// DispatcherTimer ticks run on the UI thread, so tick handlers may touch controls
        /// directly; none of these timers has an interval or is started here.
        /// </summary>
        private DispatcherTimer kundenTimer = new DispatcherTimer();

        private DispatcherTimer produkteTimer = new DispatcherTimer();

        private DispatcherTimer dokumenteTimer = new DispatcherTimer();

        #endregion timers

        #region lists

        private ListCollectionView view;

        #endregion lists

        #region managers

        private PositionCommandManager positionCommandManager = new PositionCommandManager();

        #endregion managers






        #region file dialogs

        private SaveFileDialog saveFileDialog = new SaveFileDialog();
        /// <summary>
        /// Dialogs are created once and reused, so the last chosen folder or file name stays set
        /// for the next opening.
        /// </summary>
        private readonly FolderBrowserDialog _EbInterfaceFolderBrowserDialog = new FolderBrowserDialog { Description = "Bitte wählen Sie ein Verzeichnis." };

        /// <summary>
        /// The filter holds two description and pattern pairs, so XML files are offered first and
        /// all files second.
        /// </summary>
        private readonly SaveFileDialog _EbInterfaceFileDialog = new SaveFileDialog
        {
            Title = @"Bitte wählen Sie den Namen",

            Filter = "EBInteface 4.0 (XML)|*.xml|*.*|*.*",
        };


        private readonly System.Windows.Forms.OpenFileDialog _ImportRechnungCsvFileDialog = new System.Windows.Forms.OpenFileDialog
        {
            Title = @"Bitte wählen Sie die Import Datei.",
            Filter = ".CSV |*.csv|*.*|*.*",
        };







        #endregion file dialogs

        #region SolmeRelList

        private SolmeRelList<DokumentViewItem> _solmeRelList;

        #endregion SolmeRelList

        private bool allowReportRefresh = true;

        #region printing

        /// <summary>
        /// Static, so one link is shared by every instance of this control.
        /// </summary>
        static PrintableControlLink _printableControlLink;
        /// <summary>
        /// Starts empty; each Guid key holds a single flag, so calling Add twice with one key
        /// throws.
        /// </summary>
        Dictionary<Guid, bool> selectedValues = new Dictionary<Guid, bool>();


        private ReportDokumentDataSource reportDataSource = new ReportDokumentDataSource();
        private bool previewDokument = true;

        private System.Drawing.Printing.PrinterSettings prnSettings;
        private System.Nullable<Guid> _tmpKundenID = null;
        private int _panelsCounter;
        private bool isDirty;






        #endregion printing
    }






    
}
