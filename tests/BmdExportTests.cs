/*
 * The BMD export of bookings (ExportBmdWindow -> Helpers.CsvExporter). The window's Refresh, which
 * turns the bookings into ExportBmdItem rows, and the grid overload of CsvExporter live in or take
 * WPF types that Mono cannot load; the test therefore hands two rows as Refresh makes them (an
 * expense and an income) to the overload that the grid one calls, in the grid's column order.
 */
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using EasyFirma.Forms;
using EasyFirma.Import;
using EasyFirma.Konfig;
using Xunit;

namespace EasyFirma.Tests
{
    public class BmdExportTests
    {
        private static readonly string[] Spalten =
        {
            "Konto", "Gkto", "Belegnr", "Bucod", "Buchdat", "Belegdat", "Steucod", "Betrag", "Mwst", "Steuer", "Text",
            "Symbol", "Gegenbuchkz", "Verbuchkz"
        };

        [Fact]
        public void WritesTheBmdFieldNamesAndOneLinePerBooking()
        {
            var file = Path.GetTempFileName();
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-AT");
                var ausgabe = new ExportBmdItem
                {
                    Konto = "7400", Gkto = "2800", Belegnr = 1, Buchdat = "20140315", Belegdat = "20140315", Bucod = "2",
                    Steucod = "00", Betrag = -50m, Mwst = "20", Steuer = -10m, Text = "Miete / B1", Symbol = "ER",
                    Gegenbuchkz = "E", Verbuchkz = "A"
                };
                var einnahme = new ExportBmdItem
                {
                    Konto = "4000", Gkto = "2800", Belegnr = 2, Buchdat = "20140401", Belegdat = "20140401", Bucod = "1",
                    Steucod = "03", Betrag = -100.5m, Mwst = "20", Steuer = -20.1m, Text = "Beratung; April / R7",
                    Symbol = "AR", Gegenbuchkz = "E", Verbuchkz = "A"
                };

                Helpers.CsvExporter(file, Spalten, new[] { ausgabe, einnahme }, WizardImportTarget.BMDExport, true);

                var lines = File.ReadAllLines(file, Encoding.Default);
                Assert.Equal(new[]
                {
                    "konto;gkto;belegnr;bucod;buchdat;belegdat;steucod;betrag;mwst;steuer;text;symbol;gegenbuchkz;verbuchkz",
                    "7400;2800;1;2;20140315;20140315;00;-50;20;-10;Miete / B1;ER;E;A",
                    "4000;2800;2;1;20140401;20140401;03;-100,5;20;-20,1;\"Beratung; April / R7\";AR;E;A"
                }, lines);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                File.Delete(file);
            }
        }
    }
}
