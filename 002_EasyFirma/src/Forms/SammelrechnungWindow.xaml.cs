/*
 * Builds new documents of one target type from a set of existing documents chosen by the caller.
 * DataBind loads the source documents and fills the grid either with one row per document or with
 * one row per position and surcharge. The grid's unbound "Selected" column reads and writes the
 * selectedValues dictionary, keyed by each row's Nummer, and every access refreshes the shown
 * total. On OK, the code either copies each selected document, merges the selected rows into one
 * document, or, for orders, groups product quantities by the product's first supplier into one
 * order per supplier. Afterwards it can set the source documents to paid.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;

#endregion

namespace EasyFirma.Forms {
  /// <summary>
  ///   Interaction logic for SammelrechnungWindow.xaml
  /// </summary>
  public partial class SammelrechnungWindow {
    /// <summary>
    /// Type of the documents to create; set by DataBind and used for every generated document and
    /// status change.
    /// </summary>
    private DokumentTyp dokumentTyp;
    /// <summary>
    /// Id of the created document, set only when exactly one document results from a copy or a
    /// merge.
    /// </summary>
    public Guid? NewDokId { get; set; }
    /// <summary>
    /// Source documents loaded in DataBind; they stay the basis for every rebind and for the
    /// paid-status step.
    /// </summary>
    private IList<Dokument> dokumentsList = new List<Dokument>();
    /// <summary>
    /// Rows now shown in the grid; BindListRechnungen replaces the list on every rebind.
    /// </summary>
    private IList<DokumentOrPostionViewItem> viewItemsList = new List<DokumentOrPostionViewItem>();
    /// <summary>
    /// Selection state keyed by row Nummer; only selected rows have an entry, so rows sharing a
    /// Nummer share one flag.
    /// </summary>
    private readonly Dictionary<Int32, Boolean> selectedValues = new Dictionary<Int32, Boolean>();

    public SammelrechnungWindow() {
      InitializeComponent();
    }

    /// <summary>
    /// Must run before the dialog is shown. Each id is loaded in its own context, and ids with no
    /// matching document are skipped. The reference box collects the names, e.g. "R1; R2; " becomes
    /// "R1; R2" once the last two characters are cut.
    /// </summary>
    public void DataBind(IList<DokumentViewItem> pObjectList, DokumentTyp pDokumentTyp, Boolean pFillPosition = false) {
      this.dokumentTyp = pDokumentTyp;
      tbDokumentTyp.Text = Enum.GetName(typeof (DokumentTyp), pDokumentTyp);
      var newDok = DokumentDal.Generate(false, pDokumentTyp);
      tbBetreff.Text = newDok.Betreff;
      //load all 
      using(DalContainer dal = new DalContainer()) {
        foreach(var dokumentViewItem in pObjectList) {
          var dok = dal.Dokumente.FirstOrDefault(x => x.ID == dokumentViewItem.Id);
          if (dok != null) {
            tbReferenz.Text += dok.Name + "; ";
            dokumentsList.Add(dok);
          }
        }
        tbReferenz.Text = tbReferenz.Text.Remove(tbReferenz.Text.Length - 2);
      }

      // Orders are always built from positions, so the mode choice is hidden. Other types start in
      // the mode the caller asks for.
      if (this.dokumentTyp == DokumentTyp.Bestellung) {
        BindListRechnungen(dokumentsList, true);
        Title = "Bestellungen";
        tbTitel.Text = "Bestellung(en) erstellen";
        rbEinsZuEins.Visibility = Visibility.Collapsed;
        rbPositionen.Visibility = Visibility.Collapsed;
      } else {
        BindListRechnungen(dokumentsList, pFillPosition);
        rbBestellungen.Visibility = Visibility.Collapsed;
        // The subject and reference boxes only affect the result when a single document is copied,
        // so they are disabled for several documents in one-to-one mode.
        if (pFillPosition == false && viewItemsList.Count() != 1) {
          lgNameSumme.IsEnabled = false;
        }
      }
      // Every row starts selected, so the total shown first covers the whole input.
      SelectAll();
    }

    /// <summary>
    /// One grid row per document. The amount is gross or net, following the price setting, and a
    /// document without a number gets a negative Nummer from its row position.
    /// </summary>
    private void AddDokumentToViewItemList(Dokument dokument) {
      decimal? totalPrice;
      if (EinstellungCache.PreiseSindBrutto)
        totalPrice = dokument.GesamtPreisBrutto;
      else
        totalPrice = dokument.GesamtPreisNetto;
      viewItemsList.Add(new DokumentOrPostionViewItem {
        Betrag = totalPrice,
        Betreff = dokument.Betreff,
        Datum = dokument.Datum,
        Name = dokument.Name,
        Nummer = dokument.Nummer ?? -(viewItemsList.Count + 1),
        DokumentId = dokument.ID

      });
    }

    /// <summary>
    /// One grid row per position, then one per surcharge field that is set. Nummer is a running row
    /// number across all documents: if the first document has 3 positions and one surcharge, the
    /// next document's rows start at 5.
    /// </summary>
    private void AddPositionenToViewItemList(Dokument dokument) {
      foreach (var positionListe in dokument.PositionenListe) {
        decimal? total;
        if (EinstellungCache.PreiseSindBrutto)
          total = positionListe.BruttoGesamt;
        else
          total = positionListe.NettoGesamt;
        viewItemsList.Add(new DokumentOrPostionViewItem {
          Betrag = total,
          Betreff = String.Format("{0:n2} {1} {2}", positionListe.Menge, positionListe.Einheit,
                                  positionListe.Name).CleanUp(),
          UStProzent = positionListe.Ustprozent,
          Datum = dokument.Datum,
          Name = dokument.Name,
          Nummer = viewItemsList.Count + 1,
          PosId = positionListe.ID,
          DokumentId = dokument.ID
        });
      }
      #region add Zu/Abschlag to Positions List




      // The first surcharge row has no PosId, so merging turns it into a new position. Its amount
      // is the part of the total above total/(1 + ZuAbSchlagBetrag1): with a total of 110 and 0.1,
      // that is 110 − 100 = 10.
      if (dokument.ZuAbSchlagBetrag1 != null) {
        var zabShlag = new DokumentOrPostionViewItem {
          Betreff = dokument.ZuAbSchlagText1,
          UStProzent = dokument.ZuAbSchlagUSt1,
          Datum = dokument.Datum,
          Name = dokument.Name,
          Nummer = viewItemsList.Count + 1,
          DokumentId = dokument.ID
        };
        if (EinstellungCache.PreiseSindBrutto)
          zabShlag.Betrag = (dokument.GesamtPreisBrutto - (dokument.GesamtPreisBrutto / (dokument.ZuAbSchlagBetrag1 + 1))).RoundTo2Decimal();
        else
          zabShlag.Betrag = (dokument.GesamtPreisNetto - (dokument.GesamtPreisNetto / (dokument.ZuAbSchlagBetrag1 + 1))).RoundTo2Decimal();

        
        viewItemsList.Add(zabShlag);
      }
      // The second surcharge takes ZuAbSchlagBetrag2 as the row amount unchanged.
      if (dokument.ZuAbSchlagBetrag2 != null) {
        viewItemsList.Add(new DokumentOrPostionViewItem {
          Betrag = dokument.ZuAbSchlagBetrag2,
          Betreff = dokument.ZuAbSchlagText2,
          UStProzent = dokument.ZuAbSchlagUSt2,
          Datum = dokument.Datum,
          Name = dokument.Name,
          Nummer = viewItemsList.Count + 1,
          DokumentId = dokument.ID
        });
      }
      #endregion
    }

    
    /// <summary>
    /// Rebuilds the row list in document or position form and binds it to the grid. The selection
    /// dictionary is left alone, so callers call SelectAll afterwards.
    /// </summary>
    private void BindListRechnungen(IEnumerable<Dokument> pObjectList, bool pFillPosition) {
      viewItemsList = new List<DokumentOrPostionViewItem>();
      lgNameSumme.IsEnabled = true;
      foreach (var dokument in pObjectList) {
        if (pFillPosition) {
          AddPositionenToViewItemList(dokument);
        } else {
          AddDokumentToViewItemList(dokument);
        }
      }
      mainDataGrid.ItemsSource = viewItemsList;
    }



    /// <summary>
    /// Backs the unbound "Selected" column with selectedValues, using the row's Nummer as key. The
    /// total is refreshed on every get and set, so it follows each checkbox click.
    /// </summary>
    private void MainDataGridCustomUnboundColumnData(object sender, GridColumnDataEventArgs e) {
      if (DesignerProperties.GetIsInDesignMode(this))
        return;
      if (e.Column.FieldName == "Selected") {
        int row = (int)e.GetListSourceFieldValue("Nummer");
        if (e.IsGetData)
          e.Value = GetIsSelected(row);
        if (e.IsSetData)
          SetIsSelected(row, (bool)e.Value);
      }
      RefreshRestsumme();
    }

    /// <summary>
    /// Sums Betrag over rows whose Nummer is selected and formats it as currency. Rows with a null
    /// Betrag add nothing to the sum.
    /// </summary>
    private void RefreshRestsumme() {
      tbRestsumme.Text =
        String.Format("{0:c2}", viewItemsList.Where(x => selectedValues.ContainsKey(x.Nummer)).Sum(x => x.Betrag));
    }

    private bool GetIsSelected(int key) {
      bool value;
      if (selectedValues.TryGetValue(key, out value))
        return value;
      return false;
    }

    /// <summary>
    /// Only true is stored; clearing a row removes its key, so ContainsKey alone tells whether a
    /// row is selected.
    /// </summary>
    private void SetIsSelected(int key, bool value) {
      if (value)
        selectedValues[key] = true;
      else
        selectedValues.Remove(key);
    }
    /// <summary>
    /// Writes true through the grid for each visible row, which reaches SetIsSelected through the
    /// unbound handler. Rows hidden by a grid filter stay unselected.
    /// </summary>
    void SelectAll() {
      selectedValues.Clear();
      for (int i = 0; i < mainDataGrid.VisibleRowCount; i++) {
        int handle = mainDataGrid.GetRowHandleByVisibleIndex(i);
        mainDataGrid.SetCellValue(handle, "Selected", true);
      }
      RefreshRestsumme();
    }

    /// <summary>
    /// Saves EinstellungCache before closing with a false result.
    /// </summary>
    private void BtnAbbruchClick(object sender, RoutedEventArgs e) {
      try {
        EinstellungCache.Save();
        DialogResult = false;
      } catch (Exception ex) {
        Common.HandleException(ex);
      }
    }

    /// <summary>
    /// Runs one of three branches by mode and type, then the optional paid step. DialogResult is
    /// set only if all of them finish; any exception goes to Common.HandleException and leaves the
    /// dialog open. The wait cursor is always reset in the finally block.
    /// </summary>
    private void BtnExitClick(object sender, RoutedEventArgs e) {
      try {
        Mouse.OverrideCursor = Cursors.Wait;

        EinstellungCache.Save();

        // One-to-one mode: each selected source document gets its own new document, and all of
        // them are saved in one call.
        if (rbEinsZuEins.IsChecked == true && dokumentTyp != DokumentTyp.Bestellung) {
          var selectedRows = dokumentsList.Where(x => viewItemsList.Any(v => v.DokumentId == x.ID && selectedValues.ContainsKey(v.Nummer)));
          using (var dal = new DalContainer()) {
            foreach (var dok in selectedRows) {
              var neuerDok = DokumentDal.Generate(true, dokumentTyp);
              // Both the source and the new document are attached to this context so CopyDokPlain
              // can work on them and the single save writes them.
              dal.Dokumente.Attach(dok);
              dal.Dokumente.Attach(neuerDok);
              DokumentDal.CopyDokPlain(dal, dok, neuerDok, dokumentTyp, true, cbCopyTexte.IsChecked.GetValueOrDefault(false),
                                       cbCopyBetreff.IsChecked.GetValueOrDefault(false));
              if (cbCopyReferenz.IsChecked.GetValueOrDefault(false))
                neuerDok.Referenz = dok.Name;
              //Wenn es nur ein Dokument gibt, die Referenz und den Betreff überschreiben (falls abweichend)
              if (viewItemsList.Count() == 1)
              {
                  neuerDok.Betreff = tbBetreff.Text;
                  if (cbCopyReferenz.IsChecked.GetValueOrDefault(false))
                      neuerDok.Referenz = tbReferenz.Text;
                  NewDokId = neuerDok.ID;
              }
              neuerDok.Calc();
              // Marks the new document as modified so the save writes the fields set above.
              dal.ObjectStateManager.ChangeObjectState(neuerDok, EntityState.Modified);
            }
            DalHelpers.Save(dal);
          }
        } else if (rbPositionen.IsChecked.GetValueOrDefault(false) && dokumentTyp != DokumentTyp.Bestellung) {
          // Merge mode: all selected rows go into one new document, in ascending row-number order,
          // so positions keep the order of the grid.
          using (var dal = new DalContainer()) {
            var neuerDok = DokumentDal.Generate(true, dokumentTyp);
            dal.Dokumente.Attach(neuerDok);

            for (int i = 0; i < selectedValues.OrderBy(x => x.Key).ToArray().Length; i++) {
              var item = selectedValues.OrderBy(x => x.Key).ToArray()[i];
              var viewItem = viewItemsList.First(x => x.Nummer == item.Key);
              if (viewItem != null) {
                // Rows from surcharges, or whole documents shown in this mode, have no stored
                // position. They are rebuilt from the row's text, VAT rate and amount, and the
                // source document's name is kept as the description.
                var pos = dal.Positionen.FirstOrDefault(x => x.ID == viewItem.PosId);
                var istGespeichert = pos != null;
                if (pos == null) {
                  // item is not a position but zu/abschlag or another dokument
                  pos = new Position {
                    Name = viewItem.Betreff,
                    Ustprozent = viewItem.UStProzent,
                    IstPreisBrutto = EinstellungCache.PreiseSindBrutto
                  };
                  if (EinstellungCache.PreiseSindBrutto)
                    pos.Brutto = viewItem.Betrag;
                  else
                    pos.Netto = viewItem.Betrag;
                  pos.Beschreibung = viewItem.Name;
                  pos.RenewPreise();
                }
                // Positions are numbered 1, 2, 3 in the order they were selected, whatever their
                // index in the source document.
                var alterIndex = pos.Index;
                pos.Index = i + 1;
                DokumentDal.CopyPosition(dal, neuerDok, dokumentTyp, pos);
                if (istGespeichert)
                  pos.Index = alterIndex;
              }
            }
            // Customer fields are copied from the first document only if all loaded source
            // documents, selected or not, share one KundeID.
            var customerMatch = dokumentsList.Select(x => x.KundeID).Distinct().Count() == 1;
            if (customerMatch)
              DokumentDal.CopyKundenFields(neuerDok, new DokumentViewItem(dokumentsList[0]));
            neuerDok.Calc();
            neuerDok.Betreff = tbBetreff.Text;
            neuerDok.Referenz = tbReferenz.Text;
            DalHelpers.Save(dal);
            NewDokId = neuerDok.ID;
          }
        } else if (dokumentTyp == DokumentTyp.Bestellung) {
          // Order mode: maps supplier id to (product id to quantity). lieferantLeerBestellung
          // first holds the summed quantity per product, and bestellungenOffeneMengen holds
          // selected positions that have no product.
          var lieferantBestellungen = new Dictionary<Guid, Dictionary<Guid, decimal>>();
          var lieferantLeerBestellung = new Dictionary<Guid, decimal>();
          var bestellungenOffeneMengen = new List<Position>();
          using (var dal = new DalContainer()) {
            // All positions are loaded once, so each selected row is looked up in memory.
            var bestps = dal.Positionen.ToList();
            for (int i = 0; i < selectedValues.OrderBy(x => x.Key).ToArray().Length; i++) {
              var item = selectedValues.OrderBy(x => x.Key).ToArray()[i];
              var viewItem = viewItemsList.First(x => x.Nummer == item.Key);
              if (viewItem != null) {
                // Rows without a PosId, such as surcharges, match nothing and are skipped.
                var pos = bestps.FirstOrDefault(x => viewItem.PosId != null && x.ID == viewItem.PosId.Value);
                if (pos != null && pos.ProduktID != null) {
                  // Quantities add up per product, and a position with no quantity counts as 1.
                  // Example: quantities 2 and null for the same product give 3.
                  if (lieferantLeerBestellung.ContainsKey(pos.ProduktID.Value))
                    lieferantLeerBestellung[pos.ProduktID.Value] += pos.Menge ?? 1;
                  else
                    lieferantLeerBestellung[pos.ProduktID.Value] = pos.Menge ?? 1;
                } else {
                  if (pos != null)
                    bestellungenOffeneMengen.Add(pos);
                }
              }
            }

            // look for produkt defualt lieferant 
            // so grouping bestellung by lieferant
            Guid keyNoLieferant = new Guid();
            // Each product goes to its first supplier, and products without a supplier go under
            // keyNoLieferant. Products that no longer exist are dropped.
            foreach (var produktMenge in lieferantLeerBestellung) {
              var produkt = dal.Produkte.FirstOrDefault(x => x.ID == produktMenge.Key);
              if (produkt != null) {
                var lieferant = produkt.Lieferanten.FirstOrDefault();
                if (lieferant != null) {
                  if (lieferantBestellungen.ContainsKey(lieferant.ID)) {
                    if (lieferantBestellungen[lieferant.ID].ContainsKey(produktMenge.Key))
                      lieferantBestellungen[lieferant.ID][produktMenge.Key] += produktMenge.Value;
                    else
                      lieferantBestellungen[lieferant.ID][produktMenge.Key] = produktMenge.Value;
                  } else {
                    var neuerDicBestellung = new Dictionary<Guid, decimal>();
                    neuerDicBestellung[produktMenge.Key] = produktMenge.Value;
                    lieferantBestellungen[lieferant.ID] = neuerDicBestellung;
                  }
                } else {
                  if (lieferantBestellungen.ContainsKey(keyNoLieferant)) {
                    if (lieferantBestellungen[keyNoLieferant].ContainsKey(produktMenge.Key))
                      lieferantBestellungen[keyNoLieferant][produktMenge.Key] +=
                        produktMenge.Value;
                    else
                      lieferantBestellungen[keyNoLieferant][produktMenge.Key] = produktMenge.Value;
                  } else {
                    var neuerDicBestellung = new Dictionary<Guid, decimal>();
                    neuerDicBestellung[produktMenge.Key] = produktMenge.Value;
                    lieferantBestellungen[keyNoLieferant] = neuerDicBestellung;
                  }
                }
              }
            }
            //every Lieferant get its own Bestellung
            foreach (var lieferantBestellung in lieferantBestellungen) {
              // The group of products without a supplier becomes an order only while its checkbox
              // is set.
              if (lieferantBestellung.Key == keyNoLieferant && !cbLeereBestellungReferenz.IsChecked.GetValueOrDefault(true)) continue;
              var newDokument = GenerateDokument(dal);
              // The supplier's customer record supplies the address fields of the new order.
              var lieferant = dal.Kunden.FirstOrDefault(x => x.ID == lieferantBestellung.Key);
              WiederholungDal.InsertKundenValuesToDokument(lieferant, newDokument);
              int index = 1;
              foreach (var produktMenge in lieferantBestellung.Value) {
                var produkt = dal.Produkte.FirstOrDefault(x => x.ID == produktMenge.Key);
                var newBestPos = Position.CreatePosition(Guid.NewGuid(), index++,
                                                         newDokument.ID);
                newBestPos.Menge = produktMenge.Value;
                if (produkt != null) {
                  newBestPos.ProduktID = produkt.ID;
                  newBestPos.Beschreibung = produkt.Beschreibung;
                  newBestPos.Name = produkt.Name;
                  newBestPos.Kategorie = produkt.Kategorie;
                  newBestPos.Einheit = produkt.Einheit;

                  // VAT is 0 unless the order's KeineUSt is explicitly false. The purchase price
                  // is used, or the sales price if there is none.
                  if (newDokument.KeineUSt == null || newDokument.KeineUSt == true)
                    newBestPos.Ustprozent = 0;
                  else
                    newBestPos.Ustprozent = produkt.Ust;

                  newBestPos.IstPreisBrutto = EinstellungCache.PreiseSindBrutto;
                  if (EinstellungCache.PreiseSindBrutto) {
                    newBestPos.Brutto = produkt.Einkaufspreis ?? produkt.Preis;
                  } else {
                    newBestPos.Netto = produkt.Einkaufspreis ?? produkt.Preis;
                  }
                }
                newBestPos.RenewPreise();
                newDokument.Positionen.Add(newBestPos);
                // With stock tracking on, each new order position is passed to MakeLager in
                // Subtract mode.
                if (VersionCache.UsesLager)
                  DokumentDal.MakeLager(newBestPos, dal, DokumentDal.LagerMode.Subtract, dokumentTyp);
              }
              newDokument.Calc();
            }
            // All selected positions without a product go into one extra order, with their own
            // quantity, text, VAT and price copied.
            if (bestellungenOffeneMengen.Count > 0) {
              var newDokument = GenerateDokument(dal);
              int index = 1;
              foreach (var pos in bestellungenOffeneMengen) {
                var newBestPos = Position.CreatePosition(Guid.NewGuid(), index++,
                                                         newDokument.ID);
                newBestPos.Menge = pos.Menge;
                newBestPos.Beschreibung = pos.Beschreibung;
                newBestPos.Name = pos.Name;
                newBestPos.Kategorie = pos.Kategorie;
                newBestPos.Einheit = pos.Einheit;

                if (newDokument.KeineUSt == null || newDokument.KeineUSt == true)
                  newBestPos.Ustprozent = 0;
                else
                  newBestPos.Ustprozent = pos.Ustprozent;

                newBestPos.IstPreisBrutto = EinstellungCache.PreiseSindBrutto;
                if (EinstellungCache.PreiseSindBrutto) {
                  newBestPos.Brutto = pos.Brutto;
                } else {
                  newBestPos.Netto = pos.Netto;
                }
                newBestPos.RenewPreise();
                newDokument.Positionen.Add(newBestPos);
              }
              newDokument.Calc();
            }
            // All orders and positions in this branch are written in one SaveChanges call.
            dal.SaveChanges();
          }
        }
        // Collects the ids of the source documents to set to paid. Distinct keeps a document with
        // several selected rows from being set more than once.
        if (cbOldStatus.IsChecked.GetValueOrDefault(false)) {
          var dokIds = new List<Guid>();
          if (rbEinsZuEins.IsChecked.GetValueOrDefault(false)) {
            IEnumerable<Dokument> selectedRows =
              dokumentsList.Where(x => viewItemsList.Any(v => v.DokumentId == x.ID && selectedValues.ContainsKey(v.Nummer)));
            dokIds = selectedRows.Select(x => x.ID).Distinct().ToList();
          } else {
            var selectedRows =
              viewItemsList.Where(x => selectedValues.ContainsKey(x.Nummer));
            dokIds = selectedRows.Select(x => x.DokumentId).Distinct().ToList();
          }
          using (var dal = new DalContainer()) {
            foreach (var id in dokIds) {
              var dok = dokumentsList.FirstOrDefault(x => x.ID == id);
              if (dok != null) {
                // Documents without a stored type are skipped, because SetStatus needs the type.
                if (dok.Typ.HasValue)
                  DokumentDal.SetStatus(new DokumentViewItem(dok), DokumentStatus.Bezahlt, (DokumentTyp)dok.Typ.Value, dal);
              }
            }
          }
        }
        EinstellungCache.Save();
        DialogResult = true;
      } catch (Exception ex) {
        Common.HandleException(ex);
      } finally {
        Mouse.OverrideCursor = null;
      }
    }

    /// <summary>
    /// Creates a document of the dialog's type in the given context, with subject and reference
    /// taken from the text boxes; the orders branch uses it for every order.
    /// </summary>
    private Dokument GenerateDokument(DalContainer dal) {
      var result = DokumentDal.Generate(true, dokumentTyp);
      dal.Dokumente.Attach(result);
      result.Betreff = tbBetreff.Text;
      result.Referenz = tbReferenz.Text;
      return result;
    }
    
    /// <summary>
    /// Switches the grid to one row per document and selects every row again.
    /// </summary>
    private void RbEinsZuEinsClick(object sender, RoutedEventArgs e) {
      try {
        if (rbEinsZuEins.IsChecked != true)
          return;
        colBetreff.Header = "Betreff";
        BindListRechnungen(dokumentsList, false);
        if (viewItemsList.Count() != 1) {
          lgNameSumme.IsEnabled = false;
        }
        SelectAll();
      } catch (Exception ex) {
        Common.HandleException(ex);
      }
    }

    /// <summary>
    /// Switches the grid to one row per position and surcharge, enables the subject and reference
    /// boxes, and selects every row again.
    /// </summary>
    private void RbPositionenClick(object sender, RoutedEventArgs e) {
      try {
        if (rbPositionen.IsChecked != true)
          return;
        lgNameSumme.IsEnabled = true;
        colBetreff.Header = "Position";
        BindListRechnungen(dokumentsList, true);
        SelectAll();
      } catch (Exception ex) {
        Common.HandleException(ex);
      }
    }

    /// <summary>
    /// Shared by the subject, reference and paid checkboxes, but only the subject checkbox is read.
    /// With it set, the first document's subject is taken when there is one document or in merge
    /// mode; cleared, the default subject of a newly generated document returns, as in DataBind.
    /// </summary>
    private void CbCopyBetreffClick(object sender, RoutedEventArgs e) {
      try {
        if (cbCopyBetreff.IsChecked.GetValueOrDefault(false)) {
          if (dokumentsList.Count() == 1 || rbPositionen.IsChecked.GetValueOrDefault(false))
            tbBetreff.Text = dokumentsList[0].Betreff;
        }else {
          var newDok = DokumentDal.Generate(false, dokumentTyp);
          tbBetreff.Text = newDok.Betreff;
        }
      } catch (Exception ex) {
        Common.HandleException(ex);
      }
    }
  }
}
