/*
 * Builds a final invoice from invoices chosen elsewhere. DataBind loads those invoices and shows
 * one grid row per invoice. The radio buttons switch between invoice rows and line-item rows, and
 * each switch rebuilds schlussrechnungViewItemsList. In line-item mode, a checkbox column records
 * row selections in selectedValues, keyed by row Nummer. The remaining sum is recomputed from the
 * entered total whenever the total, the mode or a selection changes. OK creates and saves, in one
 * context, a new invoice with a positive final line followed by negative credit lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Objects;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;
using EasyFirma.Reports;
using DevExpress.Xpf.Grid;

namespace EasyFirma.Forms
{
   /// <summary>
   /// Interaktionslogik für SchlussrechnungWindow.xaml
   /// </summary>
   public partial class SchlussrechnungWindow : Window
   {
      /// <summary>
      /// Filled by DataBind from a context that is disposed at once; BtnExitClick attaches these
      /// entities to its own context before generating their reports.
      /// </summary>
      IList<Dokument> dokumentsList = new List<Dokument>();
      /// <summary>
      /// Nummer is the 1-based list position and doubles as the key into selectedValues, so keys
      /// only stay meaningful until the list is rebuilt.
      /// </summary>
      IList<SchlussrechnungViewItem> schlussrechnungViewItemsList = new List<SchlussrechnungViewItem>();
      /// <summary>
      /// Holds only selected rows, always with true, because SetIsSelected removes a key on false;
      /// ContainsKey therefore means "selected".
      /// </summary>
      Dictionary<int, bool> selectedValues = new Dictionary<int, bool>();

      public SchlussrechnungWindow()
      {
         InitializeComponent();
      }

      private void WindowLoaded(object sender, RoutedEventArgs e)
      {
         tbEndsumme.Focus();
      }

      #region DataBinding

      /// <summary>
      /// Ids that match no stored document are skipped, and the order of pObjectList is kept.
      /// </summary>
      public void DataBind(IList<DokumentViewItem> pObjectList)
      {
         this.dokumentsList = new List<Dokument>();
         using (DalContainer dal = new DalContainer())
         {
            foreach (DokumentViewItem viewItem in pObjectList)
            {
               Dokument dokument = dal.Dokumente.Where(x => x.ID == viewItem.Id).FirstOrDefault();
               if (dokument != null) this.dokumentsList.Add(dokument);
            }
         } 
         BindListRechnungen(this.dokumentsList);
         // Overwrites the value BindListRechnungen just set, treating the final total as zero;
         // invoices of 100 and 50 show -150.
         tbRestsumme.Text = String.Format("{0:c2}", (-schlussrechnungViewItemsList.Sum(x => x.Betrag)));
      }

      /// <summary>
      /// Lifted Sum skips null amounts. In line-item mode, only selected rows are deducted: a total
      /// of 1000 with 300 and 200 selected leaves 500. This handler parses the raw new value with
      /// GetDecimalEnUs, while the other places parse the displayed currency text.
      /// </summary>
      private void TbBetragEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
      {
         if (rbPositionen.IsChecked == true)
         {
            var summeUndSelectedItems = this.schlussrechnungViewItemsList.Where(x => this.selectedValues.ContainsKey(x.Nummer)).Sum(x => x.Betrag);
            decimal gesamtbetrag = Common.GetDecimalEnUs(e.NewValue) ?? 0;
            this.tbRestsumme.Text = String.Format("{0:c2}", (gesamtbetrag - summeUndSelectedItems));
         }
         else
         {
            var summeItems = this.schlussrechnungViewItemsList.Sum(x => x.Betrag);
            decimal gesamtbetrag = Common.GetDecimalEnUs(e.NewValue) ?? 0;
            this.tbRestsumme.Text = String.Format("{0:c2}", (gesamtbetrag - summeItems));
         }
      }

      /// <summary>
      /// Takes gross or net invoice totals according to the price setting; UStProzent stays null in
      /// this mode. Nummer is computed before Add, so rows are numbered 1..n.
      /// </summary>
      private void BindListRechnungen(IEnumerable<Dokument> pObjectList)
      {
         this.schlussrechnungViewItemsList = new List<SchlussrechnungViewItem>();
         foreach (Dokument dokument in pObjectList)
         {
            decimal? betrag = null;
            if (Konfig.EinstellungCache.PreiseSindBrutto)
               betrag = dokument.GesamtPreisBrutto;
            else
               betrag = dokument.GesamtPreisNetto;
            this.schlussrechnungViewItemsList.Add(new SchlussrechnungViewItem()
            {
               Betrag = betrag,
               Betreff = dokument.Betreff,
               Datum = dokument.Datum,
               Name = dokument.Name,
               Nummer = this.schlussrechnungViewItemsList.Count + 1
            });
         }
         mainDataGrid.ItemsSource = schlussrechnungViewItemsList;
         // Reads the formatted display text, so the entered total is parsed after masking.
         var ausgangsBetrag = Common.GetDecimal(tbEndsumme.DisplayText) ?? 0;
         var summe = this.schlussrechnungViewItemsList.Sum(item => item.Betrag);
         tbRestsumme.Text = String.Format("{0:c2}", (ausgangsBetrag - summe));
      }

      /// <summary>
      /// Adds one credit line for one VAT group of a partial invoice; a null pUStBetrag adds
      /// nothing. The negated group sum becomes gross or net, and the other side is derived with
      /// factor pUStProzent + 1: at 0.19, a gross of -119 gives a net of -100. A null percentage
      /// makes the derived side null. Count + 1 keeps position numbers consecutive.
      /// </summary>
      private static void GetValue(Dokument pGesamtRechnung, Dokument pTeilRechnung, decimal? pUStBetrag, decimal? pUStSumme, decimal? pUStProzent)
      {
         if (pUStBetrag != null)
         {
            Position position = Position.CreatePosition(Guid.NewGuid(), pGesamtRechnung.Positionen.Count + 1, pGesamtRechnung.ID);
            position.Name = pTeilRechnung.Name;
            position.Beschreibung = pTeilRechnung.Betreff;
            position.Kategorie = "Teilrechnungen";

            position.IstPreisBrutto = EinstellungCache.PreiseSindBrutto;
            if (EinstellungCache.PreiseSindBrutto)
            {
               position.Brutto = -pUStSumme;
               position.Netto = position.Brutto/(pUStProzent + 1);
               position.Ustprozent = pUStProzent;
            }
            else
            {
               position.Netto = -pUStSumme;
               position.Brutto = position.Netto*(pUStProzent + 1);
               position.Ustprozent = pUStProzent;
            }
            position.RenewPreise();
            pGesamtRechnung.Positionen.Add(position);
         }
      }

      #endregion


      #region Events

      /// <summary>
      /// Settings are saved on cancel too, before closing with false.
      /// </summary>
      private void BtnAbbruchClick(object sender, RoutedEventArgs e)
      {
         EinstellungCache.Save();
         DialogResult = false;
      }

      /// <summary>
      /// All lines are added to one new invoice and written with a single SaveChanges at the end.
      /// </summary>
      private void BtnExitClick(object sender, RoutedEventArgs e)
      {
         using (DalContainer dal = new DalContainer())
         {
            Dokument gesamtRechnung = DokumentDal.Generate(true, DokumentTyp.Rechnung);
            dal.Attach(gesamtRechnung);

            // The final-invoice line is always position 1 and carries the entered total as gross
            // or net, with the standard VAT rate.
            Position schlussRechnung = Position.CreatePosition(Guid.NewGuid(), 1, gesamtRechnung.ID);
            schlussRechnung.Name = tbName.DisplayText;
            schlussRechnung.Beschreibung = tbBschreibung.DisplayText;
            schlussRechnung.Kategorie = "Schlussrechnung";
            schlussRechnung.IstPreisBrutto = EinstellungCache.PreiseSindBrutto;
            if (schlussRechnung.IstPreisBrutto == true)
               schlussRechnung.Brutto = Common.GetDecimal(tbEndsumme.DisplayText);
            else
               schlussRechnung.Netto = Common.GetDecimal(tbEndsumme.DisplayText);
            schlussRechnung.Ustprozent = EinstellungCache.StandardMwst;
            schlussRechnung.RenewPreise();
            gesamtRechnung.Positionen.Add(schlussRechnung);

            // In line-item mode, one negative line is written per selected row, using the VAT rate
            // of its source position.
            if (rbPositionen.IsChecked == true)
            {
               foreach (SchlussrechnungViewItem viewItem in this.schlussrechnungViewItemsList)
               {
                  if (this.selectedValues.ContainsKey(viewItem.Nummer))
                  {
                     Position position = Position.CreatePosition(Guid.NewGuid(), gesamtRechnung.Positionen.Count + 1, gesamtRechnung.ID);
                     position.Name = viewItem.Name;
                     position.Beschreibung = viewItem.Betreff;
                     position.Kategorie = viewItem.Name;

                     position.IstPreisBrutto = EinstellungCache.PreiseSindBrutto;
                     if (EinstellungCache.PreiseSindBrutto)
                     {
                        position.Brutto = -viewItem.Betrag;
                        position.Netto = position.Brutto / (viewItem.UStProzent + 1);
                        position.Ustprozent = viewItem.UStProzent;
                     }
                     else
                     {
                        position.Netto = -viewItem.Betrag;
                        position.Brutto = position.Netto * (viewItem.UStProzent + 1);
                        position.Ustprozent = viewItem.UStProzent;
                     }
                     position.RenewPreise();
                     gesamtRechnung.Positionen.Add(position);
                  }
               }
            }
            else
            {
               // In invoice mode, each invoice is attached so its report totals can be built;
               // every invoice yields up to three credit lines, one per VAT group.
               foreach (Dokument dokument in this.dokumentsList)
               {
                  dal.Attach(dokument);

                  ReportDokument rptDoc = dokument.GenerateReportDokument(true, Konfig.EinstellungCache.ProduktListe, null, null, true);

                  GetValue(gesamtRechnung, dokument, rptDoc.Summen.USt1Betrag, rptDoc.Summen.USt1Summe, rptDoc.Summen.USt1Prozent);
                  GetValue(gesamtRechnung, dokument, rptDoc.Summen.USt2Betrag, rptDoc.Summen.USt2Summe, rptDoc.Summen.USt2Prozent);
                  GetValue(gesamtRechnung, dokument, rptDoc.Summen.USt3Betrag, rptDoc.Summen.USt3Summe, rptDoc.Summen.USt3Prozent);
               }
            }
            // Customer data is copied only when all source invoices share one KundeID; an empty
            // list gives a count of 0 and skips the copy.
            if (this.dokumentsList.Select(x => x.KundeID).Distinct().Count() == 1)
               DokumentDal.CopyKundenFields(gesamtRechnung, new DokumentViewItem(this.dokumentsList[0]));
            // Totals are recalculated after every line is added and before saving.
            gesamtRechnung.Calc();
            dal.SaveChanges();
         }
         EinstellungCache.Save();
         DialogResult = true;
      }

      /// <summary>
      /// Rebuilds the rows from every position of every invoice; Betreff reads, for example, "2.00
      /// Std Beratung". Old selections are cleared, then every visible row is checked through
      /// SetCellValue. That call goes through the unbound-column handler, which fills
      /// selectedValues.
      /// </summary>
      private void RbPositionenClick(object sender, RoutedEventArgs e)
      {
         this.schlussrechnungViewItemsList = new List<SchlussrechnungViewItem>();
         colSelected.Visible = true;
         foreach (Dokument dokument in this.dokumentsList)
         {
            foreach (Position position in dokument.PositionenListe)
            {
               decimal? betrag = null;
               if (EinstellungCache.PreiseSindBrutto)
                  betrag = position.BruttoGesamt;
               else
                  betrag = position.NettoGesamt;
               this.schlussrechnungViewItemsList.Add(new SchlussrechnungViewItem()
               {
                  Betrag = betrag,
                  Betreff = String.Format("{0:n2} {1} {2}", position.Menge, position.Einheit, position.Name),
                  UStProzent = position.Ustprozent,
                  Datum = dokument.Datum,
                  Name = dokument.Name,
                  Nummer = this.schlussrechnungViewItemsList.Count + 1
               });
            }
         }
         mainDataGrid.ItemsSource = schlussrechnungViewItemsList;
         this.selectedValues.Clear();
         for (int i = 0; i < mainDataGrid.VisibleRowCount; i++)
         {
            var rowHandle = mainDataGrid.GetRowHandleByVisibleIndex(i);
            mainDataGrid.SetCellValue(rowHandle, "Selected", true);
         }
      }

      /// <summary>
      /// Selections are dropped because Nummer keys would point at different rows after the
      /// rebuild.
      /// </summary>
      private void RbRechnungenClick(object sender, RoutedEventArgs e)
      {
         this.colSelected.Visible = false;
         BindListRechnungen(this.dokumentsList);
         this.selectedValues.Clear();
      }

      /// <summary>
      /// Opens the address with the system's default handler.
      /// </summary>
      private void HlShopClick(object sender, RoutedEventArgs e)
      {
         System.Diagnostics.Process.Start("http://www.shop.example/shop");
      }

      #endregion

      /// <summary>
      /// Backs the unbound Selected column with selectedValues. After each get or set, the handler
      /// recomputes the remaining sum, but only when a total has been entered.
      /// </summary>
      private void MainDataGridCustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
      {
         // when we are in the Designer we need to quit
         if (DesignerProperties.GetIsInDesignMode(this))
            return;
         if (e.Column.FieldName == "Selected")
         {
            // Nummer is read from the source row, so the key follows the data item rather than the
            // grid's row handle.
            int rowID = (int)e.GetListSourceFieldValue("Nummer");
            if (e.IsGetData)
            {
               e.Value = GetIsSelected(rowID);
            }
            if (e.IsSetData)
            {
               SetIsSelected(rowID, (bool)e.Value);
            }
            if (!String.IsNullOrWhiteSpace(tbEndsumme.DisplayText))
            {
               decimal? summe = 0;
               if (rbPositionen.IsChecked == true)
               {
                  summe = this.schlussrechnungViewItemsList.Where(x => this.selectedValues.ContainsKey(x.Nummer)).Sum(x => x.Betrag);
               }
               else
               {
                  summe = schlussrechnungViewItemsList.Sum(x => x.Betrag);
               }
               decimal ausgangsBetrag = Common.GetDecimal(tbEndsumme.DisplayText) ?? 0;
               this.tbRestsumme.Text = String.Format("{0:c2}", (ausgangsBetrag - summe));
            }
         }
      }

      /// <summary>
      /// Unknown keys count as not selected.
      /// </summary>
      private bool GetIsSelected(int key)
      {
         bool selected = false;
         if (selectedValues.TryGetValue(key, out selected))
            return selected;
         return false;
      }

      /// <summary>
      /// Removing on false, rather than storing false, keeps ContainsKey checks equal to selection.
      /// </summary>
      private void SetIsSelected(int key, bool value)
      {
         if (value)
            selectedValues[key] = true;
         else
            selectedValues.Remove(key);
      }
   }

   /// <summary>
   /// A grid row for either mode; UStProzent is filled only for line items and is used when credit
   /// lines are created.
   /// </summary>
   class SchlussrechnungViewItem
   {
      public int Nummer { get; set; }
      public DateTime? Datum { get; set; }
      public string Name { get; set; }
      public string Betreff { get; set; }
      public decimal? Betrag { get; set; }
      public decimal? UStProzent { get; set; } 
   }

   class DokumentOrPostionViewItem
   {
      public int Nummer { get; set; }
      public DateTime? Datum { get; set; }
      public string Name { get; set; }
      public string Betreff { get; set; }
      public decimal? Menge { get; set; }
      public decimal? Betrag { get; set; }
      public decimal? UStProzent { get; set; }
      public Guid? PosId { get; set; }
      public string Kunde { get; set; }
      public Guid DokumentId { get; set; }
   }
}
