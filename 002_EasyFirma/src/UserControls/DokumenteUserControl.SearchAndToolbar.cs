/*
 * Drives a document list screen: typing in the search boxes restarts timers, and each timer tick
 * runs one search over the cached documents, customers or products. After the search the document
 * view is refreshed and the totals are recalculated. The previous document is selected again, and
 * its fields are copied into the detail controls. While the list is rebound, the view's
 * CurrentChanging and CurrentChanged handlers are detached, so a rebind raises no save prompt and
 * no second detail mapping. The isDirty flag ties edits in the detail controls to the
 * unsaved-changes prompt that appears when the current row changes. Toolbar buttons open modal
 * dialogs over the selected documents. Successful dialogs either rebind this screen or raise
 * LoadControl so another document screen opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.RichEdit;
using DevExpress.Xpf.SpellChecker;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using EasyFirma.Dal;
using EasyFirma.Forms;
using EasyFirma.Konfig;
using EasyFirma.Reports;
using EasyFirma.Reports.DataSources;
using EasyFirma.SubControls;
using EasyFirma.UserControls.ViewItems;
using LogicNP.CryptoLicensing;
using Keyboard = System.Windows.Input.Keyboard;

namespace EasyFirma.UserControls
{
    /// <summary>
    ///     Interaktionslogik für DokumenteUserControl.xaml
    /// </summary>
    public partial class DokumenteUserControl : UserControl, INotifyPropertyChanged
    {
        #region Event Handling

        #region MouseDoubleClick
       

        private void BtnSchlussRechnungClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Returns early when the control isn't hosted in a window yet, because the dialog
                // needs an owner.
                Window parent = Window.GetWindow(this);
                if (parent == null)
                    return;

                var schlussRg = new SchlussrechnungWindow {Owner = Window.GetWindow(this)};
                // The dialog works on every selected row, not only the current one.
                schlussRg.DataBind(GetSelectedItems());
                var result = schlussRg.ShowDialog();
                // Focus goes back to the document search whatever the dialog result, so a
                // cancelled dialog leaves the user where they started.
                Keyboard.Focus(tbSearch);
                if (result == true)
                {
                    // On success the list is reloaded so the new document appears; the detail
                    // controls are then filled from whichever row is current after the rebind.
                    DataBind(true, null, true);
                    MapDokToControls(GetCurrentDokumentViewItem());
                    SetPanel(2, 1);
                    Keyboard.Focus(tbProdukteSearch);
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        #endregion MouseDoubleClick

        #region KeyEvents
      

        private void BtnProvisionClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // A current row must exist even though the dialog receives the whole selection;
                // with no current row nothing opens.
                DokumentViewItem item = GetCurrentDokumentViewItem();
                if (item == null)
                    return;
                Window parent = Window.GetWindow(this);
                if (parent == null)
                    return;

                var provisionWindow = new ProvisionWindow() { Owner = parent };
                provisionWindow.DataBind(GetSelectedItems(), false);
                bool? result = provisionWindow.ShowDialog();

                if (result == true)
                {
                    // The layout is saved before LoadControl is raised, because that event makes
                    // the shell switch to the credit-note screen.
                    SaveLayout();
                    var newEvent = new ShowEventsArgs
                    {
                        ControlType = Helpers.GetUserControlName(DokumentTyp.Gutschrift),
                        Action = ControlAction.ActionOpen,
                        OpenId = provisionWindow.NewDokId,
                        RoutedEvent = LoadControl
                    };
                    RaiseEvent(newEvent);
                }

                // Brings the owner window back to the front when it isn't active after the dialog
                // has closed.
                if (parent.IsActive == false)
                    parent.Activate();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        #endregion

        #region EditValueChanged

        private void TbDatumSearchEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            // Date range changes search at once, without the typing delay the text boxes use.
            SearchDokumenteInContext(tbSearch.Text, null, _positonenListe);
        }

        private void TbProdukteSearchEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            // Stop then Start restarts the interval, so a search runs only once typing pauses for
            // a full timer period.
            produkteTimer.Stop();
            produkteTimer.Start();
        }

        private void TbKundenSearchEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            kundenTimer.Stop();
            kundenTimer.Start();
        }

        private void TbSearchEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            // The two document search boxes mirror each other, and both restart the same
            // dokumenteTimer, so at most one search follows a burst of edits in either box.
            tbSearch2.Text = tbSearch.Text;
            dokumenteTimer.Stop();
            dokumenteTimer.Start();
        }

        private void TbSearch2EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            tbSearch.Text = tbSearch2.Text;
            dokumenteTimer.Stop();
            dokumenteTimer.Start();
        }

        #endregion EditValueChanged

        #region Timer

        private void ProdukteTimerTick(object sender, EventArgs e)
        {
            // Each timer is stopped on its first tick, so it acts as a one-shot delay until the
            // next edit starts it again.
            produkteTimer.Stop();
            SearchProdukteInContext(tbProdukteSearch.Text);
        }

        private void KundenTimerTick(object sender, EventArgs e)
        {
            kundenTimer.Stop();
            SearchKundenInContext(tbKundenSearch.Text);
        }

        private void DokumenteTimerTick(object sender, EventArgs e)
        {
            dokumenteTimer.Stop();
            // The search always reads tbSearch, which holds the same text as tbSearch2 because of
            // the mirroring above.
            SearchDokumenteInContext(tbSearch.Text, null, _positonenListe);
        }

        #endregion Timer

        #region SelectionChanged

        private void SearchProdukteInContext(string pSearch)
        {
            {
                Mouse.OverrideCursor = Cursors.Wait;
                var selectedItem = produkteListBox.SelectedItem as Produkt;
                // SelectionChanged is detached while the list is replaced and the selection
                // restored, so the handler doesn't treat the rebind as a user choice.
                produkteListBox.SelectionChanged -= ProdukteListBox_OnSelectionChanged;
                produkteListBox.DataContext = Helpers.SearchInProdukte(pSearch, EinstellungCache.ProduktListe).ToList();
                if (selectedItem != null)
                    produkteListBox.SelectedItem = (produkteListBox.DataContext as IList<Produkt>).FirstOrDefault(x => (x.ID == selectedItem.ID));
                else 
                    produkteListBox.SelectedItem = null;
            }
            if (produkteListBox.SelectedItem != null)
                produkteListBox.ScrollIntoView(produkteListBox.SelectedItem);
            produkteListBox.SelectionChanged += ProdukteListBox_OnSelectionChanged;
            Mouse.OverrideCursor = null;
        }

        private void SearchKundenInContext(string pSearch)
        {
            {
                Mouse.OverrideCursor = Cursors.Wait;
                var selectedItem = kundenListBox.SelectedItem as Kunde;
                // The customer list keeps its SelectionChanged handler attached during the rebind,
                // unlike the product list.
                kundenListBox.DataContext = Helpers.SearchInKunden(pSearch, _kundenListe).ToList();
                if (selectedItem != null)
                {
                    kundenListBox.SelectedItem = (kundenListBox.DataContext as IList<Kunde>).FirstOrDefault(x => (x.ID == selectedItem.ID));

                    // When the previous customer is gone from the results, or none was selected,
                    // the first hit becomes the selection; an empty result leaves SelectedItem
                    // null.
                    if (kundenListBox.SelectedItem == null)
                        kundenListBox.SelectedIndex = 0;
                }
                else
                    kundenListBox.SelectedIndex = 0;
            }
            if (kundenListBox.SelectedItem != null)
                kundenListBox.ScrollIntoView(kundenListBox.SelectedItem);
            Mouse.OverrideCursor = null;
        }

        private void SearchDokumenteInContext(string pSearch, Guid? pIdToSet, IEnumerable<Position> pPositonenListe)
        {
            Common.Dbg(String.Format("S SearchDokumenteInContext: {0}", pSearch));

            // Filters the cached _itemList by text, by an optional date range and by the positions
            // list; a null date bound leaves that side of the range open.
            var dataSource = Helpers.SearchInDokumente(pSearch, _itemList, tbDatumVon.EditValue as DateTime?, 
                tbDatumBis.EditValue as DateTime?, pPositonenListe);
            if (mainDataGridTableView != null)
            {
                // Detaching both view handlers keeps the refresh from opening the save prompt or
                // re-mapping details for every intermediate current row.
                if (view != null)
                {
                    view.CurrentChanging -= ViewCurrentChanging;
                    view.CurrentChanged -= ViewCurrentChanged;
                }
                _solmeRelList.Refresh(dataSource);
            }

            // Totals are calculated over the rows that remain in the view after the refresh.
            umsatzStatusUc.CalculateAndDisplaySummen(GetVisibleRows());
            if (view != null)
            {
                view.CurrentChanging += ViewCurrentChanging;
                view.CurrentChanged += ViewCurrentChanged;
            }

            // Cleared before the current row is set, so changing the row here can't trigger a save
            // question for edits that no longer apply.
            isDirty = false;
            // With an ID the given document is selected again; otherwise the parameterless
            // overload chooses the row.
            if (pIdToSet != null)
                SetCurrentDokument(pIdToSet.Value);
            else 
                SetCurrentDokument();
            Common.Dbg(String.Format("E SearchDokumenteInContext: {0}", pSearch));
        }

        private void ViewCurrentChanged(object sender, EventArgs e)
        {
            Common.Dbg("S ViewCurrentChanged");
            // Details are mapped only when a data context exists and the view has a current row;
            // the totals and the report preview are refreshed in either case.
            if (DataContext != null)
            {
                Common.Dbg("1 ViewCurrentChanged");
                DokumentViewItem dokItem = GetCurrentDokumentViewItem();
                if (dokItem != null)
                {
                    Common.Dbg("2 ViewCurrentChanged");
                    MapDokToControls(dokItem);
                    Common.Dbg("3 ViewCurrentChanged");
                }
            }
            umsatzStatusUc.CalculateAndDisplaySummen(GetVisibleRows());
            RefreshReport();
            Common.Dbg(" EViewCurrentChanged");
        }

        private void ViewCurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            Common.Dbg("ViewCurrentChanging");
            // Tells the rest of the control that the detail area must be rebuilt for the incoming
            // row.
            _hasToRefreshDetails = true;
            if (isDirty)
            {
                // Saving happens before the move finishes, so the edits are written for the row
                // that is being left.
                MessageBoxResult result = Common.GetQuestionSaveResult(false);
                if (result == MessageBoxResult.Yes)
                    SaveDokument();
                // Any answer other than Yes clears the flag without saving, which drops the
                // pending edits.
                isDirty = false;
            }
        }

        #endregion SelectionChanged

        #region ButtonClicks

        private IEnumerable<DokumentViewItem> GetVisibleRows()
        {
            // Enumerates the view's rows in their current order; the document searches use these
            // same rows for the totals.
            return view.Cast<DokumentViewItem>();
        }

        private void SetCurrentDokument(DokumentViewItem pDokument)
        {
            if (pDokument != null)
                SetCurrentDokument(pDokument.Id);
        }

        private void SetCurrentDokument(Guid? pId)
        {
            // A null ID leaves the current row and the detail controls unchanged.
            if (pId == null)
                return;

            if (view != null)
            {
                // Handlers are detached so moving the current row neither prompts to save nor runs
                // ViewCurrentChanged; the details are mapped explicitly below instead.
                view.CurrentChanging -= ViewCurrentChanging;
                view.CurrentChanged -= ViewCurrentChanged;
                var dokItem = view.Cast<DokumentViewItem>().FirstOrDefault(x => x.Id == pId);
                // If the ID isn't among the filtered rows, for example because the search hides
                // it, the first row becomes current.
                if (dokItem != null)
                    view.MoveCurrentTo(dokItem);
                else 
                    view.MoveCurrentToFirst();
                view.CurrentChanging += ViewCurrentChanging;
                view.CurrentChanged += ViewCurrentChanged;
            }
            MapDokToControls(GetCurrentDokumentViewItem());
            reportDokumentListBox.ScrollIntoView(reportDokumentListBox.SelectedItem);
            // The freshly mapped controls count as unchanged.
            isDirty = false;
        }

        private void BtnAlleProdukteClick(object sender, RoutedEventArgs e)
        {
            Cursor oldcurser = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // Clears the flag so that DataBindProdukte loads all products instead of only
                // those of the current customer.
                _showProdukteDesKunden = false;
                tbProdukteSearch.Text = String.Empty;
                // Clearing the text can start produkteTimer through the edit handler; stopping it
                // prevents a second, redundant search after the direct rebind.
                produkteTimer.Stop();
                DataBindProdukte(_showProdukteDesKunden, produkteListBox.SelectedItem as Produkt);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = oldcurser;
            }
        }

        private void BtnKundenSearchClick(object sender, RoutedEventArgs e)
        {
            Cursor oldcurser = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // Only the text is cleared; the customer search itself runs later through
                // kundenTimer, which the edit-value handler starts.
                tbKundenSearch.Text = String.Empty;
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = oldcurser;
            }
        }

        private void BtnSerachClick(object sender, RoutedEventArgs e)
        {
            Cursor oldcurser = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // The current row is captured before the filters are cleared, so the same document
                // can be selected again in the unfiltered list.
                DokumentViewItem dokViewItem = GetCurrentDokumentViewItem();
                ResetSearchFilters();

                if (dokViewItem != null)
                    SearchDokumenteInContext(tbSearch.Text, dokViewItem.Id, _positonenListe);
                else
                    SearchDokumenteInContext(tbSearch.Text, null, _positonenListe);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = oldcurser;
            }
        }

        private void ResetSearchFilters()
        {
            tbSearch.Text = string.Empty;
            tbSearch2.Text = string.Empty;
            ResetGridFilterAndSorting();
        }

        private void ResetGridFilterAndSorting()
        {
            // Both grid-level column filters and sort order are removed in addition to the text
            // search.
            mainDataGrid.FilterString = string.Empty;
            mainDataGrid.ClearSorting();
        }
        #endregion ButtonClicks

        #region InMethodenausgelagerter Code von SelectionChanged

        private void ShowVorschauReport()
        {
            try
            {
                // The cursor is reset to null in finally rather than restored, so any outer wait
                // cursor ends here as well.
                Mouse.OverrideCursor = Cursors.Wait;
                XtraReport report = GetReport(CurrentVorschauReportName);
                reportVorschau.InitReport(report);
                // Builds the pages for the preview that was just initialised with the report.
                report.CreateDocument(false);
                previewDokument = false;
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                // The error message names the template that failed to load.
                string msg = String.Format("Leider konnte: {0} nicht geöffnete werden.", CurrentVorschauReportName);
                MessageBox.Show(msg, "Fehler beim Öffnen der Vorlage.");
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private XtraReport GetReport(string reportName)
        {
            var report = ReportHelper.ReadReport(reportName.GetVorlagenPath(), reportName);
            // The designer data source stored in the template is discarded before the real data is
            // assigned.
            report.DataSource = null;
            // Templates whose name contains ReportDokumentePreFixK are list reports over several
            // rows; all other templates print only the current document.
            if (reportName.Contains(ReportDokumentePreFixK))
            {
                List<DokumentViewItem> reportDataSource = GetReportDataSource();
                report.DataSource = reportDataSource;
            }

            else
            {
                DokumentViewItem viewItem = GetCurrentDokumentViewItem();
                // Looks up the full Dokument behind the current row by ID; if none matches, the
                // report keeps a null data source.
                Dokument dokument = viewItem == null ? null : _mainDokumentList.FirstOrDefault(x => x.ID == viewItem.Id);
                if (dokument != null)
                {
                    // The single-document source wraps one report document, which is built with
                    // the cached products, customers and positions.
                    report.DataSource = new ReportDokumentDataSource {dokument.GenerateReportDokument(false,
                        EinstellungCache.ProduktListe, _kundenListe, _positonenListe, true)};
                    ReportHelper.SetReportData(dokument, report);
                }
            }
            DateTime? von = deDatumVon.EditValue as DateTime?;
            DateTime? bis = deDatumBis.EditValue as DateTime?;
            // An empty date bound is replaced by the earliest or latest Datum of all loaded
            // documents, so the report parameters always get a range.
            if (von == null)
                von = _mainDokumentList.Min(x => x.Datum);
            if (bis == null)
                bis = _mainDokumentList.Max(x => x.Datum);
            ReportHelper.SetParameters(report, von, bis);
            return report;
        }

        private List<DokumentViewItem> GetReportDataSource()
        {
            var result = new List<DokumentViewItem>();
            IEnumerable<DokumentViewItem> selectedItems = reportDokumentListBox.ItemsSource.Cast<DokumentViewItem>();
            // Keeps only the view rows whose ID appears in the report list box, in the view's
            // order.
            List<DokumentViewItem> currReportData = view.Cast<DokumentViewItem>().Where(x => selectedItems.Any(y => y.Id == x.Id)).ToList();
            foreach (DokumentViewItem item in currReportData)
            {
                // Inserting at index 0 reverses the order; for view rows A, B, C the report
                // receives C, B, A.
                result.Insert(0, item);
            }
            return result;
        }


        private void InitReportCb()
        {
            try
            {
                object olditem = cbReportName.SelectedItem;
                
                var items = ReportHelper.GetDokumentReports(EinstellungCache.VorlagenFilter).ToList();
                cbReportName.ItemsSource = items;
                if (olditem != null)
                {
                    // The new item list may hold different instances, so the previous choice is
                    // matched by its string form.
                    cbReportName.SelectedItem = items.FirstOrDefault(x => x.ToNullString() == olditem.ToNullString());
                }
                else if (currentReport != null)
                {
                    // Without a previous choice, the selection is derived from the file name
                    // stored in currentReport.Tag; for example, Vorlagen\Rechnung.repx becomes
                    // Rechnung after the path and the ".repx" are removed.
                    String reportFilenameWithoutPath = Path.GetFileName(currentReport.Tag.ToNullString());
                    if (reportFilenameWithoutPath != null)
                    {
                        string filename = reportFilenameWithoutPath.Replace(".repx", "");
                        cbReportName.SelectedItem = items.FirstOrDefault(x => x == filename);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        #endregion InMethodenausgelagerter Code von SelectionChanged

        #region Checked

        private void ceOnlySelected_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reacts only when the check box has keyboard focus, so a change made in code
                // doesn't swap the report list.
                if (ceOnlySelected.IsKeyboardFocusWithin)
                {
                    // Checked limits the report list to the grid selection; otherwise the report
                    // list shows the full data context.
                    if (ceOnlySelected.IsChecked.GetValueOrDefault(false))
                        reportDokumentListBox.ItemsSource = GetSelectedItems();
                    else
                        reportDokumentListBox.ItemsSource = DataContext as System.Collections.IEnumerable; 
                }
            }
            catch (Exception eh)
            {
                Common.HandleException(eh);
                Common.ShowExcpeptionMessageBox(eh);
            }
        }
        #endregion Checked

        private void BtnRabatteClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                DokumentViewItem aktDok = GetCurrentDokumentViewItem();
                if (aktDok == null)
                    return;
                var window = new RabattWindow { Owner = Window.GetWindow(this) };
                // Takes the gross total without the fixed surcharge; for example,
                // GesamtPreisBrutto 120 and ZuAbSchlagBetrag2 20 give 100.
                decimal brutto = aktDok.GesamtPreisBrutto.GetValueOrDefault(0) - aktDok.ZuAbSchlagBetrag2.GetValueOrDefault(0);
                // The divisor is ZuAbSchlagBetrag1 plus one, so an empty or zero percentage gives
                // a divisor of 1.
                decimal? fixAnteil = Helpers.Divide(brutto, aktDok.ZuAbSchlagBetrag1.GetValueOrDefault(0) + 1, 0);
                window.Init(fixAnteil, aktDok.ZuAbSchlagBetrag1, aktDok.ZuAbSchlagBetrag2, aktDok.ZuAbSchlagText1, aktDok.ZuAbSchlagText2);

                bool? result = window.ShowDialog();  
                // A null dialog result counts as accepted, and only false skips the update.
                if (result.GetValueOrDefault(true))
                {
                    aktDok.ZuAbSchlagBetrag1 = window.Prozent;
                    aktDok.ZuAbSchlagBetrag2 = window.Fixbetrag;
                    aktDok.ZuAbSchlagText1 = window.ProzentText;
                    aktDok.ZuAbSchlagText2 = window.FixbetragText;
                    // The values are written both to the view item and to the detail controls, so
                    // that the save below reads the same values the dialog returned.
                    tbZuAbSchlagBetrag1.EditValue = window.Prozent;
                    tbZuAbSchlagBetrag2.EditValue = window.Fixbetrag;
                    _ZuAbSchlagText1 = window.ProzentText;
                    _ZuAbSchlagText2 = window.FixbetragText;
                    //Um die Summen neu zu berechnen: Update Click Event übergeben
                    BtnSaveClick(this, null);//Die Summen neu berechnen!!!          
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        private void BtnMahnungClick(object sender, RoutedEventArgs e)
        {
            try
            {
                DokumentViewItem item = GetCurrentDokumentViewItem();
                if (item == null)
                    return;
                var window = new MahnungWindow { Owner = Window.GetWindow(this) };
                window.DataBind(item.Id);
                bool? result = window.ShowDialog();                
                if (result != true)
                    return;
                // Only when the setting allows it and the user asked to go to the reminders does
                // the screen switch; otherwise this list is rebound with the same document
                // selected.
                if (EinstellungCache.MahnungOpenMahnungWindow && window.GotoMahnungen)
                {
                    SaveLayout();
                    var newEvent = new ShowEventsArgs
                                        {
                                            ControlType = Helpers.GetUserControlName(DokumentTyp.Zahlungserinnerung),
                                            Action = ControlAction.ActionAlle,
                                            OpenId = window.MahnungId,
                                            RoutedEvent = LoadControl
                                        };
                    RaiseEvent(newEvent);
                }
                else
                    DataBind(true, item.Id, true);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        private void BtnRechtschreibungBeschreibungClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // Checks the spelling in the product text editor rtfProdukt.
                RechtschreibChecker.Check(rtfProdukt);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private void BtnErBund_OnClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                // The submission dialog receives all selected documents and the owning window; its
                // result is ignored.
                var wind = new ERB_WerbserviceWindow(GetSelectedItems(), Window.GetWindow(this));
                wind.ShowDialog();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        private void cbReportName_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            var uielement = sender as UIElement;
            // A selection change without keyboard focus, such as InitReportCb setting the item,
            // doesn't reload the preview; a sender that isn't a UIElement passes through.
            if (uielement != null && uielement.IsKeyboardFocusWithin == false)
                return;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // ShowVorschauReport already reports its own errors, so this handler's catch only
                // sees errors raised outside that call.
                ShowVorschauReport();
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

        #endregion
    }
}
