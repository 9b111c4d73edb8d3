/*
 * Handles button and sub-control events of the document editing screen: deleting, reordering and
 * unlinking line items, removing the customer, undo and redo in the line editor, payments with
 * optional printing, recurring documents, status changes, print template editing and e-mail. Each
 * database action opens its own short-lived DalContainer, changes the entities, recalculates the
 * document with Calc, saves, and refreshes the EinstellungCache lists before the screen is rebound
 * with DataBind. Shared fields tie the handlers together. While lists are rebound,
 * allowReportRefresh is held false so that RefreshReport rebuilds the preview only once, and
 * PositonenLbSelectionChanged is detached while the selection is restored in code. Errors go to
 * Common.HandleException, and finally blocks reset Mouse.OverrideCursor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Editors;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using EasyFirma.Dal;
using EasyFirma.Forms;
using EasyFirma.Konfig;
using EasyFirma.Reports;
using EasyFirma.Reports.DataSources;
using EasyFirma.SubControls;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.UserControls
{
    public partial class DokumenteUserControl : UserControl, INotifyPropertyChanged
    {
        #region IUnDo
        /// <summary>
        /// Deletes the selected line item, renumbers the remaining lines and keeps a nearby line
        /// selected. Unlike the reorder handlers, it leaves PositonenLbSelectionChanged attached
        /// while rebinding.
        /// </summary>
        private void BtnPositionDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.Dbg("BtnLöschePositionClick 1");

                var currentItem = GetCurrentDokumentViewItem();
                if (currentItem == null) { return; }

                var position = positonenLb.SelectedItem as Dal.Position;
                if (position == null) { return; }

                Mouse.OverrideCursor = Cursors.Wait;
                allowReportRefresh = false;

                // Kept so that, after rebinding, the line now in the same slot can be selected.
                // That line is the one that followed the deleted line.
                int oldPosIndex = position.Index;

                using (var db = new DalContainer())
                {
                    Dokument dok = db.Dokumente.FirstOrDefault(x => x.ID == currentItem.Id);
                    if (dok == null) { return; }

                    var dbPos = dok.Positionen.FirstOrDefault(x => x.ID == position.ID);
                    // Called while the line still belongs to the document and before it is
                    // removed, so DokumentDal.MakeLager in Add mode sees the complete line.
                    DokumentDal.MakeLager(dbPos, db, DokumentDal.LagerMode.Add, currentDokumentTyp);
                    // Removing the line from the collection only breaks its link to the document.
                    // DeleteObject marks the row itself for deletion in this ObjectContext.
                    dok.Positionen.Remove(dbPos);
                    db.Positionen.DeleteObject(dbPos);

                    // Closes the gap left by the deletion so indexes stay 1..n, which the reorder
                    // handlers rely on when they index the list by Index. Example: deleting index
                    // 2 from 1,2,3,4 leaves 1,3,4, which is renumbered to 1,2,3.
                    int i = 1;
                    foreach (var item in dok.Positionen.OrderBy(x => x.Index))
                    {
                        item.Index = i;
                        i++;
                    }
                    // Recalculates the document totals without the deleted line.
                    dok.Calc();

                    // Forces the document row to be written even if Calc changed none of its
                    // scalar values.
                    db.ObjectStateManager.ChangeObjectState(dok, EntityState.Modified);
                    db.SaveChanges();
                    EinstellungCache.Refresh(db, EinstellungCache.CacheToRefresh.Dokumente, EinstellungCache.CacheToRefresh.Positionen, EinstellungCache.CacheToRefresh.Produkte);

                }
                // The product list is rebound first, keeping the current product selection and the
                // customer filter flag. The document and its lines are rebound after it.
                DataBindProdukte(_showProdukteDesKunden, produkteListBox.SelectedItem as Produkt);
                DataBind(false, currentItem.Id, false);
                Common.Dbg("BtnLöschePositionClick 2");

                ClearPositionenControls();

                allowReportRefresh = false;
                var positions = positonenLb.ItemsSource.Cast<Position>();
                positonenLb.SelectedItem = positions.FirstOrDefault(x => x.Index == oldPosIndex);

                if (positonenLb.SelectedItem == null)
                {
                    positonenLb.SelectedItem = positions.OrderBy(x => x.Index).LastOrDefault();
                }

                // When the document has no lines left, the product selection is cleared too.
                if (positions.Count() == 0)
                {
                    produkteListBox.SelectedItem = null;
                }

                // Report refresh is allowed again only after the selection is settled, so the
                // preview is rebuilt once.
                allowReportRefresh = true;
                RefreshReport();
                Keyboard.Focus(tbPositionName);
                Common.Dbg("BtnLöschePositionClick 3");
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
            finally
            {
                allowReportRefresh = true;
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Detaches the product from the selected line but keeps the line itself, then rebinds and
        /// reselects the same line by ID.
        /// </summary>
        private void BtnRemoveProduktClick(object sender, RoutedEventArgs e)
        {
            try
            {

                var currentItem = GetCurrentDokumentViewItem();
                if (currentItem == null) { return; }
                var dok = currentItem.GetDokument();
                if (dok == null) { return; }
                var posL = positonenLb.ItemsSource as List<Position>;
                if (posL == null) { return; }
                var position = positonenLb.SelectedItem as Position;
                if (position == null) { return; }

                // Detached so that the rebinding and selection changes below don't run the
                // selection handler with intermediate items.
                positonenLb.SelectionChanged -= PositonenLbSelectionChanged;

                Mouse.OverrideCursor = Cursors.Wait;

                using (var db = new DalContainer())
                {
                    var posToDelete = db.Positionen.FirstOrDefault(x => x.ID == position.ID);

                    // Called before ProduktID is cleared, so MakeLager still sees the product the
                    // line was linked to.
                    DokumentDal.MakeLager(posToDelete, db, DokumentDal.LagerMode.Add, currentDokumentTyp);

                    if (posToDelete != null)
                    {
                        posToDelete.ProduktID = null;
                    }
                    var getDok = db.Dokumente.FirstOrDefault(x => x.ID == dok.ID);
                    if (getDok != null)
                    {
                        // Totals are recalculated on the freshly loaded document so they include
                        // the unlinked line before SaveChanges.
                        getDok.Calc();
                    }
                    db.SaveChanges();

                }
                EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Positionen, EinstellungCache.CacheToRefresh.Produkte, EinstellungCache.CacheToRefresh.Dokumente);

                DataBindProdukte(_showProdukteDesKunden, produkteListBox.SelectedItem as Dal.Produkt);

                allowReportRefresh = false;
                DataBind();
                SetCurrentDokument(dok.ID);
                // Clearing the selection before the handler is reattached makes the assignment
                // below always change the selection. The reattached handler then runs for the
                // reloaded line.
                positonenLb.SelectedItem = null;
                positonenLb.SelectionChanged += PositonenLbSelectionChanged;

                positonenLb.SelectedItem = positonenLb.ItemsSource.Cast<Position>().FirstOrDefault(x => x.ID == position.ID);
                allowReportRefresh = true;
                RefreshReport();
                Keyboard.Focus(tbPositionName);
            }
            catch (Exception ex)
            {

                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                RestorePositionenSelection();
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Unlinks the customer from the current document by clearing KundeID on the view item and
        /// the pending _tmpKundenID, then saves through the regular save handler. A document
        /// without a customer is left untouched.
        /// </summary>
        private void BtnRemoveKundenClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                var currentItem = GetCurrentDokumentViewItem();
                if (currentItem == null)
                {
                    return;
                }

                if (currentItem.KundeID.HasValue)
                {
                    currentItem.KundeID = null;
                    _tmpKundenID = null;

                    BtnSaveClick(this, pE);
                }

            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Moves the selected line one place down by swapping Index values with the next line.
        /// Indexes are 1-based and contiguous, so the line with Index n sits at list position n-1
        /// and its successor sits at position n.
        /// </summary>
        private void BtnPositionHinunterClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var currentItem = GetCurrentDokumentViewItem();
                if (currentItem == null) { return; }
                var posL = positonenLb.ItemsSource as List<Position>;
                if (posL == null) { return; }
                var position = positonenLb.SelectedItem as Position;
                if (position == null) { return; }
                positonenLb.SelectionChanged -= PositonenLbSelectionChanged;

                Mouse.OverrideCursor = Cursors.Wait;
                // The last line has Index equal to Count and cannot move further down. In that
                // case nothing is saved, but the list is still rebound and the line reselected.
                if (position.Index < posL.Count)
                {
                    // Pending edits in the line editor are handled before the indexes change and
                    // the list is rebound.
                    AskSaveIfDirty(false);

                    // Example: a selected line with Index 2 reads posL[2], the line with Index 3.
                    // That line becomes 2 and the selected line becomes 3.
                    Position alte = posL[position.Index];
                    alte.Index = position.Index;
                    position.Index = position.Index + 1;

                    using (var db = new DalContainer())
                    {
                        var dok = db.Dokumente.FirstOrDefault(x => x.ID == currentItem.Id);
                        if (dok == null) { return; }

                        // Both lines are loaded again in this context and receive the swapped
                        // values, because the list items bound to the control are not tracked by
                        // this context.
                        var altePos = db.Positionen.FirstOrDefault(x => x.ID == alte.ID);
                        var neuePos = db.Positionen.FirstOrDefault(x => x.ID == position.ID);
                        altePos.Index = alte.Index;
                        neuePos.Index = position.Index;

                        var getDok = db.Dokumente.FirstOrDefault(x => x.ID == dok.ID);
                        if (getDok != null)
                        {
                            getDok.Calc();
                        }
                        db.SaveChanges();
                        EinstellungCache.Refresh(db, EinstellungCache.CacheToRefresh.Dokumente, EinstellungCache.CacheToRefresh.Positionen);

                    }
                }

                // Uses the same rebind pattern as the other line handlers. Report refresh is held
                // back and the selection is cleared while the handler is detached. The moved line
                // is then reselected by ID and the preview is rebuilt once.
                allowReportRefresh = false;
                DataBind(false, currentItem.Id, false);
                positonenLb.SelectedItem = null;
                positonenLb.SelectionChanged += PositonenLbSelectionChanged;
                positonenLb.SelectedItem = positonenLb.ItemsSource.Cast<Position>().FirstOrDefault(x => x.ID == position.ID);
                allowReportRefresh = true;
                RefreshReport();
                Keyboard.Focus(tbPositionName);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
            finally
            {
                RestorePositionenSelection();
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Mirror of the move-down handler: swaps Index with the previous line. Here the wait
        /// cursor is set before the guards, and the finally block resets it on every path.
        /// </summary>
        private void BtnPositionHinaufClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                var currentItem = GetCurrentDokumentViewItem();
                if (currentItem == null) { return; }
                var posL = positonenLb.ItemsSource as List<Position>;
                if (posL == null) { return; }
                var position = positonenLb.SelectedItem as Position;
                if (position == null) { return; }
                positonenLb.SelectionChanged -= PositonenLbSelectionChanged;

                // The first line, Index 1, cannot move up.
                if (position.Index > 1)
                {
                    AskSaveIfDirty(false);

                    // Example: a selected line with Index 3 reads posL[1], the line with Index 2.
                    // That line becomes 3 and the selected line becomes 2.
                    Position alte = posL[position.Index - 2];
                    alte.Index = position.Index;
                    position.Index = position.Index - 1;
                    using (var db = new DalContainer())
                    {
                        var dok = db.Dokumente.FirstOrDefault(x => x.ID == currentItem.Id);
                        if (dok == null) { return; }
                        var altePos = db.Positionen.FirstOrDefault(x => x.ID == alte.ID);
                        var neuePos = db.Positionen.FirstOrDefault(x => x.ID == position.ID);
                        altePos.Index = alte.Index;
                        neuePos.Index = position.Index;
                        var getDok = db.Dokumente.FirstOrDefault(x => x.ID == dok.ID);
                        if (getDok != null)
                        {
                            getDok.Calc();
                        }
                        db.SaveChanges();
                        EinstellungCache.Refresh(db, EinstellungCache.CacheToRefresh.Dokumente, EinstellungCache.CacheToRefresh.Positionen);

                    }
                }

                allowReportRefresh = false;
                DataBind(false, currentItem.Id, false);
                positonenLb.SelectedItem = null;
                positonenLb.SelectionChanged += PositonenLbSelectionChanged;
                positonenLb.SelectedItem = positonenLb.ItemsSource.Cast<Position>().FirstOrDefault(x => x.ID == position.ID);

                allowReportRefresh = true;
                RefreshReport();
                Keyboard.Focus(tbPositionName);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
            finally
            {
                RestorePositionenSelection();
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Restores the previous state of the line editor. When nothing can be redone yet,
        /// UndoWithoutReDo is used and the current editor contents are queued as the redo entry, so
        /// the step can be redone.
        /// </summary>
        private void BtnPositionUnDo(object sender, RoutedEventArgs e)
        {
            Position position;

            if (CanPositionUnDo && !CanPositionReDo)
            {
                // QueuePositionReDo reads the controls, which still hold the values from before
                // the undo, because MapPositionToControls runs only below.
                position = positionCommandManager.UndoWithoutReDo();
                QueuePositionReDo();
            }
            else
            {
                position = positionCommandManager.Undo();
            }

            if (position != null)
            {
                MapPositionToControls(position, true);
            }

            // Both availability flags may have changed, so bindings to CanPositionUnDo and
            // CanPositionReDo are refreshed.
            NotifyPositionChanged();

            // Once the undo history is exhausted, the editor counts as unchanged.
            if (!this.CanPositionUnDo)
            {
                isDirty = false;
            }
        }

        /// <summary>
        /// Mirror of undo. When only redo entries exist, ReDoWithoutUnDo is used and the current
        /// editor contents are queued as the undo entry before the redone state is mapped into the
        /// controls. Unlike undo, it never resets isDirty.
        /// </summary>
        private void BtnPositionReDo(object sender, RoutedEventArgs e)
        {
            Position position;

            if (!CanPositionUnDo && CanPositionReDo)
            {
                position = positionCommandManager.ReDoWithoutUnDo();
                QueuePositionUnDo();
            }
            else
            {
                position = positionCommandManager.Redo();
            }

            if (position != null)
            {
                MapPositionToControls(position, true);
            }

            NotifyPositionChanged();
        }

        /// <summary>
        /// Snapshots the line editor into a new Position and queues it as an undo entry. It does
        /// nothing unless the step tab at index 1 is selected, and it queues nothing if
        /// MapPostionFromControls returns false.
        /// </summary>
        private void QueuePositionUnDo()
        {
            if (dgSteps.SelectedTabIndex != 1)
            {
                return;
            }

            var currentPosition = new Position();
            if (MapPostionFromControls(currentPosition))
            {
                currentPosition.RenewPreise();

                positionCommandManager.QueueUnDo(currentPosition);
            }

            // The notification is raised even when nothing was queued.
            this.NotifyPositionChanged();
        }

        /// <summary>
        /// Same as QueuePositionUnDo, but stores the snapshot as a redo entry.
        /// </summary>
        private void QueuePositionReDo()
        {
            if (dgSteps.SelectedTabIndex != 1)
            {
                return;
            }

            var currentPosition = new Position();
            if (MapPostionFromControls(currentPosition))
            {
                currentPosition.RenewPreise();

                positionCommandManager.QueueReDo(currentPosition);
            }

            this.NotifyPositionChanged();
        }

        /// <summary>
        /// Raised after every undo or redo change so that controls bound to these two properties
        /// read them again.
        /// </summary>
        private void NotifyPositionChanged()
        {
            this.NotifyPropertyChanged("CanPositionUnDo");
            this.NotifyPropertyChanged("CanPositionReDo");
        }

        #endregion

        /// <summary>
        /// Saves the document and opens ZahlungWindow as a modal dialog for it. On confirmation it
        /// can print the document, then refreshes the cached documents and bookings.
        /// </summary>
        private void BtnZahlungClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Window thisWindow = Window.GetWindow(this);
                if (thisWindow == null)
                {
                    return;
                }

                var currentItem = GetCurrentDokumentViewItem();
                if (currentItem == null) { return; }
                // Saved first because the dialog receives only the document ID and loads the data
                // itself.
                SaveDokument();
                ZahlungWindow zw = new ZahlungWindow();
                zw.Owner = Window.GetWindow(this);
                zw.DataBind(currentItem.Id);
                var result = zw.ShowDialog();
                // Focus returns to the owner window after the modal dialog closes.
                thisWindow.Activate();
                // ShowDialog returns a nullable bool. A null result counts as cancelled, and then
                // nothing is refreshed.
                if (result.GetValueOrDefault())
                {
                    if (zw.UseDruck)
                    {
                        using (DalContainer db = new DalContainer())
                        {

                            // The template for the current document type is read fresh and filled
                            // with a data source that holds exactly one generated report document.
                            XtraReport report = ReportHelper.ReadReport(currentDokumentTyp);
                            Dokument dok = currentItem.GetDokument(db);
                            ReportDokumentDataSource ds = new ReportDokumentDataSource { dok.GenerateReportDokument(true, EinstellungCache.ProduktListe) };
                            report.DataSource = ds;
                            report.CreateDocument();

                            ReportHelper.SetReportData(dok, report);
                            // The print is recorded in the document history with the same "Druck"
                            // entry that the preview print writes.
                            DokumentDal.WriteHistorie(db, dok, "Druck");

                            ReportPrintTool pt = new ReportPrintTool(report);
                            // StartPrint1 is attached to the printing system before the print
                            // dialog opens.
                            pt.PrintingSystem.StartPrint += StartPrint1;
                            pt.PrintDialog();
                        }
                    }
                    EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Dokumente, EinstellungCache.CacheToRefresh.Buchungen);
                    DataBind(true, currentItem.Id, false);

                    // The view item is fetched again after rebinding instead of reusing
                    // currentItem, so the controls show the reloaded values.
                    MapDokToControls(GetCurrentDokumentViewItem());
                }

                Keyboard.Focus(tbSearch);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        /// <summary>
        /// Generates a recurrence from the current document with WiederholungDal.Generate. It then
        /// raises LoadControl so the host opens WiederholungControl on the new record's ID, with
        /// the calling control named from the document type.
        /// </summary>
        private void BtnWiederholenClick(object sender, RoutedEventArgs e)
        {

            try
            {
                Dokument dok = GetCurrentDokumentViewItem().GetDokument();
                if (dok == null) { return; }
                Mouse.OverrideCursor = Cursors.Wait;
                var wdh = WiederholungDal.Generate(dok);
                ShowEventsArgs arg = new ShowEventsArgs
                {
                    ControlType = ControlType.WiederholungControl,
                    CallingControl = Helpers.GetUserControlName(currentDokumentTyp),
                    Action = ControlAction.ActionOpen,
                    RoutedEvent = LoadControl,
                    OpenId = wdh.ID
                };
                RaiseEvent(arg);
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

        /// <summary>
        /// The three status handlers differ only in the status passed to SetDokumentStatus.
        /// </summary>
        private void BtnAlsBezahltClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                SetDokumentStatus(DokumentStatus.Bezahlt);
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

        private void BtnAlsUnbezahltClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                SetDokumentStatus(DokumentStatus.Offen);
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


        private void BtnAlsStorniertClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                SetDokumentStatus(DokumentStatus.Storniert);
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

        /// <summary>
        /// Opens the report designer for the current document type with the live preview's data
        /// source. It then reads the template again so that changes saved in the designer appear in
        /// the preview.
        /// </summary>
        private void EditVorlageClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                ReportHelper.LoadReportDesigner(currentDokumentTyp, currentReport.DataSource);
                currentReport = ReportHelper.ReadReport(currentDokumentTyp);
                detailsVorschau.InitReport(currentReport);
                RefreshReport();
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

        /// <summary>
        /// With previewDokument false, the template named in cbReportName is edited as a .repx file
        /// and shown in reportVorschau. Otherwise the document type template is edited as in
        /// EditVorlageClick, but without a data source.
        /// </summary>
        private void BtnEditVorlageClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                if (!previewDokument)
                {
                    // Example: a display text of Rechnung gives Rechnung.repx, which
                    // GetVorlagenPath turns into a file path.
                    String reportNamePure = cbReportName.DisplayText;
                    String reportName = reportNamePure + ".repx";

                    ReportHelper.LoadReportDesigner(reportName.GetVorlagenPath(), reportNamePure, GetReportDataSource(), GetReport(reportName));
                    // Loaded again after the designer so that changes saved there are shown.
                    DevExpress.XtraReports.UI.XtraReport report = GetReport(reportName);
                    
                    reportVorschau.InitReport(report);
                    report.CreateDocument(false);

                    // The combo's items are rebuilt, then the edited template is reselected by its
                    // name without the extension.
                    this.InitReportCb();
                    cbReportName.SelectedItem = reportNamePure;
                }
                else
                {
                    ReportHelper.LoadReportDesigner(currentDokumentTyp, null);
                    currentReport = ReportHelper.ReadReport(currentDokumentTyp);
                    detailsVorschau.InitReport(currentReport);
                    RefreshReport();
                }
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

        /// <summary>
        /// Clicking the main part of the split button opens its drop-down menu, so both parts of
        /// the button behave alike.
        /// </summary>
        private void SpDokumentStatusClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (spStatus.DropDownContextMenu != null)
                {
                    spStatus.DropDownContextMenu.IsOpen = true;
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        private void SpPdfDruckEmailClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (spPdfDruckEmail.DropDownContextMenu != null)
                {
                    spPdfDruckEmail.DropDownContextMenu.IsOpen = true;
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        #region SubControls Events

        /// <summary>
        /// Records the PDF notification from the preview in the document history under the entry
        /// text as written, then rebinds the current document.
        /// </summary>
        private void DetailsVorschauNotifyPdf(object sender, RoutedEventArgs e)
        {
            try
            {
                var currentItem = GetCurrentDokumentViewItem();
                if (currentItem == null) { return; }
                DokumentDal.WriteHistorie(currentItem.Id, "Pfd");
                DataBind(false, currentItem.Id);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        /// <summary>
        /// Same as the PDF notification, but with the entry "Druck".
        /// </summary>
        private void DetailsVorschauNotifyPrint(object sender, RoutedEventArgs e)
        {
            try
            {
                var currentItem = GetCurrentDokumentViewItem();
                if (currentItem == null) { return; }
                DokumentDal.WriteHistorie(currentItem.Id, "Druck");
                DataBind(false, currentItem.Id);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }


        /// <summary>
        /// Skipped in the designer so that no report is loaded there. e.Text is passed on to
        /// GenerateAndSendEmail, while the routed variant below passes null.
        /// </summary>
        private void SendMailClick(object sender, SendMailRoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            try
            {
                GenerateAndSendEmail(ReportHelper.ReadReport(currentDokumentTyp), e.Text);


            }
            catch (Exception ex)
            {

                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }
        private void SendMailClickRouted(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            try
            {
                GenerateAndSendEmail(ReportHelper.ReadReport(currentDokumentTyp), null);
            }
            catch (Exception ex)
            {

                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }
        #endregion
    }
}
