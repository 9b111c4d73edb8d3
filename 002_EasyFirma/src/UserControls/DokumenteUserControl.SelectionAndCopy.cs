/*
 * Fills the position and customer fields of the document editor from the customer and product
 * lists, clears them, applies chosen text blocks, persists the screen layout and copies documents
 * into other document types. Selecting a customer or product writes its values into the controls
 * and into the temporary IDs `_tmpKundenID` and `_tmpPositionProduktID`, and only then is
 * `BtnSaveClick` called. Text-block handlers copy the chosen RTF into the editor, then call
 * `SaveDokument` and `RefreshReport` in that order. The `isDirty` flag is shared between clearing
 * and mapping a position and the position list's selection handler, which asks before unsaved
 * edits are lost. Copying runs through a modal `SammelrechnungWindow` and then either rebinds this
 * view or raises `LoadControl` to open another view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Data;
using DevExpress.Xpf.Editors;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit.Export;
using EasyFirma.Dal;
using EasyFirma.Forms;
using EasyFirma.Konfig;
using EasyFirma.Properties;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.UserControls
{
    public partial class DokumenteUserControl : UserControl, INotifyPropertyChanged
    {
        #region Private Methods

        #region Customer-Tab

        /// <summary>
        /// Copies every field of the customer selected in `kundenListBox` into the customer-tab
        /// controls. Nothing changes when no item, or an item that is not a `Kunde`, is selected.
        /// </summary>
        private void MapKundeToControl()
        {
            var selectedKunde = kundenListBox.SelectedItem as Kunde;

            if (selectedKunde == null)
                return;

            // The customer's identity is kept in `_tmpKundenID`, because the controls below hold
            // only its field values.
            _tmpKundenID = selectedKunde.ID;
            tbAnrede.EditValue = selectedKunde.Anrede;
            tbTitel.EditValue = selectedKunde.Titel;
            tbVorname.EditValue = selectedKunde.Vorname;
            tbNachname.EditValue = selectedKunde.Nachname;
            tbFirma.EditValue = selectedKunde.Firma;
            tbAbteilung.EditValue = selectedKunde.Abteilung;
            tbUid.EditValue = selectedKunde.Uid;
            // The checkbox is the inverse of `VerrechneMwst`, and a null value counts as false. So
            // a customer with `VerrechneMwst` null shows up with "no VAT" ticked.
            tbKeineUSt.IsChecked = !selectedKunde.VerrechneMwst.GetValueOrDefault(false);
            tbAdrStrasse.EditValue = selectedKunde.AdrStrasse;
            tbAdrPlz.EditValue = selectedKunde.AdrPlz;
            tbAdrOrt.EditValue = selectedKunde.AdrOrt;
            tbAdrLand.EditValue = selectedKunde.AdrLand;
            tbAdrPostfach.EditValue = selectedKunde.AdrPostfach;
            tbLiefStrasse.EditValue = selectedKunde.LiefStrasse;
            tbLiefPlz.EditValue = selectedKunde.LiefPlz;
            tbLiefOrt.EditValue = selectedKunde.LiefOrt;
            tbLiefLand.EditValue = selectedKunde.LiefLand;
            tbLiefPostfach.EditValue = selectedKunde.LiefPostfach;
            // A null `LiefIstAdr` leaves the box unchecked.
            tbLiefIstAdr.IsChecked = selectedKunde.LiefIstAdr.GetValueOrDefault(false);
            // When the delivery address is not marked as the billing address, the tab control is
            // moved back to its first tab. It is only set when it is not already there.
            if (!tbLiefIstAdr.IsChecked.GetValueOrDefault(false) && KundenTabControl.SelectedIndex != 0)
            {
                KundenTabControl.SelectedIndex = 0;
            }
            tbKundenreferenz.EditValue = selectedKunde.Kundenreferenz;
            // The "p2" format multiplies by 100 and adds the culture's percent sign, so 0.05 is
            // shown as about "5.00 %". A missing discount sets the field to null instead of
            // leaving an old value.
            if (selectedKunde.RabattProzent.HasValue)
            {
                tbZuAbSchlagBetrag1.EditValue = string.Format("{0:p2}", selectedKunde.RabattProzent);
            }
            else
            {
                tbZuAbSchlagBetrag1.EditValue = null;
            }
            cbKundenFeld1.Text = selectedKunde.Feld1;
            cbKundenFeld2.Text = selectedKunde.Feld2;
            cbKundenFeld3.Text = selectedKunde.Feld3;
            cbKundenFeld4.Text = selectedKunde.Feld4;
            cbKundenFeld5.Text = selectedKunde.Feld5;
            tbKundenZahl1.Text = SetPreis(selectedKunde.Zahl1);
            tbKundenZahl2.Text = SetPreis(selectedKunde.Zahl2);
            tbKundenZahl3.Text = SetPreis(selectedKunde.Zahl3);
            tbKundenZahl4.Text = SetPreis(selectedKunde.Zahl4);
            tbKundenZahl5.Text = SetPreis(selectedKunde.Zahl5);
        }

        /// <summary>
        /// Appends ".repx" to the text of `cbReportName`, so "Rechnung" becomes "Rechnung.repx".
        /// Empty text gives just ".repx".
        /// </summary>
        public string CurrentVorschauReportName
        {
            get { return cbReportName.Text + ".repx"; }
        }

        private decimal? PositionEinkaufspreis { get; set; }

        #endregion Customer-Tab

        #region Produkte-Tab

        /// <summary>
        /// Links the product selected in `produkteListBox` to the selected position and saves at
        /// once. It returns silently without a current document or a selected product.
        /// </summary>
        private void BtnProduktZuordnungClick(object sender, RoutedEventArgs e)
        {
            try
            {
                DokumentViewItem selectedSingleListItem = GetCurrentDokumentViewItem();
                if (selectedSingleListItem == null)
                    return;

                var produkt = produkteListBox.SelectedItem as Produkt;

                if (produkt == null)
                {
                    return;
                }
                // The selected position's own values are loaded first. `MapProdukt` is not called
                // here, so name, price and text fields keep the position's values and only the
                // product ID changes.
                var position = positonenLb.SelectedItem as Position;
                if (position != null)
                {
                    MapPositionToControls(position, true);
                }

                // The ID has to be set after `MapPositionToControls`, so that the new product ID
                // is the one in `_tmpPositionProduktID` when `BtnSaveClick` runs.
                _tmpPositionProduktID = produkt.ID;
                BtnSaveClick(sender, e);
            }
            catch (Exception ex)
            {
                // Errors go to `Common.HandleException` and are also shown to the user in a
                // message box.
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Fills the position editor from a product and marks it as product-based by hiding
        /// `lgKalkulation` and `lgProduktNr` and showing `sbProduktNr`. A null product is ignored.
        /// </summary>
        private void MapProdukt(Produkt produkt)
        {
            if(produkt == null)
                return;

            Common.Dbg("MapProdukt: " + produkt.ToNullString());

            lgKalkulation.Visibility = Visibility.Collapsed;
            lgProduktNr.Visibility = Visibility.Collapsed;
            sbProduktNr.Visibility = Visibility.Visible;
            _tmpPositionProduktID = produkt.ID;
            cbFeldPos1.EditValue = produkt.Feld1;
            cbFeldPos2.EditValue = produkt.Feld2;
            cbFeldPos3.EditValue = produkt.Feld3;
            cbFeldPos4.EditValue = produkt.Feld4;
            cbFeldPos5.EditValue = produkt.Feld5;
            tbZahlPos1.Text = SetPreis(produkt.Zahl1);
            tbZahlPos2.Text = SetPreis(produkt.Zahl2);
            tbZahlPos3.Text = SetPreis(produkt.Zahl3);
            tbZahlPos4.Text = SetPreis(produkt.Zahl4);
            tbZahlPos5.Text = SetPreis(produkt.Zahl5);
            tbPositionName.Text = produkt.Name;
            tbEinheit.Text = produkt.Einheit;
            // With calculation ticked, a non-blank markup and a known purchase price, the price is
            // `Einkaufspreis * (1 + markup)`. If `GetDecimalFromPercent` yields 0.25, a purchase
            // price of 80 gives 80 * 1.25 = 100. A null markup counts as 0, which keeps the
            // purchase price. In any other case the list price `Preis` is used.
            if (ckKalkulation.IsChecked == true && !string.IsNullOrWhiteSpace(tbAufschlag.DisplayText) && produkt.Einkaufspreis != null)
            {
                decimal? aufschlag = Common.GetDecimalFromPercent(tbAufschlag.DisplayText);
                tbPreis.Text = SetPreis(produkt.Einkaufspreis * (aufschlag.GetValueOrDefault() + 1));
            }
            else
            {
                tbPreis.Text = SetPreis(produkt.Preis);
            }

            rtfProdukt.Text = produkt.Beschreibung;
            // The total is emptied rather than computed, since quantity and discount are not set
            // here.
            tbGesamtpreis.Text = string.Empty;
            tbHauptgruppe.Text = produkt.Kategorie;

            // The VAT rate is only chosen when `cbUst` has items. A VAT-exempt customer gets the
            // entry whose `Prozent` is 0, and anyone else gets the entry matching the product's
            // `Ust`. When no entry matches, `FindIndex` returns -1, which leaves `cbUst` with no
            // selection.
            if (cbUst.ItemsSource != null)
            {
                if (tbKeineUSt.IsChecked.GetValueOrDefault(false))
                    cbUst.SelectedIndex = (cbUst.ItemsSource as System.Collections.IEnumerable).Cast<MwSt>().ToList().FindIndex(x => x.Prozent == 0);
                else
                    cbUst.SelectedIndex = (cbUst.ItemsSource as System.Collections.IEnumerable).Cast<MwSt>().ToList().FindIndex(x => x.Prozent == produkt.Ust);
            }
        }

        /// <summary>
        /// Resets the position editor to a blank entry. It drops the product link, hides the
        /// calculation and product-number groups, empties every field and selects a default VAT
        /// rate.
        /// </summary>
        private void ClearPositionenControls()
        {
            _tmpPositionProduktID = null;
            lgKalkulation.Visibility = Visibility.Collapsed;
            lgProduktNr.Visibility = Visibility.Collapsed;
            cbFeldPos1.EditValue = string.Empty;
            cbFeldPos2.EditValue = string.Empty;
            cbFeldPos3.EditValue = string.Empty;
            cbFeldPos4.EditValue = string.Empty;
            cbFeldPos5.EditValue = string.Empty;
            tbZahlPos1.Text = string.Empty;
            tbZahlPos2.Text = string.Empty;
            tbZahlPos3.Text = string.Empty;
            tbZahlPos4.Text = string.Empty;
            tbZahlPos5.Text = string.Empty;
            tbHauptgruppe.Text = string.Empty;
            tbUntergruppe.Text = string.Empty;
            tbPositionName.Text = string.Empty;
            tbMenge.Text = string.Empty;
            tbEinheit.Text = string.Empty;
            tbPreis.Text = string.Empty;
            tbRabatt.Text = string.Empty;
            rtfProdukt.Text = string.Empty;
            tbGesamtpreis.Text = string.Empty;

            // A VAT-exempt customer gets the zero-percent entry, and otherwise the configured
            // default index from `EinstellungCache.StandardMwstIndex` is used.
            if (tbKeineUSt.IsChecked.GetValueOrDefault(false))
                cbUst.SelectedIndex = (cbUst.ItemsSource as System.Collections.IEnumerable).Cast<MwSt>().ToList().FindIndex(x => x.Prozent == 0);
            else
                cbUst.SelectedIndex = EinstellungCache.StandardMwstIndex;

            // With `isDirty` false, `PositonenLbSelectionChanged` will not ask to save when the
            // user moves to another position after a clear.
            isDirty = false;
        }

        #endregion Produkte-Tab

        #endregion Private Methods

        #region Save/Restore-Layout

        /// <summary>
        /// Stores the dock and grid layouts as XML files, but only when
        /// `Settings.Default.SaveLayout` is on. The zoom of both previews is stored regardless of
        /// that setting, and each one only when its preview and its `Model` exist. Errors go to
        /// `HandleException` without a message box, so callers such as `CopyClick` carry on after a
        /// failed save.
        /// </summary>
        private void SaveLayout()
        {
            try
            {
                if (Settings.Default.SaveLayout)
                {
                    dokumenteDockLayoutManager.SaveLayoutToXml(DokumentePageSettingsK.GetSettingsPath());
                    mainDataGrid.SaveLayoutToXml(DokumenteGridSettingsK.GetSettingsPath());
                    dlKundenManager.SaveLayoutToXml(KundeStep1SettingsK.GetSettingsPath());
                    dlProdukteManager.SaveLayoutToXml(ProdukteStep2SettingsK.GetSettingsPath());
                    dlTexteManager.SaveLayoutToXml(TexteStep3SettingsK.GetSettingsPath());
                    dlKommentar.SaveLayoutToXml(KommentarStep4SettingsK.GetSettingsPath());
                }
                if (detailsVorschau.documentPreview != null)
                {
                    if (detailsVorschau.documentPreview.Model != null)
                    {
                        Settings.Default.DetailsDocumentPreviewZoom = detailsVorschau.documentPreview.Model.Zoom;
                    }
                }

                if (reportVorschau.documentPreview != null)
                {
                    if (reportVorschau.documentPreview.Model != null)
                    {
                        Settings.Default.ReportDocumentPreviewZoom = reportVorschau.documentPreview.Model.Zoom;
                    }
                }
                // `Save` is reached on every call, so the zoom values are persisted even when
                // layout saving is off.
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        /// <summary>
        /// Restores the saved layouts when `Settings.Default.RestoreLayout` is on. Each layout is
        /// only read when its file exists, so on a first run the controls keep their XAML layout.
        /// </summary>
        private void RestoreLayout()
        {
            try
            {
                if (Settings.Default.RestoreLayout)
                {
                    // The `dgSteps` handler is unhooked so that selection changes arising while
                    // layouts are restored do not reach `DgStepsSelectedItemChanged`. It is hooked
                    // again at the end.
                    dgSteps.SelectedItemChanged -= DgStepsSelectedItemChanged;
                    try
                    {

                    if (File.Exists(DokumentePageSettingsK.GetSettingsPath()))
                        dokumenteDockLayoutManager.RestoreLayoutFromXml(DokumentePageSettingsK.GetSettingsPath());

                    if (File.Exists(DokumenteGridSettingsK.GetSettingsPath()))
                        mainDataGrid.RestoreLayoutFromXml(DokumenteGridSettingsK.GetSettingsPath());

                    if (File.Exists(TexteStep3SettingsK.GetSettingsPath()))
                        dlTexteManager.RestoreLayoutFromXml(TexteStep3SettingsK.GetSettingsPath());
                    if (File.Exists(KundeStep1SettingsK.GetSettingsPath()))
                        dlKundenManager.RestoreLayoutFromXml(KundeStep1SettingsK.GetSettingsPath());
                    if (File.Exists(ProdukteStep2SettingsK.GetSettingsPath()))
                        dlProdukteManager.RestoreLayoutFromXml(ProdukteStep2SettingsK.GetSettingsPath());
                    }
                    finally
                    {
                        dgSteps.SelectedItemChanged += DgStepsSelectedItemChanged;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        #endregion

        #region Private Events

        /// <summary>
        /// Recomputes the from/to dates for the chosen date filter. It then reruns the document
        /// search with the current search text and `_positonenListe`. It does nothing in the
        /// designer.
        /// </summary>
        private void DatumFilterSelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            try
            {
                Helpers.ComputeDateValues(cbDatumFilter, tbDatumVon, tbDatumBis, TbDatumSearchEditValueChanged);
                SearchDokumenteInContext(tbSearch.Text, null, _positonenListe); 
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        private void KundenListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// A double-click takes over the customer's data and saves right away, without asking.
        /// </summary>
        private void KundenListBoxMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (DesignerProperties.GetIsInDesignMode(this))
                    return;

                MapKundeToControl();
                BtnSaveClick(sender, e);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        /// <summary>
        /// Replaces the main text with the RTF of the chosen `DokText`, saves the document and
        /// refreshes the report. Items that are not a `DokText` are ignored. The wait cursor is
        /// reset in `finally`, so it is also cleared after an error.
        /// </summary>
        private void CbHaupttext_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                if (cbHaupttext.SelectedItem is DokText)
                {
                    rtfHaupttext.RtfText = (cbHaupttext.SelectedItem as DokText).Text;
                    SaveDokument();
                    RefreshReport();
                }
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

        /// <summary>
        /// Works like the other text handlers, but sets no wait cursor. An exception from
        /// `SaveDokument` or `RefreshReport` goes to `HandleException`.
        /// </summary>
        private void CbKopftext_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            try
            {
            if (cbKopftext.SelectedItem is DokText)
            {
                rtfKopftext.RtfText = (cbKopftext.SelectedItem as DokText).Text;
                SaveDokument();
                RefreshReport();
            }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        /// <summary>
        /// Applies the chosen extra text. Besides that, a name of the form two characters, any one
        /// character, then "Tage" sets the next reminder date.
        /// </summary>
        private void CbExtratext_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var text = cbExtratext.SelectedItem as DokText;
                if (text != null)
                {
                    // The name must be longer than three characters and have "Tage" from index 3.
                    // "14 Tage Zahlungsziel" qualifies. "5 Tage" does not, because from index 3 it
                    // reads "age", so only two-character prefixes count.
                    if (text.Name != null && text.Name.Length > 3 && text.Name.Substring(3).StartsWith("Tage"))
                    {
                        int tage = -1;

                        string prefix = text.Name.Substring(0, 2);
                        // The first two characters must parse as an integer, and otherwise the
                        // reminder date stays unchanged. For "14 Tage" the prefix is "14", so the
                        // date becomes today plus 14 days.
                        if (Int32.TryParse(prefix, out tage))
                        {
                            // `DateTime.Now.Date` drops the time of day, so the reminder date
                            // falls at midnight.
                            tbNextmahnung.DateTime = DateTime.Now.Date.AddDays(tage);
                        }
                    }

                    rtfExtratext.RtfText = text.Text;
                    SaveDokument();
                    RefreshReport();
                }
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

        /// <summary>
        /// Replaces the closing text with the chosen `DokText`'s RTF, then saves and refreshes the
        /// report. It handles the cursor and errors the same way as the main-text handler.
        /// </summary>
        private void CbSchlusstext_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                if (cbSchlusstext.SelectedItem is DokText)
                {
                    rtfSchlusstext.RtfText = (cbSchlusstext.SelectedItem as DokText).Text;
                    SaveDokument();
                    RefreshReport();
                }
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

        /// <summary>
        /// Loads the newly selected position into the editor. When the previous position has
        /// unsaved edits, it first asks whether to save them.
        /// </summary>
        private void PositonenLbSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            try
            {
                Common.Dbg("PositonenLbSelectionChanged 1: " + e.Handled);

                DokumentViewItem selectedSingleListItem = GetCurrentDokumentViewItem();
                if (selectedSingleListItem == null)
                    return;

                var position = positonenLb.SelectedItem as Position;

                if (position == null)
                    return;

                var posId = position.ID;

                // The question is only asked when something was deselected, so the first selection
                // in a fresh list never prompts.
                if (isDirty && e.RemovedItems.Count > 0)
                {
                    MessageBoxResult questionResult = Common.GetQuestionSaveResult(true);

                    // On Yes, the previous position and the document are saved, the data is
                    // rebound and the current document is set again. After that the new position
                    // is looked up again.
                    if (questionResult == MessageBoxResult.Yes)
                    {
                        var prevItem = e.RemovedItems[0] as Position;

                        SavePosition(prevItem);
                        SaveDokument();
                        DataBind(false, null, true);

                        // `allowReportRefresh` is held false while `SetCurrentDokument` runs. The
                        // report is then refreshed once, explicitly, right after.
                        allowReportRefresh = false;
                        SetCurrentDokument(selectedSingleListItem.Id);
                        allowReportRefresh = true;

                        RefreshReport();

                        // The position is reselected by its ID, not by the old object, because the
                        // list was rebound. If it is no longer there, the handler stops.
                        var posList = positonenLb.ItemsSource as IList<Position>;
                        if (posList != null)
                            positonenLb.SelectedItem = posList.FirstOrDefault(x => x.ID == posId);

                        position = positonenLb.SelectedItem as Position;

                        if (position == null)
                            return;
                    }
                    else if (questionResult == MessageBoxResult.Cancel)
                    {
                        var prevItem = e.RemovedItems.Cast<Position>().FirstOrDefault();
                        if (prevItem != null)
                        {
                            // The handler is detached while the old item is put back, so that
                            // change does not trigger this handler and the question a second time.
                            positonenLb.SelectionChanged -= PositonenLbSelectionChanged;
                            positonenLb.SelectedItem = prevItem;
                            positonenLb.SelectionChanged += PositonenLbSelectionChanged;
                        }
                        return;
                    }
                }
                Common.Dbg("PositonenLbSelectionChanged 2");

                // Loading the position sets the controls, so `isDirty` is cleared afterwards to
                // treat the freshly loaded values as unchanged.
                MapPositionToControls(position, true);
                isDirty = false;

                Common.Dbg("PositonenLbSelectionChanged 3");
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        #region Copy-As

        /// <summary>
        /// Copies the selected documents into a document of type `pDokumentTyp`. It needs at least
        /// one selected item and a current document, and otherwise does nothing.
        /// </summary>
        private void CopyClick(DokumentTyp pDokumentTyp)
        {
            var selectedListItems = GetSelectedItems();
            if (selectedListItems.Count == 0)
                return;

            DokumentViewItem selectedSingleListItem = GetCurrentDokumentViewItem();
            if (selectedSingleListItem == null)
                return;

            // Setting `Owner` keeps the modal dialog above this window. `DataBind` hands it the
            // selected documents and the target type.
            var sammelrechnungWindow = new SammelrechnungWindow {Owner = Window.GetWindow(this)};
            sammelrechnungWindow.DataBind(selectedListItems, pDokumentTyp, false);

            // Focus goes back to the search box whatever the dialog returned.
            bool? dialogResult = sammelrechnungWindow.ShowDialog();
            Keyboard.Focus(tbSearch);

            if (dialogResult.GetValueOrDefault(false))
            {
                // When the target type is the type shown here, this view is rebound onto the new
                // document. The product cache and product list are then refreshed.
                if (pDokumentTyp == currentDokumentTyp)
                {
                    // `NewDokId` falls back to the current document's ID when the dialog did not
                    // report a new one.
                    DataBind(true, sammelrechnungWindow.NewDokId ?? selectedSingleListItem.Id, true);
                    EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Produkte);
                    DataBindProdukte(_showProdukteDesKunden, produkteListBox.SelectedItem as Produkt);
                }
                else
                {
                    // For another type, the layout is saved first. Then a `LoadControl` event asks
                    // for the view named by `Helpers.GetUserControlName`, with `ActionAlle` and
                    // the document to open.
                    SaveLayout();
                    ShowEventsArgs eventArgs = new ShowEventsArgs
                                                   {
                                                       ControlType = Helpers.GetUserControlName(pDokumentTyp),
                                                       Action = ControlAction.ActionAlle,
                                                       OpenId = sammelrechnungWindow.NewDokId ?? selectedSingleListItem.Id,
                                                       RoutedEvent = LoadControl 
                                                   };
                    RaiseEvent(eventArgs);
                }
            }
        }

        /// <summary>
        /// Copies the selected documents into a new document of the type this view shows.
        /// </summary>
        private void BtnCopyClick(object sender, RoutedEventArgs e)
        {
            try
            {
                CopyClick(currentDokumentTyp);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Each copy button fixes one target `DokumentTyp` for `CopyClick` and reports errors
        /// through `HandleException` and a message box. This one targets offers.
        /// </summary>
        private void BtnCopyAngebotClick(object sender, RoutedEventArgs e)
        {
            try
            {
                CopyClick(DokumentTyp.Angebot);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Target type is invoice.
        /// </summary>
        private void BtnCopyRechnungClick(object sender, RoutedEventArgs e)
        {
            try
            {
                CopyClick(DokumentTyp.Rechnung);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Target type is order confirmation.
        /// </summary>
        private void BtnCopyAuftragClick(object sender, RoutedEventArgs e)
        {
            try
            {
                CopyClick(DokumentTyp.Auftragsbestätigung);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Target type is delivery note.
        /// </summary>
        private void BtnCopyLieferscheinClick(object sender, RoutedEventArgs e)
        {
            try
            {
                CopyClick(DokumentTyp.Lieferschein);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Target type is credit note.
        /// </summary>
        private void BtnCopyGutschriftClick(object sender, RoutedEventArgs e)
        {
            try
            {
                CopyClick(DokumentTyp.Gutschrift);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Target type is purchase order.
        /// </summary>
        private void BtnCopyBestellungenClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                CopyClick(DokumentTyp.Bestellung);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        #endregion Copy-As

        #endregion
    }
}
