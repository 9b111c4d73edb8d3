/*
 * Keeps a business-document editor in step with its form and its print preview. MapDokToControls
 * loads a document view item into the form, binds its line items and renumbers them 1, 2, 3… in
 * the database. MapDok copies the form back into a Dokument entity, and RefreshReportControl
 * rebuilds the preview from that entity. The hidden fields _tmpKundenID, _tmpPositionProduktID and
 * the two surcharge texts carry values between loading, the customer and product dialogs, and the
 * save handler. Most of the click handlers end by calling BtnSaveClick, and each one catches any
 * exception, logs it and shows it in a message box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Printing;
using EasyFirma.Dal;
using EasyFirma.Forms;
using EasyFirma.Konfig;
using EasyFirma.Reports;
using EasyFirma.SubControls;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.UserControls
{
    public partial class DokumenteUserControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns true only when the preview model was cleared because no document is selected or
        /// the document is not in _mainDokumentList. A finished rebuild, or a refresh skipped
        /// through allowReportRefresh, returns false.
        /// </summary>
        private bool RefreshReportControl(DokumentVorschau pDokumentVorschau)
        {
            Common.Dbg("Start RefreshReportControl");

            if (DataContext == null || !allowReportRefresh) { return (false); }
            DokumentViewItem lCurrentDokView = GetCurrentDokumentViewItem();
            if (lCurrentDokView == null) 
            {
                pDokumentVorschau.documentPreview.Model = null;
                return (true); 
            }
            // The first call binds currentReport to the preview. Later calls only update the
            // e-mail settings for the document type and reuse the existing model.
            if (pDokumentVorschau.documentPreview.Model == null)
            {
                pDokumentVorschau.InitReport(currentReport);
            }
            else
            {
                pDokumentVorschau.RefreshEmail((DokumentTyp)lCurrentDokView.Typ.Value);
            }

            Dokument lCurrentDok = _mainDokumentList.FirstOrDefault(x => x.ID == lCurrentDokView.Id);
            if (lCurrentDok == null) 
            { 
                pDokumentVorschau.documentPreview.Model = null;
                return (true); 
            }
            // reportDataSource always holds exactly one entry, the report data of the current
            // document. Replacing index 0 keeps the same list instance that the report is bound
            // to.
            if (reportDataSource.Count == 0)
            {
                reportDataSource.Add(lCurrentDok.GenerateReportDokument(false, EinstellungCache.ProduktListe, _kundenListe, _positonenListe, true));
            }
            else
            {
                reportDataSource[0] = lCurrentDok.GenerateReportDokument(false, EinstellungCache.ProduktListe, _kundenListe, _positonenListe, true);
            }
            currentReport.DataSource = reportDataSource;

            ReportHelper.SetReportData(lCurrentDok, currentReport);

            // The page index is read before CreateDocument, because rebuilding the document resets
            // the preview to its first page.
            int lCurrentPageIdx = 0;
            var lModel = pDokumentVorschau.documentPreview.Model as IDocumentPreviewModel;
            if (lModel != null)
            {
                lCurrentPageIdx = lModel.CurrentPageIndex;
            }

            Common.Dbg("Start RefreshReport - CreateDocument");

            currentReport.CreateDocument(false);

            Common.Dbg("Ende  RefreshReport - CreateDocument");

            // Example: the user is on the third page (index 2) and the rebuilt document has 4
            // pages, so index 2 is restored. If the document now has only 2 pages, the preview
            // stays on page 1. Index 0 is never restored, since it is already the default.
            if (lCurrentPageIdx > 0 && lModel != null && lModel.PageCount > lCurrentPageIdx)
            {
                lModel.CurrentPageIndex = lCurrentPageIdx;
            }

            Common.Dbg("Ende RefreshReportControl");

            return (false);
        }

        #region Event

        /// <summary>
        /// The three flags choose which groups are copied: the subject, the four rich texts, and
        /// the number, name and dates. Customer, address, surcharge and free fields are copied on
        /// every call. It always returns true.
        /// </summary>
        private bool MapDok(Dokument pDokument, bool pCopyBetreff, bool pCopyTexte, bool pAllRest)
        {
            if (pCopyBetreff)
            {
                pDokument.Betreff = tbBetreff.Text.CleanUp();
            }

            if (pCopyTexte)
            {
                pDokument.Kopftext = rtfKopftext.RtfText;
                pDokument.Haupttext = rtfHaupttext.RtfText;
                pDokument.Extratext = rtfExtratext.RtfText;
                pDokument.Schlusstext = rtfSchlusstext.RtfText;
            }

            if (pAllRest)
            {
                // Throws FormatException when tbNummer holds text that is not a number, and the
                // caller's catch block receives it.
                pDokument.Nummer = Convert.ToInt32(tbNummer.Text);
                pDokument.Name = tbName.Text;
                pDokument.Datum = tbDatum.DisplayText.GetDate();
                pDokument.Nextmahnung = tbNextmahnung.DisplayText.GetDate();
                pDokument.Leistungsdatum = tbLeistungsdatum.DisplayText.GetDate();
                pDokument.Zahldatum = tbZahldatum.DisplayText.GetDate();
            }

            pDokument.Sachbearbeiter = tbSachbearbeiter.Text.CleanUp();
            pDokument.Referenz = tbReferenz.Text.CleanUp();
            pDokument.Uid = tbUid.Text.CleanUp();
            pDokument.KeineUSt = tbKeineUSt.IsChecked.GetValueOrDefault(false);
            // Customer reference, company, post boxes, free fields and comment are copied as
            // typed, without CleanUp.
            pDokument.Kundenreferenz = tbKundenreferenz.Text;
            // The surcharge texts come from fields set by MapDokToControls, not from a control, so
            // they keep the loaded document's values.
            pDokument.ZuAbSchlagText1 = _ZuAbSchlagText1;
            pDokument.ZuAbSchlagText2 = _ZuAbSchlagText2;
            // The surcharge VAT rates are set only by the no-VAT toggle; otherwise the stored ones
            // stay.
            if (_ZuAbSchlagUSt1.HasValue) pDokument.ZuAbSchlagUSt1 = _ZuAbSchlagUSt1;
            if (_ZuAbSchlagUSt2.HasValue) pDokument.ZuAbSchlagUSt2 = _ZuAbSchlagUSt2;
            // The first surcharge amount is read as a percentage and the second as a plain decimal
            // amount.
            pDokument.ZuAbSchlagBetrag1 = tbZuAbSchlagBetrag1.DisplayText.GetDecimalFromPercent();
            pDokument.ZuAbSchlagBetrag2 = tbZuAbSchlagBetrag2.DisplayText.GetDecimal();

            pDokument.Anrede = tbAnrede.Text.CleanUp();
            pDokument.Titel = tbTitel.Text.CleanUp();
            pDokument.Vorname = tbVorname.Text.CleanUp();
            pDokument.Nachname = tbNachname.Text.CleanUp();
            pDokument.Firma = tbFirma.Text;
            pDokument.Abteilung = tbAbteilung.Text.CleanUp();
            pDokument.LiefIstAdr = tbLiefIstAdr.IsChecked.GetValueOrDefault(false);
            pDokument.AdrStrasse = tbAdrStrasse.Text.CleanUp();
            pDokument.AdrPlz = tbAdrPlz.Text.CleanUp();
            pDokument.AdrOrt = tbAdrOrt.Text.CleanUp();
            pDokument.AdrLand = tbAdrLand.Text.CleanUp();
            pDokument.AdrPostfach = tbAdrPostfach.Text;
            pDokument.LiefStrasse = tbLiefStrasse.Text.CleanUp();
            pDokument.LiefPlz = tbLiefPlz.Text.CleanUp();
            pDokument.LiefOrt = tbLiefOrt.Text.CleanUp();
            pDokument.LiefLand = tbLiefLand.Text.CleanUp();
            pDokument.LiefPostfach = tbLiefPostfach.Text;

            pDokument.Feld1 = cbFeld1.Text;
            pDokument.Feld2 = cbFeld2.Text;
            pDokument.Feld3 = cbFeld3.Text;
            pDokument.Feld4 = cbFeld4.Text;
            pDokument.Feld5 = cbFeld5.Text;

            pDokument.Zahl1 = tbZahl1.DisplayText.GetDecimal();
            pDokument.Zahl2 = tbZahl2.DisplayText.GetDecimal();
            pDokument.Zahl3 = tbZahl3.DisplayText.GetDecimal();
            pDokument.Zahl4 = tbZahl4.DisplayText.GetDecimal();
            pDokument.Zahl5 = tbZahl5.DisplayText.GetDecimal();

            pDokument.KundeFeld1 = cbKundenFeld1.Text;
            pDokument.KundeFeld2 = cbKundenFeld2.Text;
            pDokument.KundeFeld3 = cbKundenFeld3.Text;
            pDokument.KundeFeld4 = cbKundenFeld4.Text;
            pDokument.KundeFeld5 = cbKundenFeld5.Text;

            pDokument.KundeZahl1 = tbKundenZahl1.DisplayText.GetDecimal();
            pDokument.KundeZahl2 = tbKundenZahl2.DisplayText.GetDecimal();
            pDokument.KundeZahl3 = tbKundenZahl3.DisplayText.GetDecimal();
            pDokument.KundeZahl4 = tbKundenZahl4.DisplayText.GetDecimal();
            pDokument.KundeZahl5 = tbKundenZahl5.DisplayText.GetDecimal();

            pDokument.Kommentar = tbKommentar.Text;
            // The customer link comes from _tmpKundenID, not from a text box. That field is set
            // when a document loads, when a customer is assigned, and by the customer dialogs.
            pDokument.KundeID = _tmpKundenID;

            return (true);
        }

        /// <summary>
        /// Builds an unsaved customer from the address fields now on the form, so the new-customer
        /// dialog opens pre-filled. The texts are taken raw, without CleanUp.
        /// </summary>
        private KundenViewItem MapKundenViewItem()
        {
            var lNewKundenViewItemData = new KundenViewItem
            {
                Anrede = tbAnrede.Text,
                Titel = tbTitel.Text,
                Vorname = tbVorname.Text,
                Nachname = tbNachname.Text,
                Firma = tbFirma.Text,
                Abteilung = tbAbteilung.Text,
                LiefIstAdr = tbLiefIstAdr.IsChecked.GetValueOrDefault(false),
                KeineUSt = tbKeineUSt.IsChecked.GetValueOrDefault(false),
                VerrechneMwst = !tbKeineUSt.IsChecked.GetValueOrDefault(false),
                Uid = tbUid.Text,
                Kundenreferenz = tbKundenreferenz.Text,
                AdrStrasse = tbAdrStrasse.Text,
                AdrPlz = tbAdrPlz.Text,
                AdrOrt = tbAdrOrt.Text,
                AdrLand = tbAdrLand.Text,
                AdrPostfach = tbAdrPostfach.Text,
                LiefStrasse = tbLiefStrasse.Text,
                LiefPlz = tbLiefPlz.Text,
                LiefOrt = tbLiefOrt.Text,
                LiefLand = tbLiefLand.Text,
                LiefPostfach = tbLiefPostfach.Text,
                Feld1 = cbKundenFeld1.Text,
                Feld2 = cbKundenFeld2.Text,
                Feld3 = cbKundenFeld3.Text,
                Feld4 = cbKundenFeld4.Text,
                Feld5 = cbKundenFeld5.Text,
                Zahl1 = tbKundenZahl1.DisplayText.GetDecimal(),
                Zahl2 = tbKundenZahl2.DisplayText.GetDecimal(),
                Zahl3 = tbKundenZahl3.DisplayText.GetDecimal(),
                Zahl4 = tbKundenZahl4.DisplayText.GetDecimal(),
                Zahl5 = tbKundenZahl5.DisplayText.GetDecimal(),
            };

            return (lNewKundenViewItemData);
        }

        #region Mapping

        /// <summary>
        /// A null document returns at once and leaves every control showing the previous document.
        /// </summary>
        private void MapDokToControls(DokumentViewItem dok)
        {
            Common.Dbg("MapDokToControls 1 ");

            if (dok == null) { return; }

            // These hidden fields must be set here, because MapDok later writes them back
            // unchanged unless a customer dialog or the assign button replaces the customer ID.
            _tmpKundenID = dok.KundeID;
            _ZuAbSchlagText1 = dok.ZuAbSchlagText1;
            _ZuAbSchlagText2 = dok.ZuAbSchlagText2;
            _ZuAbSchlagUSt1 = null;
            _ZuAbSchlagUSt2 = null;

            // When the document's customer is known, the search box is hidden and the remove
            // button and customer number are shown. A missing customer or customer list shows the
            // search box and an empty number instead.
            if (_kundenListe != null)
            {
                var lKunde = _kundenListe.FirstOrDefault(x => x.ID == dok.KundeID);
                if (lKunde != null)
                {
                    sbKundenNr.Visibility = Visibility.Collapsed;
                    btnRemoveKunden.Visibility = Visibility.Visible;
                    tbKundenNr.Text = lKunde.Nummer.ToNullString();
                }
                else
                {
                    sbKundenNr.Visibility = Visibility.Visible;
                    btnRemoveKunden.Visibility = Visibility.Collapsed;
                    tbKundenNr.Text = string.Empty;
                }
            }
            else
            {
                sbKundenNr.Visibility = Visibility.Visible;
                btnRemoveKunden.Visibility = Visibility.Collapsed;
                tbKundenNr.Text = string.Empty;
            }

            rtfKopftext.RtfText = dok.Kopftext;
            rtfHaupttext.RtfText = dok.Haupttext;
            rtfExtratext.RtfText = dok.Extratext;
            rtfSchlusstext.RtfText = dok.Schlusstext;

            // Clearing the template pickers means no text template appears selected for the newly
            // loaded texts.
            cbKopftext.SelectedItem = null;
            cbHaupttext.SelectedItem = null;
            cbExtratext.SelectedItem = null;
            cbSchlusstext.SelectedItem = null;

            Common.Dbg("MapDokToControls 2 ");
            // Line items are filtered to this document, sorted by their stored index, given fresh
            // prices and renumbered before binding. As a result, the list always shows indexes 1
            // to n in order.
            var positions = _positonenListe.Where(x => x.DokumentID == dok.Id).OrderBy(x => x.Index).ToList();
            positions.ForEach(x => x.RenewPreise());
            FixWrongIndex(positions);
            Common.Dbg("MapDokToControls 3 ");
            positonenLb.ItemsSource = positions;

            // With the customer's products shown, the position, product and document caches are
            // reloaded first, so the product list reflects this document's customer.
            if (_showProdukteDesKunden)
            {
                EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Positionen, EinstellungCache.CacheToRefresh.Produkte, EinstellungCache.CacheToRefresh.Dokumente);
                DataBindProdukte(_showProdukteDesKunden, produkteListBox.SelectedItem as Produkt);
            }

            Common.Dbg("MapDokToControls 4 ");
            ClearPositionenControls();
            Common.Dbg("MapDokToControls 5 ");
            // Selects the document's customer in the customer list, or nothing when there is none,
            // and scrolls it into view.
            kundenListBox.SelectedItem = kundenListBox.ItemsSource.Cast<Kunde>().FirstOrDefault(x => x.ID == dok.KundeID);
            if (kundenListBox.SelectedItem != null) { kundenListBox.ScrollIntoView(kundenListBox.SelectedItem); }

            // Reset last, so that the freshly loaded form counts as unchanged.
            isDirty = false;
            Common.Dbg("MapDokToControls 6 ");
        }

        /// <summary>
        /// Renumbers the sorted positions 1-based. Example: stored indexes 1, 3, 4 become 1, 2, 3.
        /// </summary>
        private static void FixWrongIndex(List<Position> positions)
        {
            var dirty = false;
            for (var i = 0; i < positions.Count; i++)
            {
                if (i + 1 == positions[i].Index) { continue; }

                positions[i].Index = (i + 1);
                dirty = true;
            }
            // A database write happens only when some index changed. It then attaches every
            // position, including unchanged ones, marks each as modified and saves them in one
            // context.
            if (dirty)
            {
                using (var dc = new DalContainer())
                {
                    foreach (var position in positions)
                    {
                        dc.Attach(position);
                        dc.ObjectStateManager.ChangeObjectState(position, EntityState.Modified);
                    }
                    dc.SaveChanges();
                }
            }
        }

        #endregion

        private void BtnKundeZuordnungClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var dok = GetCurrentDokumentViewItem();
                if (dok == null) { return; }
                // Assigns a customer only to a document that has none. With no document, an
                // existing customer or no list selection, nothing happens.
                if (!dok.KundeID.HasValue)
                {
                    var kunde = kundenListBox.SelectedItem as Kunde;
                    if (kunde == null) { return; }

                    // The selected customer's ID goes through _tmpKundenID, because the save
                    // handler stores the document with that ID.
                    _tmpKundenID = kunde.ID;
                    BtnSaveClick(sender, e);
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        private void BtnProduktNeuClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                // The product editor is pre-filled from the position fields currently on the form.
                var newPosition = new Position();
                MapPostionFromControls(newPosition);
                if (newPosition == null) { return; }
                var newProdukt = new ProduktEditForm { Owner = Window.GetWindow(this) };
                newProdukt.Init(newPosition);
                newProdukt.ShowDialog();

                // The dialog's EditProdukt is null when no product came back. The remembered
                // product is then cleared, and SetProdukt receives null.
                if (newProdukt.EditProdukt != null)
                {
                    _tmpPositionProduktID = newProdukt.EditProdukt.ID;
                }
                else
                {
                    _tmpPositionProduktID = null;
                }

                // The product cache is reloaded and the list rebound before selecting, so a
                // product created in the dialog is in the list that SetProdukt searches.
                EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Produkte);
                DataBindProdukte(false, produkteListBox.SelectedItem as Produkt);

                SetProdukt(_tmpPositionProduktID);

                var prod = produkteListBox.SelectedItem as Produkt;

                MapProdukt(prod);

                // The document is saved only when a line item is selected in the position list.
                // Otherwise the chosen product just fills the position fields.
                if (positonenLb.SelectedItem != null)
                {
                    BtnSaveClick(this, new RoutedEventArgs());
                }
            }
            catch (Exception e)
            {
                Common.HandleException(e, true, true);
                Common.ShowExcpeptionMessageBox(e);
            }
        }

        /// <summary>
        /// Opens the customer editor pre-filled from the form. The document is saved afterwards
        /// even if the dialog returns no customer, in which case _tmpKundenID is null.
        /// </summary>
        private void BtnKundenNeuClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                var newKundenDto = MapKundenViewItem();

                var dlg = new EasyFirma.Forms.KundenEditForm();
                dlg.Owner = Window.GetWindow(this);
                dlg.Init(newKundenDto);
                dlg.ShowDialog();

                if (dlg.EditKunde != null)
                {
                    _tmpKundenID = dlg.EditKunde.ID;
                }
                else
                {
                    _tmpKundenID = null;
                }

                // The customer cache is refreshed and the list rebound before SetKunde, so a newly
                // created customer can be found and selected.
                EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Kunden);
                DataBindKunden();

                SetKunde(_tmpKundenID);

                MapKundeToControl();
                BtnSaveClick(this, new RoutedEventArgs());
            }
            catch (Exception e)
            {
                Common.HandleException(e, true, true);
                Common.ShowExcpeptionMessageBox(e);
            }
        }

        /// <summary>
        /// Edits the selected customer, then refreshes and rebinds the customer list so that the
        /// edited data is shown.
        /// </summary>
        private void kundenListBox_OpenKunde(object sender, RoutedEventArgs e)
        {
            try
            {
                var kunde = kundenListBox.SelectedItem as Kunde;
                if (kunde != null)
                {
                    var dlg = new EasyFirma.Forms.KundenEditForm();
                    dlg.Owner = Window.GetWindow(this);
                    dlg.Edit(new KundenViewItem(kunde));
                    dlg.ShowDialog();

                    EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Kunden);
                    DataBindKunden();

                    // With no customer returned from the dialog, the hidden customer ID is cleared
                    // before the save.
                    if (dlg.EditKunde != null)
                    {
                        SetKunde(dlg.EditKunde.ID);
                    }
                    else
                    {
                        _tmpKundenID = null;
                    }
                    BtnSaveClick(this, new RoutedEventArgs());

                    SetKunde(kunde.ID);
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Edits the selected product. Afterwards the cache is refreshed, the list rebound and the
        /// position selection dropped.
        /// </summary>
        private void ProdukteListBox_OnOpenProdukt(object sender, RoutedEventArgs e)
        {
            try
            {
                var pos = produkteListBox.SelectedItem as Produkt;
                if (pos != null)
                {
                    var dlg = new EasyFirma.Forms.ProduktEditForm();
                    dlg.Owner = Window.GetWindow(this);
                    dlg.Edit(pos);
                    dlg.ShowDialog();

                    // The wait cursor is set only after the modal dialog closes, so the dialog
                    // itself keeps the normal cursor. The finally block always resets it.
                    Mouse.OverrideCursor = Cursors.Wait;

                    EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Produkte);

                    DataBindProdukte(false, produkteListBox.SelectedItem as Produkt);

                    positonenLb.SelectedItem = null;
                    // With no product returned, the position fields are cleared only if the
                    // remembered product no longer appears in the rebound list.
                    if (dlg.EditProdukt != null)
                    {
                        SetProdukt(dlg.EditProdukt.ID);
                    }
                    else
                    {
                        var items = produkteListBox.DataContext as IEnumerable<Produkt>;
                        var item = items.FirstOrDefault(x => x.ID == _tmpPositionProduktID);
                        if (item == null)
                        {
                            ClearPositionenControls();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private void ProdukteListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skipped in the designer, where there is no data to map.
            if (DesignerProperties.GetIsInDesignMode(this)) { return; }

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var prod = produkteListBox.SelectedItem as Produkt;
                if (prod == null) { return; }

                // Reacting only while the list holds keyboard focus limits this to selections the
                // user makes. Selections made in code, such as SetProdukt or rebinding, therefore
                // do not overwrite the position fields.
                if (produkteListBox.IsKeyboardFocusWithin)
                {
                    // The undo entry is queued before the product overwrites the position fields,
                    // so this change can be reverted.
                    QueuePositionUnDo();

                    MapProdukt(prod);

                    RenewPositionDisplayText();

                    // Only an existing, selected line item becomes unsaved. Filling the fields for
                    // a new position does not set isDirty.
                    if (positonenLb.SelectedItem != null) { isDirty = true; }
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// A double-click adds the product as a new position through the add handler, with the wait
        /// cursor shown until that finishes.
        /// </summary>
        private void ProdukteListBox_OnMouseDoubleClick(object pSender, MouseButtonEventArgs pE)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) { return; }

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                BtnPositionDazuClick(pSender, pE);
            }
            catch (Exception e)
            {
                Common.HandleException(e, true, true);
                Common.ShowExcpeptionMessageBox(e);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        #endregion
    }
}
