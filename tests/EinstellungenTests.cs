/*
 * The jobs of the settings, reports and start screens that run outside their WPF classes: the
 * e-mail text of the preview with its placeholders filled from the print data, the chart of
 * accounts as the settings keep it in EinstellungCache, and the list of report templates in the
 * template folder set in the settings. The screens themselves (SettingsUserControl with its
 * chart-of-accounts zip, the database change and the dunning levels, ReportsUserControl's data
 * source, StartUserControl's tiles) are WPF UserControls, which Mono cannot load.
 */
using System;
using System.IO;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.Reports;
using Xunit;

namespace EasyFirma.Tests
{
    [Collection("EinstellungCache")]
    public class EinstellungenTests
    {
        [Fact]
        public void MailTextPlaceholdersAreFilledFromThePrintData()
        {
            var einstellung = CacheState.Load(false);
            einstellung.Mwst1 = 0m;
            einstellung.Mwst2 = 0.1m;
            einstellung.Mwst3 = 0.2m;
            var dok = Dokument.CreateDokument(Guid.NewGuid(), string.Empty, string.Empty, string.Empty, string.Empty);
            dok.Typ = (int)DokumentTyp.Rechnung;
            dok.Name = "RE 7/2020";
            dok.Firma = "Kunde AG";
            dok.Positionen.Add(PositionTests.Pos(1, 50m, 2, 0.2m));
            var daten = dok.GenerateReportDokument(true, EinstellungCache.ProduktListe, pGenerateZahlungen: false);

            // As the preview's mail does it: the document's fields first, then the customer's,
            // the totals and the dunning data, so [Name] is the document's name.
            var text = "[Typ] [Name] für [Firma] über [GesamtBruttoBetrag], [Unbekannt]".ReplaceText(daten.Dokument);
            text = text.ReplaceText(daten.Kunde, daten.Summen, daten.Mahnung);

            Assert.Equal(string.Format("Rechnung RE 7/2020 für Kunde AG über {0:n2}, [Unbekannt]", 120m), text);
        }

        [Fact]
        public void ChartOfAccountsKeptOneEntryALineIsOfferedAsAList()
        {
            CacheState.Load(false);

            // The settings screen's Save keeps the lines of a chart-of-accounts box with ";"
            // between them.
            EinstellungCache.KontenplanAusgaben = string.Join(Environment.NewLine, "Wareneinkauf (5000)", " Büromaterial (7600) ", "").Replace(Environment.NewLine, ";");

            Assert.Equal(new[] { "Wareneinkauf (5000)", "Büromaterial (7600)" }, EinstellungCache.KontenplanAusgabenList);
            Assert.Equal("Wareneinkauf (5000)" + Environment.NewLine + "Büromaterial (7600)", EinstellungCache.KontenplanAusgabenStr);
        }

        [Fact]
        public void ReportsAreTheReportTemplatesOfTheTemplateFolderSetInTheSettings()
        {
            CacheState.Load(false);
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            try
            {
                foreach (var name in new[] { "Report-Umsatz.repx", "Report-Kunden.repx", "StandardVorlage-Rechnung.repx" })
                {
                    File.WriteAllText(Path.Combine(folder, name), string.Empty);
                }
                EinstellungCache.VorlagenVerzeichnisPfad = folder;

                Assert.Equal(new[] { "Report-Kunden", "Report-Umsatz" }, ReportHelper.GetDokumentReports());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
