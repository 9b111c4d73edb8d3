/*
 * The jobs of the settings, reports and start screens that run outside their WPF classes: the
 * e-mail text of the preview with its placeholders filled from the print data, the chart of
 * accounts as the settings keep it in EinstellungCache, the list of report templates in the
 * template folder set in the settings, and the settings row that the schema script inserts for the
 * first-run setup and the settings screen. The screens themselves (SettingsUserControl with its
 * chart-of-accounts zip, the database change and the dunning levels, ReportsUserControl's data
 * source, StartUserControl's tiles) are WPF UserControls, which Mono cannot load.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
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

        [Fact]
        public void SettingsRowOfTheSchemaScriptHoldsWhatTheSetupAndTheSettingsScreenRead()
        {
            // The row that the shipped Database/FakturaPlusDatabase.sqlce inserts, value by column.
            var programm = AppDomain.CurrentDomain.BaseDirectory;
            var script = File.ReadAllText(Path.Combine(programm, "Database", "FakturaPlusDatabase.sqlce"));
            var insert = Regex.Match(script, @"INSERT INTO \[Einstellungen\] \(\[ID\], (.*)\) VALUES \(NEWID\(\), (.*)\)");
            var spalten = insert.Groups[1].Value.Split(',');
            var werte = insert.Groups[2].Value.Split(',');
            Assert.Equal(spalten.Length, werte.Length);
            var einstellung = CacheState.Load(false);
            for (var i = 0; i < spalten.Length; i++)
            {
                var property = typeof(Einstellung).GetProperty(spalten[i].Trim(' ', '[', ']'));
                var typ = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                var wert = werte[i].Trim(' ', '\'');
                property.SetValue(einstellung, typ == typeof(bool) ? wert == "1" : Convert.ChangeType(wert, typ, CultureInfo.InvariantCulture));
            }

            // The first-run setup has not run; its "Weiter" takes "-Schweiz" out of the document
            // types' templates, or sets the Swiss one, and both are in the folder Vorlagen beside the program.
            Assert.False(EinstellungCache.StartedFirstTime);
            var vorlagen = new[] { einstellung.AngebotVorlagePfad, einstellung.RechnungVorlagePfad, einstellung.AuftragVorlagePfad,
                einstellung.GutschriftVorlagePfad, einstellung.LieferscheinVorlagePfad };
            Assert.All(vorlagen, x => Assert.Equal("StandardVorlage.repx", x.Replace("-Schweiz", "")));
            Assert.True(File.Exists(Path.Combine(programm, "Vorlagen", "StandardVorlage.repx")));
            Assert.True(File.Exists(Path.Combine(programm, "Vorlagen", "StandardVorlage-Schweiz.repx")));

            // The settings screen shows these numbers as text and its Save parses each back; the
            // values are those InitEinstellungen and the EinstellungCache getters give.
            Assert.Equal(new int?[] { 10, 2, 2, 1, 1, 1, 1, 1, 1, 1 }, new[] { einstellung.FontSize, einstellung.Nachkommastellen,
                einstellung.MengeNachkommastellen, einstellung.Angebotnummer, einstellung.Rechnungnummer, einstellung.Auftragnummer,
                einstellung.Lieferscheinnummer, einstellung.Gutschriftnummer, einstellung.Kundennummer, einstellung.Produktnummer });
            Assert.Equal(new decimal?[] { 0m, 0.07m, 0.19m }, new[] { einstellung.Mwst1, einstellung.Mwst2, einstellung.Mwst3 });
            Assert.Equal(2, EinstellungCache.StandardMwstIndex);
            Assert.Equal(new object[] { "€", "de-DE", true }, new object[] { einstellung.Waehrung, einstellung.Kultur, einstellung.VerrechneMwst });
        }
    }
}
