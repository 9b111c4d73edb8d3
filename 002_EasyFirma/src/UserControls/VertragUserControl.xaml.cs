/*
 * Drives the contracts screen: a search-filtered grid of contracts with a checkbox selection, and
 * a second tab that turns the selected contracts into due billing positions and then into
 * invoices. Contracts are read through VertragsDal into _VertägeList, which backs the collection
 * view that the grid binds to through DataContext. The checkbox column is unbound and kept in
 * selectedValues by contract ID, so it survives every rebind. GetSelectedItems is the shared entry
 * point for delete, calculation, invoicing and price update, and falls back to the current row
 * when nothing is checked. Kalkulieren fills _mainDataListBuchungen from the billing date and each
 * contract's VerrechnetBis, and BtnVerrechnenClick consumes exactly that list, so a calculation
 * must run before invoices can be created. Other screens are opened by raising the bubbling
 * LoadControl event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Docking.Base;
using EasyFirma.Dal;
using EasyFirma.Forms;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.UserControls
{
    /// <summary>
    /// Interaction logic for VertragUserControl.xaml
    /// </summary>
    public partial class VertragUserControl : UserControl
    {

        /// <summary>
        /// Bubbling routed event through which this screen asks its host to show another screen;
        /// NavigateHome and BtnVerrechnenClick raise it with a ShowEventsArgs whose ControlType
        /// names the target.
        /// </summary>
        public static RoutedEvent LoadControl = EventManager.RegisterRoutedEvent("LoadControl", RoutingStrategy.Bubble, typeof(ShowEventHandler), typeof(VertragUserControl));

        public const string ControlLayoutSaveFilenameK = "VertragUserControlLayout.xml";

        /// <summary>
        /// File name of the saved grid layout; SaveLayout and RestoreLayout resolve it with
        /// GetSettingsPath before writing or reading it.
        /// </summary>
        public const string MainGridLayoutSaveFilenameK = "VertragUserControlGridLayout.xml";

        /// <summary>
        /// List to decorate the filtered <see cref="List{VertragViewItem}"/>
        /// </summary>
        List<VertragViewItem> _mainDataList;

        /// <summary>
        /// Collection behind the contract grid's view. The view is built over this one instance
        /// once, and DataBind hands it fresh rows through Refresh instead of replacing it.
        /// </summary>
        SolmeRelList<VertragViewItem> _VertägeList;

        /// <summary>
        /// View over _VertägeList that the contract grid binds to; it supplies the current row for
        /// GetCurrentItem and the rows for GetVisibleRows.
        /// </summary>
        private readonly ICollectionView view;

        /// <summary>
        /// Checkbox state of the unbound Selected column, keyed by contract ID. SetIsSelected
        /// stores only true entries and removes unchecked ones, so the keys are exactly the checked
        /// contracts. Keying by ID lets the marks survive DataBind, which replaces the row objects.
        /// </summary>
        Dictionary<Guid, Boolean> selectedValues = new Dictionary<Guid, Boolean>();

        /// <summary>
        /// Billing positions from the last Kalkulieren run, one per contract position and period.
        /// BtnVerrechnenClick builds invoices from this list as it stands, not from the current
        /// selection.
        /// </summary>
        List<VertragsPositionViewItem> _mainDataListBuchungen = new List<VertragsPositionViewItem>();
        /// <summary>
        /// Backing list for the positions grid; Kalkulieren passes it the new contents through
        /// Refresh.
        /// </summary>
        SolmeRelList<VertragsPositionViewItem> _BuchungenList;

        /// <summary>
        /// Debounce timer for the search box: each edit restarts it, and only its tick triggers the
        /// database read.
        /// </summary>
        System.Windows.Threading.DispatcherTimer mainTimer = new System.Windows.Threading.DispatcherTimer();

        /// <summary>
        /// Becomes true at the end of Init. Until then PanelsDocumentGroupSelectedItemChanged
        /// ignores tab changes, so no rebind or calculation runs while the control is being set up.
        /// </summary>
        bool isInit = false;

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public VertragUserControl()
        {
            // Must run first, because mainDataGridBuchung, used below, is created by it.
            InitializeComponent();

            _VertägeList = new SolmeRelList<VertragViewItem>(new List<VertragViewItem>());

            // The view is created once over the same _VertägeList instance; later refreshes go
            // through that list, so neither the view nor the DataContext needs replacing.
            var cv = new ListCollectionView(_VertägeList);
            view = cv;

            // The grid's ItemsSource binds to {Binding}, so setting DataContext to the view is
            // what feeds the contract grid.
            this.DataContext = cv;

            _BuchungenList = new SolmeRelList<VertragsPositionViewItem>(new List<VertragsPositionViewItem>());
            // The positions grid gets its own view over _BuchungenList, independent of the
            // contract view.
            mainDataGridBuchung.ItemsSource = new ListCollectionView(_BuchungenList);
        }

        /// <summary>
        /// Exposes LoadControl as a CLR event so a host can subscribe in the usual way; add and
        /// remove go straight to the routed handler store.
        /// </summary>
        public event ShowEventHandler ShowControl
        {
            add { AddHandler(LoadControl, value); }
            remove { RemoveHandler(LoadControl, value); }
        }

        /// <summary>
        /// Called by the host when the screen is shown: reads the contracts, checks every visible
        /// row and switches to the contract list tab.
        /// </summary>
        public void Init(ShowEventsArgs pEventsArgs)
        {
            Common.Dbg("Init: " + pEventsArgs + " Action=" + pEventsArgs.Action);

            // Rows must exist before the select-all below, because it walks the grid's visible
            // rows.
            DataBind();

            MiAuswahlAlleClick(this, new RoutedEventArgs());

            // isInit is set only after the tab switch, so a SelectedItemChanged raised by this
            // switch returns early instead of rebinding a second time.
            PanelsDocumentGroup.SelectedTabIndex = 1;
            isInit = true;
        }

        void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            RestoreLayout();

            // The interval is the InputTimerDeleay setting read as milliseconds; for example, 500
            // means a search runs half a second after the last keystroke.
            mainTimer.Interval = new TimeSpan(0, 0, 0, 0, Properties.Settings.Default.InputTimerDeleay);
            mainTimer.Tick += MainTimerTick;
        }

        /// <summary>
        /// Rebinds and then restores the current row by ID, because the rebind replaces all row
        /// objects.
        /// </summary>
        void DataBind(Guid? pID)
        {
            DataBind();
            SetCurrentVertrag(pID);
        }

        /// <summary>
        /// Used by the edit and price flows: keeps the given contract current when there is one,
        /// otherwise only rebinds.
        /// </summary>
        void DataBind(VertragViewItem pItem)
        {
            if (pItem != null)
            {
                DataBind(pItem.ID);
            }
            else
            {
                DataBind();
            }
        }

        void DataBind()
        {
            // Reads the contracts that match the search text and orders them by Nummer descending,
            // so the highest number is listed first. The result is kept in _mainDataList, which
            // BtnDeleteClick uses to derive the next contract number.
            _mainDataList = (VertragsDal.Read(tbSearch.Text).OrderByDescending(x => x.Nummer)).ToList();
            _VertägeList.Refresh(_mainDataList);
        }

        void SetCurrentVertrag(Guid? pID)
        {
            // Looks the ID up among the rows in the view; if no row matches, including when pID is
            // null, null is passed to MoveCurrentTo.
            view.MoveCurrentTo(view.Cast<VertragViewItem>().Where(x => x.ID == pID).FirstOrDefault());
        }

        #region Bedienung

        /// <summary>
        /// Item selected (DocumentGroup)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PanelsDocumentGroupSelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            if (!isInit)
            {
                return;
            }

            DevExpress.Xpf.Docking.DocumentGroup lControl = sender as DevExpress.Xpf.Docking.DocumentGroup;

            if (lControl != null && isInit)
            {
                // Case of Home
                if (lControl.SelectedTabIndex == 0)
                {
                    // Shows the wait cursor around NavigateHome, which saves layout and settings
                    // before raising the navigation event.
                    Mouse.OverrideCursor = Cursors.Wait;
                    NavigateHome();
                    Mouse.OverrideCursor = null;
                }

                // Case Vertragsliste
                if (lControl.SelectedTabIndex == 1)
                {
                    // Returning to the list rereads the contracts, so changes made by invoicing or
                    // editing appear.
                    DataBind();
                }

                // Case Rechnung erstellen
                if (lControl.SelectedTabIndex == 2)
                {
                    // The billing date defaults to today only when it is empty, so a date the user
                    // picked earlier is kept across tab switches; the calculation then runs at
                    // once for the selected contracts.
                    if (deVerrechnungsDatum.EditValue == null)
                    {
                        deVerrechnungsDatum.EditValue = DateTime.Now.Date; 
                    }
                    Kalkulieren();
                }


            }
        }

        /// <summary>
        /// wechselt zur Startseite
        /// </summary>
        void NavigateHome()
        {
            // CanLeaveOrClose saves layout and settings and always returns true, so the
            // StartControl request is always raised.
            if (CanLeaveOrClose(false))
            {
                ShowEventsArgs lEvent = new ShowEventsArgs() { ControlType = ControlType.StartControl, RoutedEvent = LoadControl };
                RaiseEvent(lEvent);
            }
        }

        /// <summary>
        /// Determinates, whether current control can be left / exited
        /// </summary>
        bool CanLeaveOrClose(bool pShowCancel)
        {
            SaveLayout();
            return true;
        }

        /// <summary>
        /// Ermittelt das aktuelle Element des DataGrids. Wenn keines ermittelt werden konnte, ist das <see cref="VertragViewItem"/> null.
        /// </summary>
        /// <returns><see cref="VertragViewItem"/></returns>
        VertragViewItem GetCurrentItem()
        {
            // The view's CurrentItem, or null when there is no current row or it is not a
            // VertragViewItem.
            return view.CurrentItem as VertragViewItem;
        }

        /// <summary>
        /// Ermittelt alle, die im GUI ausgewählt sind, sortiert nach Nummer
        /// </summary>
        /// <remarks>
        /// Wenn nichts ausgewählt ist, so wird das aktuelle Element gewählt
        /// </remarks>
        /// <returns><see cref="List{VertragViewItem}"/></returns>
        List<VertragViewItem> GetSelectedItems()
        {
            List<VertragViewItem> lItemList = new List<VertragViewItem>();

            // Checked IDs are resolved against the visible rows only, so contracts that are
            // checked but absent from the current search result are left out. Their marks stay in
            // selectedValues and count again once the rows reappear.
            foreach (Guid lGuid in selectedValues.Keys)
            {
                VertragViewItem lExistingItem = GetVisibleRows().Where(x => x.ID == lGuid).FirstOrDefault();
                if (lExistingItem != null)
                {
                    lItemList.Add(lExistingItem);
                }
            }

            lItemList = lItemList.Intersect(GetVisibleRows()).ToList();
            // When nothing checked is visible, the current row stands in, so single-row actions
            // work without ticking a box. An empty list comes back only when there is no current
            // row either.
            if (lItemList.Count == 0)
            {
                VertragViewItem item = GetCurrentItem();
                if (item != null)
                {
                    lItemList.Add(item);
                }
            }

            // Sorted ascending by Nummer, which sets the order of delete prompts, billing
            // positions and price messages.
            return lItemList.OrderBy(x => x.Nummer).ToList();
        }

        IEnumerable<VertragViewItem> GetVisibleRows()
        {
            // Enumerates the view rather than _mainDataList; the rows are those read by the last
            // DataBind for the current search text.
            return view.Cast<VertragViewItem>();
        }

        /// <summary>
        /// Speichert den aktuellen Stand des Layouts
        /// </summary>
        void SaveLayout()
        {
            // The grid layout is written only when the SaveLayout setting is on, but application
            // settings and EinstellungCache are saved every time.
            if (Properties.Settings.Default.SaveLayout)
            {
                mainDataGrid.SaveLayoutToXml(MainGridLayoutSaveFilenameK.GetSettingsPath());
            }

            Properties.Settings.Default.Save();
            EinstellungCache.Save();
        }

        /// <summary>
        /// Wiederherstellt den letzten gespeicherten Stand des Layouts
        /// </summary>
        void RestoreLayout()
        {
            if (Properties.Settings.Default.RestoreLayout)
            {
                // Restores only when the setting is enabled and a saved file exists, so the first
                // start keeps the layout defined in XAML.
                if (File.Exists(MainGridLayoutSaveFilenameK.GetSettingsPath()))
                {
                    mainDataGrid.RestoreLayoutFromXml(MainGridLayoutSaveFilenameK.GetSettingsPath());
                }
            }
        }

        /// <summary>
        /// Liest alle Verträge aus Datenbank gefiltert nach Textbox ein
        /// </summary>
        void SearchInContext()
        {
            DataBind();
        }

        void TbSearchEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            // Stop followed by Start resets the countdown, so rapid typing keeps postponing the
            // search until input pauses for one full interval.
            mainTimer.Stop();
            mainTimer.Start();
        }

        void MainTimerTick(object sender, EventArgs e)
        {
            // Stopped first so the search runs once per pause rather than on every interval.
            mainTimer.Stop();
            SearchInContext();
        }

        /// <summary>
        /// setzt die Textsuche zurück
        /// </summary>
        void BtnDokumenteSerachClick(object sender, RoutedEventArgs e)
        {
            tbSearch.Text = string.Empty;
        }

        void MiAuswahlAlleClick(object sender, RoutedEventArgs e)
        {
            // A8tung er muss hier die "internen Werte" setzen
            try
            {
                // SetCellValue on the unbound Selected column comes back through
                // MainDataGridCustomUnboundColumnData with IsSetData, which is how each visible
                // row ends up in selectedValues.
                for (Int32 i = 0; i < mainDataGrid.VisibleRowCount; i++)
                {
                    Int32 lHandle = mainDataGrid.GetRowHandleByVisibleIndex(i);
                    mainDataGrid.SetCellValue(lHandle, "Selected", true);
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }
        void MiAuswahlKeinesClick(object sender, RoutedEventArgs e)
        {
            // A8tung er muss hier die "internen Werte" setzen
            try
            {
                // Unchecks only visible rows; rows outside the current search result keep their
                // marks in selectedValues.
                for (Int32 i = 0; i < mainDataGrid.VisibleRowCount; i++)
                {
                    Int32 lHandle = mainDataGrid.GetRowHandleByVisibleIndex(i);
                    mainDataGrid.SetCellValue(lHandle, "Selected", false);
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        void MiAuswahlInverseClick(object sender, RoutedEventArgs e)
        {
            // A8tung er muss hier die "internen Werte" setzen
            try
            {
                for (Int32 i = 0; i < mainDataGrid.VisibleRowCount; i++)
                {
                    Int32 lHandle = mainDataGrid.GetRowHandleByVisibleIndex(i);
                    VertragViewItem lDataRow = mainDataGrid.GetRow(lHandle) as VertragViewItem;

                    if (lDataRow != null)
                    {
                        // Reads the current mark from selectedValues rather than from the grid
                        // cell and writes the opposite back through the grid, so a checked row
                        // becomes unchecked and the reverse.
                        mainDataGrid.SetCellValue(lHandle, "Selected", !GetIsSelected(lDataRow.ID));
                    }
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        /// <summary>
        /// Daten zur Anzeige
        /// </summary>
        /// <param name="sender">GridControl</param>
        /// <param name="e">GridColumnDataEventArgs</param>
        void MainDataGridCustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // Selected is an unbound column. The grid requests its value here and reports edits
            // here, and both are mapped through the row's ID onto selectedValues.
            if (e.Column.FieldName == "Selected")
            {
                // The ID comes from the underlying list row, so it is the same Guid that
                // GetSelectedItems later matches.
                Guid lGuid = (Guid)e.GetListSourceFieldValue("ID");
                if (e.IsGetData)
                {
                    e.Value = GetIsSelected(lGuid);
                }
                if (e.IsSetData)
                {
                    SetIsSelected(lGuid, (Boolean)e.Value);
                }
            }
        }

        /// <summary>
        /// Missing keys count as unchecked, so new rows and rows never touched start unchecked.
        /// </summary>
        bool GetIsSelected(Guid key)
        {
            Boolean result;
            if (selectedValues.TryGetValue(key, out result))
            {
                return result;
            }
            return false;
        }

        /// <summary>
        /// Unchecking removes the key instead of storing false, which keeps Keys equal to the
        /// checked set.
        /// </summary>
        void SetIsSelected(Guid key, bool value)
        {
            if (value)
            {
                selectedValues[key] = true;
            }
            else
            {
                selectedValues.Remove(key);
            }
        }

        void BtnNewClick(object sender, RoutedEventArgs e)
        {
            try
            {
                VertragWindow lVertragWindow = new VertragWindow() { Owner = Window.GetWindow(this) };

                // GenerateNew runs before the dialog so the new contract's ID is known afterwards.
                // After the dialog the list is rebound with that contract current and checked.
                VertragViewItem lDokument = lVertragWindow.GenerateNew();

                lVertragWindow.ShowDialog();

                DataBind(lDokument);
                SetIsSelected(lDokument.ID, true);
                // Makes the grid reread its data so the new Selected mark is shown.
                mainDataGrid.RefreshData();
            }
            catch (Exception exx)
            {
                Common.HandleException(exx, true, true);
                Common.ShowExcpeptionMessageBox(exx);
            }
        }

        void BtnDeleteClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                // Deletes the checked visible contracts, or the current one when none is checked.
                VertragViewItem[] lItems = GetSelectedItems().ToArray();
                if (lItems.Length <= 0)
                {
                    return;
                }

                String lMessage = String.Format("Sind Sie sicher\n\n");
                // Long lists are shortened. With MaxDokumentInQuestionBox at 5 and 8 contracts,
                // the names of contracts 1 to 4 are shown, then "...", then the name of contract 8
                // and the total of 8.
                if (lItems.Length > Properties.Settings.Default.MaxDokumentInQuestionBox)
                {
                    for (int i = 0; i < Properties.Settings.Default.MaxDokumentInQuestionBox - 1; i++)
                    {
                        VertragViewItem lItem = lItems[i];
                        lMessage += string.Format("{0}\n", lItem.Name);
                    }

                    lMessage += "...\n";
                    lMessage += lItems[lItems.Length - 1].Name + "\n\n";
                    lMessage += "Insgesamt: " + lItems.Length;
                }
                else
                {
                    for (int i = 0; i < lItems.Length; i++)
                    {
                        var lItem = lItems[i];
                        lMessage += String.Format("{0}\n", lItem.Name);
                    }
                }

                lMessage += "\nzu löschen?";

                MessageBoxResult lResult = MessageBox.Show(lMessage, "Verträge(e) löschen?",MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (lResult != MessageBoxResult.Yes)
                {
                    return;
                }

                Mouse.OverrideCursor = Cursors.Wait;

                // The first selected grid row handle is remembered so that a nearby row can be
                // made current after the rows are reread; with no selection it stays 0.
                int[] lSelectedRowHandles = mainDataGrid.GetSelectedRowHandles();

                int lRowHandle = 0;
                if (lSelectedRowHandles.Any())
                {
                    lRowHandle = lSelectedRowHandles[0];
                }

                foreach (var lDokument in lItems)
                {
                    VertragsDal.Delete(lDokument);
                }

                // Rebinding happens before the next number is computed, so _mainDataList no longer
                // holds the deleted contracts.
                DataBind();

                if (_mainDataList != null && _mainDataList.Count > 0)
                {
                    // The next contract number is the highest Nummer among the reread rows plus
                    // one, with a null Nummer counting as 0. For example, remaining numbers 3 and
                    // 7 give 8, and no rows give 1.
                    EinstellungCache.VertragsNummer = _mainDataList.Max(x => x.Nummer.GetValueOrDefault()) + 1;
                }
                else
                {
                    EinstellungCache.VertragsNummer = 1;
                }
                EinstellungCache.Save();

                // Clamps the remembered handle into the remaining rows: handle 7 with 5 rows left
                // becomes 4, and an empty list yields 0.
                lRowHandle = Math.Max(Math.Min(lRowHandle, view.Cast<VertragViewItem>().Count() - 1), 0);
                mainDataGrid.CurrentItem = mainDataGrid.GetRow(lRowHandle);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        void MainDataGridMouseDoubleClick(object pSender, MouseButtonEventArgs pE)
        {
            try
            {
                // Opens the editor only when there is a current row, then rebinds and keeps that
                // contract current by ID.
                VertragViewItem lItem = GetCurrentItem();

                if (lItem != null)
                {
                    VertragWindow lVertragWindow = new VertragWindow() { Owner = Window.GetWindow(this) };

                    lVertragWindow.Edit(lItem);
                    lVertragWindow.ShowDialog();

                    DataBind(lItem);
                }
            }
            catch (Exception exx)
            {
                Common.HandleException(exx, true, true);
            }

        }

        void BtnVerrechnenClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                // Works on the positions of the last calculation; when there are none, nothing is
                // written.
                if (!_mainDataListBuchungen.Any())
                {
                    MessageBox.Show("Es sind keine Positionen zum Rechnung erstellen vorhanden", "Keine Positionen!");
                    return;
                }

                Mouse.OverrideCursor = Cursors.Wait;

                string lErstellt = string.Empty;

                // All invoices of one run share this context and are saved together by the single
                // SaveChanges below. VerrechnetBis is updated only after that save has returned.
                using (var db = new DalContainer())
                {
                    // Customers are loaded once and then looked up in memory for each group.
                    var Kunden = db.Kunden.ToList();

                    // One invoice per customer: positions are grouped by KundeID, so two contracts
                    // of the same customer end up on one invoice. Their positions keep the order
                    // they have in _mainDataListBuchungen.
                    foreach (var lKundePositionStapel in _mainDataListBuchungen.GroupBy(x => x.KundeID))
                    {
                        var lDokument = DokumentDal.Generate(true, DokumentTyp.Rechnung);
                        // Attached so that the document and the positions added to it are tracked
                        // by this context.
                        db.Attach(lDokument);

                        lErstellt += lDokument.Name + Environment.NewLine;

                        var lKunde = Kunden.FirstOrDefault(x => x.ID == lKundePositionStapel.Key);

                        // Copies the customer's data onto the document; lKunde is null when the
                        // KundeID is not among the loaded customers.
                        WiederholungDal.InsertKundenValuesToDokument(lKunde, lDokument);

                        for (int i = 0; i < lKundePositionStapel.Count(); i++)
                        {
                            var lPosition = lKundePositionStapel.ToList()[i];

                            // i is the position's index within its customer group; it is passed to
                            // CreatePosition and also used for PositionIndex, numbering the
                            // positions 0, 1, 2 within each invoice.
                            var neuePostion = Position.CreatePosition(Guid.NewGuid(), i, lDokument.ID);

                            try
                            {
                                // The configured format receives the position name as {0} and the
                                // billing period as {1}. If formatting throws, for example because
                                // of a placeholder beyond {1}, name and period are joined with a
                                // space.
                                neuePostion.Name = String.Format(EinstellungCache.LeistungszeitraumFormat, lPosition.Name, lPosition.Leistungszeitraum);
                            }
                            catch (Exception)
                            {
                                neuePostion.Name = String.Format("{0} {1}", lPosition.Name, lPosition.Leistungszeitraum);
                            }

                            try
                            {
                                // The description follows the same scheme, with its own configured
                                // format and the same fallback.
                                neuePostion.Beschreibung = String.Format(EinstellungCache.LeistungszeitraumFormatBeschreibung, lPosition.Beschreibung, lPosition.Leistungszeitraum);
                            }
                            catch (Exception)
                            {
                                neuePostion.Beschreibung = String.Format("{0} {1}", lPosition.Beschreibung, lPosition.Leistungszeitraum);
                            }
                            
                            neuePostion.Menge = lPosition.Menge;
                            neuePostion.Ustprozent = lPosition.Ustprozent;
                  
                            // A document flagged KeineUSt overrides the contract's VAT rate with 0
                            // for every position.
                            if (lDokument.KeineUSt == true)
                            {
                                neuePostion.Ustprozent = 0;
                            }
                            
                            // The contract price is stored as gross or net according to
                            // PreiseSindBrutto; RenewPreise is called only after all price inputs
                            // are set.
                            if (EinstellungCache.PreiseSindBrutto)
                            {
                                neuePostion.IstPreisBrutto = true;
                                neuePostion.Brutto = lPosition.Preis;
                            }
                            else
                            {
                                neuePostion.IstPreisBrutto = false;
                                neuePostion.Netto = lPosition.Preis;
                            }
                            neuePostion.Kategorie = lPosition.Leistungszeitraum;
                            neuePostion.ProduktID = lPosition.ProduktID;
                            neuePostion.PositionIndex = i.ToNullString();
                            neuePostion.RenewPreise();

                            // The unit and the extra Feld and Zahl values come from the current
                            // product list; positions without a matching product keep the values
                            // CreatePosition gave them.
                            var lProdukt = EinstellungCache.ProduktListe.FirstOrDefault(x => x.ID == neuePostion.ProduktID);
                            if (lProdukt != null)
                            {
                                neuePostion.Einheit = lProdukt.Einheit;
                                neuePostion.Feld1 = lProdukt.Feld1;
                                neuePostion.Feld2 = lProdukt.Feld2;
                                neuePostion.Feld3 = lProdukt.Feld3;
                                neuePostion.Feld4 = lProdukt.Feld4;
                                neuePostion.Feld5 = lProdukt.Feld5;
                                neuePostion.Zahl1 = lProdukt.Zahl1;
                                neuePostion.Zahl2 = lProdukt.Zahl2;
                                neuePostion.Zahl3 = lProdukt.Zahl3;
                                neuePostion.Zahl4 = lProdukt.Zahl4;
                                neuePostion.Zahl5 = lProdukt.Zahl5;
                            }

                            lDokument.Positionen.Add(neuePostion);

                            // When stock is in use, every invoiced position is booked out of stock
                            // through this same context.
                            if (VersionCache.UsesLager)
                            {
                                DokumentDal.MakeLager(neuePostion, db, DokumentDal.LagerMode.Subtract, DokumentTyp.Rechnung);
                            }

                            // Calc runs after each added position, and the state after the last
                            // one is what gets saved.
                            lDokument.Calc();
                        }
                    }

                    db.SaveChanges();
                    // EinstellungCache is refreshed only after the invoices have been saved.
                    EinstellungCache.Refresh();
                }

                // verrechnet bis aktualisieren
                foreach (var lSelectedItem in GetSelectedItems())
                {
                    // GetSelectedItems is evaluated again here. Only contracts that actually
                    // produced positions get VerrechnetBis moved to the billing date; the others
                    // keep their old value.
                    if (_mainDataListBuchungen.Any(x=>x.VertragID == lSelectedItem.ID))
                    {
                        // Each contract is reread and updated through VertragsDal, separately from
                        // the invoice context saved above.
                        var lVertrag = VertragsDal.Read(lSelectedItem.ID);
                        lVertrag.VerrechnetBis = deVerrechnungsDatum.DateTime.Date;
                        VertragsDal.Update(lVertrag);
                    }

                }

                var result = MessageBox.Show(
                      "Rechnung(en) wurde(n) erfolgreich erstellt:" + Environment.NewLine + Environment.NewLine + lErstellt + Environment.NewLine + Environment.NewLine + "Wollen Sie zur Rechnung(en) öffnen?", "Rechnung(en) erstellt!",
                        MessageBoxButton.YesNo);

                // Yes opens the invoices screen with all invoices. Otherwise the list is reread
                // and recalculated; the contracts just billed now have VerrechnetBis equal to the
                // date, so Kalkulieren skips them.
                if (result == MessageBoxResult.Yes)
                {
                    var lEvent = new ShowEventsArgs { ControlType = ControlType.RechnungenControl, RoutedEvent = LoadControl, Action = ControlAction.ActionAlle };
                    RaiseEvent(lEvent);
                }
                else
                {
                    DataBind();
                    Kalkulieren();
                }

            }
            catch (Exception exx)
            {
                Common.HandleException(exx, true, true);
                Common.ShowExcpeptionMessageBox(exx);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }


        }
        void BtnKalkulierenClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                Kalkulieren();
            }
            catch (Exception r)
            {
                Common.HandleException(r, true, true);
                MessageBox.Show(String.Format("Es ist folgendes Problem aufgereten:\n{0}", r.Message));
            }

        }

        void BtnKalkulierenSwitchClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                // The calculation for this tab runs in the tab-change handler for index 2, which
                // also supplies a default billing date.
                PanelsDocumentGroup.SelectedTabIndex = 2;
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                MessageBox.Show(String.Format("Es ist folgendes Problem aufgereten:\n{0}", ex.Message));
            }

        }

        void Kalkulieren()
        {
            // Each run starts from an empty result, so positions are never added twice across
            // runs.
            _mainDataListBuchungen.Clear();

            foreach (var lVertragViewItem in GetSelectedItems())
            {
                // lVon holds the billing date, or today if none is set, and lBis holds the
                // contract start, which defaults to the billing date. Contracts that start after
                // the billing date produce nothing.
                var lVon = deVerrechnungsDatum.EditValue as DateTime? ?? DateTime.Now.Date;
                var lBis = (lVertragViewItem.VonDatum ?? lVon).Date;
                if (lBis > lVon)
                {
                    continue;
                }

                // Without an end date the contract is treated as ending on the billing date.
                // lStart is where an already billed contract resumes; otherwise it is the contract
                // start.
                var lVertragsende = (lVertragViewItem.BisDatum ?? lVon).Date;
                var lStart = (lVertragViewItem.VerrechnetBis ?? lBis).Date;
                DateTime lIndex = lStart;

                // A contract already billed up to or beyond the billing date is skipped entirely.
                if (lVertragViewItem.VerrechnetBis != null && lVertragViewItem.VerrechnetBis >= lVon)
                {
                    continue;
                }

                switch (lVertragViewItem.VerrechnungsTyp)
                {
                    // Bills whole months that lie before the billing month. Example: a start on
                    // day 10 of month 1, a billing date in month 4 and no VerrechnetBis add months
                    // 1 to 3; month 4, the billing month, is never added.
                    case VertragAbbrechnungStatus.Monatsende:

                        while (lIndex <= lVon && lIndex <= lVertragsende)
                        {
                            if (lIndex.Year < lVon.Year || (lIndex.Year == lVon.Year && lIndex.Month < lVon.Month))
                            {
                                // This test does not depend on the index: it passes when nothing
                                // has been billed yet or when the last billing lies in a month
                                // before the billing month.
                                if (lVertragViewItem.VerrechnetBis == null || lVertragViewItem.VerrechnetBis.Value.Year < lVon.Year || (lVertragViewItem.VerrechnetBis.Value.Year == lVon.Year && lVertragViewItem.VerrechnetBis.Value.Month < lVon.Month))
                                {
                                    // Passes the standard year-month format "Y" for the period
                                    // label.
                                    AddItems(lVertragViewItem, lIndex.ToNullString("Y"));
                                }
                            }
                            lIndex = lIndex.AddMonths(1);
                        }

                        break;

                    // Bills in advance up to and including the billing month, with no check
                    // against the contract end. The example above adds months 1 to 4; months on or
                    // before VerrechnetBis are left out.
                    case VertragAbbrechnungStatus.Monatsbeginn:

                        while ( lIndex.Year < lVon.Year || (lIndex.Year == lVon.Year && lIndex.Month <= lVon.Month))
                        {
                            if (lVertragViewItem.VerrechnetBis == null || lIndex > lVertragViewItem.VerrechnetBis.Value)
                            {
                                AddItems(lVertragViewItem, lIndex.ToNullString("Y"));
                            }
                            lIndex = lIndex.AddMonths(1);
                        }
                        break;

                    case VertragAbbrechnungStatus.Jahresende:

                        // Counts whole years from the contract start, not from VerrechnetBis. Each
                        // year must end within the contract, and a missing end date means the
                        // billing date.
                        lIndex = lVertragViewItem.VonDatum ?? lVon;

                        // Example without an end date: a start on the first day of year Y and a
                        // billing date in the middle of Y+2. The years starting in Y and Y+1 fit,
                        // while the year starting in Y+2 would end after the billing date, so two
                        // periods are added.
                        while (lIndex <= lVon && lIndex.AddYears(1) <= lVertragsende)
                        {
                            var olddate = lIndex;
                            lIndex = lIndex.AddYears(1);

                            // The label runs from the period start to the day before the next
                            // start, both in short date format.
                            var label = String.Format("{0:d} - {1:d}", olddate, lIndex.AddDays(-1));
                            if (lVertragViewItem.VerrechnetBis != null)
                            {
                                // A year whose end boundary is on or before VerrechnetBis was
                                // already billed and is skipped; the loop still advances because
                                // the index moved before this check.
                                if (lIndex <= lVertragViewItem.VerrechnetBis)
                                {
                                    continue;
                                }
                            }

                            AddItems(lVertragViewItem, label);
                        }
                        break;

                    case VertragAbbrechnungStatus.Jahresbeginn:

                        // Like Jahresende, but bills a year as soon as it has started: each year
                        // whose start is not after the billing date and not after the contract end
                        // is added. The same example gives three periods, starting in Y, Y+1 and
                        // Y+2. Years starting on or before VerrechnetBis are skipped.
                        lIndex = lVertragViewItem.VonDatum ?? lVon;

                        while (lIndex <= lVon && lIndex <= lVertragsende)
                        {
                            var olddate = lIndex;
                            lIndex = lIndex.AddYears(1);

                            var label = String.Format("{0:d} - {1:d}", olddate, lIndex.AddDays(-1));
                            if (lVertragViewItem.VerrechnetBis != null)
                            {
                              if (olddate <= lVertragViewItem.VerrechnetBis)
                              {
                                  continue;
                              }
                            }
                           
                            AddItems(lVertragViewItem, label);
                        }
                        break;

                    // Adds a single "Vertragsende" entry when the resume point, which is
                    // VerrechnetBis or else the contract start, has reached the contract end.
                    // Without an end date, that end is the billing date.
                    case VertragAbbrechnungStatus.Vertragsende:
                        if (lIndex >= lVertragsende)
                        {
                            AddItems(lVertragViewItem, "Vertragsende");
                        }
                        break;

                    // Adds a single "Vertragsbeginn" entry when the resume point is not before the
                    // contract start; without VerrechnetBis the resume point is the start itself,
                    // so the entry is added.
                    case VertragAbbrechnungStatus.Vertragbeginn:
                        if (lIndex >= lBis)
                        {
                            AddItems(lVertragViewItem, "Vertragsbeginn");
                        }
                        break;

                    // Steps from the contract start by one interval from
                    // WiederholungDal.AddInterval, using the contract's IntervalTyp and Interval.
                    // Every period that has started by the billing date and within the contract
                    // end is added, except those starting on or before VerrechnetBis.
                    case VertragAbbrechnungStatus.Individuell:
                        lIndex = lVertragViewItem.VonDatum ?? lVon;

                        while (lIndex <= lVon && lIndex <= lVertragsende)
                        {
                            var olddate = lIndex;
                            lIndex = WiederholungDal.AddInterval(1, lIndex, lVertragViewItem.IntervalTyp, lVertragViewItem.Interval);

                            var label = String.Format("{0:d} - {1:d}", olddate, lIndex.AddDays(-1));

                            if (lVertragViewItem.VerrechnetBis != null)
                            {
                                if (olddate <= lVertragViewItem.VerrechnetBis)
                                {
                                    continue;
                                }
                            }

                            AddItems(lVertragViewItem, label);
                        }
                        break;

                    // Resumes at lStart and adds a period only once it is complete, meaning its
                    // next start is not after the billing date. With a one-month step from day 1
                    // of month 1 and a billing date on day 15 of month 3, months 1 and 2 are added
                    // and month 3 is not.
                    case VertragAbbrechnungStatus.IndividuellEnde:

                        while (lIndex <= lVon && lIndex <= lVertragsende)
                        {
                            var olddate = lIndex;
                            lIndex = WiederholungDal.AddInterval(1, lIndex, lVertragViewItem.IntervalTyp, lVertragViewItem.Interval);

                            var label = String.Format("{0:d} - {1:d}", olddate, lIndex.AddDays(-1));
                            if (lIndex <= lVon)
                            {
                                AddItems(lVertragViewItem, label);
                            }
                        }

                        break;
                    
                }
            }

            // Hands the new positions to the positions grid's list.
            _BuchungenList.Refresh(_mainDataListBuchungen);
        }

        /// <summary>
        /// Expands one billing period into one row per contract position. Each row copies price,
        /// quantity and VAT and is tagged with customer, contract and period label. ID is the
        /// contract position's ID, so the same ID repeats once per billed period.
        /// </summary>
        void AddItems(VertragViewItem pVertrag, string pLeistungszeitraum)
        {
            foreach (var lPosition in pVertrag.VertragsPositionen)
            {
                var nPos = new VertragsPositionViewItem();

                nPos.Beschreibung = lPosition.Beschreibung;
                nPos.Preis = lPosition.Preis;
                nPos.ID = lPosition.ID;
                nPos.KundeID = pVertrag.KundeId;
                nPos.Kunde = pVertrag.Kunde;
                nPos.Menge = lPosition.Menge;
                nPos.Name = lPosition.Name;
                nPos.ProduktID = lPosition.ProduktID;
                nPos.SortId = lPosition.SortId;
                nPos.Ustprozent = lPosition.Ustprozent;
                nPos.Vertrag = pVertrag.Name;
                nPos.VertragID = pVertrag.ID;
                nPos.Leistungszeitraum = pLeistungszeitraum;
                _mainDataListBuchungen.Add(nPos);
            }
        }

        void BtnEditClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                // Edits the current contract and rebinds, keeping it current by ID. With no
                // current row, null is passed to Edit and DataBind only rereads the list.
                var lItem = GetCurrentItem();

                VertragWindow lVertragWindow = new VertragWindow() { Owner = Window.GetWindow(this) };

                lVertragWindow.Edit(lItem);
                lVertragWindow.ShowDialog();

                DataBind(lItem);

            }
            catch (Exception exx)
            {
                Common.HandleException(exx, true, true);
                Common.ShowExcpeptionMessageBox(exx);
            }
        }

        void BtnProduktpreisClick(object pSender, RoutedEventArgs pE)
        {
            // Makes two passes over the same selection. The first only collects the differing
            // prices into a confirmation message; the second, after Yes, writes the new prices to
            // the database.
            string lFrage = "Sollen folgende Vertragspreise angepasst werden?" + Environment.NewLine;

            var lChanged = false;
            foreach (var lItem in GetSelectedItems())
            {
                foreach (var lPosition in lItem.VertragsPositionen)
                {
                    if (lPosition.ProduktID != null)
                    {
                        EasyFirma.Dal.Produkt lProdukt = EinstellungCache.ProduktListe.FirstOrDefault(x => x.ID == lPosition.ProduktID);
                        if (lProdukt != null)
                        {
                            // A position counts as changed when the product's Preis differs from
                            // the contract price. Positions without a product, or whose product is
                            // missing from ProduktListe, are left alone.
                            if (lProdukt.Preis != lPosition.Preis)
                            {
                                lChanged = true;
                                lFrage += string.Format("Vertrag: {0}, Artikel: {1}, alter Preis: {2:n2}, neuer Preis: {3:n2}", lItem.Name, lProdukt.Name, lPosition.Preis, lProdukt.Preis);
                                lFrage += Environment.NewLine;
                            }
                        }
                    }
                }
            }

            // Without any difference, no dialog is shown and nothing is written.
            if (lChanged)
            {
                MessageBoxResult lResult = MessageBox.Show(lFrage, "Peise anpassen?", MessageBoxButton.YesNo);
                if (lResult == MessageBoxResult.Yes)
                {
                    try
                    {
                        Mouse.OverrideCursor = Cursors.Wait;

                        using (DalContainer lDb = new DalContainer())
                        {
                            foreach (var lItem in GetSelectedItems())
                            {
                                foreach (var lPosition in lItem.VertragsPositionen)
                                {
                                    if (lPosition.ProduktID != null)
                                    {
                                        EasyFirma.Dal.Produkt lProdukt = EinstellungCache.ProduktListe.FirstOrDefault(x => x.ID == lPosition.ProduktID);
                                        if (lProdukt != null)
                                        {
                                            if (lProdukt.Preis != lPosition.Preis)
                                            {
                                                // The stored position is loaded by the contract
                                                // position's ID from the same context that later
                                                // saves all changes at once.
                                                EasyFirma.Dal.Position lDalPosition = lDb.Positionen.FirstOrDefault(x => x.ID == lPosition.ID);
                                                if (lDalPosition != null)
                                                {
                                                    // Which product price is written depends on the
                                                    // stored position's IstPreisBrutto, with null
                                                    // counting as net; a missing product price becomes
                                                    // 0.
                                                    if (lDalPosition.IstPreisBrutto ?? false)
                                                    {
                                                        lDalPosition.Brutto = lProdukt.Bruttopreis ?? 0;
                                                    }
                                                    else
                                                    {
                                                        lDalPosition.Netto = lProdukt.Nettopreis ?? 0;
                                                    }
                                                    lDalPosition.RenewPreise();

                                                    // Marking the entity Modified makes the save write
                                                    // all of its properties.
                                                    lDb.ObjectStateManager.ChangeObjectState(lDalPosition, EntityState.Modified);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            lDb.SaveChanges();
                        }
                        // The current contract is captured before the cache refresh and rebind, so
                        // DataBind can make it current again by ID after the rows are replaced.
                        var current = GetCurrentItem();
                        EinstellungCache.Refresh();
                        DataBind(current);
                    }
                    catch (Exception exx)
                    {
                        Common.HandleException(exx, true, true);
                        Common.ShowExcpeptionMessageBox(exx);
                    }
                    finally
                    {
                        Mouse.OverrideCursor = null;
                    }
                }
            }
        }
        #endregion


    }
}
