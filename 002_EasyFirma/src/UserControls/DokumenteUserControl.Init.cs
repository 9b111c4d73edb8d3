/*
 * Runs one screen for every kind of sales document. Init first sets up the screen for the document
 * kind and hides menu items by licence edition. It then rebinds the customer, product and text
 * lists, creates a blank document for "new" actions and binds the data. Last, it picks the tab,
 * the step and the focused search box from the requested action. Edits mark the screen with
 * isDirty, which AskSaveIfDirty reads and clears when the user leaves. RenewPositionDisplayText
 * recomputes the prices of the line being edited whenever its inputs change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using EasyFirma.Konfig;
using DevExpress.Xpf.Editors.Validation;
using EasyFirma.Dal;

namespace EasyFirma.UserControls
{
  public partial class DokumenteUserControl : INotifyPropertyChanged
  {
    #region Methods

    /// <summary>
    /// Builds a throwaway Position from the edit controls and only goes on when
    /// MapPostionFromControls accepts them. Because the object is new, no position in the list is
    /// changed; only the displayed values are refreshed.
    /// </summary>
    private void RenewPositionDisplayText()
    {
      var position = new Position();
      if (MapPostionFromControls(position))
      {
        // Ustprozent is a fraction, so 1 + Ustprozent is the tax factor. With gross prices, 119 at
        // 0.19 gives net 119 / 1.19 = 100. With net prices, 100 gives gross 100 * 1.19 = 119.
        if(EinstellungCache.PreiseSindBrutto)
        {
          position.Brutto = Common.GetDecimal(tbPreis.DisplayText);
          position.Netto = EasyFirma.Konfig.Helpers.Divide(position.Brutto, position.Ustprozent + 1, position.Brutto);
          position.IstPreisBrutto = true;
          position.Menge = Common.GetDecimal(tbMenge.DisplayText);
          position.Rabattprozent = Common.GetDecimalFromPercent(tbRabatt.DisplayText);
        }
        else
        {
          position.Netto = Common.GetDecimal(tbPreis.DisplayText);
          position.Brutto = position.Netto * (position.Ustprozent + 1);
          position.IstPreisBrutto = false;
          position.Menge = Common.GetDecimal(tbMenge.DisplayText);
          position.Rabattprozent = Common.GetDecimalFromPercent(tbRabatt.DisplayText);
        }
        // Quantity and discount are set before RenewPreise, so the line totals it derives use the
        // values just typed.
        position.RenewPreise();
        MapPositionToControls(position, false);
      }
    }

    #endregion Methods

    #region Protokoll

    /// <summary>
    /// Saves the layout and offers to save changes, then always returns true, whatever the user
    /// answers.
    /// </summary>
    internal bool CanLeaveOrClose(bool pShowCancel)
    {
      SaveLayout();
      AskSaveIfDirty(pShowCancel);
      return true;
    }

    /// <summary>
    /// Returns true only when the user chose Yes and the position and document were saved. It
    /// returns false when there is no current document, nothing is dirty, the user chose No or
    /// Cancel, or an exception was handled.
    /// </summary>
    private bool AskSaveIfDirty(bool pShowCancel, bool pDataBind = true)
    {

      try {
        var dokumentViewItem = GetCurrentDokumentViewItem();
        if (dokumentViewItem == null) {
          return false;
        }
        if (isDirty)
        {
          MessageBoxResult messageBoxresult = Common.GetQuestionSaveResult(pShowCancel);
          if (messageBoxresult == MessageBoxResult.Yes)
          {
            Mouse.OverrideCursor = Cursors.Wait;

            // The edited position is saved before the document, so the document save includes the
            // current line.
            SavePosition();

            SaveDokument();

            if (pDataBind) {
              // Rebinds with the saved document's Id so the list reloads with that document still
              // current; callers that rebind themselves pass pDataBind false.
              DataBind(false, dokumentViewItem.Id, true);
            }
            
            isDirty = false;
            Mouse.OverrideCursor = null;

            return true;
          }

          if (messageBoxresult == MessageBoxResult.No)
          {
            // No discards the changes. Clearing the flag stops a second prompt for the same edits,
            // while Cancel leaves the flag set.
            isDirty = false;
            return false;
          }

          if (messageBoxresult == MessageBoxResult.Cancel)
          {
            return false;
          }
        }
      } catch (System.Exception ex) {
        Mouse.OverrideCursor = null;
        EasyFirma.Konfig.Common.HandleException(ex, true, true);
      }
      return false;
    }

    #endregion Protokoll

    #region Commands

    /// <summary>
    /// Exposes the undo and redo state of positionCommandManager, which Init clears.
    /// </summary>
    public bool CanPositionUnDo
    {
      get
      {
        return positionCommandManager.CanUnDo;
      }
    }

    public bool CanPositionReDo
    {
      get
      {
        return positionCommandManager.CanReDo;
      }
    }

    #endregion Commands

    /// <summary>
    /// Does nothing in the designer. The order matters: InitControlNames runs before anything that
    /// reads currentDokumentTyp, such as generating a new document, binding customers and the
    /// preview.
    /// </summary>
    public void Init(ShowEventsArgs showEventsArgs)
    {
      if (DesignerProperties.GetIsInDesignMode(this)) {
        return;
      }

      var controlName = showEventsArgs.ControlType;
      var action = showEventsArgs.Action;
      var openId = showEventsArgs.OpenId;
      Common.Dbg(string.Format("Init: {0} Action={1}", controlName, action));

      rtfKopftext.RefreshBindings();
      rtfHaupttext.RefreshBindings();
      rtfExtratext.RefreshBindings();
      rtfSchlusstext.RefreshBindings();

      InitControlNames(controlName);
      PreisLayoutControlItem.Caption = EinstellungCache.BruttoNettoText;
      miImportRechnungCsv.Visibility = Visibility.Collapsed;
      if (VersionCache.HasCsvImport) {
        miImportRechnungCsv.Visibility = Visibility.Visible;
      }

      // The edition can only hide items shown by InitControlNames. Example: an invoice on Standard
      // first gets BtnWiederholung made visible, then collapsed here. Version codes without a case
      // keep what InitControlNames set.
      switch (VersionCache.VersionCode) {
        case VersionCodes.Basic:
          miProdukte.Visibility = Visibility.Collapsed;
          miAngebot.Visibility = Visibility.Collapsed;
          miAuftrag.Visibility = Visibility.Collapsed;
          miLieferschein.Visibility = Visibility.Collapsed;
          miGutschrift.Visibility = Visibility.Collapsed;
          BtnWiederholung.Visibility = Visibility.Collapsed;
          break;
        case VersionCodes.Standard:
          miAuftrag.Visibility = Visibility.Collapsed;
          miLieferschein.Visibility = Visibility.Collapsed;
          miGutschrift.Visibility = Visibility.Collapsed;
          BtnWiederholung.Visibility = Visibility.Collapsed;
          break;
        case VersionCodes.Premium:
          BtnWiederholung.Visibility = Visibility.Collapsed;
          break;
      }

      CheckVisibility();
      ClearPositionenControls();
      ResetSearchFilters();
      selectedValues.Clear();
      positionCommandManager.Clear();
      NotifyPositionChanged();

      // The date handlers are detached while the range and filter index are set from the caller,
      // so these assignments start no search; they are attached again afterwards.
      tbDatumVon.EditValueChanged -= TbDatumSearchEditValueChanged;
      tbDatumBis.EditValueChanged -= TbDatumSearchEditValueChanged;
      cbDatumFilter.SelectedIndexChanged -= DatumFilterSelectedIndexChanged;

      tbDatumVon.EditValue = showEventsArgs.SelectedStartDate;
      tbDatumBis.EditValue = showEventsArgs.SelectedEndDate;
      cbDatumFilter.SelectedIndex = 0;

      tbDatumVon.EditValueChanged += TbDatumSearchEditValueChanged;
      tbDatumBis.EditValueChanged += TbDatumSearchEditValueChanged;
      cbDatumFilter.SelectedIndexChanged += DatumFilterSelectedIndexChanged;

      Common.Dbg("Init 111");
      InitReport();

      Common.Dbg("Init 222");
      detailsVorschau.Init(currentDokumentTyp);
      if (detailsVorschau.documentPreview.Model != null) {
        detailsVorschau.documentPreview.Model.Zoom = Properties.Settings.Default.DetailsDocumentPreviewZoom;
      }

      // Stays null except for the two "new" actions, where a fresh document of the current type is
      // generated. Its ID is then passed to DataBind and later made current.
      Guid? newOrEmptyId = null;
      switch (showEventsArgs.Action)
      {
        case ControlAction.ActionNeu:
        case ControlAction.ActionNeuWithSelectedKunde:
          var dokument = DokumentDal.Generate(true, currentDokumentTyp);
          newOrEmptyId = dokument.ID;
          break;
      }

      Common.Dbg("Init DataSource S: ");
      allowReportRefresh = false;

      DataBindKunden();
      // DataBindProdukte still receives the previously selected product, because the selection is
      // only cleared after this call.
      DataBindProdukte(_showProdukteDesKunden, produkteListBox.SelectedItem as Produkt);
      tbProdukteSearch.Text = string.Empty;
      produkteListBox.SelectedItem = null;
      DataBindTexte();
      allowReportRefresh = true;
      positonenLb.ItemsSource = new List<Position>();

      InitDataSourcesOnlyFromEinstellungCache();
      DataBind(false, newOrEmptyId, false);
      InitDataSources(this._kundenListe, EinstellungCache.ProduktListe, this._mainDokumentList,
                      this._positonenListe);
      Common.Dbg("Init DataSource E: ");

      // Tab 1 is paired with the main search box; tab 2 is paired with step 0 (customer search) or
      // step 1 (product search). Focus is posted at Loaded priority so it is applied once the
      // chosen tab's controls are laid out and can take focus.
      switch (showEventsArgs.Action)
      {
        case ControlAction.ActionNeu:
          SetPanel(2, 0);

          Dispatcher.BeginInvoke(
          DispatcherPriority.Loaded,
          (Action)(() =>
          {
            Keyboard.Focus(tbKundenSearch);
          }));
          break;

        case ControlAction.ActionAlle:
          if (showEventsArgs.DokumentStatus != null)
          {
            // For the status Offen the grid also shows Fällig rows, giving [StatusText] In
            // ('Offen','Fällig'). Any other status filters on its own name only.
            var name = Enum.GetName(typeof(DokumentStatus), showEventsArgs.DokumentStatus);
            if(name == "Offen") {
              mainDataGrid.FilterString = string.Format("[StatusText] In ('{0}','Fällig')", name);
            } else {
              mainDataGrid.FilterString = string.Format("[StatusText] In ('{0}')", name);
            }
          }
          else
          {
            mainDataGrid.FilterString = string.Empty;
          }

          if (showEventsArgs.OpenId.HasValue)
          {
            // An OpenId selects that document; otherwise the first row becomes current.
            SetCurrentDokument(showEventsArgs.OpenId);
          }
          else
          {
            SetCurrentDokument();
          }

          Dispatcher.BeginInvoke(
          DispatcherPriority.Loaded,
          (Action)(() =>
          {
            Keyboard.Focus(tbSearch);
          }));
          SetPanel(1, 0);
          break;

        case ControlAction.ActionOpen:
          SetCurrentDokument(showEventsArgs.OpenId);
          SetPanel(2, 1);
          Dispatcher.BeginInvoke(
          DispatcherPriority.Loaded,
          (Action)(() =>
          {
            Keyboard.Focus(tbProdukteSearch);
          }));
          break;

        case ControlAction.ActionLetzte:
          SetPanel(2, 1);
          Dispatcher.BeginInvoke(
          DispatcherPriority.Loaded,
          (Action)(() =>
          {
            Keyboard.Focus(tbProdukteSearch);
          }));
          break;

        case ControlAction.ActionBackWithSelectedKunde:
          SetPanel(2, 0);
          SetKunde(openId);
          Dispatcher.BeginInvoke(
          DispatcherPriority.Loaded,
          (Action)(() =>
          {
            Keyboard.Focus(tbKundenSearch);
          }));
          RefreshReport();
          break;

        case ControlAction.ActionBackWithSelectedProdukt:
          SetPanel(2, 1);
          Dispatcher.BeginInvoke(
          DispatcherPriority.Loaded,
          (Action)(() =>
          {
            Keyboard.Focus(tbProdukteSearch);
          }));
          SetProdukt(openId);
          Position selectedPosition = positonenLb.SelectedItem as Position;
          if (selectedPosition != null) {
            // After a product is picked, the selected position is shown again in the edit controls
            // before the report refreshes.
            MapPositionToControls(selectedPosition, true);
          }
          RefreshReport();
          break;

        case ControlAction.ActionNeuWithSelectedKunde:
          SetPanel(2, 0);
          Dispatcher.BeginInvoke(
          DispatcherPriority.Loaded,
          (Action)(() =>
          {
            Keyboard.Focus(tbKundenSearch);
          }));
          // The new document must be current before the customer is selected. The double-click
          // handler is then called directly with null event arguments to take over that customer.
          SetCurrentDokument(newOrEmptyId);
          SetKunde(openId);
          KundenListBoxMouseDoubleClick(this, null);
          break;

        // Only the data binding above applies; tab, step and focus stay as they were.
        case ControlAction.ActionKundenId:
          break;

        default:
          SetPanel(1, 0);
          Dispatcher.BeginInvoke(
          DispatcherPriority.Loaded,
          (Action)(() =>
          {
            Keyboard.Focus(tbSearch);
          }));
          break;
      }

      InitReportCb();

      Common.Dbg("Init 999");
      // Resets any wait cursor left by the caller or by the binding steps.
      Mouse.OverrideCursor = null;
    }

    /// <summary>
    /// A null step index leaves the step tab unchanged.
    /// </summary>
    private void SetPanel(int pSelectedTabIndex, int? pStepsTabIndex)
    {
      PanelsDocumentGroup.SelectedTabIndex = pSelectedTabIndex;
      if (pStepsTabIndex.HasValue) {
        dgSteps.SelectedTabIndex = pStepsTabIndex.Value;
      }
    }

    /// <summary>
    /// Every control is reset to its default first, so switching from one document kind to another
    /// leaves no buttons or columns from the previous kind. The kind checks are independent ifs.
    /// The Mahnung and Bestellung checks also set the default Leistungsdatum caption and
    /// customer-search label in their else branches.
    /// </summary>
    private void InitControlNames(ControlType pControlName)
    {
      BtnSchlussrechnung.Visibility = Visibility.Collapsed;
      BtnErBund.Visibility = Visibility.Collapsed;
      lcZahlungen.Visibility = Visibility.Collapsed;
      colOffenerBetrag.Visible = false;
      colMahnstatus.Visible = false;
      BtnWiederholung.Visibility = Visibility.Collapsed;
      BtnZahlung.Visibility = Visibility.Collapsed;
      BtnProvision.Visibility = Visibility.Collapsed;
      BtnMahnung.Visibility = Visibility.Collapsed;
      BtnNew.Visibility = Visibility.Visible;
      lgRabatte.Visibility = Visibility.Visible;

      if (pControlName == ControlType.AngeboteControl)
      {
        InitDokument(DokumentTyp.Angebot);
        lcNextmahnung.Caption = "gültig bis";
      }

      if (pControlName == ControlType.RechnungenControl)
      {
        BtnSchlussrechnung.Visibility = Visibility.Visible;
        BtnZahlung.Visibility = Visibility.Visible;
        BtnWiederholung.Visibility = Visibility.Visible;
        BtnProvision.Visibility = Visibility.Visible;
        BtnMahnung.Visibility = Visibility.Visible;
        lcZahlungen.Visibility = Visibility.Visible;
        colOffenerBetrag.Visible = true;
        colMahnstatus.Visible = true;
        BtnErBund.Visibility = VersionCache.ErbBundVisibility;
        InitDokument(DokumentTyp.Rechnung);
        lcNextmahnung.Caption = "fällig am";
      }

      if (pControlName == ControlType.AufträgeControl)
      {
        InitDokument(DokumentTyp.Auftragsbestätigung);
        lcNextmahnung.Caption = "gültig bis";
      }

      if (pControlName == ControlType.LieferscheineControl)
      {
        InitDokument(DokumentTyp.Lieferschein);
        lcNextmahnung.Caption = "erledigen bis";
        lgRabatte.Visibility = Visibility.Collapsed;
      }

      if (pControlName == ControlType.GutschriftenControl)
      {
        InitDokument(DokumentTyp.Gutschrift);
        BtnZahlung.Visibility = Visibility.Visible;
        lcZahlungen.Visibility = Visibility.Visible;
        lcNextmahnung.Caption = "gültig bis";
      }

      if (pControlName == ControlType.MahnungenControl)
      {
        InitDokument(DokumentTyp.Zahlungserinnerung);
        colOffenerBetrag.Visible = true;
        colMahnstatus.Visible = true;
        BtnNew.Visibility = Visibility.Collapsed;
        BtnMahnung.Visibility = Visibility.Visible;
        lcNextmahnung.Caption = "fällig am";
        lcLeistungsdatum.Caption = "Stichtag";
        lgRabatte.Visibility = Visibility.Collapsed;
      }
      else
      {
        lcLeistungsdatum.Caption = "Leistungsdatum";
      }

      if (pControlName == ControlType.BestellungControl)
      {
        InitDokument(DokumentTyp.Bestellung);
        lcNextmahnung.Caption = "Lieferung bis";
        tbKundenListBoxLabel.Text = "Lieferanten Suche:";
      }
      else
      {
        tbKundenListBoxLabel.Text = "Kunden Suche:";
      }

      // The grid column header copies whichever caption was set above. A kind not listed keeps the
      // caption it had before.
      colNextmahnung.Header = lcNextmahnung.Caption;
    }

    /// <summary>
    /// Looks the ID up in the bound product list. A null or unknown ID yields no match and clears
    /// the selection. DataContext must hold an IEnumerable&lt;Produkt&gt;.
    /// </summary>
    private void SetProdukt(Guid? pId)
    {
      produkteListBox.SelectedItem =
        (produkteListBox.DataContext as IEnumerable<Produkt>).FirstOrDefault(x => x.ID == pId);
      if (produkteListBox.SelectedItem != null)
      {
        produkteListBox.ScrollIntoView(produkteListBox.SelectedItem);
      }
    }

    /// <summary>
    /// Same lookup for customers. A null or unknown ID clears the selection, and DataContext must
    /// hold an IEnumerable&lt;Kunde&gt;.
    /// </summary>
    private void SetKunde(Guid? pId)
    {
      kundenListBox.SelectedItem =
        (kundenListBox.DataContext as IEnumerable<Kunde>).FirstOrDefault(x => x.ID == pId);
      if (kundenListBox.SelectedItem != null)
      {
        kundenListBox.ScrollIntoView(kundenListBox.SelectedItem);
      }
    }

    /// <summary>
    /// The selection handler is detached while the list is replaced and the selection cleared, so
    /// rebinding raises no customer change. Customers are sorted by Nummer descending, and a
    /// purchase order lists only suppliers (IstLieferant).
    /// </summary>
    private void DataBindKunden()
    {
      kundenListBox.SelectionChanged -= KundenListBoxSelectionChanged;

      _kundenListe =
        EinstellungCache.KundenListe.OrderByDescending(x => x.Nummer).ToList();

      if (currentDokumentTyp == DokumentTyp.Bestellung) {
        _kundenListe = _kundenListe.Where(x => x.IstLieferant).ToList();
      }

      kundenListBox.DataContext = _kundenListe;

      RefreshKundenCache(_kundenListe);

      tbKundenSearch.Text = string.Empty;
      kundenListBox.SelectedItem = null;
      kundenListBox.SelectionChanged += KundenListBoxSelectionChanged;
    }

    /// <summary>
    /// Passes the bound list to each EinstellungCache getter; for a purchase order this is only the
    /// supplier subset.
    /// </summary>
    private static void RefreshKundenCache(List<Kunde> pKundenListe)
    {
      EinstellungCache.GetAnreden(pKundenListe, null);
      EinstellungCache.GetTitel(pKundenListe, null);
      EinstellungCache.GetPlz(pKundenListe, null);
      EinstellungCache.GetOrt(pKundenListe, null);
      EinstellungCache.GetLand(pKundenListe, null);
      EinstellungCache.GetGruppen(pKundenListe);

      EinstellungCache.GetKundenFeld1(null, pKundenListe);
      EinstellungCache.GetKundenFeld2(null, pKundenListe);
      EinstellungCache.GetKundenFeld3(null, pKundenListe);
      EinstellungCache.GetKundenFeld4(null, pKundenListe);
      EinstellungCache.GetKundenFeld5(null, pKundenListe);

      EinstellungCache.GetFeld1(pKundenListe);
      EinstellungCache.GetFeld2(pKundenListe);
      EinstellungCache.GetFeld3(pKundenListe);
      EinstellungCache.GetFeld4(pKundenListe);
      EinstellungCache.GetFeld5(pKundenListe);
    }

    /// <summary>
    /// Makes the first row current. If it already is, MoveCurrentToPosition would raise no change,
    /// so the change handler is called directly instead. With no view nothing happens.
    /// </summary>
    private void SetCurrentDokument()
    {
      if (view != null)
      {
        if (view.CurrentPosition == 0)
        {
          ViewCurrentChanged(null, null);
        }
        else
        {
          view.MoveCurrentToPosition(0);
        }
      }
    }
  }
}
