/*
 * Drives the bookkeeping screen. It is a tab group holding the start link, the booking entry grid,
 * the income/expense journal, the report preview, the charts and the pivot grid, and every tab
 * change reloads the data that tab shows. Entries are mapped from the form controls into
 * AusgabenViewItem objects and stored through Dal.AusgabenDal, after which DataBind reloads the
 * entry list. DataBindEa builds the journal: it reads stored bookings for the date range, turns
 * each into one or more signed rows in ComputeBuchungen, optionally adds open receivables, applies
 * the account filter and computes running balances. Those rows then feed the grid, reports,
 * charts, pivot, CSV export and the bulk edit actions. Init must run before any handler, because
 * it creates the entry list and view that nearly every method uses.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Objects;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DevExpress.XtraReports.UI;
using DevExpress;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Printing;
using EasyFirma.ElRechnung;
using EasyFirma.Forms;
using EasyFirma.Konfig;
using EasyFirma.Reports.DataSources;
using DevExpress.Pdf;

namespace EasyFirma.UserControls
{
    public partial class AusgabenUserControl
    {
        /// <summary>
        /// Prefix of the journal report templates; InitReportCb strips it for display and
        /// CurrentReportFullName adds it back.
        /// </summary>
        private const string _reportPrefix = "EA-";
        /// <summary>
        /// Backing list of the entry grid; DataBind refreshes it in place, so the collection view
        /// and the grid binding created in Init stay valid.
        /// </summary>
        private SolmeRelList<ViewItems.AusgabenViewItem> _solmeRelList;
        /// <summary>
        /// Collection view over _solmeRelList and the DataContext of the entry form, so its current
        /// item fills the form through the one-way bindings.
        /// </summary>
        private ICollectionView _view;
        /// <summary>
        /// Stored bookings read by the last DataBindEa. ComputeBuchungen changes these items in
        /// place and searches them for related bookings of the same document, and the account
        /// filter choices are built from them.
        /// </summary>
        private List<ViewItems.AusgabenViewItem> _buchungenSource;

        /// <summary>
        /// Journal rows shown in the income/expense grid; created once, then refreshed in place,
        /// and also the source for reports, charts, pivot and the bulk actions.
        /// </summary>
        private ReportEaDataSource _einnahmenAusgabenList;
        private ICollectionView _einnahmenAusgabenView;
        /// <summary>
        /// Id of the last booking created with Neu; the journal tab selects it when the entry view
        /// has no current row.
        /// </summary>
        private Guid? _oldDokumentId;

        /// <summary>
        /// When true the journal is shown newest first; the running balance is always computed in
        /// date order before the list is reversed.
        /// </summary>
        private bool _isReverse = true;

        /// <summary>
        /// Chart-of-accounts names per role from EinstellungCache, merged into the account boxes by
        /// MergeValues when Kontenplan verwenden is checked.
        /// </summary>
        private List<string> _kontenplanAusgaben = new List<string>();
        private List<string> _kontenplanBuchungen = new List<string>();
        private List<string> _kontenplanZahlungsmittel = new List<string>();
        private List<string> _kontenplanPrivat = new List<string>();
        private List<string> _kontenplanSonstigerErtrag = new List<string>();

        /// <summary>
        /// The dialogs are kept as fields and reused, so each keeps its last file name between
        /// clicks.
        /// </summary>
        private readonly Microsoft.Win32.SaveFileDialog _saveFileDialog = new Microsoft.Win32.SaveFileDialog { Title = "Bitte wählen Sie die Datei für den Export.", Filter = "CSV|*.csv|Alle Dateien|*.*" };
        private readonly Microsoft.Win32.OpenFileDialog _openFileDialog = new Microsoft.Win32.OpenFileDialog { Title = "Bitte wählen Sie die Datei für den Import.", Filter = "CSV|*.csv|Alle Dateien|*.*" };
        private readonly Microsoft.Win32.OpenFileDialog _openFileDialog4Pdf = new Microsoft.Win32.OpenFileDialog { Title = "Bitte wählen Sie Rechnung.", Filter = "PDF|*.pdf|Alle Dateien|*.*" };

        #region Events

        /// <summary>
        /// Wraps the routed LoadControl event so a host can subscribe like a plain event; the start
        /// tab raises it to ask the host to show another control.
        /// </summary>
        public event ShowEventHandler ShowControl
        {
            add { AddHandler(LoadControl, value); }
            remove { RemoveHandler(LoadControl, value); }
        }

        /// <summary>
        /// Bubbles up the element tree, so any ancestor can handle the request raised in
        /// PanelsDocumentGroupSelectedItemChanged.
        /// </summary>
        public static RoutedEvent LoadControl = EventManager.RegisterRoutedEvent(
            "LoadControlAusgabenUserControl", RoutingStrategy.Bubble, typeof(ShowEventHandler), typeof(AusgabenUserControl));

        #endregion

        /// <summary>
        /// Registered under the name PreiseSindBrutto, matching the CLR wrapper below, so XAML
        /// bindings resolve to this property.
        /// </summary>
        public static DependencyProperty PreisSindBruttoProperty = DependencyProperty.Register(
           "PreiseSindBrutto", typeof(bool), typeof(AusgabenUserControl));

        public bool PreiseSindBrutto
        {
            get { return (bool)GetValue(PreisSindBruttoProperty); }
            set { SetValue(PreisSindBruttoProperty, value); }
        }

        /// <summary>
        /// Static, so the print preview link stays referenced after the click handler returns; all
        /// instances of this control share it.
        /// </summary>
        private static PrintableControlLink _printableControlLink;
        /// <summary>
        /// Set by the first SetPanel call, which has to defer the tab selection.
        /// </summary>
        private bool _firstSetPanelDone;
        public AusgabenUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the screen up once. It opens the Buchungen tab, defaults the date to today and
        /// creates the entry list and view before anything binds to them. The account plans are
        /// loaded before the combo boxes are filled. After that come the VAT rates, the gross/net
        /// choice from the settings and the report list. The CurrentChanged handler is attached
        /// before DataBind, which detaches and reattaches it itself.
        /// </summary>
        public void Init(ShowEventsArgs pShowEventsArgs)
        {
            SetPanel(1);
            tbDatum.EditValue = DateTime.Now.Date;

            _solmeRelList = new SolmeRelList<ViewItems.AusgabenViewItem>(new List<ViewItems.AusgabenViewItem>());
            _view = new ListCollectionView(_solmeRelList);
            // The form controls bind one-way to the current item of this view through the
            // DataContext.
            DataContext = _view;
            InitKontenplan();
            _view.CurrentChanged += ViewOnCurrentChanged;
            DataBind(null);
            // The type box starts at Ausgabe, so the account boxes are first filled for that type.
            DataBindComboBoxes(_solmeRelList, "Ausgabe");
            cbUst.ItemsSource = EinstellungCache.GetMwst;
            cbUst.SelectedIndex = EinstellungCache.StandardMwstIndex;
            rbNetto.IsChecked = EinstellungCache.AusgabenPreiseSindNetto;
            rbBrutto.IsChecked = !EinstellungCache.AusgabenPreiseSindNetto;
            InitReportCb();
        }

        /// <summary>
        /// Copies the account-plan lists from the settings cache; later they are only read, in
        /// MergeValues.
        /// </summary>
        private void InitKontenplan()
        {
            _kontenplanAusgaben = EinstellungCache.KontenplanAusgabenList;
            _kontenplanBuchungen = EinstellungCache.KontenplanAnfangBuchungenList;
            _kontenplanZahlungsmittel = EinstellungCache.KontenplanZahlungsmittelList;
            _kontenplanPrivat = EinstellungCache.KontenplanPrivatList;
            _kontenplanSonstigerErtrag = EinstellungCache.KontenplanSonstigeErtragskontoList;
        }

        /// <summary>
        /// When the user moves to another entry, the account and counter-account boxes are refilled
        /// for that entry's type, for example the Zahlungsmittel list in both boxes for a Buchung.
        /// </summary>
        private void ViewOnCurrentChanged(object sender, EventArgs eventArgs)
        {
            var item = GetCurrentItem();
            if (item != null) DataBindComboBoxes(_solmeRelList, item.TypText.ToNullString());
        }

        /// <summary>
        /// Reloads all manual bookings and restores the selection to the booking with the same Id
        /// as the argument, or clears it for null. CurrentChanged is detached during the refresh so
        /// the intermediate position changes do not rebuild the combo boxes; the text and document
        /// suggestions are rebuilt from the new rows.
        /// </summary>
        private void DataBind(ViewItems.AusgabenViewItem item)
        {
            _view.CurrentChanged -= ViewOnCurrentChanged;
            // Newest first; bookings of the same moment are ordered by account, counter-account
            // and descending gross.
            var items = (from x in Dal.AusgabenDal.ReadAllManual() orderby x.Datum descending, x.Konto, x.Kategorie, x.Brutto descending select x).ToList();
            _solmeRelList.Refresh(items);

            cbText.ItemsSource = EinstellungCache.GetAusgabenText(items);
            cbBeleg.ItemsSource = EinstellungCache.GetAusgabenBeleg(items);
            _view.CurrentChanged += ViewOnCurrentChanged;
            SetCurrentItem(item);
        }

        /// <summary>
        /// Returns the values already used in bookings, plus the account-plan entries when the
        /// checkbox is set, without duplicates and sorted ignoring case. Example: used Kasse and
        /// Bank with plan Bank and Post give Bank, Kasse, Post. Distinct compares case-sensitively,
        /// so Bank and bank would both stay.
        /// </summary>
        private List<string> MergeValues(IEnumerable<string> pList1, List<string> pList2)
        {
            var list = pList2;
            if (chkUseKontenplan.IsChecked.GetValueOrDefault(false))
            {
                list = list.Union(pList1).ToList();
            }

            return list.Distinct().OrderBy(x => x.ToNullString().ToUpperInvariant()).ToList();
        }

        /// <summary>
        /// Relabels and refills the account and counter-account boxes for a booking type and shows
        /// or hides the VAT inputs. Each box gets values used by earlier bookings of that type
        /// merged with the account plan for its role. A type matching no branch leaves labels and
        /// lists unchanged. The type box's handler is detached meanwhile, since that handler calls
        /// this method itself.
        /// </summary>
        private void DataBindComboBoxes(List<ViewItems.AusgabenViewItem> ausgabenViewItems, string pText)
        {
            cbBuchungTyp.SelectedIndexChanged -= CbBuchungTyp_OnSelectedIndexChanged;
            // Earlier values come only from bookings with the same type text, so each type
            // suggests its own accounts.
            var kontoList = (ausgabenViewItems.Where(x => x.TypText == pText).Select(x => x.Konto)).ToList();
            var katList = (ausgabenViewItems.Where(x => x.TypText == pText).Select(x => x.Kategorie)).ToList();

            if (pText == "Ausgabe")
            {
                // Expenses pair an expense account with a means of payment and keep the VAT
                // inputs.
                liKonto.Label = "Ausgabe:";
                cbKonto.ItemsSource = MergeValues(_kontenplanAusgaben, kontoList);
                liKategorie.Label = "Zahlungsmittel:";
                cbKategorie.ItemsSource = MergeValues(_kontenplanZahlungsmittel, katList);
                ShowUstControls();
            }
            else if (pText == "Buchung" || pText == "Umbuchung")
            {
                // Transfers move money between two means of payment, so both boxes offer that list
                // and no VAT applies.
                liKonto.Label = "Zahlungsmittel:";
                cbKonto.ItemsSource = MergeValues(_kontenplanZahlungsmittel, kontoList);
                liKategorie.Label = "Zahlungsmittel:";
                cbKategorie.ItemsSource = MergeValues(_kontenplanZahlungsmittel, katList);
                HideUstControls();
            }
            else if (pText.Contains("Einlage"))
            {
                // Deposits and withdrawals are matched with Contains, so any type text holding
                // these words qualifies; they pair a means of payment with a private account, in
                // the direction the type implies.
                liKonto.Label = "Zahlungsmittel:";
                cbKonto.ItemsSource = MergeValues(_kontenplanZahlungsmittel, kontoList);
                liKategorie.Label = "Privat Konto:";
                cbKategorie.ItemsSource = MergeValues(_kontenplanPrivat, katList);
                HideUstControls();
            }
            else if (pText.Contains("Entnahme"))
            {
                liKonto.Label = "Privat Konto:";
                cbKonto.ItemsSource = MergeValues(_kontenplanPrivat, kontoList);
                liKategorie.Label = "Zahlungsmittel:";
                cbKategorie.ItemsSource = MergeValues(_kontenplanZahlungsmittel, katList);
                HideUstControls();
            }
            else if (pText == "Eröffnung")
            {
                // Opening entries book a means of payment against an opening-balance account from
                // the Buchungen plan.
                liKonto.Label = "Zahlungsmittel:";
                cbKonto.ItemsSource = MergeValues(_kontenplanZahlungsmittel, kontoList);
                liKategorie.Label = "Eröffnungsbilanz:";
                cbKategorie.ItemsSource = MergeValues(_kontenplanBuchungen, katList);
                HideUstControls();
            }
            else if (pText == "sonst. Einnahme")
            {
                // Other income keeps the VAT inputs like Ausgabe and books against the
                // other-revenue plan.
                liKonto.Label = "Zahlungsmittel:";
                cbKonto.ItemsSource = MergeValues(_kontenplanZahlungsmittel, kontoList);
                liKategorie.Label = "sonstige Einnahme:";
                cbKategorie.ItemsSource = MergeValues(_kontenplanSonstigerErtrag, katList);
                ShowUstControls();
            }
            cbBuchungTyp.SelectedIndexChanged += CbBuchungTyp_OnSelectedIndexChanged;
        }

        /// <summary>
        /// Shows the VAT rate and the gross/net choice, and only the amount field that matches the
        /// selected radio button, so the user types either the net or the gross amount.
        /// </summary>
        private void ShowUstControls()
        {
            tbBetragNetto.Visibility = Visibility.Visible;
            tbUst.Visibility = Visibility.Visible;
            liBruttoOderNette.Visibility = Visibility.Visible;
            liBetragBrutto.Label = "Brutto";
            liBetragNetto.Label = "Netto";
            if (rbNetto.IsChecked.GetValueOrDefault(false))
            {
                liBetragNetto.Visibility = Visibility.Visible;
                liBetragBrutto.Visibility = Visibility.Collapsed;
            }
            else
            {
                liBetragNetto.Visibility = Visibility.Collapsed;
                liBetragBrutto.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// For types without VAT only a single Betrag field remains and the 0 percent rate is
        /// selected, so MapAusgabenViewItem derives Netto equal to Brutto. If no 0 percent rate
        /// exists, FindIndex gives -1 and no rate is selected.
        /// </summary>
        private void HideUstControls()
        {
            liBetragNetto.Visibility = Visibility.Collapsed;
            liBetragBrutto.Visibility = Visibility.Visible;
            liBetragBrutto.Label = "Betrag";
            tbUst.Visibility = Visibility.Collapsed;
            cbUst.SelectedIndex = ((IEnumerable)cbUst.ItemsSource).Cast<MwSt>().ToList().FindIndex(x => x.Prozent == 0);
            liBruttoOderNette.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Rebuilds the journal for the Von/Bis range and the filter settings. Bookings are read
        /// afresh on every call, which matters because ComputeBuchungen negates amounts on those
        /// items in place; reusing the old items would flip their signs a second time. The
        /// open-receivable rows, the account filter, the date sort, the balances and the optional
        /// reversal follow in that order.
        /// </summary>
        private void DataBindEa()
        {
            var dateVon = (DateTime?)cbDatumVon.EditValue;
            var dateBis = (DateTime?)cbDatumBis.EditValue;

            // The later OrderBy by date is stable, so this ordering decides the order of rows that
            // share a date.
            _buchungenSource = (from x in Dal.AusgabenDal.ReadAusgabenAll(dateVon, dateBis) orderby x.Datum, x.Konto, x.Kategorie, x.Brutto descending select x).ToList();

            var buchungenFinal = new List<ViewItems.AusgabenViewItem>();

            //Filter ob Konto oder Kategorie
            var selectedKontos = ((ObservableCollection<object>)cbKontoFilter.SelectedItems).ToList();

            // The checked filter accounts are passed in so ComputeBuchungen can add mirrored rows
            // for bookings whose counter-account is checked; the Konto filter further down then
            // keeps those rows too.
            foreach (var item in _buchungenSource)
            {
                //compute buchungen
                ComputeBuchungen(item, buchungenFinal, selectedKontos);
            }

            // Open receivables are invoices and credit notes that are either finalised, or paid
            // with further payment expected and no Offen value stored. They are limited to the
            // date range by SearchInDokumente with an empty search text.
            if (chkOffeneForderungen.IsChecked.GetValueOrDefault(false))
            {
                using (var context = new Dal.DalContainer())
                {
                    var list =
                        context.Dokumente.Where(
                            pDok =>
                            (pDok.Typ == (int)DokumentTyp.Rechnung || pDok.Typ == (int)DokumentTyp.Gutschrift)
                            && (
                            (pDok.Status == (int)DokumentStatus.Festgeschrieben)
                            ||
                            (
                              pDok.Status == (int)DokumentStatus.BezahltWeitereZahlungErwartet &&
                              pDok.Offen == null)
                            )).ToList();
                    var dokumente = new List<ViewItems.DokumentViewItem>(list.Count);
                    dokumente.AddRange(list.Select(dokument => new ViewItems.DokumentViewItem(dokument)));
                    var filteredDokumente = Helpers.SearchInDokumente(String.Empty, dokumente, dateVon, dateBis).ToList();
                    foreach (var dokumentViewItem in filteredDokumente)
                    {
                        // Payments and VAT items are recalculated on the cached document before
                        // OffenerBetrag and UStItemList are read below.
                        var dok = EinstellungCache.DokumentenListe.FirstOrDefault(x => x.ID == dokumentViewItem.Id);
                        dok.CalcZahlungen(false);
                        dok.CalcUStItemList(false);
                        // Adds one row per VAT rate, scaled by the open share of the gross total.
                        // Example: gross 1000 and open 300 give a factor of 0.3; a 20 percent item
                        // with Summe 800 and Betrag 160 then yields Netto 240, USt 48 and Brutto
                        // 288. Without an open amount the full gross is used, giving factor 1;
                        // with a gross total of zero the factor stays 0.
                        for (var i = 0; i < dok.UStItemList.Count; i++)
                        {
                            decimal? faktor = 0.0M;
                            if (dok.GesamtPreisBrutto != 0 || dok.GesamtPreisBrutto == null)
                            {
                                faktor = Helpers.Divide(dok.OffenerBetrag ?? dok.GesamtPreisBrutto, dok.GesamtPreisBrutto, 1);
                            }

                            // Brutto is derived as the sum of the rounded Netto and USt, so the
                            // three values on the row always add up, also after the credit-note
                            // negation below.
                            var viewItem = new ViewItems.AusgabenViewItem(dokumentViewItem);
                            viewItem.TypTextEa = "Einnahme";
                            viewItem.Ust = dok.UStItemList[i].Prozent;
                            viewItem.UstBetrag = (dok.UStItemList[i].Betrag * faktor).RoundTo2Decimal();
                            viewItem.Netto = (dok.UStItemList[i].Summe * faktor).RoundTo2Decimal();
                            viewItem.Brutto = viewItem.Netto + viewItem.UstBetrag;
                            // The text reads document name, then customer, a dash and the subject.
                            viewItem.Text = string.Format("{2} {0} - {1}", dok.KundenBezeichnung, dok.Betreff, dok.Name).CleanUp(0);

                            // Credit notes become negative expense rows on the credit-note
                            // account. The counter-account is the configured credit-note liability
                            // account, or, when that is null, a text built from the rate.
                            if (dok.Typ == (int)DokumentTyp.Gutschrift)
                            {
                                viewItem.TypTextEa = "Ausgabe";
                                viewItem.Konto = EinstellungCache.KontenplanGutschrift;
                                var kontoUst = EinstellungCache.KontenplanVerbindlichkeitGutschrift;
                                viewItem.Kategorie = string.Format("{0} anteilig", kontoUst ?? "Gutschrift " + dok.UStItemList[i].Prozent.ToString("p2"));
                                viewItem.UstBetrag = viewItem.UstBetrag * -1;
                                viewItem.Netto = viewItem.Netto * -1;
                                viewItem.Brutto = viewItem.Brutto * -1;
                            }
                            else
                            {
                                // Invoices are booked on the open-receivables account against the
                                // revenue account matching the rate, as found by FindKontoByUst.
                                viewItem.Konto = EinstellungCache.KontenplanOffeneForderung;
                                var konto = FindKontoByUst(dok.UStItemList[i].Prozent, EinstellungCache.KontenplanErtragskontoList);
                                viewItem.Kategorie = string.Format("{0} anteilig", konto ?? "Umsatzerlös " + dok.UStItemList[i].Prozent.ToString("p2"));
                            }

                            buchungenFinal.Add(viewItem);
                        }
                    }
                }
            }

            //Filter ob Konto oder Kategorie
            if (selectedKontos.Count > 0)
            {
                // Keeps only rows whose Konto is one of the checked entries; an empty selection
                // keeps every row.
                buchungenFinal = buchungenFinal.Where(x => selectedKontos.Any(y => (string)y == x.Konto)).ToList();
            }

            // sort by datum
            buchungenFinal = buchungenFinal.OrderBy(x => x.Datum).ToList();

            // compute saldo
            for (var i = 0; i < buchungenFinal.Count; i++)
            {
                // Running balance in date order. With an account filter every row counts, so the
                // balance is that of the checked accounts. Without one, only rows whose type text
                // contains Ausgabe or Einnahme change it; all others, such as transfers, carry the
                // previous value. Example without filter: Einnahme 100, Buchung 50, Ausgabe -40
                // give 100, 100, 60.
                if (selectedKontos.Count > 0 || buchungenFinal[i].TypTextEa.ToUpper().Contains("Ausgabe".ToUpper()) || buchungenFinal[i].TypTextEa.ToUpper().Contains("Einnahme".ToUpper()))
                {
                    if (i == 0)
                    {
                        buchungenFinal[i].SaldoBrutto = buchungenFinal[i].Brutto;
                        buchungenFinal[i].SaldoNetto = buchungenFinal[i].Netto;
                    }

                    if (i > 0)
                    {
                        buchungenFinal[i].SaldoBrutto = buchungenFinal[i - 1].SaldoBrutto.GetValueOrDefault(0) + buchungenFinal[i].Brutto;
                        buchungenFinal[i].SaldoNetto = buchungenFinal[i - 1].SaldoNetto.GetValueOrDefault(0) + buchungenFinal[i].Netto;
                    }
                }
                else
                {
                    // A non-counting first row starts the balance at zero.
                    if (i == 0)
                    {
                        buchungenFinal[i].SaldoBrutto = 0;
                        buchungenFinal[i].SaldoNetto = 0;
                    }

                    if (i > 0)
                    {
                        buchungenFinal[i].SaldoBrutto = buchungenFinal[i - 1].SaldoBrutto.GetValueOrDefault(0);
                        buchungenFinal[i].SaldoNetto = buchungenFinal[i - 1].SaldoNetto.GetValueOrDefault(0);
                    }
                }
            }

            // Reversed only after the balances are set, so each row keeps the balance as of its
            // own date.
            if (_isReverse)
            {
                buchungenFinal.Reverse();
            }

            // The list and view are created once and afterwards refreshed in place, keeping the
            // grid's ItemsSource and its current-item tracking.
            if (_einnahmenAusgabenList == null)
            {
                _einnahmenAusgabenList = new ReportEaDataSource(buchungenFinal);
                _einnahmenAusgabenView = new ListCollectionView(_einnahmenAusgabenList);
                mainDataGridEinnahmeAusgaben.ItemsSource = _einnahmenAusgabenView;
            }
            else
            {
                _einnahmenAusgabenList.Refresh(buchungenFinal);
            }
        }

        /// <summary>
        /// Turns one stored booking into journal rows, appends them to buchungenFinal and changes
        /// the booking item itself as needed. Expense-like types are negated so that the rows sum
        /// to a balance, and payments on documents are split by VAT rate. When the booking's
        /// Kategorie is among the checked filter accounts, a copy with Konto and Kategorie swapped
        /// is added, so the later Konto filter keeps it as well.
        /// </summary>
        private void ComputeBuchungen(ViewItems.AusgabenViewItem item, List<ViewItems.AusgabenViewItem> buchungenFinal, List<object> pFilterModus)
        {
            // Transfers, deposits, withdrawals and opening entries keep their stored sign. The
            // mirrored copy is negated so it shows the movement from the counter-account's side.
            // Example: Buchung from Bank to Kasse of 100 with Kasse checked adds a Kasse row of
            // -100.
            if (item.Typ == BuchungTyp.Buchung || item.Typ == BuchungTyp.Einlage || item.Typ == BuchungTyp.Entnahme || item.Typ == BuchungTyp.Eröffnung)
            {
                buchungenFinal.Add(item);
                item.Brutto = item.Brutto;
                item.Netto = item.Netto;
                item.UstBetrag = item.UstBetrag;
                item.TypTextEa = Enum.GetName(typeof(BuchungTyp), item.Typ);
                item.TypTextEa = item.TypText;

                if (pFilterModus.Contains(item.Kategorie))
                {
                    var viewItem1 = new ViewItems.AusgabenViewItem(item);
                    viewItem1.Kategorie = item.Konto;
                    viewItem1.Konto = item.Kategorie;
                    viewItem1.Brutto = -item.Brutto;
                    viewItem1.Netto = -item.Netto;
                    viewItem1.UstBetrag = -item.UstBetrag;
                    buchungenFinal.Add(viewItem1);
                }
            }
            // Income types behave the same way: the stored sign on the row, negated amounts on the
            // mirror.
            if (item.Typ == BuchungTyp.Einnahme || item.Typ == BuchungTyp.SonstigeEinnahme)
            {
                buchungenFinal.Add(item);
                item.Brutto = item.Brutto;
                item.Netto = item.Netto;
                item.UstBetrag = item.UstBetrag;
                item.TypTextEa = Enum.GetName(typeof(BuchungTyp), item.Typ);
                item.TypTextEa = item.TypText;

                if (pFilterModus.Contains(item.Kategorie))
                {
                    var viewItem1 = new ViewItems.AusgabenViewItem(item);
                    viewItem1.Kategorie = item.Konto;
                    viewItem1.Konto = item.Kategorie;
                    viewItem1.Brutto = -item.Brutto;
                    viewItem1.Netto = -item.Netto;
                    viewItem1.UstBetrag = -item.UstBetrag;
                    buchungenFinal.Add(viewItem1);
                }
            }
            // Expenses are negated here, and the mirror is copied after that, so both carry the
            // negative amount. Example: Ausgabe 50 shows as -50 on both rows.
            if (item.Typ == BuchungTyp.Ausgabe || item.Typ == BuchungTyp.AusgabeNeu)
            {
                buchungenFinal.Add(item);
                item.TypTextEa = Enum.GetName(typeof(BuchungTyp), item.Typ);
                item.TypTextEa = "Ausgabe";
                item.Brutto = -item.Brutto;
                item.Netto = -item.Netto;
                item.UstBetrag = -item.UstBetrag;
                if (pFilterModus.Contains(item.Kategorie))
                {
                    var viewItem1 = new ViewItems.AusgabenViewItem(item);
                    viewItem1.Kategorie = item.Konto;
                    viewItem1.Konto = item.Kategorie;
                    buchungenFinal.Add(viewItem1);
                }
            }
            // Payments on an invoice count as income; the linked document from the cache supplies
            // the VAT split and the revenue account. Without a cached document the row stays as
            // stored.
            if (item.Typ == BuchungTyp.Zahlung)
            {
                buchungenFinal.Add(item);
                item.TypTextEa = "Einnahme";
                //modify  Konto with dokument Daten
                var dokument = EinstellungCache.DokumentenListe.FirstOrDefault(x => x.ID == item.DokumentId);
                if (dokument != null)
                {
                    dokument.CalcUStItemList(false);

                    // With several VAT rates the payment row is replaced by one row per rate, each
                    // scaled by the payment divided by the document's gross. Example: items at 20
                    // percent (Summe 500, Betrag 100) and 10 percent (Summe 500, Betrag 50) give a
                    // gross of 1150. A payment of 575 is a factor of 0.5 and yields Brutto 300
                    // (USt 50, Netto 250) and Brutto 275 (USt 25, Netto 250).
                    if (dokument.UStItemList.Count > 1)
                    {
                        // The original row leaves the output but still serves as the template that
                        // the copy constructor uses for each share.
                        buchungenFinal.Remove(item);
                        item.Beleg = dokument.Name;
                        item.Text = string.Format("{2} {0} - {1}", dokument.KundenBezeichnung, dokument.Betreff, dokument.Name).CleanUp(0);
                        for (var i = 0; i < dokument.UStItemList.Count; i++)
                        {
                            decimal? faktor = 0.0M;
                            if (dokument.GesamtPreisBrutto != 0 || dokument.GesamtPreisBrutto == null)
                            {
                                faktor = Helpers.Divide(item.Brutto, dokument.GesamtPreisBrutto, 1);
                            }

                            var ust = dokument.UStItemList[i].Prozent;
                            var viewItem1 = new ViewItems.AusgabenViewItem(item);
                            viewItem1.Beleg = dokument.Name;
                            viewItem1.Ust = ust;
                            viewItem1.UstBetrag = dokument.UStItemList[i].Betrag * faktor;
                            viewItem1.Brutto = (dokument.UStItemList[i].Betrag + dokument.UStItemList[i].Summe) * faktor;
                            var konto = FindKontoByUst(ust, EinstellungCache.KontenplanErtragskontoList);
                            viewItem1.Kategorie = string.Format("{0} anteilig", konto ?? EinstellungCache.KontenplanErtragskontoList.FirstOrDefault().WhitespaceToNullString() ?? "Umsatzerlös " + ust.ToString("p2"));
                            viewItem1.Netto = viewItem1.Brutto - viewItem1.UstBetrag;
                            viewItem1.Text = string.Format("{2} {0} - {1}", dokument.KundenBezeichnung, dokument.Betreff, dokument.Name);
                            buchungenFinal.Add(viewItem1);
                        }
                    }
                    else
                    {

                        // Single rate: the row keeps the paid gross and takes its VAT share from
                        // the document. Example: 600 paid on a gross of 1200 with Betrag 200 gives
                        // factor 0.5, USt 100 and Netto 500.
                        var faktor = Helpers.Divide(item.Brutto, dokument.GesamtPreisBrutto, 1);
                        var ust = dokument.UStItemList[0].Prozent;
                        var konto = FindKontoByUst(ust, EinstellungCache.KontenplanErtragskontoList);
                        item.Kategorie = string.Format("{0}", konto ?? EinstellungCache.KontenplanErtragskontoList.FirstOrDefault().WhitespaceToNullString() ?? "Umsatzerlös " + ust.ToString("p2"));
                        item.UstBetrag = dokument.UStItemList[0].Betrag * faktor;
                        item.Ust = ust;
                        item.Netto = item.Brutto - item.UstBetrag;
                    }
                }

                if (pFilterModus.Contains(item.Kategorie))
                {
                    var viewItem1 = new ViewItems.AusgabenViewItem(item);
                    viewItem1.Kategorie = item.Konto;
                    viewItem1.Konto = item.Kategorie;
                    buchungenFinal.Add(viewItem1);
                }
            }
            // Credit-note payments are expenses. The VAT split comes from the totals of
            // GenerateReportDokument, and the Konto becomes the credit-note account followed by
            // the rate.
            if (item.Typ == BuchungTyp.ZahlungGutschrift)
            {
                buchungenFinal.Add(item);
                item.TypTextEa = "Ausgabe";
                //modify  Konto with dokument Daten
                var dokument = EinstellungCache.DokumentenListe.FirstOrDefault(x => x.ID == item.DokumentId);
                if (dokument != null)
                {
                    var pos = dokument.GenerateReportDokument(false, EinstellungCache.ProduktListe, null, EinstellungCache.PositonenListe);
                    // Several rates: one negative row per rate, scaled as for invoice payments.
                    // Example: factor 0.5 on a 20 percent line with Summe 500 and Betrag 100 gives
                    // Brutto -300, USt -50 and Netto -250.
                    if (pos.Summen.UStListe.Count > 1)
                    {
                        buchungenFinal.Remove(item);
                        item.Beleg = dokument.Name;
                        for (var i = 0; i < pos.Summen.UStListe.Count; i++)
                        {
                            decimal? faktor = 0.0M;
                            if (pos.Summen.GesamtBruttoBetrag != 0 || pos.Summen.GesamtBruttoBetrag == null)
                            {
                                faktor = Helpers.Divide(item.Brutto, pos.Summen.GesamtBruttoBetrag, 1);
                            }

                            var viewItem1 = new ViewItems.AusgabenViewItem(item);
                            viewItem1.Beleg = dokument.Name;
                            viewItem1.Ust = pos.Summen.UStListe[i].Prozent;
                            viewItem1.UstBetrag = pos.Summen.UStListe[i].Betrag * faktor * -1;
                            viewItem1.Brutto = -(pos.Summen.UStListe[i].Betrag + pos.Summen.UStListe[i].Summe) * faktor;
                            viewItem1.Konto = string.Format("{1} {0:p2} anteilig", pos.Summen.UStListe[i].Prozent, EinstellungCache.KontenplanGutschrift);
                            viewItem1.Netto = viewItem1.Brutto - viewItem1.UstBetrag;
                            buchungenFinal.Add(viewItem1);
                        }
                    }
                    else
                    {
                        // Single rate: the amounts are worked out as positive values first, then
                        // all three are negated. Example: 240 paid on a gross of 240 with Betrag
                        // 40 ends as USt -40, Netto -200, Brutto -240.
                        var faktor = Helpers.Divide(item.Brutto, pos.Summen.GesamtBruttoBetrag, 1);
                        item.Beleg = dokument.Name;
                        item.Text = string.Format("{0} - {1}", dokument.KundenBezeichnung, dokument.Betreff);
                        item.Konto = string.Format("{1} {0:p2}", pos.Summen.UStListe[0].Prozent, EinstellungCache.KontenplanGutschrift);
                        item.UstBetrag = pos.Summen.UStListe[0].Betrag * faktor;
                        item.Ust = pos.Summen.UStListe[0].Prozent;
                        item.Netto = item.Brutto - item.UstBetrag;
                        item.Brutto = item.Brutto * -1;
                        item.Netto = item.Netto * -1;
                        item.UstBetrag = item.UstBetrag * -1;
                    }
                }

                // The mirrored copy flips the signs, so from the counter-account's side the
                // amounts are positive.
                if (pFilterModus.Contains(item.Kategorie))
                {
                    var viewItem1 = new ViewItems.AusgabenViewItem(item);
                    viewItem1.Kategorie = item.Konto;
                    viewItem1.Konto = item.Kategorie;
                    viewItem1.Netto = -viewItem1.Netto;
                    viewItem1.Brutto = -viewItem1.Brutto;
                    viewItem1.UstBetrag = -viewItem1.UstBetrag;
                    buchungenFinal.Add(viewItem1);
                }
            }
            // Fees are shown as expenses with their stored sign. The counter-account is taken from
            // the Konto of the first other booking the query finds, and Beleg becomes the document
            // name. When the counter-account is checked in the filter, Konto and Kategorie are
            // swapped on the row itself instead of adding a copy.
            if (item.Typ == BuchungTyp.Gebühr)
            {
                buchungenFinal.Add(item);
                item.TypTextEa = "Ausgabe";
                //modify Konto with mahnung
                var list = _buchungenSource.Where(x => x.DokumentId == item.DokumentId && x.Id != item.Id && item.Text == "Gebühr").ToList();
                var mahnung = list.FirstOrDefault();
                if (mahnung != null)
                {
                    item.Kategorie = mahnung.Konto;
                }
                //rechnungsnummer in beleg schreiben
                var dokument = EinstellungCache.DokumentenListe.FirstOrDefault(x => x.ID == item.DokumentId);
                if (dokument != null)
                {
                    item.Beleg = dokument.Name;
                }

                if (pFilterModus.Contains(item.Kategorie))
                {
                    var beleg = item.Kategorie;
                    item.Kategorie = item.Konto;
                    item.Konto = beleg;
                }
            }
            // Discounts are shown as negated expenses. Konto may be taken from a related booking
            // of the same document, and Text and Kategorie trade places, so the stored text
            // appears in the counter-account column.
            if (item.Typ == BuchungTyp.Skonto)
            {
                buchungenFinal.Add(item);
                item.TypTextEa = "Ausgabe";
                var list = _buchungenSource.Where(x => x.DokumentId == item.DokumentId && x.Id != item.Id && item.Konto == "Skonto").ToList();
                var skontoBuchung = list.FirstOrDefault();

                if (skontoBuchung != null)
                {
                    item.Konto = skontoBuchung.Konto;
                }

                var beleg = item.Text;
                item.Text = item.Kategorie;
                item.Kategorie = beleg;
                item.Brutto = -item.Brutto;
                item.Netto = -item.Netto;
                item.UstBetrag = -item.UstBetrag;
            }
        }

        /// <summary>
        /// Rebuilds the journal first, because the filter choices are read from _buchungenSource,
        /// which DataBindEa reloads and ComputeBuchungen adjusts. The choices are all Konto and
        /// Kategorie values of those bookings, sorted.
        /// </summary>
        private void DataBindKontoFilter()
        {
            DataBindEa();
            cbKontoFilter.ItemsSource = EinstellungCache.GetAusgabenKonto(_buchungenSource).Union(EinstellungCache.GetAusgabenKategorie(_buchungenSource)).Distinct().OrderBy(x => x).ToList();
        }

        /// <summary>
        /// Returns null when no row is current.
        /// </summary>
        private ViewItems.AusgabenViewItem GetCurrentItem()
        {
            return _view.CurrentItem as ViewItems.AusgabenViewItem;
        }

        /// <summary>
        /// Selects the row with the same Id as the given item. For null, or when no row matches,
        /// MoveCurrentTo(null) leaves the view without a current row.
        /// </summary>
        private void SetCurrentItem(ViewItems.AusgabenViewItem pCurrentItem)
        {
            var znCurrentItem = _view.Cast<ViewItems.AusgabenViewItem>().FirstOrDefault(x => pCurrentItem != null && x.Id == pCurrentItem.Id);
            _view.MoveCurrentTo(znCurrentItem);
        }

        /// <summary>
        /// Builds a booking from the form and returns null after a message when Konto or Kategorie
        /// is empty or both amount fields are empty; the &amp;&amp; binds tighter than the ||
        /// operators here. The booking type follows the type box index in the order of its entries,
        /// and the missing amount is derived from the VAT rate.
        /// </summary>
        private ViewItems.AusgabenViewItem MapAusgabenViewItem(ViewItems.AusgabenViewItem poldItem = null)
        {
            if (String.IsNullOrWhiteSpace(cbKonto.Text) || String.IsNullOrWhiteSpace(cbKategorie.Text) || String.IsNullOrWhiteSpace(tbBetragBrutto.Text) && String.IsNullOrWhiteSpace(tbBetragNetto.Text))
            {
                MessageBox.Show("Geben Sie Konto, Kategorie sowie einen Betrag ein!", "Unvollständige Eingabe.");
                return null;
            }

            // A new booking gets the chosen date plus the current time of day. An edited booking
            // keeps its stored timestamp unless its date was changed, in which case it too gets
            // the current time.
            var date = tbDatum.DateTime.Date;

            if (poldItem != null)
            {
                if (date.Date != poldItem.Datum.Value.Date)
                {
                    date += DateTime.Now.TimeOfDay;
                }
                else
                {
                    date = poldItem.Datum.Value;
                }
            }
            else
            {
                date += DateTime.Now.TimeOfDay;
            }

            var item = new ViewItems.AusgabenViewItem() { Datum = date, Konto = cbKonto.Text, Kategorie = cbKategorie.Text, Text = cbText.Text, Ust = cbUst.EditValue as decimal?, Beleg = cbBeleg.Text, BelegDatum = tbBelegDatum.EditValue as DateTime? };
            item.Typ = BuchungTyp.Buchung;
            if (cbBuchungTyp.SelectedIndex == 0)
            {
                item.Typ = BuchungTyp.AusgabeNeu;
            }
            else if (cbBuchungTyp.SelectedIndex == 1)
            {
                item.Typ = BuchungTyp.Buchung;
            }
            else if (cbBuchungTyp.SelectedIndex == 2)
            {
                item.Typ = BuchungTyp.Einlage;
            }
            else if (cbBuchungTyp.SelectedIndex == 3)
            {
                item.Typ = BuchungTyp.Entnahme;
            }
            else if (cbBuchungTyp.SelectedIndex == 4)
            {
                item.Typ = BuchungTyp.Eröffnung;
            }
            else if (cbBuchungTyp.SelectedIndex == 5)
            {
                item.Typ = BuchungTyp.SonstigeEinnahme;
            }

            // Gross input gives Netto = Brutto / (1 + rate), so 119 at 0.19 gives 100. Net input
            // gives Brutto = Netto * (1 + rate), so 100 at 0.2 gives 120; in that branch a null
            // rate makes Brutto null.
            if (rbBrutto.IsChecked.GetValueOrDefault(false))
            {
                item.Brutto = Common.GetDecimal(tbBetragBrutto.EditValue);
                item.Netto = Helpers.Divide(item.Brutto, item.Ust + 1, 1);
            }
            else
            {
                item.Netto = Common.GetDecimal(tbBetragNetto.EditValue);
                item.Brutto = item.Netto * (item.Ust + 1);
            }
            return item;
        }

        /// <summary>
        /// Resets the amounts after a new booking and puts the focus back on the date for the next
        /// entry; type, accounts and texts stay.
        /// </summary>
        private void ClearControls()
        {
            tbBetragBrutto.SetCurrentValue(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty, null);
            tbBetragNetto.SetCurrentValue(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty, null);
            cbUst.SetCurrentValue(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty, EinstellungCache.StandardMwst);
            tbDatum.Focus();
        }

        /// <summary>
        /// Selects a tab by index. The first call posts the selection to the dispatcher at Loaded
        /// priority, because the document group only takes it after it has loaded; later calls set
        /// it directly.
        /// </summary>
        private void SetPanel(int pSelectedTabIndex)
        {
            if (!_firstSetPanelDone)
            {
                //hack => wird erst nach dem ersten laden funktionieren
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded,
                    new Action(() => { panelsDocumentGroup.SelectedTabIndex = pSelectedTabIndex; }));
                _firstSetPanelDone = true;
            }
            else panelsDocumentGroup.SelectedTabIndex = pSelectedTabIndex;
        }

        private int _panelsCounter;
        /// <summary>
        /// Reloads the data of the newly selected tab under a wait cursor; errors are reported
        /// instead of thrown. The tab order follows the XAML: 0 Start, 1 Buchungen, 2 journal, 3
        /// reports, 4 charts, 5 pivot. The first event, from the initial selection, is skipped
        /// through _panelsCounter.
        /// </summary>
        private void PanelsDocumentGroupSelectedItemChanged(object pSender, DevExpress.Xpf.Docking.Base.SelectedItemChangedEventArgs pE)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            ++_panelsCounter;
            if (_panelsCounter <= 1) return;

            var orgCursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                if (panelsDocumentGroup.SelectedTabIndex == 0)
                {
                    // Switching to the start tab saves the settings and asks the host, through the
                    // bubbling LoadControl event, to show the start control.
                    EinstellungCache.Save();
                    var args = new ShowEventsArgs
                    {
                        ControlType = ControlType.StartControl,
                        RoutedEvent = LoadControl,
                    };
                    RaiseEvent(args);
                }
                if (panelsDocumentGroup.SelectedTabIndex == 1)
                {
                    // On the entry tab the list and boxes are refreshed, and the entry whose Id
                    // matches the journal's current row is selected.
                    DataBind(null);
                    DataBindComboBoxes(_solmeRelList, cbBuchungTyp.Text);

                    var item = _einnahmenAusgabenView.CurrentItem as ViewItems.AusgabenViewItem;
                    // Without a current journal row the entry view stays as DataBind(null) left
                    // it, with no selection.
                    if (item == null) return;
                    var viewItem = _view.Cast<ViewItems.AusgabenViewItem>().FirstOrDefault(x => x.Id == item.Id);
                    _view.MoveCurrentTo(viewItem);
                }
                if (panelsDocumentGroup.SelectedTabIndex == 2)
                {
                    // On the journal tab the current entry is selected again by Id; if there is
                    // none, the booking just created with Neu is used.
                    DataBindKontoFilter();
                    var olditem = GetCurrentItem();
                    if (olditem != null)
                    {
                        _einnahmenAusgabenView.MoveCurrentTo(_einnahmenAusgabenView.Cast<ViewItems.AusgabenViewItem>().FirstOrDefault(x => x.Id == olditem.Id));
                    }
                    else
                    {
                        _einnahmenAusgabenView.MoveCurrentTo(_einnahmenAusgabenView.Cast<ViewItems.AusgabenViewItem>().FirstOrDefault(x => x.Id == _oldDokumentId));
                    }
                }
                if (panelsDocumentGroup.SelectedTabIndex == 3)
                {
                    // The report tab needs a fresh journal before BtnGo builds the report from it.
                    DataBindKontoFilter();
                    BtnGo(this, null);
                }
                if (panelsDocumentGroup.SelectedTabIndex == 4)
                {
                    DataBindEa();
                    DataBindCharts();
                }
                if (panelsDocumentGroup.SelectedTabIndex == 5)
                {
                    // The pivot gets a list of the journal rows as they are now and does not
                    // follow later refreshes.
                    DataBindEa();
                    pivotGridControl.DataSource = _einnahmenAusgabenView.Cast<ViewItems.AusgabenViewItem>().ToList();
                }
            }
            catch (Exception e)
            {
                Common.HandleException(e, true);
                Common.ShowExcpeptionMessageBox(e);
            }
            finally
            {
                Mouse.OverrideCursor = orgCursor;
            }
        }

        /// <summary>
        /// Fills both charts from the journal rows. The line chart groups by a yyyy-MM key built
        /// from Jahr and Monat. It sums income (Einnahme and Forderung rows) and expenses per
        /// month, draws expenses above zero, and plots the monthly balance and its running total.
        /// Example: January 1000 and -400, February 500 and -800 give balances 600 and -300,
        /// cumulative 600 and 300. The pie shows expenses per Konto.
        /// </summary>
        private void DataBindCharts()
        {
            var einnahmenGroup =
                   (from x in _einnahmenAusgabenList where x.TypTextEa == "Einnahme" || x.TypTextEa == "Forderung" group x by x.Jahr.ToNullString("0000") + "-" + x.Monat.ToNullString("00") into g orderby g.Key select new ViewItems.AusgabenChartViewItem { Kategorie = g.Key, Betrag = g.Sum(x => x.Brutto) }).ToList();
            var ausgabenGroup =
                  (from x in _einnahmenAusgabenList where x.TypTextEa == "Ausgabe" group x by x.Jahr.ToNullString("0000") + "-" + x.Monat.ToNullString("00") into g orderby g.Key select new ViewItems.AusgabenChartViewItem { Kategorie = g.Key, Betrag = g.Sum(x => x.Brutto) }).ToList();
            // The income and expense sums are merged before grouping by month, so a month with
            // only one kind still gets a balance.
            var saldoGroup = (from x in einnahmenGroup.Union(ausgabenGroup) group x by x.Kategorie into g orderby g.Key select new ViewItems.AusgabenChartViewItem { Kategorie = g.Key, Betrag = g.Sum(x => x.Betrag) }).ToList().OrderBy(x => x.Kategorie).ToList();
            // Expenses are stored negative, so they are flipped to draw the expense line above
            // zero.
            var ausgabenGroupLine = (from x in ausgabenGroup orderby x.Kategorie select new ViewItems.AusgabenChartViewItem { Kategorie = x.Kategorie, Betrag = x.Betrag * -1 }).ToList();
            var saldoGroupBalanceLine = new List<ViewItems.AusgabenChartViewItem>();
            for (var i = 0; i < saldoGroup.Count(); i++)
            {
                var viewItem = new ViewItems.AusgabenChartViewItem();
                viewItem.Kategorie = saldoGroup[i].Kategorie;
                if (i > 0)
                {
                    viewItem.Betrag = saldoGroupBalanceLine[i - 1].Betrag + saldoGroup[i].Betrag;
                }
                else
                {
                    viewItem.Betrag = saldoGroup[i].Betrag;
                }

                saldoGroupBalanceLine.Add(viewItem);
            }

            einnahmenSeries.DataSource = einnahmenGroup;
            ausgabenSeries.DataSource = ausgabenGroupLine;
            saldoSeries.DataSource = saldoGroup;
            saldoSeriesSum.DataSource = saldoGroupBalanceLine;
            chartControlEinnahmen.UpdateData();

            // Expense rows grouped by Konto; absolute values keep every pie slice positive, and
            // the slices are ordered smallest first.
            var chartGroup = (from x in _einnahmenAusgabenList where x.TypTextEa == "Ausgabe" group x by x.Konto into g select new ViewItems.AusgabenChartViewItem { Kategorie = g.Key, Betrag = g.Sum(x => x.Brutto.ToAbsolute()) }).ToList();
            chartControl.DataSource = chartGroup.OrderBy(pX => pX.Betrag).ToList();
            chartControl.UpdateData();
        }

        private void chartControl_CustomDrawSeriesPoint(object sender, DevExpress.Xpf.Charts.CustomDrawSeriesPointEventArgs e)
        {
            // The label reads the argument, the value as currency, and then the chart's own label
            // text in parentheses.
            e.LabelText = e.SeriesPoint.Argument + " " + e.SeriesPoint.Value.ToString("c2") + " (" + e.LabelText + ")";
        }

        /// <summary>
        /// Fills Von and Bis for the chosen period through Helpers.ComputeDateValues, which also
        /// receives the date-change handler, and then rebuilds the journal. Selecting Dieses Jahr
        /// on load goes through here.
        /// </summary>
        private void DatumFilterSelectedIndexChanged(object pSender, RoutedEventArgs pE)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            var orgCursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                Helpers.ComputeDateValues(cbDatumFilter, cbDatumVon, cbDatumBis, TbDatumSearchEditValueChanged);
                DataBindEa();
            }
            catch (Exception e)
            {
                Common.HandleException(e, true);
                Common.ShowExcpeptionMessageBox(e);

            }
            finally
            {
                Mouse.OverrideCursor = orgCursor;
            }
        }

        /// <summary>
        /// Rebuilds the journal whenever Von or Bis changes.
        /// </summary>
        private void TbDatumSearchEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            var orgCursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                DataBindEa();
            }
            catch (Exception e1)
            {
                Common.HandleException(e1, true);
                Common.ShowExcpeptionMessageBox(e1);

            }
            finally
            {
                Mouse.OverrideCursor = orgCursor;
            }
        }

        /// <summary>
        /// Rebuilds the journal and the filter list after the checked accounts change, and keeps
        /// the current row by Id when it is still shown.
        /// </summary>
        private void cbKontoFilterSelectedIndexChanged(object pSender, RoutedEventArgs pE)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            var orgCursor = Mouse.OverrideCursor;
            try
            {
                var olditem = _einnahmenAusgabenView.CurrentItem as ViewItems.AusgabenViewItem;
                DataBindKontoFilter();
                if (olditem != null)
                {

                    _einnahmenAusgabenView.MoveCurrentTo(_einnahmenAusgabenView.Cast<ViewItems.AusgabenViewItem>().FirstOrDefault(x => x.Id == olditem.Id));
                }
            }
            catch (Exception e1)
            {
                Common.HandleException(e1, true);
                Common.ShowExcpeptionMessageBox(e1);

            }
            finally
            {
                Mouse.OverrideCursor = orgCursor;
            }
        }

        /// <summary>
        /// Prints the entry grid as shown, on landscape A4, in a print preview owned by the parent
        /// window; without a window nothing is shown.
        /// </summary>
        private void BtnExportClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                _printableControlLink = new PrintableControlLink((DevExpress.Xpf.Grid.TableView)mainDataGrid.View)
                {
                    PaperKind = PaperKind.A4,
                    Landscape = true
                };
                var parentWindow = Window.GetWindow(this);
                if (parentWindow != null)
                    _printableControlLink.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception e)
            {
                Common.HandleException(e, true);
                Common.ShowExcpeptionMessageBox(e);
            }
        }

        /// <summary>
        /// Same preview for the journal grid.
        /// </summary>
        private void BtnExportEaClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                _printableControlLink = new PrintableControlLink((DevExpress.Xpf.Grid.TableView)mainDataGridEinnahmeAusgaben.View)
                {
                    PaperKind = PaperKind.A4,
                    Landscape = true
                };
                var parentWindow = Window.GetWindow(this);
                if (parentWindow != null)
                    _printableControlLink.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception e)
            {
                Common.HandleException(e, true);
                Common.ShowExcpeptionMessageBox(e);
            }
        }

        /// <summary>
        /// Toggles the newest-first display; the balances do not change, because they are computed
        /// before the reversal.
        /// </summary>
        private void BtnReverseClick(object pSender, RoutedEventArgs pE)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            var orgCursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                _isReverse = !_isReverse;
                DataBindEa();
            }
            catch (Exception e)
            {
                Common.HandleException(e, true);
                Common.ShowExcpeptionMessageBox(e);
            }
            finally
            {
                Mouse.OverrideCursor = orgCursor;
            }
        }

        /// <summary>
        /// Stores a new booking from the form, remembers its Id for the journal tab, reloads,
        /// clears the amounts and keeps the chosen type. The type index is saved first and set back
        /// afterwards, because DataBind(null) clears the current entry that the type box is bound
        /// to.
        /// </summary>
        private void BtnNewClick(object pSender, RoutedEventArgs pE)
        {
            var orgCursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                var item = MapAusgabenViewItem();
                if (item == null) return;

                var typ = cbBuchungTyp.SelectedIndex;
                var newItem = Dal.AusgabenDal.Generate(item);
                _oldDokumentId = newItem.Id;
                DataBind(null);
                ClearControls();
                cbBuchungTyp.SelectedIndex = typ;
                cbBuchungTyp.Focus();
            }
            catch (Exception e)
            {
                Common.HandleException(e, true);
                Common.ShowExcpeptionMessageBox(e);
            }
            finally
            {
                Mouse.OverrideCursor = orgCursor;
            }
        }

        /// <summary>
        /// Deletes the current entry after confirmation and keeps the cursor at the same position.
        /// Example: deleting the fifth of five rows leaves position 4 empty, so the last row is
        /// selected instead. A position of -1 is clamped to 0 beforehand.
        /// </summary>
        private void BtnDeleteClick(object pSender, RoutedEventArgs pE)
        {
            var orgCursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                var znOldPosition = Math.Max(_view.CurrentPosition, 0);

                var item = GetCurrentItem();
                if (item == null) return;

                var result = MessageBox.Show(string.Format("Sind Sie sicher die {0} am {1:d} für {2}\r\nvon {3} an {4} um {5:c2} zu löschen?", item.TypText, item.Datum, item.Text, item.Konto, item.Kategorie, item.Brutto), "Ausgabe/Buchung löschen?", MessageBoxButton.YesNo);

                if (result != MessageBoxResult.Yes)
                    return;

                Dal.AusgabenDal.Delete(item);
                DataBind(null);

                _view.MoveCurrentToPosition(znOldPosition);
                if (_view.CurrentItem == null) _view.MoveCurrentToLast();
            }
            catch (Exception e)
            {
                Common.HandleException(e, true);
                Common.ShowExcpeptionMessageBox(e);
            }
            finally
            {
                Mouse.OverrideCursor = orgCursor;
            }
        }

        /// <summary>
        /// Overwrites the current entry. The form is mapped with the old item so its timestamp
        /// survives an unchanged date, the old Id makes Save update that booking, and the reload
        /// selects it again.
        /// </summary>
        private void BtnSaveClick(object pSender, RoutedEventArgs pE)
        {
            var orgCursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                var oldItem = GetCurrentItem();
                if (oldItem == null) return;

                var item = MapAusgabenViewItem(oldItem);
                if (item == null) return;

                item.Id = oldItem.Id;
                Dal.AusgabenDal.Save(item);
                DataBind(oldItem);
            }
            catch (Exception e)
            {
                Common.HandleException(e, true);
                Common.ShowExcpeptionMessageBox(e);
            }
            finally
            {
                Mouse.OverrideCursor = orgCursor;
            }
        }

        /// <summary>
        /// Switching to gross entry fills an empty gross field from net and rate, for example net
        /// 100 at 0.2 gives 120, then refreshes the inputs so only the gross field shows. It only
        /// acts when the radio button has keyboard focus, as after a user click, or when the sender
        /// is not a UIElement.
        /// </summary>
        private void RbBrutto_OnClick(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            if (!(sender is UIElement) || ((UIElement)sender).IsKeyboardFocusWithin)
            {
                if (tbBetragBrutto.EditValue == null)
                {
                    var tbBetragNettoValue = tbBetragNetto.EditValue as decimal?;
                    var ust = cbUst.EditValue as decimal?;

                    var calcValue = tbBetragNettoValue * (ust + 1);
                    tbBetragBrutto.Text = calcValue.ToNullString();
                }
                DataBindComboBoxes(_solmeRelList, cbBuchungTyp.Text);
            }
        }

        /// <summary>
        /// Counterpart of RbBrutto_OnClick: an empty net field is filled as gross / (1 + rate), so
        /// 120 at 0.2 gives 100.
        /// </summary>
        private void RbNetto_OnClick(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            if (!(sender is UIElement) || ((UIElement)sender).IsKeyboardFocusWithin)
            {
                if (tbBetragNetto.EditValue == null)
                {
                    var tbBetragBruttoValue = tbBetragBrutto.EditValue as decimal?;
                    var ust = cbUst.EditValue as decimal?;

                    var calcValue = Helpers.Divide(tbBetragBruttoValue, ust + 1, 1);
                    tbBetragNetto.Text = calcValue.ToNullString();
                }
                DataBindComboBoxes(_solmeRelList, cbBuchungTyp.Text);
            }
        }

        /// <summary>
        /// Reacts only to changes made in the focused box. A change that comes through the one-way
        /// binding when another entry is selected has no keyboard focus and is ignored. For a blank
        /// form it also sets the default VAT: the standard rate for Ausgabe, 0 percent for every
        /// other type.
        /// </summary>
        private void CbBuchungTyp_OnSelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            var orgCursor = Mouse.OverrideCursor;
            try
            {
                if (!(sender is UIElement) || !((UIElement)sender).IsKeyboardFocusWithin) return;

                Mouse.OverrideCursor = Cursors.Wait;
                DataBindComboBoxes(_solmeRelList, cbBuchungTyp.Text);
                if (GetCurrentItem() == null)
                {
                    if (cbBuchungTyp.SelectedIndex == 0)
                    {
                        cbUst.SelectedIndex = EinstellungCache.StandardMwstIndex;
                    }
                    else
                    {
                        cbUst.SelectedIndex = ((IEnumerable)cbUst.ItemsSource).Cast<MwSt>().ToList().FindIndex(x => x.Prozent == 0);
                    }
                }
            }
            catch (Exception e1)
            {
                Common.HandleException(e1, true);
                Common.ShowExcpeptionMessageBox(e1);

            }
            finally
            {
                Mouse.OverrideCursor = orgCursor;
            }
        }

        private void SendMailClickVorschau(object sender, RoutedEventArgs e)
        {
        }

        #region reports

        /// <summary>
        /// Lists the templates matching EA-*.repx with the prefix removed, and keeps the previous
        /// selection by name or else selects the first.
        /// </summary>
        private void InitReportCb()
        {
            var olditem = cbReportName.SelectedItem;
            var list = Reports.ReportHelper.GetDokumentReports("EA-*.repx");
            for (var i = 0; i < list.Count; i++)
            {
                list[i] = list[i].Replace(_reportPrefix, "");
            }
            cbReportName.ItemsSource = list;
            if (olditem != null)
            {
                cbReportName.SelectedItem = list.FirstOrDefault(x => x.ToNullString() == olditem.ToNullString());
            }
            else
            {
                cbReportName.SelectedItem = list.FirstOrDefault();
            }
        }

        /// <summary>
        /// Loads a template, attaches it to the preview toolbar and binds data. Templates whose
        /// name contains SollHaben, ignoring case, get the debit/credit lines from
        /// GetSollHabenDataSource; all others get a copy of the journal rows.
        /// </summary>
        private XtraReport GetReport(string reportName)
        {
            var report = Reports.ReportHelper.ReadReport(Extensions.GetVorlagenPath(reportName), reportName);
            if (reportsVorschau != null)
                reportsVorschau.InitReport(report);

            if (reportName.ToUpper().Contains("SollHaben".ToUpper()))
            {
                var dataSource = GetSollHabenDataSource(_einnahmenAusgabenList);
                report.DataSource = dataSource;
            }
            else
            {
                var dataSource = new ReportEaDataSource(_einnahmenAusgabenList);
                report.DataSource = dataSource;
            }

            // The report period spans the journal rows and is widened to Von and Bis when the
            // filter reaches further. Example: rows from the 3rd to the 20th with a filter from
            // the 1st to the 31st report the 1st to the 31st. With no rows both bounds start null,
            // and comparisons against null are false, so they stay null.
            var min = _einnahmenAusgabenList.Min(x => x.Datum);
            var max = _einnahmenAusgabenList.Max(x => x.Datum);

            if ((DateTime?)cbDatumVon.EditValue < min)
            {
                min = (DateTime?)cbDatumVon.EditValue;
            }
            if ((DateTime?)cbDatumBis.EditValue > max)
            {
                max = (DateTime?)cbDatumBis.EditValue;
            }

            Reports.ReportHelper.SetParameters(report, min, max);
            // The PDF metadata uses the report name without the .repx extension.
            report.ExportOptions.Pdf.DocumentOptions.Subject = report.Name.Replace(".repx", "");
            report.ExportOptions.Pdf.DocumentOptions.Title = report.Name.Replace(".repx", "");
            report.ExportOptions.Pdf.DocumentOptions.Application = "SolmeRel EasyFirma";
            return report;
        }

        /// <summary>
        /// Turns each journal row into a Soll line and a Haben line. Each is followed by a tax line
        /// whenever the tax amount is not zero, and a null tax amount counts as not zero. Rows with
        /// a non-negative gross, and all expense rows, book the absolute net on Konto in Soll and
        /// on Kategorie in Haben. Example: Ausgabe gross -120, net -100, tax -20 gives Soll Konto
        /// 100 and Soll Vorsteuer 20 against Kategorie, then Haben Kategorie 100 and Haben 20 on
        /// Kategorie against Vorsteuer.
        /// </summary>
        private ReportSollHabenDataSource GetSollHabenDataSource(IEnumerable<ViewItems.AusgabenViewItem> pReportEaDataSource)
        {
            var source = new ReportSollHabenDataSource();
            foreach (var item in pReportEaDataSource)
            {
                //Part1
                ViewItems.SollHabenViewItem viewItem;
                viewItem = new ViewItems.SollHabenViewItem();
                source.Add(viewItem);
                viewItem.Datum = item.Datum;
                viewItem.Text = item.Text;
                viewItem.Konto = item.Konto;
                if ((item.Brutto >= 0) || (item.TypTextEa == "Ausgabe"))
                {
                    viewItem.Konto = item.Konto;
                    viewItem.KontoNummer = Helpers.GetKontoNummer(item.Konto);
                    viewItem.GegenKonto = item.Kategorie;
                    viewItem.Soll = item.Netto.Abs();
                    if (item.UstBetrag != 0 || item.UstBetrag == null)
                    {
                        var viewItem1 = new ViewItems.SollHabenViewItem();
                        viewItem1.Datum = item.Datum;
                        viewItem1.Text = item.Text;
                        viewItem1.Soll = item.UstBetrag.Abs();
                        // Positive tax is output VAT, booked on the account found by rate in the
                        // Umsatzsteuer plan; other tax amounts go to the Vorsteuer account.
                        if (item.UstBetrag > 0)
                        {
                            viewItem1.Konto = item.Konto;
                            viewItem1.GegenKonto = FindKontoByUst(item.Ust, EinstellungCache.KontenplanUmsatzsteuerList);
                        }
                        else
                        {
                            viewItem1.Konto = EinstellungCache.KontenplanVorsteuer;
                            viewItem1.GegenKonto = item.Kategorie;
                        }

                        viewItem1.KontoNummer = Helpers.GetKontoNummer(viewItem1.Konto);
                        source.Add(viewItem1);
                    }
                }
                else
                {
                    // Negative rows that are not expenses swap sides and book the absolute gross
                    // on Kategorie in Soll, without a tax line.
                    viewItem.Konto = item.Kategorie;
                    viewItem.KontoNummer = Helpers.GetKontoNummer(viewItem.Konto);
                    viewItem.GegenKonto = item.Konto;
                    viewItem.Soll = item.Brutto.Abs();
                }

                //Part2
                viewItem = new ViewItems.SollHabenViewItem();
                source.Add(viewItem);
                viewItem.Datum = item.Datum;
                viewItem.Text = item.Text;
                if (item.Brutto >= 0 || (item.TypTextEa == "Ausgabe"))
                {
                    viewItem.Konto = item.Kategorie;
                    viewItem.KontoNummer = Helpers.GetKontoNummer(viewItem.Konto);
                    viewItem.GegenKonto = item.Konto;
                    viewItem.Haben = item.Netto.Abs();
                    if (item.UstBetrag != 0 || item.UstBetrag == null)
                    {
                        var viewItem1 = new ViewItems.SollHabenViewItem();
                        viewItem1.Datum = item.Datum;
                        viewItem1.Text = item.Text;
                        viewItem1.Haben = item.UstBetrag.Abs();
                        if (item.UstBetrag > 0)
                        {
                            viewItem1.GegenKonto = viewItem.GegenKonto;
                            viewItem1.Konto = FindKontoByUst(item.Ust, EinstellungCache.KontenplanUmsatzsteuerList);
                        }
                        else
                        {
                            viewItem1.Konto = viewItem.Konto;
                            viewItem1.GegenKonto = EinstellungCache.KontenplanVorsteuer;
                        }
                        viewItem1.KontoNummer = Helpers.GetKontoNummer(viewItem1.Konto);
                        source.Add(viewItem1);
                    }
                }
                else
                {
                    viewItem.Konto = item.Konto;
                    viewItem.KontoNummer = Helpers.GetKontoNummer(viewItem.Konto);
                    viewItem.GegenKonto = item.Kategorie;
                }
            }
            return source;
        }

        /// <summary>
        /// Full template file name; for example, Journal becomes EA-Journal.repx, which
        /// Extensions.GetVorlagenPath then resolves.
        /// </summary>
        private string CurrentReportFullName
        {
            get { return _reportPrefix + CurrentReportName + ".repx"; }
        }

        private string CurrentReportName
        {
            get { return cbReportName.DisplayText; }
        }

        /// <summary>
        /// Opens the report designer for the selected template with the same data the preview would
        /// use. Afterwards the preview is rebuilt and the template list read again, so names saved
        /// in the designer appear.
        /// </summary>
        private void BtnEditVorlageClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                if (CurrentReportName.ToUpper().Contains("SollHaben".ToUpper()))
                {
                    var dataSource = GetSollHabenDataSource(_einnahmenAusgabenList);
                    Reports.ReportHelper.LoadReportDesigner(Extensions.GetVorlagenPath(
                        CurrentReportFullName), CurrentReportName, dataSource);
                }
                else
                {
                    Reports.ReportHelper.LoadReportDesigner(
                        Extensions.GetVorlagenPath(CurrentReportFullName), CurrentReportName,
                        _einnahmenAusgabenList);
                }

                var report = GetReport(CurrentReportFullName);
                report.CreateDocument(false);
                InitReportCb();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true);
                var message = string.Format("Leider konnte: {0} nicht geöffnete werden.", CurrentReportFullName);
                MessageBox.Show(message, "Fehler beim Öffnen der Vorlage.");
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Builds the selected report from the current journal rows into the preview; a failure is
        /// shown as a message naming the template file.
        /// </summary>
        private void BtnGo(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                var report = GetReport(CurrentReportFullName);

                report.CreateDocument(false);
                Common.Dbg("Listendruck 2");
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true);
                var message = string.Format("Leider konnte: {0} nicht geöffnete werden.", CurrentReportFullName);
                MessageBox.Show(message, "Fehler beim Öffnen der Vorlage.");
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }
        #endregion

        /// <summary>
        /// Deletes the booking of the current journal row and then reselects by document. The row's
        /// own DokumentId is used if set, otherwise that of the row before it. Rows with no
        /// document link on either side end with no reselection.
        /// </summary>
        private void BtnCmDeleteItemClick(object pSender, ItemClickEventArgs pE)
        {
            try
            {
                var item = _einnahmenAusgabenView.CurrentItem as ViewItems.AusgabenViewItem;
                if (item == null) return;

                // Moving to the previous row first gives a fallback document to select once the
                // deleted row is gone.
                _einnahmenAusgabenView.MoveCurrentToPrevious();
                var item1 = _einnahmenAusgabenView.CurrentItem as ViewItems.AusgabenViewItem;

                Guid? oldDokumentId = null;
                if (item1 != null) oldDokumentId = item1.DokumentId;
                if (item.DokumentId != null) oldDokumentId = item.DokumentId;

                Dal.AusgabenDal.Delete(item);
                DataBindEa();

                if (oldDokumentId != null)
                {
                    _einnahmenAusgabenView.MoveCurrentTo(_einnahmenAusgabenView.Cast<ViewItems.AusgabenViewItem>().FirstOrDefault(x => x.DokumentId == oldDokumentId));
                }
            }
            catch (Exception e)
            {
                Common.HandleException(e, true);
                Common.ShowExcpeptionMessageBox(e);
            }
        }

        /// <summary>
        /// Opens the payment dialog for rows linked to a document; rows without a link are ignored.
        /// After the modal dialog the journal is rebuilt and the document's first row is selected
        /// again.
        /// </summary>
        private void BtnCmZahlungItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var window = Window.GetWindow(this);
                if (window == null) return;

                var item = _einnahmenAusgabenView.CurrentItem as ViewItems.AusgabenViewItem;
                if (item == null) return;
                var zahlungWindow = new ZahlungWindow { Owner = Window.GetWindow(this) };
                if (item.DokumentId != null)
                {
                    zahlungWindow.DataBind(item.DokumentId.Value);
                    zahlungWindow.ShowDialog();


                    // Brings the main window back to the front once the modal dialog has closed.
                    window.Activate();

                    DataBindEa();
                    _einnahmenAusgabenView.MoveCurrentTo(_einnahmenAusgabenView.Cast<ViewItems.AusgabenViewItem>().FirstOrDefault(x => x.DokumentId == item.DokumentId));
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Refills the account boxes with or without the account plan.
        /// </summary>
        private void ChkUseKontenplan_OnClick(object pSender, RoutedEventArgs pE)
        {
            var orgCursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                DataBindComboBoxes(_solmeRelList, cbBuchungTyp.Text);
            }
            catch (Exception e1)
            {
                Common.HandleException(e1, true);
                Common.ShowExcpeptionMessageBox(e1);

            }
            finally
            {
                Mouse.OverrideCursor = orgCursor;
            }
        }

        /// <summary>
        /// A double-click opens the payment dialog for document rows, as the context menu does. For
        /// other rows it switches to the entry tab, whose change handler reloads the list, and then
        /// selects the booking with the same Id.
        /// </summary>
        private void MainDataGridTableViewEA_OnMouseDoubleClick(object pSender, MouseButtonEventArgs pE)
        {
            var orgCursor = Mouse.OverrideCursor;
            try
            {
                var item = _einnahmenAusgabenView.CurrentItem as ViewItems.AusgabenViewItem;
                if (item != null)
                {
                    var window = Window.GetWindow(this);
                    if (window == null) return;

                    var zahlungWindow = new ZahlungWindow { Owner = Window.GetWindow(this) };
                    if (item.DokumentId != null)
                    {
                        zahlungWindow.DataBind(item.DokumentId.Value);
                        zahlungWindow.ShowDialog();


                        window.Activate();

                        Mouse.OverrideCursor = Cursors.Wait;
                        DataBindEa();
                        _einnahmenAusgabenView.MoveCurrentTo(_einnahmenAusgabenView.Cast<ViewItems.AusgabenViewItem>().FirstOrDefault(x => x.DokumentId == item.DokumentId));
                    }
                    else
                    {
                        // der Eintrag ist eine Ausgabe
                        panelsDocumentGroup.SelectedTabIndex = 1;
                        var viewItem = _view.Cast<ViewItems.AusgabenViewItem>().FirstOrDefault(x => x.Id == item.Id);
                        _view.MoveCurrentTo(viewItem);
                    }
                }
            }
            catch (Exception e1)
            {
                Common.HandleException(e1, true);
                Common.ShowExcpeptionMessageBox(e1);

            }
            finally
            {
                Mouse.OverrideCursor = orgCursor;
            }
        }

        /// <summary>
        /// Passes the journal rows to ExportBmdWindow as currently shown, in display order and with
        /// the filter applied.
        /// </summary>
        private void BtnExportBmdClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var window = Window.GetWindow(this);
                if (window == null) return;

                var exportBmdWindow = new ExportBmdWindow { Owner = Window.GetWindow(this) };
                exportBmdWindow.DataBind(_einnahmenAusgabenView.Cast<ViewItems.AusgabenViewItem>().ToList());
                exportBmdWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true);
            }
        }

        /// <summary>
        /// Gives RenameWindow a copy of the shown rows plus the stored bookings; only a true dialog
        /// result triggers a reload.
        /// </summary>
        private void BtnUmbennenClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var win = new RenameWindow(new ReportEaDataSource(_einnahmenAusgabenView.Cast<ViewItems.AusgabenViewItem>().ToList()), _buchungenSource) { Owner = Window.GetWindow(this) };
                var result = win.ShowDialog();
                if (result.GetValueOrDefault(false))
                {
                    DataBindKontoFilter();
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true);
                Common.ShowExcpeptionMessageBox(ex);
            }

        }

        /// <summary>
        /// After confirmation, calls SwitchKonto for every row in the journal view, so the date
        /// range and account filter decide which bookings are touched. Then it reloads and keeps
        /// the current row by Id.
        /// </summary>
        private void BtnSwitchClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                var result = MessageBox.Show("Sind Sie sicher Soll mit Haben zu tauschen?", "Soll und Haben tauschen", MessageBoxButton.YesNo);
                if (result != MessageBoxResult.Yes) return;

                Mouse.OverrideCursor = Cursors.Wait;
                var olditem = _einnahmenAusgabenView.CurrentItem as ViewItems.AusgabenViewItem;
                foreach (ViewItems.AusgabenViewItem item in _einnahmenAusgabenView)
                {
                    Dal.AusgabenDal.SwitchKonto(item);
                }
                DataBindKontoFilter();
                if (olditem != null)
                {
                    _einnahmenAusgabenView.MoveCurrentTo(_einnahmenAusgabenView.Cast<ViewItems.AusgabenViewItem>().FirstOrDefault(x => x.Id == olditem.Id));
                }
            }
            catch (Exception e)
            {
                Common.HandleException(e, true);
                Common.ShowExcpeptionMessageBox(e);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Same pattern as the swap above, calling SwitchValue for every shown row.
        /// </summary>
        private void BtnSwitchValueClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                var result = MessageBox.Show("Sind Sie sicher den Betrag mit -1 zu multiplizieren?", "Betrag * -1", MessageBoxButton.YesNo);
                if (result != MessageBoxResult.Yes) return;

                Mouse.OverrideCursor = Cursors.Wait;
                var olditem = _einnahmenAusgabenView.CurrentItem as ViewItems.AusgabenViewItem;
                foreach (ViewItems.AusgabenViewItem item in _einnahmenAusgabenView)
                {
                    Dal.AusgabenDal.SwitchValue(item);
                }
                DataBindKontoFilter();
                if (olditem != null)
                {
                    _einnahmenAusgabenView.MoveCurrentTo(_einnahmenAusgabenView.Cast<ViewItems.AusgabenViewItem>().FirstOrDefault(x => x.Id == olditem.Id));
                }
            }
            catch (Exception e)
            {
                Common.HandleException(e, true);
                Common.ShowExcpeptionMessageBox(e);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Same pattern, calling SyncAusgabe for every shown row.
        /// </summary>
        private void BtnSyncClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                var olditem = _einnahmenAusgabenView.CurrentItem as ViewItems.AusgabenViewItem;
                foreach (ViewItems.AusgabenViewItem item in _einnahmenAusgabenView)
                {
                    Dal.AusgabenDal.SyncAusgabe(item);
                }
                DataBindKontoFilter();
                if (olditem != null)
                {
                    _einnahmenAusgabenView.MoveCurrentTo(_einnahmenAusgabenView.Cast<ViewItems.AusgabenViewItem>().FirstOrDefault(x => x.Id == olditem.Id));
                }
            }
            catch (Exception e)
            {
                Common.HandleException(e, true);
                Common.ShowExcpeptionMessageBox(e);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Same pattern, calling SyncAusgabeSwitchKonto for every shown row.
        /// </summary>
        private void BtnSyncSwitchClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                var olditem = _einnahmenAusgabenView.CurrentItem as ViewItems.AusgabenViewItem;
                foreach (ViewItems.AusgabenViewItem item in _einnahmenAusgabenView)
                {
                    Dal.AusgabenDal.SyncAusgabeSwitchKonto(item);
                }
                DataBindKontoFilter();
                if (olditem != null)
                {
                    _einnahmenAusgabenView.MoveCurrentTo(_einnahmenAusgabenView.Cast<ViewItems.AusgabenViewItem>().FirstOrDefault(x => x.Id == olditem.Id));
                }
            }
            catch (Exception e)
            {
                Common.HandleException(e, true);
                Common.ShowExcpeptionMessageBox(e);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Writes semicolon-separated text: one header line, then one line per shown row that has a
        /// matching booking in Buchungen; other rows are skipped. Semicolons are removed from every
        /// value so the columns stay aligned. The file is written in the system default encoding
        /// and its folder is opened afterwards. The default name carries Von and Bis as yyyyMMdd,
        /// and a missing date leaves its part empty.
        /// </summary>
        private void BtnExportCsv_OnClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                var fileName = string.Format("Buchungen {0:yyyyMMdd}-{1:yyyyMMdd}.csv", cbDatumVon.EditValue, cbDatumBis.EditValue);
                _saveFileDialog.FileName = fileName;

                if (_saveFileDialog.ShowDialog().GetValueOrDefault(false))
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    var csv = "Typ;Datum;Konto;GKonto;Netto;Ust;Text;Beleg;BelegDatum;ID" + Environment.NewLine;

                    using (var context = new Dal.DalContainer())
                    {
                        foreach (ViewItems.AusgabenViewItem item in _einnahmenAusgabenView)
                        {
                            // Each row is looked up by Id, so the export holds the stored fields
                            // such as GKonto and the stored net amount, not the signed and split
                            // journal values.
                            var buchung = context.Buchungen.FirstOrDefault(x => x.ID == item.Id);
                            if (buchung != null)
                            {
                                csv += buchung.Typ.ToNullString().Replace(";", "") + ";";
                                csv += buchung.Datum.ToNullString("d").Replace(";", "") + ";";
                                csv += buchung.Konto.ToNullString().Replace(";", "") + ";";
                                csv += buchung.GKonto.ToNullString().Replace(";", "") + ";";
                                csv += buchung.Netto.ToNullString("n2").Replace(";", "") + ";";
                                csv += buchung.Ust.ToNullString("n2").Replace(";", "") + ";";
                                csv += buchung.Text.ToNullString().Replace(";", "") + ";";
                                csv += buchung.Beleg.ToNullString().Replace(";", "") + ";";
                                csv += buchung.BelegDatum.ToNullString("d").Replace(";", "") + ";";
                                csv += buchung.ID.ToNullString().Replace(";", "");
                                csv += Environment.NewLine;
                            }
                        }
                    }

                    var path = _saveFileDialog.FileName;
                    File.WriteAllText(path, csv, System.Text.Encoding.Default);
                    Process.Start(Path.GetDirectoryName(path).ToNullString());
                }

            }
            catch (Exception e)
            {
                Common.HandleException(e, true);
                Common.ShowExcpeptionMessageBox(e);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Reads the semicolon file back in the export's column order. The header line is skipped,
        /// and so is any line with fewer than ten fields, such as a trailing empty line. All
        /// changes are saved with one SaveChanges, and both lists are reloaded afterwards, even
        /// when the dialog was cancelled.
        /// </summary>
        private void BtnImportCsv_OnClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                if (_openFileDialog.ShowDialog().GetValueOrDefault(false))
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    var csv = File.ReadAllText(_openFileDialog.FileName, System.Text.Encoding.Default);
                    var items = csv.Split(new[] { Environment.NewLine }, StringSplitOptions.None);

                    using (var context = new Dal.DalContainer())
                    {
                        for (var i = 0; i < items.Length; i++)
                        {
                            if (i != 0)
                            {
                                var fields = items[i].Split(';');
                                if (fields.Count() >= 10)
                                {
                                    // The tenth field holds the booking Id: a matching booking is
                                    // overwritten, otherwise a new booking with a freshly
                                    // generated Guid is added.
                                    var id = Common.GetGuid(fields[9]);
                                    var buchung = context.Buchungen.FirstOrDefault(x => x.ID == id);
                                    if (buchung == null)
                                    {
                                        buchung = Dal.Buchung.CreateBuchung(Guid.NewGuid());
                                        context.Buchungen.AddObject(buchung);
                                    }
                                    else
                                    {
                                        context.ObjectStateManager.ChangeObjectState(buchung, EntityState.Modified);
                                    }
                                    buchung.Typ = Common.GetInteger(fields[0]);
                                    buchung.Datum = Common.GetDate(fields[1]);
                                    buchung.Konto = fields[2];
                                    buchung.GKonto = fields[3];
                                    buchung.Netto = Common.GetDecimal(fields[4]);
                                    buchung.Ust = Common.GetDecimal(fields[5]);
                                    buchung.Text = fields[6];
                                    buchung.Beleg = fields[7];
                                    buchung.BelegDatum = Common.GetDate(fields[8]);
                                }
                            }
                        }
                        context.SaveChanges();
                    }
                }
                DataBind(null);
                DataBindEa();
            }
            catch (Exception e)
            {
                Common.HandleException(e, true);
                Common.ShowExcpeptionMessageBox(e);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Adds or removes the open receivables by rebuilding the journal and the filter list.
        /// </summary>
        private void ChkOffeneForderungen_OnClick(object sender, RoutedEventArgs e)
        {
            var orgCursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                DataBindKontoFilter();
            }
            catch (Exception e1)
            {
                Common.HandleException(e1, true);
                Common.ShowExcpeptionMessageBox(e1);

            }
            finally
            {
                Mouse.OverrideCursor = orgCursor;
            }
        }

        /// <summary>
        /// Selecting Dieses Jahr, index 9, runs DatumFilterSelectedIndexChanged, which fills Von
        /// and Bis and builds the journal once the control has loaded.
        /// </summary>
        private void AusgabenUserControl_OnLoaded(object pSender, RoutedEventArgs pE)
        {
            cbDatumFilter.SelectedIndex = 9;
        }

        /// <summary>
        /// Shortcuts in the entry form: Ctrl+S saves, Ctrl+N creates, Ctrl+L deletes.
        /// </summary>
        private void LcEinnahmenAusgaben_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.S) && ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control))
            {
                BtnSaveClick(sender, null);
            }
            if ((e.Key == Key.N) && ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control))
            {
                BtnNewClick(sender, null);
            }
            if ((e.Key == Key.L) && ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control))
            {
                BtnDeleteClick(sender, null);
            }
        }

        /// <summary>
        /// Clears the account filter, rebuilds the journal and keeps the current row by Id.
        /// </summary>
        private void BtnAlleClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                var olditem = _einnahmenAusgabenView.CurrentItem as ViewItems.AusgabenViewItem;
                cbKontoFilter.SelectedItem = null;
                DataBindKontoFilter();
                if (olditem != null)
                {
                    _einnahmenAusgabenView.MoveCurrentTo(_einnahmenAusgabenView.Cast<ViewItems.AusgabenViewItem>().FirstOrDefault(x => x.Id == olditem.Id));
                }
            }
            catch (Exception e1)
            {
                Common.HandleException(e1, true);
                Common.ShowExcpeptionMessageBox(e1);

            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Picks the first account whose name contains the rate, formatted as a percentage with 0,
        /// 1 or 2 decimals and surrounded by spaces. Otherwise it returns the first account, or
        /// null for an empty list. The surrounding spaces stop a rate of 10 from matching inside
        /// 100.
        /// </summary>
        private string FindKontoByUst(decimal? pUstProzent, List<string> pKontoList)
        {
            var konto =
               pKontoList.FirstOrDefault(
                   x =>
                   x.Contains(" " + pUstProzent.ToNullString("p0") + " ") ||
                   x.Contains(" " + pUstProzent.ToNullString("p1") + " ") ||
                   x.Contains(" " + pUstProzent.ToNullString("p2") + " "));
            return konto ?? pKontoList.FirstOrDefault();
        }

        /// <summary>
        /// Imports an e-invoice carried in a PDF. The PDF's Keywords metadata is read as XML text,
        /// the processor is disposed in any case, and the text is parsed by EbInterfaceV40Helper.
        /// Each VAT entry of type ItemType becomes an expense booking dated now, with fixed account
        /// names; other entries are skipped. The rate is converted from percent, so 20 becomes 0.2,
        /// and the entry list is reloaded afterwards.
        /// </summary>
        private void BtnImportClick(object pSender, RoutedEventArgs pE)
        {
            if (_openFileDialog4Pdf.ShowDialog().GetValueOrDefault(false))
            {
                var file = _openFileDialog4Pdf.FileName;
                var processor = new PdfDocumentProcessor();
                string xml;
                try
                {
                    processor.LoadDocument(file);
                    xml = processor.Document.Keywords;
                }
                finally
                {
                    if (processor != null) processor.Dispose();
                }

                var invoice = EbInterfaceV40Helper.MakeEbInterface_Invoice(xml);
                foreach (var item in invoice.Tax.VAT.Items)
                {
                    if (item != null)
                    {
                        Dal.AusgabenDal.Generate(new ViewItems.AusgabenViewItem { Brutto = item.TaxedAmount + item.Amount, Netto = item.TaxedAmount, Ust = item.TaxRate.Value / 100, UstBetrag = item.Amount, Datum = DateTime.Now, BelegDatum = invoice.InvoiceDate, Beleg = invoice.InvoiceNumber, Text = invoice.DocumentTitle, Typ = BuchungTyp.AusgabeNeu, Konto = "Import Ausgabe", Kategorie = "Sonstige Verbindlichkeiten" });
                    }
                }
                DataBind(null);
            }
        }

    }
}
