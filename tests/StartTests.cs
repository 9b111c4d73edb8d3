/*
 * The program's start as far as it runs without WPF. The routing by licence state lies in App,
 * StartPage and EnterLicenceControl, which Mono cannot load (WPF types), so it is not tested here;
 * what the start rests on outside them is: the link time App checks (exit -17 when it lies in the
 * future), the version that DbHelpers.UpdateDB compares with the marker of a database made from
 * the schema script, and the charts of accounts that the first-run setup (KonfigPage) loads.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using EasyFirma.Konfig;
using Xunit;

namespace EasyFirma.Tests
{
    public class StartTests
    {
        private static string Beside(params string[] pTeile)
        {
            return Path.Combine(new[] { AppDomain.CurrentDomain.BaseDirectory }.Concat(pTeile).ToArray());
        }

        [Fact]
        public void ProgramCarriesItsLinkTimeSoTheStartCheckPassesIt()
        {
            var exe = typeof(VersionCache).Assembly.Location;
            // Read as App.RetrieveLinkerTimestamp reads it: the PE header's TimeDateStamp.
            var b = new byte[2048];
            using (var s = File.OpenRead(exe))
            {
                s.Read(b, 0, b.Length);
            }
            int i = BitConverter.ToInt32(b, 60);
            var linkTimeUtc = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(BitConverter.ToInt32(b, i + 8));

            Assert.True(linkTimeUtc <= DateTime.UtcNow, "link time in the future: " + linkTimeUtc);
            Assert.True(linkTimeUtc > File.GetLastWriteTimeUtc(exe).AddDays(-1), "no link time: " + linkTimeUtc);
        }

        [Fact]
        public void NewDatabaseFromTheScriptIsAtTheProgramsVersionSoNoUpgradeScriptRuns()
        {
            var script = File.ReadAllText(Beside("Database", "FakturaPlusDatabase.sqlce"));
            var marker = new Version(Regex.Match(script, @"'([0-9.]+)', 'UpdateDBVersion'").Groups[1].Value);

            // UpdateDB's last upgrade script is 2-14-1; a marker below it would ask for that file.
            Assert.True(marker >= new Version(2, 14, 1), marker.ToString());
            Assert.Equal(marker.ToString(3), Helpers.GetVersion().ToString(3));
        }

        [Theory]
        [InlineData("Kontenplan-Deutschland.zip", "Nebenkosten des Geldverkehrs (4970)", "Umsatzsteuer 19% (1776)")]
        [InlineData("Kontenplan-Österreich.zip", "Gebühren (7790)", "Umsatzsteuer 20% (3500)")]
        public void ChartOfAccountsHoldsEveryListTheSetupReads(string pDatei, string pGebuehren, string pUmsatzsteuer)
        {
            // ExtractZip opens the package for writing too, so it reads a copy.
            var zip = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            File.Copy(Beside("ImportBeispiele", pDatei), zip);
            try
            {
                var plan = ZipHelper.ExtractZip(zip);

                foreach (var name in new[] { "Ertrag.txt", "ErtragSonstige.txt", "Zahlungsmittel.txt", "Privatkonten.txt",
                    "Gutschrift.txt", "Gebühren.txt", "VerbindlichkeitenGutschrift.txt", "Buchungen.txt",
                    "Forderungen.txt", "Umsatzssteuer.txt", "Vorsteuer.txt", "Ausgaben.txt" })
                {
                    Assert.True(plan.ContainsKey(name), name);
                }
                Assert.Equal(pGebuehren, plan["Gebühren.txt"]);
                // One account a line, as the setup joins them with ";".
                Assert.Equal(pUmsatzsteuer, plan["Umsatzssteuer.txt"].Split(new[] { "\r\n" }, StringSplitOptions.None)[0]);
            }
            finally
            {
                File.Delete(zip);
            }
        }
    }
}
