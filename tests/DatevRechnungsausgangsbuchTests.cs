/*
 * The outgoing-invoice ledger (DatevRechnungsausgangsbuch.WriteToFile) of three documents, as the
 * documents screen writes it for the selected rows.
 */
using System;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Text;
using System.Threading;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;
using Xunit;

namespace EasyFirma.Tests
{
    /// <summary>
    /// Shares the non-parallel EinstellungCache collection, because CacheState.Load below
    /// overwrites the static cache that other test classes in the collection also fill.
    /// </summary>
    [Collection("EinstellungCache")]
    public class DatevRechnungsausgangsbuchTests
    {
        /// <summary>
        /// Builds an invoice-type document with a fixed address and subject. The VAT is always 20 %
        /// of the net amount, and the next reminder date is 14 days after the document date, so
        /// 01.03.2020 gives 15.03.2020 in the column after the subject.
        /// </summary>
        private static DokumentViewItem Rechnung(int pNummer, string pFirma, string pNachname, string pVorname, decimal pNetto, DateTime pDatum, DateTime? pZahldatum)
        {
            var dok = Dokument.CreateDokument(Guid.NewGuid(), string.Empty, string.Empty, string.Empty, string.Empty);
            dok.Typ = (int)DokumentTyp.Rechnung;
            dok.Nummer = pNummer;
            dok.Datum = pDatum;
            dok.Nextmahnung = pDatum.AddDays(14);
            dok.Zahldatum = pZahldatum;
            dok.Firma = pFirma;
            dok.Nachname = pNachname;
            dok.Vorname = pVorname;
            dok.AdrStrasse = "Ring 5";
            dok.AdrPlz = "1010";
            dok.AdrOrt = "Wien";
            dok.Betreff = "Wartung";
            dok.Netto = pNetto;
            dok.Ust = pNetto * 0.2m;
            return new DokumentViewItem(dok);
        }

        [Fact]
        public void WritesTheHeaderAndOneLinePerDocument()
        {
            // Resets the static cache to a net-price settings row with empty lists, so whatever is
            // read during the write does not depend on an earlier test.
            CacheState.Load(false);
            var file = Path.GetTempFileName();
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Under de-AT the expected amounts use a decimal comma and dates read dd.MM.yyyy;
                // the finally block restores the caller's culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-AT");
                DatevRechnungsausgangsbuch.WriteToFile(file, new[]
                {
                    Rechnung(17, "Kunde AG", null, null, 1000m, new DateTime(2020, 3, 1), new DateTime(2020, 3, 10)),
                    Rechnung(18, null, "Huber", "Anna", 99.5m, new DateTime(2020, 3, 2), null),
                    Rechnung(19, "Maier; Partner", null, null, 10m, new DateTime(2020, 3, 3), null)
                }.ToList());

                // The header contains "Währung", so the file is read back with Encoding.Default,
                // the encoding the StartsWith check depends on.
                var lines = File.ReadAllLines(file, Encoding.Default);
                // One header line plus exactly one line per document, with no extra trailing
                // record.
                Assert.Equal(4, lines.Length);
                Assert.StartsWith("\"Währung\";\"VorzBetrag\";\"RechNr\";\"Belegdatum\";", lines[0]);
                // The amount is gross with two decimals: 1000 + 200 = 1200,00. The company name
                // fills the name column, the address is joined as "Street, ZIP Town", and the
                // payment date comes last.
                Assert.Equal("EUR;1200,00;17;01.03.2020;;Kunde AG;Ring 5, 1010 Wien;;;;;Wartung;15.03.2020;10.03.2020", lines[1]);
                // Without a company the name is surname then first name, and 99.5 + 19.9 gives
                // 119,40. A null payment date leaves the last column empty but still present.
                Assert.Equal("EUR;119,40;18;02.03.2020;;Huber Anna;Ring 5, 1010 Wien;;;;;Wartung;16.03.2020;", lines[2]);
                // A semicolon in a text field is quoted, so the columns stay in place.
                Assert.Equal("EUR;12,00;19;03.03.2020;;\"Maier; Partner\";Ring 5, 1010 Wien;;;;;Wartung;17.03.2020;", lines[3]);
            }
            finally
            {
                // Runs even when an assertion fails, so the changed culture does not leak into
                // later tests and the temp file is removed.
                Thread.CurrentThread.CurrentCulture = culture;
                File.Delete(file);
            }
        }
    }
}
