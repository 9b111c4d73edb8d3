/*
 * Code-behind for the settings screen: it decides which sections appear for the licensed edition,
 * sets up the editors and the preview, and handles unsaved changes when the user leaves. A host
 * constructs the control and then calls Init, which applies edition visibility from VersionCache
 * first, then runs DataBind, fills the font list and prepares the preview and licence controls.
 * The shared state is isDirty, which CanLeaveOrClose checks before asking whether to save, discard
 * or stay. Navigation to another control is signalled by raising the static LoadControl routed
 * event, which listeners attach to through the ShowControl event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.XtraReports.UI;
using Microsoft.Win32;
using EasyFirma.Konfig;

namespace EasyFirma.UserControls
{
    /// <summary>
    /// Interaction logic for SettingsUserControl.xaml
    /// </summary>
    public partial class SettingsUserControl : UserControl
    {
        #region Fields

        private bool isReady = false;
        /// <summary>
        /// Only CanLeaveOrClose reads this flag here. While it is true, leaving the screen prompts
        /// the user to save. Yes or No clears it, but Cancel leaves it set, so the next attempt to
        /// leave prompts again.
        /// </summary>
        private bool isDirty = false;
        private XtraReport currentReport = null;
        private XtraReport currentReportMahnung = null;
        private OpenFileDialog _ofdImportKonten;
        private SaveFileDialog _sfdExportKonten;
        /// <summary>
        /// CanLeaveOrClose sets this to false only while it calls the four text save handlers, and
        /// sets it back to true before Save(false). Any code that reads it sees false during that
        /// batch and true at every other time.
        /// </summary>
        private bool allowReportRefresh = true;
        /// <summary>
        /// InitControl passes this type to Vorschau.Init, so the preview starts on the Rechnung
        /// type unless the value is changed before Init runs.
        /// </summary>
        private DokumentTyp currentDokumentTyp = DokumentTyp.Rechnung;
        private DokumentTyp currentDokumentTypMahnung = DokumentTyp.Zahlungserinnerung;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Builds only the element tree. Nothing is bound and no edition rules apply until the host
        /// calls Init, which uses the named fields set up here.
        /// </summary>
        public SettingsUserControl()
        {
            InitializeComponent();
            DataContext = new WindowVisibility { EnterLicenceVisibility = false };
        }

        #endregion Constructors

        #region Events (1)

        /// <summary>
        /// The custom add and remove accessors store handlers in this element's routed-event
        /// handler table for LoadControl instead of a delegate field. A handler attached here runs
        /// when NavigateHome raises that event.
        /// </summary>
        public event ShowEventHandler ShowControl
        {
            add { AddHandler(LoadControl, value); }
            remove { RemoveHandler(LoadControl, value); }
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Entry point that the host calls after construction. It runs InitControl and then selects
        /// the tab at index 1 of panelsDocumentGroup. Because the index is fixed, reordering the
        /// document panels changes which section opens first.
        /// </summary>
        public void Init()
        {
            Common.Dbg("SettingsUserControl Init Start");
            InitControl();
            this.panelsDocumentGroup.SelectedTabIndex = 1;
            Common.Dbg("SettingsUserControl Init Ende");

        }

        /// <summary>
        /// Sets up the screen in a fixed order: edition visibility, data binding, font list,
        /// preview, then the licence control. Every Init call repeats all five steps, so a second
        /// call binds again and refills the font list.
        /// </summary>
        private void InitControl()
        {
            //Sichtbarkeiten & Freischaltung
            CheckVisibility();
            // DataBind runs after CheckVisibility, so binding happens with the edition's sections
            // already shown or collapsed.
            DataBind(false);

            //FontControl füllen
            try
            {
                // Takes the Source name of every installed font family, which gives one string per
                // family. The combo then offers names in the same form as the value kept in
                // EinstellungCache.FontName.
                List<string> fonts = (from x in System.Windows.Media.Fonts.SystemFontFamilies
                                      select x.Source).ToList();

                cbFontName.ItemsSource = fonts;
                // The stored font name is applied after ItemsSource is assigned, so the saved
                // choice is set against the filled list.
                cbFontName.Text = EinstellungCache.FontName;
            }
            catch (System.Exception ex)
            {
                // A failure while listing the fonts or assigning them goes to HandleException, and
                // setup continues. The preview and the licence control are therefore still
                // initialised even if the font combo stays unfilled.
                Common.HandleException(ex, true, true);
            }

            //Vorschau initialisieren
            Vorschau.Init(currentDokumentTyp);

            // This runs on every Init, so the back button of the embedded licence control is
            // disabled whenever this screen is set up.
            enterLicenceControl.DisableBackButton();

        }

        /// <summary>
        /// Visiblitätsbedingungen je nach Versionscode
        /// </summary>
        private void CheckVisibility()
        {
            // Each call first resets every edition-dependent section to Visible, so the result
            // depends only on the current VersionCache.VersionCode and not on an earlier call. For
            // example, if a second call runs with Premium after Basic, the Standard and Premium
            // sections come back.
            MakeVisibile();
            // The Bestellung groups follow their own VersionCache value, and none of the Collapse
            // methods touch them, so the edition switch below never changes them.
            lgBestellung.Visibility = VersionCache.UsesBestellungenVisibility;
            lgTexteBestellung.Visibility = VersionCache.UsesBestellungenVisibility;
            // Hidden, unlike Collapsed, keeps the button's space in the layout. Only the Demo case
            // makes the button visible again.
            btnSettingsWizard.Visibility = System.Windows.Visibility.Hidden;

            // Each edition collapses every tier above it. Basic collapses the Standard, Premium
            // and Ultimate sections, Standard collapses Premium and Ultimate, and Premium
            // collapses only Ultimate. Demo, PremiumUnterlizenzierung, PremiumUntermietbetrieb,
            // Ulitmate and any unlisted code keep everything that MakeVisibile showed.
            switch (VersionCache.VersionCode)
            {
                case VersionCodes.Demo:
                    btnSettingsWizard.Visibility = System.Windows.Visibility.Visible;
                    break;
                case VersionCodes.Basic:
                    // With Basic all three helpers run, and together they collapse every element
                    // that MakeVisibile lists. Only elements outside that list remain, such as the
                    // Rechnung groups and the Bestellung groups governed by VersionCache.
                    CollapseStandard();
                    CollapsePremium();
                    CollapseUltimate();
                    break;
                case VersionCodes.Standard:
                    CollapsePremium();
                    CollapseUltimate();
                    break;
                case VersionCodes.Premium:
                    CollapseUltimate();
                    break;
                case VersionCodes.PremiumUnterlizenzierung:
                case VersionCodes.PremiumUntermietbetrieb:
                case VersionCodes.Ulitmate:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Lists exactly the eighteen elements that the three Collapse methods hide between them.
        /// An element added to one of those methods must also be added here, or it would stay
        /// collapsed after switching to a higher edition.
        /// </summary>
        private void MakeVisibile()
        {
            lgNetzwerk.Visibility = System.Windows.Visibility.Visible;
            lcImportProdukte.Visibility = System.Windows.Visibility.Visible;
            lgAngebot.Visibility = System.Windows.Visibility.Visible;
            lgTexteAngebot.Visibility = System.Windows.Visibility.Visible;
            lgTexteProdukte.Visibility = System.Windows.Visibility.Visible;
            lgAuftrag.Visibility = System.Windows.Visibility.Visible;
            lgGutschrift.Visibility = System.Windows.Visibility.Visible;
            lgLieferschein.Visibility = System.Windows.Visibility.Visible;
            lgTexteAuftrag.Visibility = System.Windows.Visibility.Visible;
            lgTexteGutschrift.Visibility = System.Windows.Visibility.Visible;
            lgTexteLieferschein.Visibility = System.Windows.Visibility.Visible;
            lgVertrag.Visibility = System.Windows.Visibility.Visible;
            lgMahnungen.Visibility = System.Windows.Visibility.Visible;
            lgTexteVertraege.Visibility = System.Windows.Visibility.Visible;
            lgTexteMahnung.Visibility = System.Windows.Visibility.Visible;
            dpFreieFelder.Visibility = System.Windows.Visibility.Visible;
            dpMahnungen.Visibility = System.Windows.Visibility.Visible;
            dpEinnahmenAusgaben.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Sections missing below Standard: the Angebot template and text groups, the Produkte text
        /// group and the Produkte import item.
        /// </summary>
        private void CollapseStandard()
        {
            lgAngebot.Visibility = System.Windows.Visibility.Collapsed;
            lgTexteAngebot.Visibility = System.Windows.Visibility.Collapsed;
            lgTexteProdukte.Visibility = System.Windows.Visibility.Collapsed;
            lcImportProdukte.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Sections shown only from Premium upward: the network group, the free-fields panel, and
        /// the template and text groups for Auftrag, Gutschrift and Lieferschein.
        /// </summary>
        private void CollapsePremium()
        {
            lgNetzwerk.Visibility = System.Windows.Visibility.Collapsed;
            dpFreieFelder.Visibility = System.Windows.Visibility.Collapsed;
            lgAuftrag.Visibility = System.Windows.Visibility.Collapsed;
            lgGutschrift.Visibility = System.Windows.Visibility.Collapsed;
            lgLieferschein.Visibility = System.Windows.Visibility.Collapsed;
            lgTexteAuftrag.Visibility = System.Windows.Visibility.Collapsed;
            lgTexteGutschrift.Visibility = System.Windows.Visibility.Collapsed;
            lgTexteLieferschein.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Sections kept for the top codes only: the Vertrag and Mahnung groups plus the Mahnungen
        /// and EinnahmenAusgaben panels.
        /// </summary>
        private void CollapseUltimate()
        {
            lgVertrag.Visibility = System.Windows.Visibility.Collapsed;
            lgMahnungen.Visibility = System.Windows.Visibility.Collapsed;
            lgTexteVertraege.Visibility = System.Windows.Visibility.Collapsed;
            lgTexteMahnung.Visibility = System.Windows.Visibility.Collapsed;
            dpMahnungen.Visibility = System.Windows.Visibility.Collapsed;
            dpEinnahmenAusgaben.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Returns whether the caller may leave or close the screen. With isDirty false it returns
        /// true without asking. Otherwise the answer decides: Yes saves and allows leaving, No
        /// discards and allows leaving, and Cancel keeps the changes and refuses. Any other answer
        /// falls through to true with isDirty still set. pShowCancel is only passed on to the
        /// question dialog.
        /// </summary>
        internal bool CanLeaveOrClose(bool pShowCancel)
        {
            if (isDirty)
            {
                MessageBoxResult messageBoxResult = Common.GetQuestionSaveResult(pShowCancel);
                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    // The four text sections are written before Save(false). allowReportRefresh is
                    // held false for that batch and restored just before the general save. The
                    // handlers are called directly, with this control as sender and null event
                    // args.
                    allowReportRefresh = false;
                    KopftextSaveClick(this, null);
                    HaupttextSaveClick(this, null);
                    ExtratextSaveClick(this, null);
                    SchlusstextSaveClick(this, null);
                    allowReportRefresh = true;
                    Save(false);
                    isDirty = false;
                    return true;
                }
                if (messageBoxResult == MessageBoxResult.No)
                {
                    // Reload re-reads the persisted application settings and drops unsaved
                    // in-memory changes to Settings.Default, so choosing No leaves the stored
                    // values as they were.
                    EasyFirma.Properties.Settings.Default.Reload();
                    isDirty = false;
                    return true;
                }
                if (messageBoxResult == MessageBoxResult.Cancel)
                {
                    // The unsaved changes are kept and isDirty stays true; the method returns
                    // false. The caller keeps the screen open, and a later attempt to leave asks
                    // again.
                    return false;
                }
            }
            return true;
        }

        #region Helper

        /// <summary>
        /// Asks listeners to switch to the start control. The routed event is raised from this
        /// element with ControlType.StartControl, and handlers attached through ShowControl receive
        /// it.
        /// </summary>
        private void NavigateHome()
        {
            //Navigate to start control...
            var showEventArg = new ShowEventsArgs();
            showEventArg.ControlType = ControlType.StartControl;
            showEventArg.RoutedEvent = LoadControl; RaiseEvent(showEventArg);
        }

        #endregion Helper

        #endregion Methods
    }
}
