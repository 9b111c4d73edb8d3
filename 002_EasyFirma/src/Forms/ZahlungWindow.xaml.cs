/*
 * Records payments against one document and keeps its open amount current. The caller passes the
 * document id to DataBind before the window loads. Window_Loaded then runs InternDataBind, which
 * reloads the document, its bookings and the combo lists, and CalcRestsumme, which shows the open
 * amount minus the typed amount. Each booking action (pay, discount, fee, edit, delete) opens its
 * own DalContainer, writes Buchung rows and a history entry, recalculates the document and saves,
 * then rebinds through InternDataBind so _Dokument.OffenerBetrag and the grid show the change.
 * Closing saves an optional status change and keeps the last account and subject as defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Objects;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using EasyFirma.Dal;
using EasyFirma.Konfig;

namespace EasyFirma.Forms
{
  /// <summary>
  /// Interaction logic for ZahlungWindow.xaml
  /// </summary>

  public partial class ZahlungWindow : Window
  {
    /// <summary>
    /// Reloaded from the database by every InternDataBind. CalcRestsumme and the booking methods
    /// read its name, type and amounts, so it is only as current as the last rebind.
    /// </summary>
    private Dokument _Dokument;
    /// <summary>
    /// Created once in DataBind and refilled in place by InternDataBind. Its Count sets the number
    /// of each new booking.
    /// </summary>
    private SolmeRelList<ZahlungViewItem> _Zahlungen;
    /// <summary>
    /// Grid view over _Zahlungen. Its current item is the payment that Save and Delete act on. It
    /// is reset to none after each rebind, so those buttons do nothing until a row is picked.
    /// </summary>
    private ICollectionView _view;
    /// <summary>
    /// Id handed in through DataBind; InternDataBind looks the document up by it each time.
    /// </summary>
    private Guid _oldDokumentId;

    public ZahlungWindow()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Set by the two close buttons, true for close and print and false for plain close, for the
    /// caller to read after the dialog returns.
    /// </summary>
    public bool UseDruck { get; set; }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      deZahlungDatum.EditValue = DateTime.Now.Date;
      cbZahlungKonto.Text = EinstellungCache.ZahlungDefaultKonto;
      cbZahlungBetreff.Text = EinstellungCache.ZahlungDefaultBetreff;

      // Needs DataBind to have run first, since it refills _Zahlungen and loads the document by
      // _oldDokumentId.
      InternDataBind();

      // The amount box was just filled with the open amount, so the remainder starts at 0.00: an
      // open amount of 120.50 suggests 120.50 and leaves 0.00.
      CalcRestsumme(tbZahlungBetrag.DisplayText.GetDecimal());
      
      if (_Dokument.OffenerBetrag == null)
      {
        cbZahlungKonto.Text = EinstellungCache.ZahlungDefaultKonto;
        cbZahlungBetreff.Text = EinstellungCache.ZahlungDefaultBetreff;
      }
    }      

    private void BtnBuchenClick(object sender, RoutedEventArgs e)
    {
      try
      {
        // MakeBuchung returns false when the user declines a zero or negative amount; nothing is
        // then saved or rebound.
        if (!MakeBuchung())
        {
          return;
        }
        InternDataBind();
        CalcRestsumme(tbZahlungBetrag.DisplayText.GetDecimal());
      }
      catch (Exception ex)
      {
        Common.HandleException(ex, true, true);
      }
    }

    private void SpSkontoClick(object sender, RoutedEventArgs e)
    {
      try
      {
        if (!MakeBuchung())
        {
          return;
        }
        // MakeSkonto reads tbRestBetrag, which still holds the remainder from before this booking,
        // so the discount is open amount minus payment: open 100.00 and paid 97.00 give a discount
        // of 3.00.
        MakeSkonto();
        InternDataBind();
        CalcRestsumme(tbZahlungBetrag.DisplayText.GetDecimal());
      }
      catch (Exception ex)
      {
        Common.HandleException(ex, true, true);
      }
    }

    private void BtnGebührenClick(object sender, RoutedEventArgs e)
    {
      try
      {
        // The payment booked here is the amount plus the remainder, and MakeGebühr then books the
        // remainder negated: open 100.00 and typed 95.00 leave 5.00, giving a payment of 100.00
        // and a fee of -5.00.
        if (!MakeBuchungGebühren())
        {
          return;
        }
        // Runs before the rebind, so tbRestBetrag still shows the old remainder. A remainder of
        // zero or less books no fee.
        MakeGebühr();
        
        InternDataBind();
        CalcRestsumme(tbZahlungBetrag.DisplayText.GetDecimal());
      }
      catch (Exception ex)
      {
        Common.HandleException(ex, true, true);
      }
    }

    private void BtnDeleteClick(object sender, RoutedEventArgs e)
    {
      try
      {
        ZahlungViewItem currentViewItem = _view.CurrentItem as ZahlungViewItem;
        if (currentViewItem == null)
        {
          return;
        }
        Mouse.OverrideCursor = Cursors.Wait;
        using (var dalcontainer = new DalContainer())
        {
          // Renumbers the other payments 1, 2, 3 in list order while deleting the selected one:
          // numbers 1, 2, 3 with 2 deleted become 1 and 2.
          int neueNummer = 1;
          foreach (ZahlungViewItem viewItem in _Zahlungen)
          {
            if (viewItem.BuchungId == currentViewItem.BuchungId)
            {
              var buchung = dalcontainer.Buchungen.FirstOrDefault(x => x.ID == currentViewItem.BuchungId);
              dalcontainer.DeleteObject(buchung);
            }
            else
            {
              var buchung = dalcontainer.Buchungen.FirstOrDefault(x => x.ID == viewItem.BuchungId);
              if (buchung != null)
              {
                buchung.Nummer = neueNummer++;
              }
            }
          }
          // History and recalculation go out in the same SaveChanges as the booking changes.
          var daldokument = dalcontainer.Dokumente.FirstOrDefault(x => x.ID == _Dokument.ID);
          if (daldokument != null)
          {
            DokumentDal.WriteHistorie(null, daldokument, "Löschen Zahlung");
            daldokument.CalcZahlungen(true);
          }
          dalcontainer.SaveChanges();
        }
        InternDataBind();
        CalcRestsumme(tbZahlungBetrag.DisplayText.GetDecimal());
        // Clears the selection and resets the date to today, after the rebind has put back the old
        // date.
        SetDefaultValues();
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

    private void BtnSaveClick(object sender, RoutedEventArgs e)
    {
      try
      {
        ZahlungViewItem currentViewItem = _view.CurrentItem as ZahlungViewItem;
        if (currentViewItem == null)
        {
          return;
        }
        Mouse.OverrideCursor = Cursors.Wait;
        // The new values come from the entry row, not the grid. Only date, account (GKonto for a
        // credit note), subject and amount are overwritten; number and type stay as they were.
        var betrag = tbZahlungBetrag.DisplayText.GetDecimal();
        if (betrag == null || betrag <= 0)
        {
          var result = MessageBox.Show("Es sollten nur Beträge > 0 gebucht werden.\nTrotzdem Buchen?", "Ungültiger Betrag", MessageBoxButton.YesNo);
          if (result == MessageBoxResult.No)
          {
            return;
          }
        }
        using (var dalcontainer = new DalContainer())
        {
          // The loop only checks that the selected booking is still in the list; the row itself is
          // looked up by its id.
          foreach (var vItem in _Zahlungen)
          {
            if (vItem.BuchungId == currentViewItem.BuchungId)
            {
              var buchung = dalcontainer.Buchungen.FirstOrDefault(x => x.ID == currentViewItem.BuchungId);
              if (buchung != null)
              {
                buchung.Datum = deZahlungDatum.DateTime;
                if (buchung.Typ == (int)BuchungTyp.Gutschrift)
                {
                  buchung.GKonto = cbZahlungKonto.Text;
                }
                else
                {
                  buchung.Konto = cbZahlungKonto.Text;
                }
                buchung.Text = cbZahlungBetreff.Text;
                buchung.Netto = betrag;
              }
            }
          }
          var daldokument = dalcontainer.Dokumente.FirstOrDefault(x => x.ID == _Dokument.ID);
          if (daldokument != null)
          {
            DokumentDal.WriteHistorie(null, daldokument, "Änderung Zahlung");
            daldokument.CalcZahlungen(true);
          }
          dalcontainer.SaveChanges();
        }
        InternDataBind();
        CalcRestsumme(tbZahlungBetrag.DisplayText.GetDecimal());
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

    private void BtnExitDruckClick(object pSender, RoutedEventArgs pE)
    {
		try
		{
			// SaveEinstellungen runs first; if it throws, DialogResult stays unset and the window
			// remains open.
			SaveEinstellungen();
			UseDruck = true;
			DialogResult = true;
		}
		catch (Exception ex)
		{
			Common.HandleException(ex, true, true);
			Common.ShowExcpeptionMessageBox(ex);
		}
    }

    private void BtnExitClick(object sender, RoutedEventArgs e)
    {
		try
		{
			SaveEinstellungen();
			UseDruck = false;
			DialogResult = true;
		}
		catch (Exception ex)
		{
			Common.HandleException(ex, true, true);
			Common.ShowExcpeptionMessageBox(ex);
		}
    }

    private void TbZahlungBetragEditValueChanged(object sender, EditValueChangedEventArgs e)
    {
      try
      {
        // Reacts only to typing. Changes made by SetZahlungsbetrag happen with the handler
        // detached.
        if (tbZahlungBetrag.IsKeyboardFocusWithin)
        {
          // Parses the raw new value with GetDecimalEnUs, not the display text that the other
          // callers parse.
          CalcRestsumme(Common.GetDecimalEnUs(e.NewValue));
        }
      }
      catch (Exception ex)
      {
        Common.HandleException(ex, true, true);
      }
    }

    private void SaveEinstellungen()
    {
      using (var dalcontainer = new DalContainer())
      {
        var daldokument = dalcontainer.Dokumente.FirstOrDefault(x => x.ID == _Dokument.ID);
        if (daldokument != null)
        {
          // History is written and the document recalculated on every close, whether or not the
          // status box is ticked.
          DokumentDal.WriteHistorie(null, daldokument, "Änderung Status");
          daldokument.CalcZahlungen(true);
          if (cbOldStatus.IsChecked.GetValueOrDefault(false))
          {
            // A null open amount counts as open through GetValueOrDefault(1); zero or less marks
            // the document as paid.
            if (daldokument.OffenerBetrag.GetValueOrDefault(1) > 0)
            {
              daldokument.Status = (int)DokumentStatus.Offen;
            }
            else
            {
              daldokument.Status = (int)DokumentStatus.BezahltRgKassa;
            }
          }
        }
        dalcontainer.SaveChanges();
      }
      // The current account and subject become the defaults for the next time the window opens.
      EinstellungCache.ZahlungDefaultKonto = cbZahlungKonto.Text;
      EinstellungCache.ZahlungDefaultBetreff = cbZahlungBetreff.Text;
      EinstellungCache.Save();
    }

    private bool MakeBuchung()
    {
      var betrag = tbZahlungBetrag.DisplayText.GetDecimal();
      if (betrag == null || betrag <= 0)
      {
        var result = MessageBox.Show("Es sollten nur Beträge > 0 gebucht werden.\nTrotzdem Buchen?", "Ungültiger Betrag", MessageBoxButton.YesNo);
        if (result == MessageBoxResult.No)
        {
          return false;
        }
      }

      using (var dalcontainer = new DalContainer())
      {
        var buchung = Buchung.CreateBuchung(Guid.NewGuid());
        // _Zahlungen still holds the list from the last rebind, so the booking takes the next
        // number: three payments give number 4.
        buchung.Nummer = _Zahlungen.Count + 1;
        buchung.Datum = deZahlungDatum.DateTime;
        buchung.Konto = cbZahlungKonto.Text;
        buchung.GKonto = _Dokument.Name;
        buchung.Text = cbZahlungBetreff.Text;
        buchung.Typ = (int)BuchungTyp.Zahlung;
        buchung.Beleg = _Dokument.Name;
        buchung.Netto = betrag;
        buchung.Ust = 0;
        // For a credit note the accounts are swapped. Konto becomes the configured credit-note
        // account and the chosen account moves to GKonto, which GetZahlungViewItems shows again in
        // the grid.
        if (_Dokument.Typ == (int)DokumentTyp.Gutschrift)
        {
          var konto = buchung.Konto;
          buchung.Konto = EinstellungCache.KontenplanGutschrift;
          buchung.GKonto = konto;
          buchung.Typ = (int)BuchungTyp.Gutschrift;
        }
        // Linking to the document loaded in this container lets MakeHistorie recalculate it before
        // the single SaveChanges.
        var daldokument = dalcontainer.Dokumente.FirstOrDefault(x => x.ID == _Dokument.ID);
        buchung.Dokument = daldokument;
        dalcontainer.Buchungen.AddObject(buchung);
        MakeHistorie(daldokument, buchung, "Zahlung", true);
        dalcontainer.SaveChanges();
      }
      return true;
    }

    private bool MakeBuchungGebühren()
    {
      var betrag = tbZahlungBetrag.DisplayText.GetDecimal();
      // Read from the label text, so it is the value from the last CalcRestsumme; a null remainder
      // counts as 0 below.
      var restbetrag = tbRestBetrag.Text.GetDecimal();
      if (betrag == null || betrag <= 0)
      {
        var result = MessageBox.Show("Es sollten nur Beträge > 0 gebucht werden.\nTrotzdem Buchen?", "Ungültiger Betrag", MessageBoxButton.YesNo);
        if (result == MessageBoxResult.No)
        {
          return false;
        }
      }

      using (var dalcontainer = new DalContainer())
      {
        var buchung = Buchung.CreateBuchung(Guid.NewGuid());
        buchung.Nummer = _Zahlungen.Count + 1;
        // Taken from EditValue, so an empty date editor leaves Datum null.
        buchung.Datum = deZahlungDatum.EditValue as DateTime?;
        buchung.Konto = cbZahlungKonto.Text;
        buchung.GKonto = _Dokument.Name;
        buchung.Text = cbZahlungBetreff.Text;
        buchung.Typ = (int)BuchungTyp.Zahlung;
        buchung.Netto = betrag + restbetrag.GetValueOrDefault(0);
        buchung.Ust = 0;
        var daldokument = dalcontainer.Dokumente.FirstOrDefault(x => x.ID == _Dokument.ID);
        buchung.Dokument = daldokument;
        dalcontainer.Buchungen.AddObject(buchung);
        MakeHistorie(daldokument, buchung, "Zahlung mit Gebühr", true);
        dalcontainer.SaveChanges();
      }
      return true;
    }

    private void MakeSkonto()
    {
      var restbetrag = tbRestBetrag.Text.GetDecimal();
      // Nothing is booked when the payment covered the open amount or more.
      if (restbetrag == null || restbetrag <= 0)
      {
        return;
      }
      using (var dalcontainer = new DalContainer())
      {
        var buchung = Buchung.CreateBuchung(Guid.NewGuid());
        // Count + 2 because the payment just booked by MakeBuchung is not yet in _Zahlungen, which
        // is refilled only after this method.
        buchung.Nummer = _Zahlungen.Count + 2;
        buchung.Datum = deZahlungDatum.EditValue as DateTime?;
        buchung.Konto = "Skonto";
        buchung.GKonto = _Dokument.Name;
        buchung.Text = "Skonto";
        buchung.Typ = (int)BuchungTyp.Skontobetrag;
        buchung.Netto = restbetrag;
        buchung.Ust = 0;
        var daldokument = dalcontainer.Dokumente.FirstOrDefault(x => x.ID == _Dokument.ID);
        buchung.Dokument = daldokument;
        dalcontainer.Buchungen.AddObject(buchung);
        MakeHistorie(daldokument, buchung, "Skonto", true);
        dalcontainer.SaveChanges();
      }
    }

    /// <summary>
    /// Returns early when the document was not found, so the booking is then saved without history
    /// or recalculation. The entry text is pText followed by the account and the amount with two
    /// decimals: a discount of 3 gives "Skonto Skonto 3.00" in an en-US culture.
    /// </summary>
    private static void MakeHistorie(Dokument daldokument, Buchung buchung, string pText, bool pIsAttchedToDB)
    {
      if (daldokument == null)
      {
        return;
      }
      string text = string.Format(pText + " {0} {1:n2}", buchung.Konto, buchung.Netto);
      DokumentDal.WriteHistorie(null, daldokument, text);
      daldokument.CalcZahlungen(pIsAttchedToDB);
    }

    private void MakeGebühr()
    {
      var restbetrag = tbRestBetrag.Text.GetDecimal();
      if (restbetrag == null || restbetrag <= 0)
      {
        return;
      }
      using (var dalcontainer = new DalContainer())
      {
        var buchung = Buchung.CreateBuchung(Guid.NewGuid());
        buchung.Nummer = _Zahlungen.Count + 2;
        buchung.Datum = deZahlungDatum.EditValue as DateTime?;
        buchung.Konto = EinstellungCache.KontenplanGebühr;
        buchung.GKonto = _Dokument.Name;
        buchung.Text = "Gebühr";
        buchung.Typ = (int)BuchungTyp.Gebühren;
        // Stored as a negative value: a remainder of 5.00 is booked as -5.00.
        buchung.Netto = -restbetrag;
        buchung.Ust = 0;
        var daldokument = dalcontainer.Dokumente.FirstOrDefault(x => x.ID == _Dokument.ID);
        buchung.Dokument = daldokument;
        dalcontainer.Buchungen.AddObject(buchung);
        MakeHistorie(daldokument, buchung, "Zahlung Gebühr", true);
        dalcontainer.SaveChanges();
      }
    }

    public void DataBind(Guid pDokumentId)
    {
      // The list and view are created only on the first call, so later calls just switch the id.
      // The data itself is loaded by InternDataBind when the window loads.
      if (_Zahlungen == null)
      {
        _Zahlungen = new SolmeRelList<ZahlungViewItem>(new List<ZahlungViewItem>());
        _view = new ListCollectionView(_Zahlungen);
        DataContext = _view;
        _view.MoveCurrentTo(null);
      }
      _oldDokumentId = pDokumentId;            
    }

    private void InternDataBind()
    {
      try
      {
        using (var dalcontainer = new DalContainer())
        {
          // Collects payment bookings of all documents, not just this one, and offers every
          // account and subject used before together with the configured lists. Union drops
          // duplicates.
          var zahlungsmittel = dalcontainer.Buchungen.Where(x => x.Typ == (int)BuchungTyp.Zahlung).ToArray();
          cbZahlungKonto.ItemsSource = zahlungsmittel.Select(x => x.Konto).ToList()
            .Union(EinstellungCache.KontenplanZahlungsmittelList)
            .OrderBy(x => x)
            .ToList()
            .RemoveNullAndInsertStringEmptyList();
          cbZahlungBetreff.ItemsSource = zahlungsmittel.Select(x => x.Text).ToList()
            .Union(EinstellungCache.EinnahmeBetreff.Split(';'))
            .OrderBy(x => x)
            .ToList()
            .RemoveNullAndInsertStringEmptyList();
          // Date, account and subject are captured before the reload and written back afterwards,
          // so the user's entries survive the rebind. Account and subject also become the cached
          // defaults, which are saved only on close.
          var datum = deZahlungDatum.DateTime;
          EinstellungCache.ZahlungDefaultKonto = cbZahlungKonto.Text;
          EinstellungCache.ZahlungDefaultBetreff = cbZahlungBetreff.Text;
          _Dokument = dalcontainer.Dokumente.FirstOrDefault(x => x.ID == _oldDokumentId);
          if (_Dokument != null)
          {
            List<ZahlungViewItem> zahlungViewItems = GetZahlungViewItems(_Dokument.GetBuchungen().ToArray(), false);
            _Zahlungen.Refresh(zahlungViewItems);
            _view.MoveCurrentTo(null);
            deZahlungDatum.EditValue = datum;
            cbZahlungKonto.Text = EinstellungCache.ZahlungDefaultKonto;
            cbZahlungBetreff.Text = EinstellungCache.ZahlungDefaultBetreff;
            tbDokumentName.Text = _Dokument.Name;
            tbDokumentBetreff.Text = _Dokument.Betreff;
            tbDokumentSumme.Text = string.Format("{0:n2}", _Dokument.GesamtPreisBrutto);
            // With no open amount stored yet, the gross total stands in both as the open amount
            // and as the suggested payment.
            if (_Dokument.OffenerBetrag == null)
            {
              tbDokumentOffen.Text = string.Format("{0:n2}", _Dokument.GesamtPreisBrutto);
              SetZahlungsbetrag(_Dokument.GesamtPreisBrutto);
            }
            else
            {
              tbDokumentOffen.Text = string.Format("{0:n2}", _Dokument.OffenerBetrag);
              SetZahlungsbetrag(_Dokument.OffenerBetrag);
            }
            tbZahlungBetrag.Focus();
          }
        }
      }
      catch (Exception ex)
      {
        Common.HandleException(ex, true, true);
      }
    }

    /// <summary>
    /// Maps bookings one to one in input order, and a null Nummer shows as 0. For credit-note
    /// bookings the row shows GKonto, the account the user chose, instead of the credit-note
    /// account held in Konto.
    /// </summary>
    public static List<ZahlungViewItem> GetZahlungViewItems(Buchung[] buchungen, bool pRemoveKontoNummer)
    {
      var zahlungViewItems = new List<ZahlungViewItem>(buchungen.Length);
      for (int i = 0; i < buchungen.Length; i++)
      {
        var buchung = buchungen[i];
        string konto = buchung.Konto.ToNullString();
        if (pRemoveKontoNummer)
        {
          konto = Helpers.GetKontoWithoutNummer(konto);
        }
        var zahlungViewItem = new ZahlungViewItem
                                {
                                  Nummer = buchung.Nummer ?? 0,
                                  Datum = buchung.Datum,
                                  Betrag = buchung.Netto,
                                  Konto = konto,
                                  Text = buchung.Text,
                                  BuchungId = buchung.ID,
                                };
        if (buchung.Typ == (int)BuchungTyp.Gutschrift)
        {
          zahlungViewItem.Konto = buchung.GKonto;
          zahlungViewItem.Text = buchung.Text;
        }
        zahlungViewItems.Add(zahlungViewItem);
      }
      return zahlungViewItems;
    }

    private void SetZahlungsbetrag(decimal? pValue)
    {
      // Detached while the text is set, so this programmatic change cannot recalculate the
      // remainder.
      tbZahlungBetrag.EditValueChanged -= TbZahlungBetragEditValueChanged;
      tbZahlungBetrag.Text = string.Format("{0:n2}", pValue);
      // The checkbox label follows the sign of the suggested amount. A positive amount asks to set
      // the document open; zero, negative or null asks to set it paid.
      if (pValue > 0)
      {
        tbStatusSetzen.Text = "Dokument auf Offen setzen?";
      }
      else
      {
        tbStatusSetzen.Text = "Dokument auf Bezahlt setzen?";
      }
      tbZahlungBetrag.EditValueChanged += TbZahlungBetragEditValueChanged;
    }

    private void CalcRestsumme(decimal? betrag)
    {
      try
      {
        // Falls back from the open amount to the gross total and then to 0. A null amount gives a
        // null remainder, shown as an empty label. Example: open 250.00 and typed 200.00 leave
        // 50.00; typed 260.00 leaves -10.00.
        decimal? restBetrag = _Dokument.OffenerBetrag ?? _Dokument.GesamtPreisBrutto ?? 0;
        restBetrag = restBetrag - betrag;
        tbRestBetrag.Text = string.Format("{0:n2}", restBetrag);
      }
      catch (Exception ex)
      {
        Common.HandleException(ex, true, true);
      }
    }

    private void SetDefaultValues()
    {
      _view.MoveCurrentTo(null);
      // Only the selection and date are reset; the amount keeps the open amount set by the rebind.
      deZahlungDatum.SetValue(BaseEdit.EditValueProperty, DateTime.Now.Date);
    }
  }
}
