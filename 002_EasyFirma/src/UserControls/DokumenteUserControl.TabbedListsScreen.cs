/*
 * Lists quotes, orders, delivery notes and invoices on four tabs. It hands navigation to a host by
 * raising the bubbling LoadControl routed event with ShowEventsArgs. Init must run first: it picks
 * the tab, sets the _isInit flag that the tab-dependent properties and handlers check, places a
 * DokumentTyUserControl in the customer pane and sets the default period filters. The selected tab
 * decides currentDokumentTyp, which the new-document, PDF and stock helpers pass on. Product rows
 * are range-checked on validation and flagged when any price falls below cost.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Editors;
using EasyFirma.Konfig.Eigenes;
using EasyFirma.Reports.DataSources;

using DateEdit = DevExpress.Xpf.Editors.DateEdit;

namespace EasyFirma.UserControls
{
	/// <summary>
	/// Interaction logic for DokumenteUserControl.xaml
	/// </summary>
	public partial class DokumenteUserControl : UserControl, INotifyPropertyChanged
	{
		/// <summary>
		/// Bubbling routed event through which every button handler asks the hosting window to
		/// switch controls; ShowControl is its CLR wrapper.
		/// </summary>
		public static RoutedEvent LoadControl = EventManager.RegisterRoutedEvent("LoadControl", RoutingStrategy.Bubble,
																						  typeof (ShowEventHandler),
																						  typeof (DokumenteUserControl));
		/// <summary>
		/// Set by Init only after the tab has been chosen. Until then currentDokumentTyp and
		/// currentKunde return null and TabControl_SelectionChanged does nothing.
		/// </summary>
		private bool _isInit;
		private DokumentTyp? _kundeCurrentDokumentTyp;
		private List<Dokument> _dokumenteListe;
		private List<Position> _positionenListe;
		private List<Produkt> _produktListe;
        private List<Kunde> _kundenListe;

		public DokumenteUserControl()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Maps tab index 0 to 3 to the quote, order, delivery note and invoice types from
        /// EinstellungCache. Any other index falls back to _kundeCurrentDokumentTyp. Returns null
        /// before Init.
        /// </summary>
        private DokumentTyp? currentDokumentTyp
        {
            get
            {
                if (!_isInit)
                {
                    return null;
                }
                if (TabControl.SelectedIndex == 0)
                {
                    return EinstellungCache.GetAngebotTyp();
                }
                if (TabControl.SelectedIndex == 1)
                {
                    return EinstellungCache.GetAuftragTyp();
                }
                if (TabControl.SelectedIndex == 2)
                {
                    return EinstellungCache.GetLieferscheinTyp();
                }
                if (TabControl.SelectedIndex == 3)
                {
                    return EinstellungCache.GetRechnungTyp();
                }
                return _kundeCurrentDokumentTyp;
            }
        }

	    public event ShowEventHandler ShowControl
		{
			add { AddHandler(LoadControl, value); }
			remove { RemoveHandler(LoadControl, value); }
		}

        public void Init(ShowEventsArgs pE)
        {
            Common.Dbg(string.Format("DokInit: {0} Action={1}", pE, pE.Action));
            // Edit and New select the tab by casting the document type to int, so a type whose
            // value is 2 opens tab index 2, which currentDokumentTyp maps back to the
            // delivery-note type. With no type given, the quote type's index is used.
            switch (pE.Action)
            {
                case ShowEventsArgs.ActionType.Edit:
                    if (pE.DokumentenTyp != null)
                    {
                        TabControl.SelectedIndex = (int)pE.DokumentenTyp;
                    }
                    else
                    {
                        TabControl.SelectedIndex = (int)EinstellungCache.GetAngebotTyp();
                    }
                    break;

                case ShowEventsArgs.ActionType.New:
                    if (pE.DokumentenTyp != null)
                    {
                        TabControl.SelectedIndex = (int)pE.DokumentenTyp;
                    }
                    else
                    {
                        TabControl.SelectedIndex = (int)EinstellungCache.GetAngebotTyp();
                    }
                    break;

                // Any other action leaves through NavigateHome before _isInit is set, so the
                // control stays uninitialised.
                default:
                    NavigateHome();
                    return;
            }

            // Set only after the tab change, so the SelectionChanged handler fired by that change
            // returns early.
            _isInit = true;

            var userControl = new DokumentTyUserControl { UserControlParent = this };
            userControl.Init(null);
            paneKunde.Content = userControl;

            //initial Filter
            ((ComboBoxEdit)cbDatumFilter).SelectedIndex = 2;
            ((ComboBoxEdit)cbKundeDatumFilter).SelectedIndex = 2;
            ((ComboBoxEdit)cbProduktDatumFilter).SelectedIndex = 2;

            cbDatumJahrFilter.DisplayText = DateTime.Today.Year.ToString();
            cbKundeDatumJahrFilter.DisplayText = DateTime.Today.Year.ToString();
            cbProduktDatumJahrFilter.DisplayText = DateTime.Today.Year.ToString();
        }

	    private Kunde currentKunde
	    {
		    // Null before Init; afterwards the customer combo box's selected item, which is null
		    // when nothing is chosen.
		    get { return _isInit ? (Kunde)((ComboBoxEdit)cbKunde).SelectedItem : null; }
	    }

	    /// <summary>
	    /// Each range bound is built as the year text, a slash and the month combo box's
	    /// SelectedIndex. For example, year text Y with SelectedIndex 3 gives "Y/3", and no
	    /// selection gives "Y/-1".
	    /// </summary>
	    private string vonDatum
		{
			get { return dtVon.Text + "/" + cbVonMonat.SelectedIndex; }
		}

		private string bisDatum
		{
			get { return dtBis.Text + "/" + cbBisMonat.SelectedIndex; }
		}

        private string kundeVonDatum
        {
            get { return dtKundeJahrVon.Text + "/" + cbKundeVonMonat.SelectedIndex; }
        }

        private string kundeBisDatum
        {
            get { return dtKundeJahrBis.Text + "/" + cbKundeBisMonat.SelectedIndex; }
        }

        private string produktVonDatum
        {
            get { return dtProduktJahrVon.Text + "/" + cbProduktVonMonat.SelectedIndex; }
        }

        private string produktBisDatum
        {
            get { return dtProduktJahrBis.Text + "/" + cbProduktBisMonat.SelectedIndex; }
        }

	    private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (DesignerProperties.GetIsInDesignMode(this))
			{
				return;
			}

			if (!_isInit)
			{
				return;
			}
			// Clears any grid filter so a filter set on one tab does not carry over to the next.
			gccDokument.FilterString = "";
		}

		/// <summary>
		/// Static selectors that delegate to the Datum extension methods, usable as key selectors
		/// for grouping and sorting documents.
		/// </summary>
		private static int GetMonth(Dokument pDokument)
		{
			return pDokument.Datum.ToNullMonth();
		}

		private static int? GetNummer(Dokument pDokument)
		{
			return pDokument.Nummer;
		}


		private static int GetYear(Dokument pDokument)
		{
			return pDokument.Datum.ToNullYear();
		}

		private static string GetYearString(Dokument pDokument)
		{
			return pDokument.Datum.ToNullYearString();
		}

		private static string GetGroupKey(IGrouping<string, Dokument> pGroup)
		{
			return pGroup.Key;
		}

		/// <summary>
		/// True for combo items whose content text begins with "Jahr".
		/// </summary>
		private static bool IsJahrItem(ComboBoxEditItem pItem)
		{
			return pItem.Content.ToNullString().StartsWith("Jahr");
		}

		private static bool IsSteuerfrei(MwSt pMwSt)
		{
			// A rate counts as tax-free only when Prozent is exactly 0.
			return pMwSt.Prozent == 0m;
		}

		private static bool HasProduktUst(MwSt pMwSt, Produkt pProdukt)
		{
			// Matches a VAT entry to a product by exact equality of Prozent and the product's Ust.
			return pMwSt.Prozent == pProdukt.Ust;
		}

        private void BtnLoadControlClick(object pSender, RoutedEventArgs pE)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            // Uses the grid's focused row, and nothing happens unless it is a Dokument. No Action
            // is set, so the event carries the default action.
            var dokument = gvDokument.Model.OwnerView.FocusedRow as Dokument;
            if (dokument == null) return;
            var a = new ShowEventsArgs { ControlType = ControlType.DokumentenListControl, Dokument = dokument, DokumentenTyp = dokument.Typ, RoutedEvent = LoadControl };
            RaiseEvent(a);
        }

		private void BtnNewControlClick(object pSender, RoutedEventArgs pE)
		{
			// Opens an empty document editor for the type of the current tab; that type is null
			// before Init.
			var a = new ShowEventsArgs { Action = ShowEventsArgs.ActionType.New, ControlType = ControlType.DocumentControl, DokumentenTyp = currentDokumentTyp, RoutedEvent = LoadControl };
			RaiseEvent(a);
		}

		private void BtnEditControlClick(object sender, RoutedEventArgs e)
		{
			// Edit uses the grid's selected item rather than the focused row, and raises nothing
			// without one.
			var dokument = gccDokument.SelectedItem as Dokument;
			if (dokument == null)
			{
				return;
			}

			var a = new ShowEventsArgs { Action = ShowEventsArgs.ActionType.Edit, ControlType = ControlType.DocumentControl, Dokument = dokument, DokumentenTyp = currentDokumentTyp, RoutedEvent = LoadControl };
			RaiseEvent(a);
		}

		private void TvDokumente_OnPreviewMouseDoubleClick(object pSender, MouseButtonEventArgs pE)
		{
			// The edit handler ignores its arguments, so nulls are passed.
			BtnEditControlClick(null, null);
		}

        public void AddAsLager(Position position)
        {
            using (var dal = new DalContainer())
            {
                // Stock is adjusted from the position before it is deleted. A single SaveChanges
                // then commits both through the same context.
                DokumentDal.MakeLager(position, dal, DokumentDal.LagerMode.Add, currentDokumentTyp);

                dal.Positionen.DeleteObject(position);
                Common.Dbg("x AddAsLager 2");
                dal.SaveChanges();
            }
        }

        private void MenuItemPdfClick(object sender, RoutedEventArgs e)
        {
            // Creates the PDF for the focused row's DokumentID, using the current tab's document
            // type.
            var pItem = gvDokument.Model.OwnerView.FocusedRow as DokumentViewItem;
            if (pItem == null) return;
            PdfUtil.CreatePdf(currentDokumentTyp, pItem.DokumentID);
        }

        private void Produkt_OnValidateRow(object sender, GridRowValidationEventArgs e)
        {
            var grid = (GridControl)sender;
            var row = (Produkt)grid.DataController.CurrentItem;
            // A row is valid only if none of the ten prices is larger than 99999 according to
            // IsLargerThanValue. For example, a Preis7 of 100000 rejects the row.
            e.IsValid = !row.Preis.IsLargerThanValue(99999) &&
                        !row.Preis1.IsLargerThanValue(99999) &&
                        !row.Preis2.IsLargerThanValue(99999) &&
                        !row.Preis3.IsLargerThanValue(99999) &&
                        !row.Preis4.IsLargerThanValue(99999) &&
                        !row.Preis5.IsLargerThanValue(99999) &&
                        !row.Preis6.IsLargerThanValue(99999) &&
                        !row.Preis7.IsLargerThanValue(99999) &&
                        !row.Preis8.IsLargerThanValue(99999) &&
                        !row.Preis9.IsLargerThanValue(99999);
            if (e.IsValid)
            {
                // For a valid row, Produzieren becomes true as soon as any price is lower than
                // Kosten. Kosten 10 with Preis3 at 8 sets it; if no price is lower, it is set to
                // false.
                row.Produzieren = row.Preis.IsLowerThanValue(row.Kosten) ||
                                  row.Preis1.IsLowerThanValue(row.Kosten) ||
                                  row.Preis2.IsLowerThanValue(row.Kosten) ||
                                  row.Preis3.IsLowerThanValue(row.Kosten) ||
                                  row.Preis4.IsLowerThanValue(row.Kosten) ||
                                  row.Preis5.IsLowerThanValue(row.Kosten) ||
                                  row.Preis6.IsLowerThanValue(row.Kosten) ||
                                  row.Preis7.IsLowerThanValue(row.Kosten) ||
                                  row.Preis8.IsLowerThanValue(row.Kosten) ||
                                  row.Preis9.IsLowerThanValue(row.Kosten);
            }
        }
	}
}
