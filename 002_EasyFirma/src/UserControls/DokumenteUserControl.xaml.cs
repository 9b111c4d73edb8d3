/*
 * Code-behind for the document screen, handling the buttons that create, save and delete documents
 * and that hand the user over to the customer screen. Each handler shows a wait cursor, catches
 * any exception through Common.HandleException, and clears or restores the cursor in finally.
 * Saving writes the position editor back when its tab is active, then the document, then rebinds.
 * Deleting returns each position's stock, removes payments, repetitions and the document, then
 * recomputes the next number for the current document type from the highest remaining one.
 * allowReportRefresh is turned off during bulk rebinding so the report refreshes only once at the
 * end.
 */
using System.Linq;

namespace EasyFirma.UserControls {
    public partial class DokumenteUserControl : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Raises PropertyChanged only when it is non-null, since with no subscribers the event
        /// holds no delegate.
        /// </summary>
        private void NotifyPropertyChanged(string info) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
        
        /// <summary>
        /// Wraps the LoadControl routed event as a CLR event, so handlers added here go onto the
        /// routed-event system and receive the ShowEventsArgs raised by this control as it routes.
        /// </summary>
        public event ShowEventHandler ShowControl {
            add {
                this.AddHandler(LoadControl, value);
            }
            remove {
                this.RemoveHandler(LoadControl, value);
            }
        }

        /// <summary>
        /// Asks the host to switch to the customer screen for this document type, passing the
        /// selected customer's ID so that customer opens directly.
        /// </summary>
        private void BtnOpenKunde(object sender, System.Windows.RoutedEventArgs e) {
            try {
                // Gives the user the chance to save pending edits before this screen is left.
                this.AskSaveIfDirty(false, true);
                EasyFirma.Dal.Kunde kunde = this.kundenListBox.SelectedItem as EasyFirma.Dal.Kunde;
                ShowEventsArgs args = new ShowEventsArgs() {
                    ControlType = EasyFirma.ControlType.KundenControl,
                    CallingControl = EasyFirma.Konfig.Helpers.GetUserControlName(this.currentDokumentTyp),
                    Action = EasyFirma.ControlAction.ActionOpen,
                    RoutedEvent = UserControls.DokumenteUserControl.LoadControl
                };
                // With no customer selected OpenId keeps its default, so the customer screen opens
                // without a specific record.
                if ((kunde != null)) {
                    args.OpenId = kunde.ID;
                }
                // The args carry LoadControl as their routed event, so raising them reaches the
                // handlers added through ShowControl.
                this.RaiseEvent(args);
            }
            catch (System.Exception ex) {
                EasyFirma.Konfig.Common.HandleException(ex, true, true);
            }
            finally {
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }
        
        /// <summary>
        /// Copies the selected customer into the document's fields and saves immediately by reusing
        /// the save handler.
        /// </summary>
        private void BtnKundenUebernahmeClick(object sender, System.Windows.RoutedEventArgs e) {
            try {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                this.MapKundeToControl();
                // BtnSaveClick clears the override cursor in its own finally, so the wait cursor
                // may end before this handler's finally runs.
                this.BtnSaveClick(sender, e);
            }
            catch (System.Exception ex) {
                EasyFirma.Konfig.Common.HandleException(ex, true, true);
            }
            finally {
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }
        
        /// <summary>
        /// Persists the open document and rebinds, keeping the same document current and trying to
        /// keep the same position selected afterwards.
        /// </summary>
        private void BtnSaveClick(object sender, System.Windows.RoutedEventArgs e) {
            try {
                EasyFirma.UserControls.ViewItems.DokumentViewItem currentDokView = this.GetCurrentDokumentViewItem();
                // With no current document there is nothing to save, and the return happens before
                // the wait cursor is set.
                if ((currentDokView == null)) {
                    return;
                }
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                // Captured before rebinding because DataBind replaces the list contents and the
                // selection would otherwise be lost.
                EasyFirma.Dal.Position selectedPosition = this.positonenLb.SelectedItem as EasyFirma.Dal.Position;
                // Detached so that rebinding and clearing the selection below do not trigger
                // PositonenLbSelectionChanged, which would react to these programmatic changes as
                // if the user had picked a position.
                this.positonenLb.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(this.PositonenLbSelectionChanged);
                // When the layout group's second tab is selected, the position being edited is
                // written back first so it is included in the document save.
                if ((((DevExpress.Xpf.Docking.LayoutGroup)(this.dgSteps)).SelectedTabIndex == 1)) {
                    this.SavePosition();
                }
                this.SaveDokument();
                this.isDirty = false;
                this.DataBind(true, currentDokView.Id, true);
                this.positonenLb.SelectedItem = null;
                this.positonenLb.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.PositonenLbSelectionChanged);
                if ((selectedPosition != null)) {
                    // The earlier selection is found again by ID in the freshly bound ItemsSource;
                    // if that position no longer exists FirstOrDefault yields null and nothing
                    // stays selected.
                    this.positonenLb.SelectedItem = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Cast<EasyFirma.Dal.Position>(this.positonenLb.ItemsSource), x => x.ID == selectedPosition.ID);
                }
            }
            catch (System.Exception ex) {
                this.positonenLb.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(this.PositonenLbSelectionChanged);
                this.positonenLb.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.PositonenLbSelectionChanged);
                EasyFirma.Konfig.Common.HandleException(ex, true, true);
            }
            finally {
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }
        
        /// <summary>
        /// Deletes every selected document after a confirmation, each in its own DalContainer and
        /// save, then recalculates the next number for this document type and reselects a row near
        /// the old one.
        /// </summary>
        private void BtnDeleteClick(object sender, System.Windows.RoutedEventArgs e) {
            try {
                EasyFirma.UserControls.ViewItems.DokumentViewItem[] selectedItems = this.GetSelectedItems().ToArray();
                if ((selectedItems.Length <= 0)) {
                    return;
                }
                string question = "Sind Sie sicher\n\n";
                // Long selections are shortened in the question: the first Max-1 names, an
                // ellipsis, the last name and the total. For example Max = 5 with 8 selected lists
                // items 0 to 3, "...", item 7, then "Insgesamt: 8".
                if ((selectedItems.Length > EasyFirma.Properties.Settings.Default.MaxDokumentInQuestionBox)) {
                    for (int i = 0; (i 
                                <= (EasyFirma.Properties.Settings.Default.MaxDokumentInQuestionBox - 2)); i++) {
                        EasyFirma.UserControls.ViewItems.DokumentViewItem selectedItem = selectedItems[i];
                        question = (question + (selectedItem.Name + "\n"));
                    }
                    question = (question + "...\n");
                    question = (question + (selectedItems[(selectedItems.Length - 1)].Name + "\n\n"));
                    question = (question + ("Insgesamt: " + selectedItems.Length));
                }
                else {
                    for (int i = 0; (i < selectedItems.Length); i++) {
                        EasyFirma.UserControls.ViewItems.DokumentViewItem selectedItem = selectedItems[i];
                        question = (question + (selectedItem.Name + "\n"));
                    }
                }
                question = (question + "\nzu löschen?");
                System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show(question, "Dokument(e) löschen?", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);
                if ((result != System.Windows.MessageBoxResult.Yes)) {
                    return;
                }
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                this.allowReportRefresh = false;
                // Only the first selected row handle is remembered, to put the cursor back near
                // that spot after the list shrinks.
                int[] selected = ((DevExpress.Xpf.Grid.DataControlBase)(this.mainDataGrid)).GetSelectedRowHandles();
                int selectedHandle = 0;
                if (System.Linq.Enumerable.Any(selected)) {
                    selectedHandle = selected[0];
                }
                foreach (EasyFirma.UserControls.ViewItems.DokumentViewItem selectedItem in selectedItems) {
                    EasyFirma.Konfig.Common.Dbg("Dal BtnDeleteClick");
                    // Declared inside the loop, so each document gets a fresh lambda that captures
                    // that iteration's dal.
                    System.Action<EasyFirma.Dal.Position> deletePosition = null;
                    using (EasyFirma.Dal.DalContainer dal = new EasyFirma.Dal.DalContainer()) {
                        EasyFirma.Dal.Dokument tmpDokument = selectedItem.GetDokument(dal);
                        if ((tmpDokument != null)) {
                            // Positions, payments and repetitions are copied with ToList before
                            // deleting, because removing objects changes the navigation
                            // collections being enumerated.
                            System.Collections.Generic.List<EasyFirma.Dal.Position> tmpPositionen = tmpDokument.Positionen.ToList();
                            if ((deletePosition == null)) {
                                deletePosition = ((position) => {
                                    // Before a position is removed, MakeLager runs in Add mode so
                                    // the stock it held is booked back.
                                    EasyFirma.Dal.DokumentDal.MakeLager(position, dal, EasyFirma.Dal.DokumentDal.LagerMode.Add, this.currentDokumentTyp);
                                    dal.Positionen.DeleteObject(position);
                                });
                            }
                            tmpPositionen.ForEach(deletePosition);
                            foreach (EasyFirma.Dal.Buchung buchung in tmpDokument.Zahlungen.ToList()) {
                                dal.DeleteObject(buchung);
                            }
                            foreach (EasyFirma.Dal.Wiederholung wiederholung in tmpDokument.Wiederholung.ToList()) {
                                dal.DeleteObject(wiederholung);
                            }
                            // The document goes last, after all dependent rows are marked for
                            // deletion in the same context.
                            dal.Dokumente.DeleteObject(tmpDokument);
                        }
                        EasyFirma.Dal.DalHelpers.Save(dal);
                        // Product data is rebound after every save so the returned stock shows in
                        // the product list.
                        this.DataBindProdukte(this._showProdukteDesKunden, (this.produkteListBox.SelectedItem as EasyFirma.Dal.Produkt));
                    }
                }
                using (EasyFirma.Dal.DalContainer dal = new EasyFirma.Dal.DalContainer()) {
                    EasyFirma.Dal.Einstellung ein = System.Linq.Queryable.FirstOrDefault(dal.Einstellungen);
                    // Takes the current type's documents into memory and picks the newest by year,
                    // then month, then highest Nummer; the next number becomes that Nummer plus
                    // one, or 1 when none remain.
                    EasyFirma.Dal.Dokument highestDokument = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.ThenByDescending(System.Linq.Enumerable.ThenByDescending(System.Linq.Enumerable.OrderByDescending(System.Linq.Enumerable.ToList(System.Linq.Queryable.Where(dal.Dokumente, x => (x.Typ == ((int)(this.currentDokumentTyp))))), x => EasyFirma.Konfig.Extensions.ToNullYear(x.Datum)), x => EasyFirma.Konfig.Extensions.ToNullMonth(x.Datum)), x => x.Nummer));
                    switch (this.currentDokumentTyp) {
                        case EasyFirma.Konfig.DokumentTyp.Angebot:
                            if ((highestDokument != null)) {
                                ein.Angebotnummer = (highestDokument.Nummer + 1);
                            }
                            else {
                                ein.Angebotnummer = 1;
                            }
                            break;
                        case EasyFirma.Konfig.DokumentTyp.Rechnung:
                            if ((highestDokument 
                                        != null)) {
                                ein.Rechnungnummer = (highestDokument.Nummer + 1);
                            }
                            else {
                                ein.Rechnungnummer = 1;
                            }
                            break;
                        case EasyFirma.Konfig.DokumentTyp.Auftragsbestätigung:
                            if ((highestDokument 
                                        != null)) {
                                ein.Auftragnummer = (highestDokument.Nummer + 1);
                            }
                            else {
                                ein.Auftragnummer = 1;
                            }
                            break;
                        case EasyFirma.Konfig.DokumentTyp.Lieferschein:
                            if ((highestDokument 
                                        != null)) {
                                ein.Lieferscheinnummer = (highestDokument.Nummer + 1);
                            }
                            else {
                                ein.Lieferscheinnummer = 1;
                            }
                            break;
                        case EasyFirma.Konfig.DokumentTyp.Gutschrift:
                            if ((highestDokument 
                                        != null)) {
                                ein.Gutschriftnummer = (highestDokument.Nummer + 1);
                            }
                            else {
                                ein.Gutschriftnummer = 1;
                            }
                            break;
                        // Unlike the other types, the order number is written to EinstellungCache
                        // rather than to the Einstellung row, and a null Nummer counts as 0.
                        case EasyFirma.Konfig.DokumentTyp.Bestellung:
                            if ((highestDokument != null)) {
                                EasyFirma.Konfig.EinstellungCache.BestellungNummer = (highestDokument.Nummer.GetValueOrDefault() + 1);
                            }
                            else {
                                EasyFirma.Konfig.EinstellungCache.BestellungNummer = 1;
                            }
                            break;
                    }
                    EasyFirma.Dal.DalHelpers.Save(dal);
                }
                // Reloads the cached settings after the save so later numbering reads the updated
                // values.
                EasyFirma.Konfig.EinstellungCache.Refresh();
                this.DataBind(false, null, false);
                if (((this.DataContext is System.Windows.Data.ListCollectionView) 
                            && (((System.Windows.Data.ListCollectionView)(this.DataContext)).Count > 0))) {
                    // Clamps the remembered handle into the new row range. For example, deleting
                    // the last of 8 rows at handle 7 leaves 7 rows, so min(7, 6) selects handle 6.
                    selectedHandle = System.Math.Max(System.Math.Min(selectedHandle, (((System.Windows.Data.ListCollectionView)(this.DataContext)).Count - 1)), 0);
                    ((DevExpress.Xpf.Grid.DataControlBase)(this.mainDataGrid)).CurrentItem = ((DevExpress.Xpf.Grid.DataControlBase)(this.mainDataGrid)).GetRow(selectedHandle);
                    this.MapDokToControls(this.GetCurrentDokumentViewItem());
                }
                // Report refresh was held back during the rebinds above and now runs once for the
                // final selection.
                this.allowReportRefresh = true;
                this.RefreshReport();
            }
            catch (System.Exception ex) {
                this.allowReportRefresh = true;
                EasyFirma.Konfig.Common.HandleException(ex, true, true);
            }
            finally {
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }
        
        /// <summary>
        /// Creates a new document of the current type, binds to it and switches the layout to the
        /// editing panel.
        /// </summary>
        private void BtnNewClick(object sender, System.Windows.RoutedEventArgs e) {
            // This handler restores the previous override cursor instead of clearing it, so a wait
            // cursor set by a caller survives.
            System.Windows.Input.Cursor oldCursor = System.Windows.Input.Mouse.OverrideCursor;
            try {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                this.allowReportRefresh = false;
                this.ClearPositionenControls();
                // Filters are reset so the new document is not hidden by an active search when the
                // list is rebound to its ID.
                this.ResetSearchFilters();
                EasyFirma.Dal.Dokument dokument = EasyFirma.Dal.DokumentDal.Generate(true, this.currentDokumentTyp);
                this.DataBind(false, dokument.ID, true);
                this.SetPanel(2, 0);
                this.allowReportRefresh = true;
                this.RefreshReport();
            }
            catch (System.Exception ex) {
                this.allowReportRefresh = true;
                EasyFirma.Konfig.Common.HandleException(ex, true, true);
            }
            finally {
                System.Windows.Input.Mouse.OverrideCursor = oldCursor;
            }
        }

        /// <summary>
        /// Copies the position editor's values into the given position without saving; the caller
        /// persists it. The method always returns true.
        /// </summary>
        private bool MapPostionFromControls(EasyFirma.Dal.Position position) {
            position.ProduktID = this._tmpPositionProduktID;
            position.Feld1 = this.cbFeldPos1.DisplayText;
            position.Feld2 = this.cbFeldPos2.DisplayText;
            position.Feld3 = this.cbFeldPos3.DisplayText;
            position.Feld4 = this.cbFeldPos4.DisplayText;
            position.Feld5 = this.cbFeldPos5.DisplayText;
            // Numeric fields are parsed from the displayed text through Common.GetDecimal, and the
            // discount is parsed as a percentage.
            position.Zahl1 = EasyFirma.Konfig.Common.GetDecimal(this.tbZahlPos1.DisplayText);
            position.Zahl2 = EasyFirma.Konfig.Common.GetDecimal(this.tbZahlPos2.DisplayText);
            position.Zahl3 = EasyFirma.Konfig.Common.GetDecimal(this.tbZahlPos3.DisplayText);
            position.Zahl4 = EasyFirma.Konfig.Common.GetDecimal(this.tbZahlPos4.DisplayText);
            position.Zahl5 = EasyFirma.Konfig.Common.GetDecimal(this.tbZahlPos5.DisplayText);
            position.Kategorie = this.tbHauptgruppe.Text;
            position.Subkategorie = this.tbUntergruppe.Text;
            position.Name = this.tbPositionName.Text;
            position.Menge = EasyFirma.Konfig.Common.GetDecimal(this.tbMenge.DisplayText);
            position.Einheit = this.tbEinheit.Text;
            position.Beschreibung = this.rtfProdukt.Text;
            position.Rabattprozent = EasyFirma.Konfig.Common.GetDecimalFromPercent(this.tbRabatt.DisplayText);
            EasyFirma.Konfig.MwSt ust = this.cbUst.SelectedItem as EasyFirma.Konfig.MwSt;
            // With no tax rate selected the configured default rate is used, so Ustprozent is
            // always set.
            if ((ust != null)) {
                position.Ustprozent = ust.Prozent;
            }
            else {
                position.Ustprozent = EasyFirma.Konfig.EinstellungCache.StandardMwst;
            }
            // The price box holds gross or net depending on the setting; the other value is
            // derived and IstPreisBrutto records which one was entered. For net entry, 100 at a
            // rate of 0.19 gives a gross of 100 × 1.19 = 119.
            if (EasyFirma.Konfig.EinstellungCache.PreiseSindBrutto) {
                position.Brutto = EasyFirma.Konfig.Common.GetDecimal(this.tbPreis.DisplayText);
                // For gross entry, Helpers.Divide receives the gross price and one plus the rate
                // to derive the net price.
                position.Netto = EasyFirma.Konfig.Helpers.Divide(position.Brutto, (position.Ustprozent + 1), 1);
                position.IstPreisBrutto = true;
            }
            else {
                position.Netto = EasyFirma.Konfig.Common.GetDecimal(this.tbPreis.DisplayText);
                position.Brutto = (position.Netto * (position.Ustprozent + 1));
                position.IstPreisBrutto = false;
            }
            return true;
        }
    }
}
