/*
 * Fills a WPF grid of text blocks with invoice counts and gross sums: CalculateAndDisplaySummen
 * filters the passed documents by numeric status code and writes each group's count and total into
 * TextBlocks named in the XAML. No state is kept, so each call replaces all shown figures.
 */
namespace EasyFirma.SubControls
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;

    using EasyFirma.Konfig;
    using EasyFirma.UserControls.ViewItems;

    /// <summary>
    /// Interaktionslogik für UmsatzStatusControl.xaml
    /// </summary>
    public partial class UmsatzStatusControl : UserControl
    {
        public UmsatzStatusControl()
        {
            // Creates the named TextBlocks, so it must run before CalculateAndDisplaySummen.
            this.InitializeComponent();
        }

        ////############################################################################################################################

        public void CalculateAndDisplaySummen(IEnumerable<DokumentViewItem> pDokumente)
        {
            // pDokumente is enumerated six times in this method, so a lazy sequence reruns its
            // query each time.
            var offeneRechnungenListe = pDokumente.Where(x => x.Status == (int)DokumentStatus.Offen).ToList();

            var faelligeRechnungenListe = pDokumente.Where(x => x.Status == 2).ToList();

            var bezahlteRechnungenListe = pDokumente.Where(x => x.Status == (int)DokumentStatus.Bezahlt).ToList();

            var stornierteRechnungenListe = pDokumente.Where(x => x.Status == (int)DokumentStatus.Storniert).ToList();
         
            this.tbStatusOffenAnzahl.Text = string.Format("{0:d}", offeneRechnungenListe.Count);
            // n2 gives two decimals with group separators in the current culture, e.g. 1234.5 as
            // 1.234,50 under German settings.
            this.tbStatusOffenText.Text = string.Format("{0:n2}", offeneRechnungenListe.Sum(x => x.GesamtPreisBrutto));

            this.tbStatusFaelligAnzahl.Text = string.Format("{0:d}", faelligeRechnungenListe.Count);
            this.tbStatusFaelligText.Text = string.Format("{0:n2}", faelligeRechnungenListe.Sum(x => x.GesamtPreisBrutto));

            this.tbStatusBezahltAnzahl.Text = string.Format("{0:d}", bezahlteRechnungenListe.Count);
            this.tbStatusBezahltText.Text = string.Format("{0:n2}", bezahlteRechnungenListe.Sum(x => x.GesamtPreisBrutto));

            this.tbStatusStorniertAnzahl.Text = string.Format("{0:d}", stornierteRechnungenListe.Count);
            this.tbStatusStorniertText.Text = string.Format("{0:n2}", stornierteRechnungenListe.Sum(x => x.GesamtPreisBrutto));

            // Counts every document, including statuses other than 1, 2, 4 and 6, so this row can
            // exceed the four rows above.
            this.tbStatusGesamtAnzahl.Text = string.Format("{0:d}", pDokumente.Count());
            this.tbStatusGesamtText.Text = string.Format("{0:n2}", pDokumente.Sum(x => x.GesamtPreisBrutto));
        }

        ////############################################################################################################################
    }
}
