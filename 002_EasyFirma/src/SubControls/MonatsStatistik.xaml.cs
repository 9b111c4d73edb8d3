/*
 * Shows, for one document type, how many documents fall into each month of one year and what they
 * total, with a year total below. DataBind stores the documents and calls Calculate, which filters
 * by type, status and year and writes the figures into the month links. SetShowDokumentStatus then
 * bolds the active filters. The link handlers change the public Selected fields, and status and
 * brutto/netto are also written to Settings, because Calculate reloads those two from Settings on
 * every run. A month click stores an inclusive date range in SelectedStartDate and SelectedEndDate
 * and raises OpenDokuments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using EasyFirma.Konfig;
using System.Windows;
using EasyFirma.Dal;
using EasyFirma.UserControls;
using EasyFirma.Properties;

namespace EasyFirma.SubControls
{
    /// <summary>
    /// Interaction logic for MonatsStatistik.xaml
    /// </summary>
    public partial class MonatsStatistik
    {
        /// <summary>
        /// Holds the set last passed to DataBind. Calculate enumerates it, so DataBind must run
        /// before any filter link is clicked.
        /// </summary>
        private IEnumerable<Dokument> dokumentsCache;
        /// <summary>
        /// Changed only together with SelectedDokumentTyp, by the five document type handlers.
        /// </summary>
        internal ControlType SelectedControlType = ControlType.RechnungenControl;

        public DokumentTyp SelectedDokumentTyp = DokumentTyp.Rechnung;
        public bool SelectedBruttoPreise;
        /// <summary>
        /// SelectedStartDate and SelectedEndDate are filled only by HyperlinkClick, just before
        /// OpenDokuments is raised.
        /// </summary>
        public DateTime? SelectedStartDate = null;
        public DateTime? SelectedEndDate = null;
        public int? SelectedDokumentStatus = null;
        /// <summary>
        /// A value of 0 means no year filter in Calculate. HyperlinkClick then uses the current
        /// year instead.
        /// </summary>
        public int? SelectedYear = DateTime.Now.Year;

        public MonatsStatistik()
        {
            InitializeComponent();
        }

        #region OpenDokuments

        // Routed Event Definition
        public static RoutedEvent OpenDokumentsEvent = EventManager.RegisterRoutedEvent("OpenDokumentsEvent", RoutingStrategy.Bubble, typeof(OpenDokumentsEventHandler), typeof(MonatsStatistik));

        /// <summary>
        /// The event arguments carry no data, so a handler must read the chosen period from the
        /// public Selected fields. The event bubbles, so any ancestor element can subscribe.
        /// </summary>
        public event OpenDokumentsEventHandler OpenDokuments
        {
            add => AddHandler(OpenDokumentsEvent, value);
            remove => RemoveHandler(OpenDokumentsEvent, value);
        }

        // Delegate for Event
        public delegate void OpenDokumentsEventHandler(object sender, RoutedEventArgs e);

        #endregion

        /// <summary>
        /// The premium links are made visible first and then collapsed for Basic and Standard. Any
        /// other version code leaves every link visible. Basic also hides Angebote.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            sbPremium.Visibility = Visibility.Visible;

            switch (VersionCache.VersionCode)
            {
                case VersionCodes.Basic:
                    tbAngbote.Visibility = Visibility.Collapsed;
                    sbPremium.Visibility = Visibility.Collapsed;
                    break;
                case VersionCodes.Standard:
                    sbPremium.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// SetShowDokumentStatus must come after Calculate, since Calculate may change
        /// SelectedYear, SelectedDokumentStatus and SelectedBruttoPreise.
        /// </summary>
        public void DataBind(IEnumerable<Dokument> pDokuments)
        {
            dokumentsCache = pDokuments;
            Calculate();
            SetShowDokumentStatus();
        }

        private void Calculate()
        {
            // GroupBy keeps keys in order of first appearance, so jahrList follows the order of
            // the documents in dokumentsCache.
            var jahrList = dokumentsCache.GroupBy(x => x.Datum.ToNullYear()).Select(g => g.Key).ToList();
            if (jahrList.Count > 1)
            {
                spJahre.Visibility = Visibility.Visible;
                // A year link is shown only if that year occurs in the data. Years other than 2011
                // to 2014 get no link.
                GetValue(jahrList, 2011, tbJahr2011);
                GetValue(jahrList, 2012, tbJahr2012);
                GetValue(jahrList, 2013, tbJahr2013);
                GetValue(jahrList, 2014, tbJahr2014);



                // If the current year filter matches no document year, the year that appears last
                // in jahrList is taken.
                if (jahrList.All(x => x != SelectedYear))
                {
                    SelectedYear = jahrList[jahrList.Count - 1];
                }

            }
            else
            {
                spJahre.Visibility = Visibility.Collapsed;

                // With no documents at all, SelectedYear keeps its previous value.
                if (jahrList.Count == 1)
                {
                    SelectedYear = jahrList[0];
                }
            }

            // Read from Settings on every run, which is why the brutto/netto and status handlers
            // write Settings before recalculating.
            SelectedBruttoPreise = Settings.Default.ShowStatistikBruttoPreise;

            // In Settings, -1 stands for all statuses and is mapped to null, which disables the
            // status condition below.
            if (Settings.Default.ShowDokumentStatus == -1)
            {
                SelectedDokumentStatus = null;
            }
            else
            {
                SelectedDokumentStatus = Settings.Default.ShowDokumentStatus;
            }





            // This keeps documents of the selected type, status (null means any) and year (0 means
            // any), compared as strings. They are grouped by month and keyed by month number, and
            // missing prices count as 0. Example: two March invoices with net totals 100 and 50
            // give result[3] with Anzahl 2 and SummeNetto 150.
            var result = dokumentsCache.Where(x => x.Typ == (int)SelectedDokumentTyp && (SelectedDokumentStatus == null || x.Status == SelectedDokumentStatus) && (SelectedYear == 0 || SelectedYear.ToString() == x.Datum.ToNullYearString())).GroupBy(x => x.Datum.ToNullMonth()).Select(g => new Monatswerte { Monat = g.Key.GetValueOrDefault(), Anzahl = g.Count(), SummeBrutto = g.Sum(x => x.GesamtPreisBrutto.GetValueOrDefault()), SummeNetto = g.Sum(x => x.GesamtPreisNetto.GetValueOrDefault()) }).ToDictionary(x => x.Monat);


            // A month without an entry in result ends up with an empty link.
            SetControl(hl01, result, 1, SelectedBruttoPreise);
            SetControl(hl02, result, 2, SelectedBruttoPreise);
            SetControl(hl03, result, 3, SelectedBruttoPreise);
            SetControl(hl04, result, 4, SelectedBruttoPreise);
            SetControl(hl05, result, 5, SelectedBruttoPreise);
            SetControl(hl06, result, 6, SelectedBruttoPreise);
            SetControl(hl07, result, 7, SelectedBruttoPreise);
            SetControl(hl08, result, 8, SelectedBruttoPreise);
            SetControl(hl09, result, 9, SelectedBruttoPreise);
            SetControl(hl10, result, 10, SelectedBruttoPreise);
            SetControl(hl11, result, 11, SelectedBruttoPreise);
            SetControl(hl12, result, 12, SelectedBruttoPreise);

            // The total is always written, even when result is empty. It then shows a count of 0
            // and a zero amount.
            if (SelectedBruttoPreise)
            {
                SetControl(hlGesamt, result.Sum(x => x.Value.SummeBrutto), result.Sum(x => x.Value.Anzahl));
            }
            else
            {
                SetControl(hlGesamt, result.Sum(x => x.Value.SummeNetto), result.Sum(x => x.Value.Anzahl));
            }



        }

        /// <summary>
        /// Only sets the visibility of pTextBlock to whether pYear occurs in pYearList; it returns
        /// nothing.
        /// </summary>
        private static void GetValue(IEnumerable<int?> pYearList, int pYear, TextBlock pTextBlock)
        {
            if (pYearList.All(x => x != pYear))
            {
                pTextBlock.Visibility = Visibility.Collapsed;
            }
            else
            {
                pTextBlock.Visibility = Visibility.Visible;
            }
        }

        private static void SetControl(Hyperlink pTextBlock, Dictionary<int, Monatswerte> result, int pMonat, bool pBruttoPreise)
        {
            // Clearing first removes the figures of the previous filter, which would otherwise
            // stay on months that now have no entry.
            pTextBlock.Inlines.Clear();

            if (result.ContainsKey(pMonat))
            {
                string lSumme;

                if (pBruttoPreise)
                {
                    // "c2" formats as currency of the current culture with two decimals. Month
                    // lines put two spaces after the count, while the total line puts one.
                    lSumme = $"({result[pMonat].Anzahl})  {result[pMonat].SummeBrutto:c2}";
                }
                else
                {
                    lSumme = $"({result[pMonat].Anzahl})  {result[pMonat].SummeNetto:c2}";
                }

                pTextBlock.Inlines.Add(new Run(lSumme));
            }
        }

        private static void SetControl(Hyperlink pTextBlock, decimal pSumme, int pAnzahl)
        {
            pTextBlock.Inlines.Clear();

            var lSumme = $"({pAnzahl}) {pSumme:c2}";

            pTextBlock.Inlines.Add(new Run(lSumme));
        }

        /// <summary>
        /// Resets every status, price and year link to normal weight, then bolds the active one.
        /// Status codes 1, 4 and 6 match the Offen, Bezahlt and Storniert handlers; any other
        /// status leaves no status link bold.
        /// </summary>
        private void SetShowDokumentStatus()
        {
            hlOffen.FontWeight = FontWeights.Normal;
            hlStorniert.FontWeight = FontWeights.Normal;
            hlBezahlt.FontWeight = FontWeights.Normal;
            hlAlle.FontWeight = FontWeights.Normal;

            if (SelectedDokumentStatus == null || SelectedDokumentStatus == -1)
            {
                hlAlle.FontWeight = FontWeights.Bold;
            }
            else
            {
                if (SelectedDokumentStatus == (int)DokumentStatus.Offen)
                {
                    hlOffen.FontWeight = FontWeights.Bold;
                }
                else if (SelectedDokumentStatus == (int)DokumentStatus.Bezahlt)
                {
                    hlBezahlt.FontWeight = FontWeights.Bold;
                }
                else if (SelectedDokumentStatus == (int)DokumentStatus.Storniert)
                {
                    hlStorniert.FontWeight = FontWeights.Bold;
                }
            }

            if (SelectedBruttoPreise)
            {
                hlBrutto.FontWeight = FontWeights.Bold;
                hlNetto.FontWeight = FontWeights.Normal;
            }
            else
            {
                hlBrutto.FontWeight = FontWeights.Normal;
                hlNetto.FontWeight = FontWeights.Bold;
            }

            hlJahr2011.FontWeight = FontWeights.Normal;
            hlJahr2012.FontWeight = FontWeights.Normal;
            hlJahr2013.FontWeight = FontWeights.Normal;
            hlJahr2014.FontWeight = FontWeights.Normal;

            // A year outside 2011 to 2014 leaves no year link bold.
            if (SelectedYear == 2011)
            {
                hlJahr2011.FontWeight = FontWeights.Bold;
            }
            else if (SelectedYear == 2012)
            {
                hlJahr2012.FontWeight = FontWeights.Bold;
            }

            if (SelectedYear == 2013)
            {
                hlJahr2013.FontWeight = FontWeights.Bold;
            }

            if (SelectedYear == 2014)
            {
                hlJahr2014.FontWeight = FontWeights.Bold;
            }
           
        }




        /// <summary>
        /// The Tag values 1 to 12 are months, and 13 comes from the total link and means the whole
        /// year. XAML supplies the Tag as a string, which Convert.ToInt32 parses.
        /// </summary>
        private void HyperlinkClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Hyperlink pHyperlink))
                return;

            var month = Convert.ToInt32(pHyperlink.Tag);

            // Falls back to the current year when SelectedYear is null or 0.
            var year = DateTime.Now.Year;

            if (SelectedYear != null)
            {
                if (SelectedYear != 0)
                {
                    year = SelectedYear.Value;
                }
            }

            if (month == 13)
            {
                SelectedStartDate = new DateTime(year, 1, 1);
                SelectedEndDate = SelectedStartDate.Value.AddYears(1);
            }
            else
            {
                SelectedStartDate = new DateTime(year, month, 1);
                SelectedEndDate = SelectedStartDate.Value.AddMonths(1);
            }
            // Makes the end date inclusive. Example: February 2012 gives 2012-02-01 to 2012-03-01,
            // and one day less is 2012-02-29. Tag 13 with 2013 gives 2013-01-01 to 2013-12-31.
            SelectedEndDate = SelectedEndDate.Value.AddDays(-1);

            var lRouted = new RoutedEventArgs
            {
                RoutedEvent = OpenDokumentsEvent
            };
            RaiseEvent(lRouted);
        }

        /// <summary>
        /// The document type handlers only recalculate. The type is not stored in Settings, and
        /// status and price marks need no update because these handlers leave them unchanged.
        /// </summary>
        private void AngebotClick(object sender, RoutedEventArgs e)
        {
            SelectedDokumentTyp = DokumentTyp.Angebot;
            SelectedControlType = ControlType.AngeboteControl;

            hlAngebote.FontWeight = FontWeights.Bold;
            hlRechnung.FontWeight = FontWeights.Normal;
            hlGutschriften.FontWeight = FontWeights.Normal;
            hlAufträge.FontWeight = FontWeights.Normal;
            hlLieferscheine.FontWeight = FontWeights.Normal;

            Calculate();
        }

        private void RechnungClick(object sender, RoutedEventArgs e)
        {
            SelectedDokumentTyp = DokumentTyp.Rechnung;
            SelectedControlType = ControlType.RechnungenControl;

            hlAngebote.FontWeight = FontWeights.Normal;
            hlRechnung.FontWeight = FontWeights.Bold;
            hlGutschriften.FontWeight = FontWeights.Normal;
            hlAufträge.FontWeight = FontWeights.Normal;
            hlLieferscheine.FontWeight = FontWeights.Normal;

            Calculate();
        }

        private void GutschriftenClick(object sender, RoutedEventArgs e)
        {
            SelectedDokumentTyp = DokumentTyp.Gutschrift;
            SelectedControlType = ControlType.GutschriftenControl;

            hlAngebote.FontWeight = FontWeights.Normal;
            hlRechnung.FontWeight = FontWeights.Normal;
            hlGutschriften.FontWeight = FontWeights.Bold;
            hlAufträge.FontWeight = FontWeights.Normal;
            hlLieferscheine.FontWeight = FontWeights.Normal;

            Calculate();
        }

        private void AufträgeClick(object sender, RoutedEventArgs e)
        {
            SelectedDokumentTyp = DokumentTyp.Auftragsbestätigung;
            SelectedControlType = ControlType.AufträgeControl;

            hlAngebote.FontWeight = FontWeights.Normal;
            hlRechnung.FontWeight = FontWeights.Normal;
            hlGutschriften.FontWeight = FontWeights.Normal;
            hlAufträge.FontWeight = FontWeights.Bold;
            hlLieferscheine.FontWeight = FontWeights.Normal;

            Calculate();
        }

        private void LieferscheineClick(object sender, RoutedEventArgs e)
        {
            SelectedDokumentTyp = DokumentTyp.Lieferschein;
            SelectedControlType = ControlType.LieferscheineControl;

            hlAngebote.FontWeight = FontWeights.Normal;
            hlRechnung.FontWeight = FontWeights.Normal;
            hlGutschriften.FontWeight = FontWeights.Normal;
            hlAufträge.FontWeight = FontWeights.Normal;
            hlLieferscheine.FontWeight = FontWeights.Bold;

            Calculate();
        }

        private void BruttoClick(object sender, RoutedEventArgs e)
        {
            hlBrutto.FontWeight = FontWeights.Bold;
            hlNetto.FontWeight = FontWeights.Normal;
            SelectedBruttoPreise = true;
            // Settings must hold the new value before Refresh runs. Calculate reloads
            // SelectedBruttoPreise from Settings and would otherwise undo this choice.
            Settings.Default.ShowStatistikBruttoPreise = true;
            Refresh();
        }

        private void NettoClick(object sender, RoutedEventArgs e)
        {
            hlBrutto.FontWeight = FontWeights.Normal;
            hlNetto.FontWeight = FontWeights.Bold;
            SelectedBruttoPreise = false;
            Settings.Default.ShowStatistikBruttoPreise = false;
            Refresh();
        }

        private void StatusOffenClick(object sender, RoutedEventArgs e)
        {
            // The status is written to Settings for the same reason, since Calculate rereads it
            // from there.
            SelectedDokumentStatus = (int)DokumentStatus.Offen;
            Settings.Default.ShowDokumentStatus = SelectedDokumentStatus.Value;
            Refresh();
        }

        private void StatusBezahltClick(object sender, RoutedEventArgs e)
        {
            SelectedDokumentStatus = (int)DokumentStatus.Bezahlt;
            Settings.Default.ShowDokumentStatus = SelectedDokumentStatus.Value;
            Refresh();
        }

        private void StatusStorniertClick(object sender, RoutedEventArgs e)
        {
            SelectedDokumentStatus = (int)DokumentStatus.Storniert;
            Settings.Default.ShowDokumentStatus = SelectedDokumentStatus.Value;
            Refresh();
        }

        private void StatusAlleClick(object sender, RoutedEventArgs e)
        {
            SelectedDokumentStatus = null;
            // The value -1 is stored so that Calculate maps it back to null, meaning all statuses.
            Settings.Default.ShowDokumentStatus = -1;
            Refresh();
        }

        /// <summary>
        /// Speichert die getätigte Einstellung und führt die Kalkulation erneut aus.
        /// </summary>
        private void Refresh()
        {
            // Persists Settings, then recomputes the figures and redraws the bold marks in that
            // order, because the marks depend on values Calculate sets.
            Settings.Default.Save();

            Calculate();
            SetShowDokumentStatus();
        }

        private void Jahr2011Click(object sender, RoutedEventArgs e)
        {
            // SelectedYear is not stored in Settings. Calculate keeps it as long as that year
            // occurs in the data.
            SelectedYear = 2011;
            Settings.Default.ShowStatistikJahr = 0;
            Refresh();
        }

        private void Jahr2012Click(object sender, RoutedEventArgs e)
        {
            SelectedYear = 2012;
            Refresh();
        }

        private void Jahr2013Click(object sender, RoutedEventArgs e)
        {
            SelectedYear = 2013;
            Refresh();
        }

        private void Jahr2014Click(object pSender, RoutedEventArgs pE)
        {
            SelectedYear = 2014;
            Refresh();
        }
    }
}
