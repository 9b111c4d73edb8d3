/*
 * Shows recurring-document schedules in a searchable grid and lets the user edit, recalculate,
 * book or delete the selected one. DataBind loads every schedule from a short-lived DalContainer
 * into MainData. SearchInContext filters MainData into a new default collection view and sets it
 * as DataContext, and GetCurrentItem reads the current row from that view, so every handler acts
 * on whatever row is current there. Opening the Details tab (index 2) runs BerrechneItem, which
 * lists the pending repetitions and their total, and RefreshReport, which renders the selected
 * document. Editing a field clears that list and disables booking until Berechnen writes the
 * fields back through MapItem and recalculates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.IO;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using System.Data;
using DevExpress.Xpf.Docking;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.SubControls;
using EasyFirma.UserControls.ViewItems;
using System.Data.Entity;
using System.ServiceModel;

namespace EasyFirma.UserControls
{
    public partial class WiederholungenUserControl : UserControl
    {
        #region Events

        /// <summary>
        /// Bubbling routed event through which this control asks a parent to load another control;
        /// ShowControl exposes it as a CLR event, and NavigateHome and HlZumDokumentClick raise it
        /// with ShowEventsArgs.
        /// </summary>
        public static RoutedEvent LoadControl = EventManager.RegisterRoutedEvent("LoadControl", RoutingStrategy.Bubble, typeof(ShowEventHandler), typeof(WiederholungenUserControl));

        public event ShowEventHandler ShowControl
        {
            add { AddHandler(LoadControl, value); }
            remove { RemoveHandler(LoadControl, value); }
        }

        #endregion

        #region const

        /// <summary>
        /// File names resolved through GetSettingsPath by SaveLayout and RestoreLayout: the first
        /// holds the Details dock layout, the second the overview grid layout.
        /// </summary>
        public const string ControlLayoutSaveFilenameK = "WiederholungenControlLayout.xml";
        public const string MainGridLayoutSaveFilenameK = "WiederholungenGridLayout.xml";
        #endregion

        #region Felder

        /// <summary>
        /// Gibt an ob die darzustellenden Daten verändert worden sind.
        /// </summary>
        private bool isDirty;

        /// <summary>
        /// Set by Init and by every change of the current row; tells the Details tab to rebuild the
        /// preview even when a model already exists. RefreshReport clears it once a report has been
        /// initialized.
        /// </summary>
        private bool hasToRefresh = true;
            
        /// <summary>
        /// Stays false until Init has run; before that, tab changes are ignored and SearchInContext
        /// does not copy the grid layout.
        /// </summary>
        private bool isInit;

         /// <summary>
         /// Debounce timer for the search box. Every edit restarts it, and only its tick runs the
         /// search. UserControlLoaded sets its interval and handler.
         /// </summary>
         private DispatcherTimer mainTimer = new DispatcherTimer();

        #endregion

        #region Properties

        /// <summary>
        /// Typed view over the current collection view, or null before the first search; used to
        /// find a row by Id when reselecting after a new filter.
        /// </summary>
        private IEnumerable<WiederholungsViewItem> MainViewData
        {
            get { return mainView == null ? null : mainView.Cast<WiederholungsViewItem>(); }
        }

        /// <summary>
        /// Unfiltered schedules from the last DataBind. Searches filter this list, so changed
        /// database values only appear after DataBind reloads it.
        /// </summary>
        private List<WiederholungsViewItem> MainData { get; set; }

        private ICollectionView mainView;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializiert eine neue Instanz der <see cref="WiederholungenUserControl"/> Klasse.
        /// </summary>
        public WiederholungenUserControl()
        {
            InitializeComponent();
        }

        #endregion

        #region IUserControlEvents

        /// <summary>
        /// Loads data and prepares the preview with the saved zoom. It selects the overview tab
        /// (index 1) before isInit is set, so the tab handler returns early for that switch. For
        /// ActionOpen the requested row is made current first, and the later switch to Details, now
        /// with isInit true, computes and previews it.
        /// </summary>
        public void Init(ShowEventsArgs pEventsArgs)
        {
            Common.Dbg("Init: " + pEventsArgs + " Action=" + pEventsArgs.Action);
            DataBind();

            this.detailsVorschau.Init();

            if (this.detailsVorschau.documentPreview.Model != null)
            {
                this.detailsVorschau.documentPreview.Model.Zoom = Properties.Settings.Default.DetailsDocumentPreviewZoom;
            }

            this.PanelsDocumentGroup.SelectedTabIndex = 1;

            isInit = true;

            // Only ActionOpen changes anything here; every other action leaves the overview tab
            // shown.
            switch (pEventsArgs.Action)
            {
                case ControlAction.ActionOpen:
                    SetCurrentItem(pEventsArgs.OpenId);
                    this.PanelsDocumentGroup.SelectedTabIndex = 2;
                    break;

                case ControlAction.ActionNeu:
                    break;

                case ControlAction.ActionAlle:
                    break;

                case ControlAction.ActionLetzte:
                    break;

                case ControlAction.ActionKundenId:
                    break;

                case ControlAction.ActionBackWithSelectedKunde:
                    break;

                case ControlAction.ActionBackWithSelectedProdukt:
                    break;
            }
            // Forces the next visit to the Details tab to render the preview again.
            hasToRefresh = true;
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Does nothing in the designer; otherwise restores the saved layouts and sets up the
        /// search timer.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            RestoreLayout();

            // The five-argument TimeSpan takes days, hours, minutes, seconds and milliseconds, so
            // the setting is read as milliseconds: 500 gives half a second.
            mainTimer.Interval = new TimeSpan(0, 0, 0, 0, Properties.Settings.Default.InputTimerDeleay);
            mainTimer.Tick += MainTimerTick;
        }

        /// <summary>
        /// Renders the source document of the current schedule and reads it from the database
        /// (pNotUseDB false). It does nothing when no row or no document exists.
        /// </summary>
        private void RefreshReport()
        {
            var currentItem = GetCurrentItem();

            if (currentItem != null)
            {
                var item = currentItem.Dokument;

                if (item != null)
                {
                    RefreshReport(item, false);
                }
            }
        }

        /// <summary>
        /// A null document clears the preview. Outside the Details tab the method returns without
        /// clearing hasToRefresh, so the next visit renders again. The report template for the
        /// document type is filled, attached to the preview and given a one-entry data source, and
        /// only then built. The page index is restored when it still exists: a user on index 2
        /// keeps that page if the new document has 3 pages, but not if it has 2.
        /// </summary>
        private void RefreshReport(Dokument pDokument, bool pNotUseDB)
        {
            Common.Dbg("RefreshReport 1");

            if (pDokument == null)
            {
                this.detailsVorschau.documentPreview.Model = null;
                return;
            }
            
            if (this.PanelsDocumentGroup.SelectedTabIndex != 2)
            {
                return;
            }

            if (pDokument.Typ != null)
            {
                var report = Reports.ReportHelper.ReadReport((DokumentTyp)pDokument.Typ);

                Common.Dbg("RefreshReport 2");

                WiederholungDal.SetReportData(pDokument, report);

                this.detailsVorschau.InitReport(report);
                this.hasToRefresh = false;

                Common.Dbg("RefreshReport 3");

                // The data source holds a single entry built from the document.
                report.DataSource = new Reports.DataSources.ReportDokumentDataSource
                {
                    pDokument.GenerateReportDokument(pNotUseDB, null,null,null, true)
                };

                Common.Dbg("RefreshReport 4");

                var model = this.detailsVorschau.documentPreview.Model as DevExpress.Xpf.Printing.IDocumentPreviewModel;

                if (model != null)
                {
                    // Read before CreateDocument, because building the document can move the
                    // preview's page position; index 0 is never restored.
                    var page = model.CurrentPageIndex;

                    report.CreateDocument(false);

                    if (page > 0 && model.PageCount > page)
                    {
                        model.CurrentPageIndex = page;
                    }
                }
            }
            Common.Dbg("RefreshReport 5");
        }

        /// <summary>
        /// The filter runs in memory after ToList and inside the using block, so the context is
        /// still open while each Dokument is read. Type values 6 and 99 and untyped documents are
        /// excluded, and rows are sorted by Von, newest first. When pId is given, that row is made
        /// current after the search.
        /// </summary>
        private void DataBind(Guid? pId = null)
        {
            using (DalContainer dalContainer = new DalContainer())
            {
                this.MainData = dalContainer.Wiederholungen.ToList()
                    .Where(x => x.Dokument.Typ.HasValue && x.Dokument.Typ.Value != (int)DokumentTyp.Vertrag && x.Dokument.Typ.Value != (int)DokumentTyp.NotForPrint)
                    .OrderByDescending(x => x.Von)
                    .Select
                    (
                        x => new WiederholungsViewItem(x)
                    ).ToList();

                // SortId keeps the load position, so 0 is the newest Von. OffeneWiederholungen is
                // the count of documents that CalculateWiederholungen returns for the row.
                for (int i=0;i < this.MainData.Count;i++)
                {
                    this.MainData[i].SortId = i;
            
                    this.MainData[i].DokumentTypName = MainData[i].DokumentTyp.GetDokumentName();

                    this.MainData[i].OffeneWiederholungen = WiederholungDal.CalculateWiederholungen(this.MainData[i]).Count;
                }

                var kundenDalItems = dalContainer.Kunden.ToList();
                this.cbKundengruppe.ItemsSource = EinstellungCache.GetGruppen(kundenDalItems);
                this.cbIntervalTyp.ItemsSource = EinstellungCache.GetWiederholungIntervalTypen();
                this.cbInterval.ItemsSource = EinstellungCache.GetInterval();
            }
            // Applies the current search text to the reloaded data and tries to keep the
            // previously current row.
            SearchInContext(tbSearch.Text);

            if (pId.HasValue)
            {
                SetCurrentItem(pId);
            }
            this.isDirty = false;
        }

        /// <summary>
        /// Opens the report designer for the current document type, falling back to Internal, then
        /// renders the preview again so template changes show.
        /// </summary>
        private void EditVorlageClick(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            Reports.ReportHelper.LoadReportDesigner(GetCurrentDokuemntTyp(), null);

            var item = GetCurrentItem();
            if (item != null)
            {
                RefreshReport(item.Dokument, false);
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Tab 0 navigates home through NavigateHome, which raises LoadControl only if
        /// CanLeaveOrClose allows it. For tab 2 the handler detaches itself while it calculates and
        /// renders, so tab changes made during that work do not re-enter it, and it attaches itself
        /// again afterwards.
        /// </summary>
        private void PanelsDocumentGroupSelectedItemChanged(object sender, DevExpress.Xpf.Docking.Base.SelectedItemChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            if (!isInit)
            {
                return;
            }

            var group = sender as DevExpress.Xpf.Docking.DocumentGroup;
            if (group != null && isInit)
            {
                if (group.SelectedTabIndex == 0)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    NavigateHome();
                    Mouse.OverrideCursor = null;
                }

                if (group.SelectedTabIndex == 2)
                {
                    Mouse.OverrideCursor = Cursors.Wait;

                    this.PanelsDocumentGroup.SelectedItemChanged -= PanelsDocumentGroupSelectedItemChanged;
                    this.BerrechneItem(GetCurrentItem());
                    // Renders only when there is no preview yet or the current row changed, so
                    // returning to the same row reuses the existing rendering.
                    if (this.detailsVorschau.documentPreview.Model == null || hasToRefresh)
                    {
                        RefreshReport();
                    }

                    this.PanelsDocumentGroup.SelectedItemChanged += PanelsDocumentGroupSelectedItemChanged;
                    Mouse.OverrideCursor = null;
                }
            }
        }

        /// <summary>
        /// Selecting a pending repetition previews that generated document instead of the source
        /// document. BerrechneItem detaches this handler while it replaces the list, so loading the
        /// list renders nothing.
        /// </summary>
        private void VorschauListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            var dokument = this.vorschauListBox.SelectedItem as Dokument;

            if (dokument != null)
            {
                RefreshReport(dokument, false);
            }

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// A user edit makes the computed list stale, so the list and its text are cleared and
        /// Buchen is disabled until Berechnen runs. The focus check skips changes made by the
        /// OneWay bindings when the current row changes, because those editors do not hold keyboard
        /// focus.
        /// </summary>
        private void EditValueChangedUserInput(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            var ui = sender as UIElement;
            if (ui != null && ui.IsKeyboardFocusWithin)
            {
                vorschauListBox.ItemsSource = null;
                vorschauInfoText.Text = string.Empty;
                this.BtnBuchen.IsEnabled = false;
            }
        }

        /// <summary>
        /// Radio-button clicks come from the user, so this variant clears the list without a focus
        /// check.
        /// </summary>
        private void EditValueChangedUserInputRouted(object sender, RoutedEventArgs e)
        {
            vorschauListBox.ItemsSource = null;
            vorschauInfoText.Text = string.Empty;
            this.BtnBuchen.IsEnabled = false;
        }

        private void NavigateHome()
        {
            if (!this.CanLeaveOrClose(false))
            {
                return;
            }
            ShowEventsArgs args = new ShowEventsArgs { ControlType = ControlType.StartControl, RoutedEvent = LoadControl };

            RaiseEvent(args);
         }

        /// <summary>
        /// Always saves the layout first. When isDirty is set, Yes runs BtnBuchenClick, No drops
        /// the changes, and both return true; Cancel returns false and leaves the flag set. Any
        /// other answer also returns true.
        /// </summary>
        private bool CanLeaveOrClose(bool pShowCancel  = true)
        {
            SaveLayout();

            if (isDirty)
            {
                MessageBoxResult result = Common.GetQuestionSaveResult(pShowCancel);

                if (result == MessageBoxResult.Yes)
                {
                    this.BtnBuchenClick(this, null);
                       isDirty = false; 
                    return true;
                }
                if (result == MessageBoxResult.No)
                {
                    isDirty = false; 
                    return true;
                }

                if (result == MessageBoxResult.Cancel)
                {
                        return false;
                   }
            }
            return true;
        }

        /// <summary>
        /// Returns null unless DataContext is a ListCollectionView, which is the type
        /// CollectionViewSource.GetDefaultView returns for the List set by SearchInContext.
        /// </summary>
        private WiederholungsViewItem GetCurrentItem()
        {
            if (this.DataContext != null && this.DataContext is ListCollectionView)
            {
                return (this.DataContext as ListCollectionView).CurrentItem as WiederholungsViewItem;
            }
            return null;
        }

        /// <summary>
        /// Does nothing for a null id. When no row has the id, FirstOrDefault yields null and that
        /// null is passed to MoveCurrentTo.
        /// </summary>
        private void SetCurrentItem(Guid? openId)
        {
            if (openId.HasValue)
            {
                if (this.DataContext != null && this.DataContext is ListCollectionView)
                {
                    (this.DataContext as ListCollectionView).MoveCurrentTo(
                        (this.DataContext as ListCollectionView).Cast<WiederholungsViewItem>().FirstOrDefault(x => x.Id == openId));
                }
            }
        }

        /// <summary>
        /// Falls back to DokumentTyp.Internal when there is no current row or it has no type.
        /// </summary>
        private DokumentTyp GetCurrentDokuemntTyp()
        {
            var item = GetCurrentItem();
            if (item != null && item.DokumentTyp != null)
            {
                return (DokumentTyp)item.DokumentTyp.Value;
            }
            return DokumentTyp.Internal;
        }

        /// <summary>
        /// Copies the detail editors onto the entity. Any exception is wrapped with a German
        /// message and rethrown, so on success the method always returns true.
        /// </summary>
        private bool MapItem(Wiederholung dalItem)
        {
            try
            {
                dalItem.IstAktiv = cbIstAktiv.IsChecked.GetValueOrDefault(false);
                dalItem.Betreff = tbBetreff.Text;
                   
                // Reset first so that text that is not a number stores null rather than the old
                // count.
                dalItem.LetzteBisAnzahl = null;
                int parsed;
                if (int.TryParse(this.tbLetzteBisAnzahl.Text, out parsed))
                {
                    dalItem.LetzteBisAnzahl = parsed;
                }
                dalItem.LetzteBisDatum = this.cbLetzteBisDatum.EditValue as DateTime?;

                if (dalItem.LetzteBisDatum != null)
                {
                    // Drops the time part: 14:30 on a given day is stored as midnight of that day.
                    dalItem.LetzteBisDatum = dalItem.LetzteBisDatum.Value.Date;
                }

                // The group is stored only while the checkbox is ticked; otherwise the schedule
                // has no customer group.
                if (this.ckKundengruppe.IsChecked.GetValueOrDefault(false))
                {
                    dalItem.KundenGruppe = this.cbKundengruppe.Text;
                }
                else
                {
                    dalItem.KundenGruppe = null;
                }

                dalItem.Von = this.tbVonDatum.EditValue as DateTime?;

                // Text that is not a number, such as an empty box, falls back to an interval of 1.
                if (int.TryParse(this.cbInterval.Text, out parsed))
                {
                    dalItem.Interval = parsed;
                }
                else
                {
                    dalItem.Interval = 1;
                }
                dalItem.IntervalTyp = this.cbIntervalTyp.Text;

                // The chosen radio button sets the end mode. With Bis zum, Typ is 1 and the end
                // date is stored, while BisAnzahl keeps its old value. Otherwise Typ is 0, the
                // count is parsed with 1 as fallback, and BisDatum is cleared.
                if (this.rbBisZum.IsChecked.GetValueOrDefault(false))
                {
                    dalItem.BisDatum = this.cbBisDatum.EditValue as DateTime?;
                    dalItem.Typ = (int)WiederholungsTyp.BisDatum;
                }
                else
                {
                    dalItem.Typ = (int)WiederholungsTyp.BisAnzahl;

                    if (int.TryParse(this.cbBisAnzahl.Text, out parsed))
                    {
                        dalItem.BisAnzahl = parsed;
                    }
                    else
                    {
                        dalItem.BisAnzahl = 1;
                    }
                    dalItem.BisDatum = null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Fehler bei MapItem", ex);
            }
            return true;
        }

        /// <summary>
        /// Computes the pending documents with CalculateWiederholungen and shows them with their
        /// gross total, counting missing prices as 0. Three documents at 119.00, 119.00 and no
        /// price give "3" and 238.00 in the local currency format. The selection handler is
        /// detached while the list is replaced and cleared, so no preview is rendered.
        /// </summary>
        private void BerrechneItem(WiederholungsViewItem item)
        {
            if (item == null)
            {
                return;
            }
            var liste = WiederholungDal.CalculateWiederholungen(item);
            this.vorschauListBox.SelectionChanged -= VorschauListBoxSelectionChanged;
            this.vorschauListBox.ItemsSource = liste;

            var betrag = liste.Sum(x => x.GesamtPreisBrutto.GetValueOrDefault(0));

            vorschauInfoText.Text = string.Empty;

            if (liste.Count > 0)
            {
                vorschauInfoText.Text = string.Format("Insgesamt sind {0} Dokument zu insgesamt {1:c2} zu wiederholen", liste.Count, betrag);
            }
            vorschauListBox.SelectedItem = null;
            this.vorschauListBox.SelectionChanged += VorschauListBoxSelectionChanged;
        }

        /// <summary>
        /// The dock and grid layouts are written only when the SaveLayout setting is on. The
        /// preview zoom is kept whenever a model exists and is saved on every call, and Init reads
        /// it back.
        /// </summary>
        private void SaveLayout()
        {
            if (Properties.Settings.Default.SaveLayout)
            {
                this.mainDockLayoutManager.SaveLayoutToXml(ControlLayoutSaveFilenameK.GetSettingsPath());
                this.mainDataGrid.SaveLayoutToXml(MainGridLayoutSaveFilenameK.GetSettingsPath());
            }
            if (this.detailsVorschau.documentPreview != null && this.detailsVorschau.documentPreview.Model != null)
            {
                Properties.Settings.Default.DetailsDocumentPreviewZoom = this.detailsVorschau.documentPreview.Model.Zoom;
            }
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Each file is checked first, so a missing saved layout leaves the XAML defaults in place.
        /// </summary>
        private void RestoreLayout()
        {
            if (Properties.Settings.Default.RestoreLayout)
            {
                if (File.Exists(ControlLayoutSaveFilenameK.GetSettingsPath()))
                {
                    this.mainDockLayoutManager.RestoreLayoutFromXml(ControlLayoutSaveFilenameK.GetSettingsPath());
                }
                if (File.Exists(MainGridLayoutSaveFilenameK.GetSettingsPath()))
                {
                    this.mainDataGrid.RestoreLayoutFromXml(MainGridLayoutSaveFilenameK.GetSettingsPath());
                }
            }
        }

        /// <summary>
        /// Remembers the current row, filters MainData and replaces DataContext with a new default
        /// view. Once isInit is set, the grid layout is copied through a memory stream around that
        /// swap, so the column setup in use before the search is reapplied. CurrentChanging is
        /// moved from the old view to the new one, so only the live view marks hasToRefresh. The
        /// remembered row is reselected by Id; if the filter removed it, the first match becomes
        /// current.
        /// </summary>
        private void SearchInContext(string pSearch)
        {
            WiederholungsViewItem selectedItem = null;

            if (this.DataContext != null)
            {
                selectedItem = GetCurrentItem();
            }

            var result = Helpers.SearchInWiederholungen(pSearch, this.MainData, null, null).ToList();

            using (var verlaufMemory = new MemoryStream())
            {
                if (mainView != null)
                {
                    mainView.CurrentChanging -= MainViewCurrentChanging;
                }

                if (isInit)
                {
                    mainDataGrid.SaveLayoutToStream(verlaufMemory);
                }
                mainView = CollectionViewSource.GetDefaultView(result);
                this.DataContext = mainView;

                if (isInit)
                {
                    verlaufMemory.Position = 0;
                    mainDataGrid.RestoreLayoutFromStream(verlaufMemory);
                }
                mainView.CurrentChanging += MainViewCurrentChanging;

                if (selectedItem != null)
                {
                    mainView.MoveCurrentTo(MainViewData.FirstOrDefault(x => x.Id == selectedItem.Id));

                    if (mainView.CurrentItem == null)
                    {
                        mainView.MoveCurrentToFirst();
                    }
                }
                else
                {
                    mainView.MoveCurrentToFirst();
                }
            }

            vorschauListBox.SelectedItem = null;
        }

        #endregion

        /// <summary>
        /// Any change of the current row makes the rendered preview stale.
        /// </summary>
        private void MainViewCurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            hasToRefresh = true;
        }

        /// <summary>
        /// Stop and then Start restarts the full interval, so five quick keystrokes inside one
        /// interval lead to a single search.
        /// </summary>
        private void TbSearchEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            this.mainTimer.Stop();
            this.mainTimer.Start();
        }

        /// <summary>
        /// Stops the timer so that each burst of typing searches only once.
        /// </summary>
        private void MainTimerTick(object sender, EventArgs e)
        {
            this.mainTimer.Stop();
            SearchInContext(tbSearch.Text);
        }
        /// <summary>
        /// Only clears the text; the search then goes through the edit-value handler and the timer,
        /// as it does for typing.
        /// </summary>
        private void BtnDokumenteSerachClick(object sender, RoutedEventArgs e)
        {
            tbSearch.Text = string.Empty;
        }

        /// <summary>
        /// Asks for confirmation with the document name and number, then deletes the schedule by Id
        /// in a new context. DataBind reloads the list even when the answer is No. An early return
        /// still passes through finally, which resets the cursor.
        /// </summary>
        private void BtnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var item = GetCurrentItem();

                if (item == null)
                {
                    return;
                }

                string frage = string.Format("Sind Sie sicher die Wiederholung des Dokuments \"{0}\" mit der Nummer \"{1}\" zu löschen?", item.DokumentName, item.DokumentNummer);

                MessageBoxResult result = MessageBox.Show(frage, "Wiederholung löschen?", MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    using (DalContainer dalContainer = new DalContainer())
                    {
                        var toBeDelete = dalContainer.Wiederholungen.FirstOrDefault(x => x.ID == item.Id);

                        dalContainer.DeleteObject(toBeDelete);

                        dalContainer.SaveChanges();
                    }
                }
                DataBind();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Wired to the Berechnen button. It loads the entity, copies the editors onto it through
        /// MapItem and saves it. It then recalculates from the saved entity, reloads the list with
        /// that row current, refreshes the cache and renders the preview. Buchen is enabled only at
        /// the end, when the list matches the saved values.
        /// </summary>
        private void BtnSaveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var item = GetCurrentItem();

                if (item == null)
                {
                    return;
                }

                using (DalContainer dalContainer = new DalContainer())
                {
                    var dalItem = dalContainer.Wiederholungen.FirstOrDefault(x => x.ID == item.Id);

                    if (MapItem(dalItem))
                    {
                        dalContainer.SaveChanges();
                    }
                    BerrechneItem(new WiederholungsViewItem(dalItem));

                    if (dalItem != null)
                        DataBind(dalItem.ID);
                }
                EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Wiederholungen);

                RefreshReport();

                this.BtnBuchen.IsEnabled = true;
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Needs a non-empty pending list and a current row. The list and the schedule Id go to the
        /// progress window, which is shown modally and owned by this control's window. Afterwards
        /// the data is reloaded with the same row current, and the list and preview are rebuilt.
        /// </summary>
        private void BtnBuchenClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                if (this.vorschauListBox.ItemsSource == null || this.vorschauListBox.ItemsSource.Cast<Dokument>().Count() == 0)
                {
                    return;
                }

                if (GetCurrentItem() == null)
                {
                    return;
                }

                // The Id is taken before the dialog opens, because DataBind replaces every view
                // item and the row must be found again by Id.
                var currentId = GetCurrentItem().Id;

                var view = new Forms.WiederholungProgressWindow((IEnumerable<Dokument>)this.vorschauListBox.ItemsSource, currentId);

                view.Owner = Window.GetWindow(this);

                view.ShowDialog();

                Mouse.OverrideCursor = Cursors.Wait;

                DataBind(currentId);

                BerrechneItem(GetCurrentItem());

                RefreshReport();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Asks the parent to open the source document: the control type follows from the document
        /// type, and the action is ActionOpen with the document's ID.
        /// </summary>
        private void HlZumDokumentClick(object pSender, RoutedEventArgs pE)

        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var item = GetCurrentItem();

                if (item != null  && item.Dokument != null)
                {
                    ShowEventsArgs showEventsArgs = new ShowEventsArgs { ControlType = Helpers.GetUserControlName((DokumentTyp)item.DokumentTyp.Value), Action = ControlAction.ActionOpen, OpenId = item.Dokument.ID, RoutedEvent = LoadControl };

                    RaiseEvent(showEventsArgs);
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Refreshes the grid, then switches to the Details tab, and the tab handler computes and
        /// renders the current row.
        /// </summary>
        private void MainGridMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try 
            { 
                Mouse.OverrideCursor = Cursors.Wait;
                this.mainDataGrid.RefreshData();

                this.PanelsDocumentGroup.SelectedTabIndex = 2;
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }
    }
}
