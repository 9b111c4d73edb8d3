/*
 * Lists the chosen invoices, or their lines, in a grid with a check column and turns the checked
 * total into commission credit notes. DataBind loads the invoices once into dokumentsList,
 * BindListRechnungen rebuilds the grid rows from them whenever the mode switches, and SelectAll
 * then checks every row. Checked rows live in selectedValues, keyed by row Nummer, and Summe adds
 * up only those rows. Every check toggle or rate change therefore recalculates both the shown
 * amount and each recipient's amount. Recipients collect in _provisionList, and OK writes one
 * credit note per entry through WriteGutschrift.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.Forms
{
    public partial class ProvisionWindow
    {
        /// <summary>
        /// Invoices loaded by DataBind; kept so that switching between invoice and line mode can
        /// rebuild the rows without reading the database again.
        /// </summary>
        private IList<Dokument> dokumentsList = new List<Dokument>();
        /// <summary>
        /// Rows of the main grid, replaced as a whole by BindListRechnungen; Summe and
        /// WriteGutschrift look rows up here by Nummer.
        /// </summary>
        private IList<DokumentOrPostionViewItem> viewItemsList = new List<DokumentOrPostionViewItem>();
        /// <summary>
        /// Recipients added with BtnNewClick; each entry becomes its own credit note on OK, and the
        /// same customer may appear more than once.
        /// </summary>
        private readonly List<ProvisionViewItem> _provisionList = new List<ProvisionViewItem>();

        #region Konstruktors

//Der Standard Konstruktor ohne Parameterübergabe 

        //Die Fenster-initialisieren

        //Die Komponenten des Fensters initialisieren
 public ProvisionWindow()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// ID of the credit note saved last; with several recipients only the final one's ID
        /// remains here.
        /// </summary>
        public Guid? NewDokId { get; set; }

        #region Dataprovider/Collections

        /// <summary>
        /// Check state of the unbound Selected column, keyed by row Nummer; only checked rows are
        /// stored, unchecking removes the key.
        /// </summary>
        private readonly Dictionary<int, bool> selectedValues = new Dictionary<int, bool>();

        #endregion

        #region Events

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // Puts the cursor straight into the recipient box so a recipient can be picked without
            // clicking.
            Keyboard.Focus(cbEmpfänger);
        }

        /// <summary>
        /// Must be called before the dialog is shown: it loads the invoices, fills the grid, checks
        /// all rows, fills the recipient list and restores the last used rate.
        /// </summary>
        public void DataBind(IList<DokumentViewItem> pObjectList, bool pFillPosition = false)
        {
            // A fresh credit note is generated only to take its default subject for tbBetreff;
            // this instance is not attached to a context or saved here.
            var rechnung = DokumentDal.Generate(false, DokumentTyp.Gutschrift);
            tbBetreff.Text = rechnung.Betreff;

            using (var context = new DalContainer())
            {
                foreach (var dokumentViewItem in pObjectList)
                {
                    // Invoices no longer found in the database are skipped silently and appear
                    // neither in the reference text nor in the grid.
                    var item = context.Dokumente.FirstOrDefault(x => x.ID == dokumentViewItem.Id);
                    if (item != null)
                    {
                        tbReferenz.Text = tbReferenz.Text + item.Name + "; ";
                        dokumentsList.Add(item);
                    }
                }
                // Cuts the trailing "; " from the joined names, e.g. "R1; R2; " (length 8) gives
                // start 6 and leaves "R1; R2"; with no invoices start is -2 and nothing is cut.
                int start = tbReferenz.Text.Length - 2;
                if (start < tbReferenz.Text.Length && start > 0)
                {
                    tbReferenz.Text = tbReferenz.Text.Remove(start);
                }
            }
            // Grid is filled before SelectAll, because SelectAll checks rows through the grid's
            // visible rows.
            BindListRechnungen(dokumentsList, pFillPosition);
            SelectAll();
            // Kunde referenz lesen       
            cbEmpfänger.ItemsSource = KundenDal.Read(String.Empty);
            tbProvison.EditValue = EinstellungCache.ProvisonProzent;
        }


        /// <summary>
        /// Adds one row for a whole invoice; the amount is gross or net depending on the price
        /// setting, and an invoice without number gets a negative Nummer from its row position.
        /// </summary>
        private void AddDokumentToViewItemList(Dokument pDokument)
        {
            decimal? betrag;
            if (EinstellungCache.PreiseSindBrutto)
            {
                betrag = pDokument.GesamtPreisBrutto;
            }
            else
            {
                betrag = pDokument.GesamtPreisNetto;
            }
            viewItemsList.Add(new DokumentOrPostionViewItem
                                  {
                                      Betrag = betrag,
                                      Betreff = pDokument.Betreff,
                                      Datum = pDokument.Datum,
                                      Name = pDokument.Name,
                                      Nummer = pDokument.Nummer.GetValueOrDefault(-(viewItemsList.Count + 1)),
                                      Kunde = pDokument.KundenBezeichnung
                                  });
        }

        /// <summary>
        /// Adds one row per invoice line plus up to two surcharge or discount rows. Nummer counts
        /// across the whole shared list (1, 2, 3, …), so lines of different invoices never share a
        /// key in selectedValues.
        /// </summary>
        private void AddPositionenToViewItemList(Dokument pDokument)
        {
            foreach (var position in pDokument.PositionenListe)
            {
                decimal? betrag;
                if (EinstellungCache.PreiseSindBrutto)
                {
                    betrag = position.BruttoGesamt;
                }
                else
                {
                    betrag = position.NettoGesamt;
                }
                viewItemsList.Add(new DokumentOrPostionViewItem
                                      {
                                          Betrag = betrag,
                                          Betreff = string.Format("{0:n2} {1} {2}", position.Menge, position.Einheit, position.Name),
                                          UStProzent = position.Ustprozent,
                                          Datum = pDokument.Datum,
                                          Name = pDokument.Name,
                                          Nummer = viewItemsList.Count + 1,
                                          PosId = position.ID,
                                          Kunde = pDokument.KundenBezeichnung
                                      });
            }
            // Zu-Abschlag Positionen anlegen
            if (pDokument.ZuAbSchlagBetrag1 != null)
            {
                viewItemsList.Add(new DokumentOrPostionViewItem
                                      {
                                          Betrag = pDokument.ZuAbSchlagBetrag1,
                                          Betreff = pDokument.ZuAbSchlagText1,
                                          UStProzent = pDokument.ZuAbSchlagUSt1,
                                          Datum = pDokument.Datum,
                                          Name = pDokument.Name,
                                          Nummer = viewItemsList.Count + 1,
                                          Kunde = pDokument.KundenBezeichnung
                                      });
            }
            // Zu-Abschlag Positionen anlegen
            if (pDokument.ZuAbSchlagBetrag2 != null)
            {
                viewItemsList.Add(new DokumentOrPostionViewItem
                                      {
                                          Betrag = pDokument.ZuAbSchlagBetrag2,
                                          Betreff = pDokument.ZuAbSchlagText2,
                                          UStProzent = pDokument.ZuAbSchlagUSt2,
                                          Datum = pDokument.Datum,
                                          Name = pDokument.Name,
                                          Nummer = viewItemsList.Count + 1,
                                          Kunde = pDokument.KundenBezeichnung
                                      });
            }
        }

        /// <summary>
        /// pFillPosition picks line mode (true) or invoice mode (false); old rows are dropped, but
        /// selectedValues is not touched here and is reset by the following SelectAll.
        /// </summary>
        private void BindListRechnungen(IEnumerable<Dokument> pObjectList, bool pFillPosition)
        {
            viewItemsList = new List<DokumentOrPostionViewItem>();
            lgBetreff.IsEnabled = true;
            foreach (var dokument in pObjectList)
            {
                if (pFillPosition)
                {
                    AddPositionenToViewItemList(dokument);
                }
                else
                {
                    AddDokumentToViewItemList(dokument);
                }
            }
            mainDataGrid.ItemsSource = viewItemsList;
        }


        /// <summary>
        /// Copies the recipient's address, tax and custom fields onto the credit note; with a null
        /// customer the document keeps its generated defaults.
        /// </summary>
        private static void MapKunde(Dokument pDokument, KundenViewItem pKunde)
        {
            if (pKunde != null)
            {
                pDokument.KundeID = pKunde.ID;
                pDokument.Uid = pKunde.Uid;
                pDokument.KeineUSt = pKunde.KeineUSt;
                pDokument.Kundenreferenz = pKunde.Kundenreferenz;
                pDokument.Anrede = pKunde.Anrede;
                pDokument.Titel = pKunde.Titel;
                pDokument.Vorname = pKunde.Vorname;
                pDokument.Nachname = pKunde.Nachname;
                pDokument.Firma = pKunde.Firma;
                pDokument.Abteilung = pKunde.Abteilung;
                pDokument.LiefIstAdr = pKunde.LiefIstAdr;
                pDokument.AdrStrasse = pKunde.AdrStrasse;
                pDokument.AdrPlz = pKunde.AdrPlz;
                pDokument.AdrOrt = pKunde.AdrOrt;
                pDokument.AdrLand = pKunde.AdrLand;
                pDokument.AdrPostfach = pKunde.AdrPostfach;
                pDokument.LiefStrasse = pKunde.LiefStrasse;
                pDokument.LiefPlz = pKunde.LiefPlz;
                pDokument.LiefOrt = pKunde.LiefOrt;
                pDokument.LiefLand = pKunde.LiefLand;
                pDokument.LiefPostfach = pKunde.LiefPostfach;
                pDokument.Steuernummer = pKunde.Steuernummer;
                pDokument.KundeZahl1 = pKunde.Zahl1;
                pDokument.KundeZahl2 = pKunde.Zahl2;
                pDokument.KundeZahl3 = pKunde.Zahl3;
                pDokument.KundeZahl4 = pKunde.Zahl4;
                pDokument.KundeZahl5 = pKunde.Zahl5;
                pDokument.KundeFeld1 = pKunde.Feld1;
                pDokument.KundeFeld2 = pKunde.Feld2;
                pDokument.KundeFeld3 = pKunde.Feld3;
                pDokument.KundeFeld4 = pKunde.Feld4;
                pDokument.KundeFeld5 = pKunde.Feld5;
            }
        }


        /// <summary>
        /// Backs the unbound Selected column: reads and writes go to selectedValues keyed by the
        /// row's Nummer. The total is recomputed on every call, for reads as well as writes, using
        /// the rate shown in tbProvison.
        /// </summary>
        private void MainDataGridCustomUnboundColumnData(object sender, DevExpress.Xpf.Grid.GridColumnDataEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            if (e.Column.FieldName == "Selected")
            {
                var key = (int)e.GetListSourceFieldValue("Nummer");
                if (e.IsGetData)
                    e.Value = GetIsSelected(key);
                if (e.IsSetData)
                    SetIsSelected(key, (bool)e.Value);
            }
            RefreshRestsumme(Konfig.Common.GetDecimalFromPercent(tbProvison.DisplayText));
        }

        /// <summary>
        /// Sum of Betrag over checked rows only; null amounts are skipped by Sum, and with nothing
        /// checked the result is 0.
        /// </summary>
        private decimal? Summe
        {
            get { return viewItemsList.Where(x => selectedValues.ContainsKey(x.Nummer)).Sum(x => x.Betrag); }
        }

        /// <summary>
        /// Shows the checked total times the rate and sets each recipient's amount from its own
        /// rate. Example: checked rows 100 and 50 at 0.05 give 7.50; a recipient stored with 0.10
        /// gets 15.00. A null rate counts as 1, so the full total is shown.
        /// </summary>
        private void RefreshRestsumme(decimal? pProzent)
        {
            var summe = Summe * pProzent.GetValueOrDefault(1);
            tbRestsumme.Text = string.Format("{0:n2}", summe);
            foreach (var dto in _provisionList)
            {
                dto.Betrag = Summe * dto.Provision;
            }
            RefrehProvisionsList();
        }

        /// <summary>
        /// The list object itself does not notify changes, so the grid is given the list again and
        /// told to refresh.
        /// </summary>
        private void RefrehProvisionsList()
        {
            empfängerGrid.ItemsSource = _provisionList;
            empfängerGrid.RefreshData();
        }

        private bool GetIsSelected(int key)
        {
            bool result;
            if (selectedValues.TryGetValue(key, out result))
                return result;
            return false;
        }

        /// <summary>
        /// Unchecking removes the key instead of storing false, so ContainsKey in Summe means
        /// checked.
        /// </summary>
        private void SetIsSelected(int key, bool value)
        {
            if (value)
                selectedValues[key] = true;
            else
                selectedValues.Remove(key);
        }

        /// <summary>
        /// Setting the cell goes through MainDataGridCustomUnboundColumnData, which fills
        /// selectedValues; only visible rows are checked, so filtered-out rows stay unchecked.
        /// </summary>
        private void SelectAll()
        {
            selectedValues.Clear();
            for (var i = 0; i < mainDataGrid.VisibleRowCount; i++)
            {
                var handle = mainDataGrid.GetRowHandleByVisibleIndex(i);
                mainDataGrid.SetCellValue(handle, "Selected", true);
            }
            RefreshRestsumme(Konfig.Common.GetDecimalFromPercent(tbProvison.DisplayText));
        }

        #endregion

        #region Button Ereignisse

        /// <summary>
        /// Settings are saved even on cancel, before the dialog closes with false.
        /// </summary>
        private void BtnAbbruchClick(object sender, RoutedEventArgs e)
        {
            try
            {
                EinstellungCache.Save();
                DialogResult = false;
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        /// <summary>
        /// Stores the current rate as the default for next time, writes all credit notes, refreshes
        /// the document caches and closes with true; any failure is handled and the dialog stays
        /// open, with the wait cursor always reset.
        /// </summary>
        private void BtnExitClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                EinstellungCache.ProvisonProzent = tbProvison.DisplayText;
                EinstellungCache.Save();
                foreach (var provisionViewItem in _provisionList)
                {
                    // Looks the recipient up again in the combo box items by customer ID to get
                    // the full customer data for MapKunde.
                    var empfänger = (cbEmpfänger.ItemsSource as System.Collections.IEnumerable).Cast<KundenViewItem>().FirstOrDefault(x => x.ID == provisionViewItem.KundenId);
                    WriteGutschrift(empfänger, provisionViewItem.Betrag, provisionViewItem.Provision.ToNullString("p2"));
                }

                EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Dokumente, EinstellungCache.CacheToRefresh.Positionen);
                DialogResult = true; // daten zurückgeben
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
        /// Builds and saves one credit note for one recipient. Its single line carries pProvision
        /// as price and a description of every checked row. A new header line with date, name and
        /// customer starts each time the row's invoice name differs from the row before, and each
        /// row's text and amount follows it.
        /// </summary>
        private void WriteGutschrift(KundenViewItem pKunde, decimal? pProvision, string pDisplayText)
        {
            using (var context = new DalContainer())
            {
                var gutschrift = DokumentDal.Generate(true, DokumentTyp.Gutschrift);
                context.Dokumente.Attach(gutschrift);
                MapKunde(gutschrift, pKunde);

                string posText = string.Empty;
                string letzterName = string.Empty;
                // Copied to an array so the loop can use the index to tell the first entry, which
                // gets no leading line break.
                var posListe = selectedValues.ToArray();
                for (int i = 0; i < posListe.Length; i++)
                {
                    var item = posListe[i];
                    var rePos = viewItemsList.First(x => x.Nummer == item.Key);
                    if (rePos != null)
                    {
                        if (letzterName != rePos.Name)
                        {
                            if (i == 0)
                            {
                                posText += string.Format("{0:d} {2} {1}", rePos.Datum, rePos.Kunde, rePos.Name).CleanUp(1);
                            }
                            else
                            {
                                posText += Environment.NewLine +
                                          string.Format("{0:d} {2} {1}", rePos.Datum, rePos.Kunde, rePos.Name).CleanUp(1);
                            }
                            letzterName = rePos.Name;
                            posText += string.Format("{0} {1:c2}", rePos.Betreff, rePos.Betrag).CleanUp(1);
                        }
                        else
                        {
                            posText += string.Format("{0} {1:c2}", rePos.Betreff, rePos.Betrag).CleanUp(1);
                        }
                    }
                }
                // Line title shows the rate text and the whole checked total, e.g. "Gutschrift:
                // 5.00 % von 150.00 €" in the current culture's formats.
                Position gutschriftsPosition = new Position
                                                   {
                                                       Name = string.Format("Gutschrift: {0} von {1:c2}", pDisplayText, Summe).CleanUp(),
                                                       Ustprozent = EinstellungCache.StandardMwst,
                                                       IstPreisBrutto = EinstellungCache.PreiseSindBrutto,
                                                       Beschreibung = posText
                                                   };
                
                // The amount goes into gross or net depending on the price setting; RenewPreise
                // then derives the other price from it.
                if (EinstellungCache.PreiseSindBrutto)
                {
                    gutschriftsPosition.Brutto = pProvision;
                }
                else
                {
                    gutschriftsPosition.Netto = pProvision;
                }
                gutschriftsPosition.RenewPreise();
                gutschriftsPosition.Index = 1;
                DokumentDal.CopyPosition(context, gutschrift, DokumentTyp.Gutschrift, gutschriftsPosition);

                // Totals are recalculated after the line is copied in, so the saved document
                // matches its line.
                gutschrift.Calc();
                gutschrift.Betreff = tbBetreff.Text;
                gutschrift.Referenz = tbReferenz.Text;
                DalHelpers.Save(context);
                NewDokId = gutschrift.ID;
            }
        }

        /// <summary>
        /// Switches to one row per invoice and checks all rows again, so earlier selections are
        /// lost.
        /// </summary>
        private void RbEinsZuEinsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (rbEinsZuEins.IsChecked != true) return;

                colBetreff.Header = "Betreff";
                BindListRechnungen(dokumentsList, false);
                SelectAll();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        /// <summary>
        /// Switches to one row per invoice line, including surcharge rows, and checks all rows
        /// again.
        /// </summary>
        private void RbPositionenClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (rbPositionen.IsChecked != true) return;
                colBetreff.Header = "Position";
                BindListRechnungen(dokumentsList, true);
                SelectAll();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        private void TbProvisonEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Reacts only while the user types in the box; values set by code, e.g. from the
            // recipient change, already refresh the totals themselves.
            if (!tbProvison.IsKeyboardFocusWithin) return;
            try
            {
                var prozent = Konfig.Common.GetDecimalEnUs(e.NewValue);
                RefreshRestsumme(prozent);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        /// <summary>
        /// Adds the selected customer as recipient with the current rate and the amount shown at
        /// that moment; without a selected customer the list is only redrawn.
        /// </summary>
        private void BtnNewClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                var kundenViewItem = cbEmpfänger.SelectedItem as KundenViewItem;
                if (kundenViewItem != null)
                {
                    var newProvisionViewItem = new ProvisionViewItem
                                                   {
                                                       Betrag = Common.GetDecimal(tbRestsumme.Text),
                                                       Name = cbEmpfänger.Text,
                                                       Provision = Konfig.Common.GetDecimalFromPercent(tbProvison.DisplayText),
                                                       KundenId = kundenViewItem.ID
                                                   };
                    _provisionList.Add(newProvisionViewItem);
                }
                RefrehProvisionsList();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Applies a customer's own rate only when the first customer number field is configured as
        /// "Provision"; Zahl1 is a percent, e.g. 5 becomes 0.05. Customers without a value keep the
        /// current rate.
        /// </summary>
        private void CbEmpfängerSelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!cbEmpfänger.IsKeyboardFocusWithin) return;
                if (EinstellungCache.Aktuelle.KundeZahl1 == "Provision")
                { // liste der Empfänger und von dem aktuellen Empfänger die Provision holen
                    var kundenViewItem = cbEmpfänger.SelectedItem as KundenViewItem;
                    if (kundenViewItem != null)
                    {
                        decimal? prozent = null;
                        if (kundenViewItem.Zahl1.HasValue)
                        {
                            prozent = kundenViewItem.Zahl1/100;
                            tbProvison.EditValue = prozent;
                            RefreshRestsumme(prozent);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Removes the focused recipient row; its credit note will then not be written.
        /// </summary>
        private void BtnRemoveEmfpängerClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                var tmp = empfängerGrid.GetFocusedRow() as ProvisionViewItem;
                _provisionList.Remove(tmp);
                RefrehProvisionsList();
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
