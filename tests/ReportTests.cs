/*
 * The print data of an invoice (Dokument.GenerateReportDokument into a ReportDokumentDataSource,
 * handed to the invoice report by ReportHelper.SetReportData), on entity objects in memory. The
 * dunning data of types 8 to 10 is not reached here: that path fills the texts through
 * RtfHelpers.ReplaceRtf, whose Windows Forms rich text box needs an X display under Mono. Nor is
 * the payment list: it is made by ZahlungWindow.GetZahlungViewItems, and ZahlungWindow, a WPF
 * Window, cannot be loaded under Mono (Mono's WindowsBase lacks what WPF's Visual needs).
 */
using System;
using System.Linq;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.Reports;
using EasyFirma.Reports.DataSources;
using Xunit;

namespace EasyFirma.Tests
{
    [Collection("EinstellungCache")]
    public class ReportTests
    {
        [Fact]
        public void InvoiceReportCarriesAddressesPositionsSumsAndVatRates()
        {
            var einstellung = CacheState.Load(false);
            einstellung.Mwst1 = 0m;
            einstellung.Mwst2 = 0.07m;
            einstellung.Mwst3 = 0.19m;
            einstellung.LandRichtigAdr = "Deutschland";
            einstellung.Absender = "Muster GmbH, Hauptplatz 1, 8010 Graz";

            var dok = Dokument.CreateDokument(Guid.NewGuid(), string.Empty, string.Empty, string.Empty, string.Empty);
            dok.Typ = (int)DokumentTyp.Rechnung;
            dok.Name = "RE 12/2020";
            dok.Betreff = "Wartung";
            dok.Firma = "Kunde AG";
            dok.Uid = "ATU12345678";
            dok.AdrStrasse = "Ring 5";
            dok.AdrPlz = "1010";
            dok.AdrOrt = "Wien";
            dok.AdrLand = "Österreich";
            dok.Positionen.Add(PositionTests.Pos(2, 50m, 1, 0.07m));
            dok.Positionen.Add(PositionTests.Pos(1, 100m, 2, 0.19m, 0.1m));

            var daten = dok.GenerateReportDokument(true, EinstellungCache.ProduktListe, pGenerateZahlungen: false);
            var report = new RechnungReport { DataSource = new ReportDokumentDataSource { daten } };
            ReportHelper.SetReportData(dok, report);

            // A foreign address prints city and country in capitals; without a delivery address
            // the billing address stands for it.
            Assert.Equal("1010 WIEN ÖSTERREICH", daten.Kunde.ReAd.PlzOrtLand);
            Assert.Equal("1010 WIEN ÖSTERREICH", daten.Kunde.LiAd.PlzOrtLand);
            Assert.False(daten.Kunde.HatLiAd);
            Assert.True(daten.Dokument.HatUidUndUSt);
            Assert.Equal("Rechnung", daten.Dokument.Typ);

            Assert.Equal(new[] { "1", "2" }, daten.ArtikelPositionen.Select(x => x.PositonIndex).ToArray());
            Assert.Equal(new decimal?[] { 180m, 50m }, daten.ArtikelPositionen.Select(x => x.GesamtBetrag).ToArray());
            Assert.Equal(new decimal?[] { 20m, 0m }, daten.ArtikelPositionen.Select(x => x.GesamtRabattBetrag).ToArray());
            Assert.True(daten.Dokument.HatRabatt);
            Assert.False(daten.Dokument.HatZuOderAbschlag);

            Assert.Equal(230m, daten.Summen.GesamtNettoBetrag);
            Assert.Equal(37.7m, daten.Summen.GesamtMwStBetrag);
            Assert.Equal(267.7m, daten.Summen.GesamtBruttoBetrag);
            Assert.Equal(new[] { 0.07m, 0.19m }, daten.Summen.UStListe.Select(x => x.Prozent).ToArray());
            Assert.Equal(new[] { 50m, 180m }, daten.Summen.UStListe.Select(x => x.Summe).ToArray());
            Assert.Equal(new[] { 3.5m, 34.2m }, daten.Summen.UStListe.Select(x => x.Betrag).ToArray());
            Assert.Null(daten.Summen.USt1Summe);
            Assert.Equal(50m, daten.Summen.USt2Summe);
            Assert.Equal(34.2m, daten.Summen.USt3Betrag);

            // The report takes the sender from the settings and the PDF data and its name from
            // the document.
            Assert.Equal(einstellung.Absender, report.Parameters["Absender"].Value);
            Assert.Equal("Wartung", report.ExportOptions.Pdf.DocumentOptions.Subject);
            Assert.Equal("RE 12_2020", report.Name);
        }

        [Fact]
        public void AGrossPricedPositionPrintsItsNetAndGrossUnitPrice()
        {
            var einstellung = CacheState.Load(true);
            einstellung.Mwst1 = 0m;
            einstellung.Mwst2 = 0.07m;
            einstellung.Mwst3 = 0.19m;
            var dok = Dokument.CreateDokument(Guid.NewGuid(), string.Empty, string.Empty, string.Empty, string.Empty);
            dok.Typ = (int)DokumentTyp.Rechnung;
            dok.Positionen.Add(PositionTests.Pos(1, 119m, 1, 0.19m, pBrutto: true));

            var position = dok.GenerateReportDokument(true, EinstellungCache.ProduktListe, pGenerateZahlungen: false).ArtikelPositionen.Single();

            Assert.Equal(100m, position.NettoPreis);
            Assert.Equal(119m, position.BruttoPreis);
        }
    }
}
