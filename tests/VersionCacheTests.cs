/*
 * The edition and feature switches that VersionCache.CheckFeatures derives from a licence, with the
 * licence stand-in, which refuses every code: no evaluation licence and no feature; and the usage
 * report that UsageReporter sends with the edition (the stand-in writes it to standard error).
 */
using System;
using System.IO;
using EasyFirma.Konfig;
using LogicNP.CryptoLicensing;
using Xunit;

namespace EasyFirma.Tests
{
    [Collection("Standardfehler")]
    public class VersionCacheTests
    {
        [Fact]
        public void RefusedLicenceGivesStandardWithoutExtrasAndClearsThoseOfAnEarlierLicence()
        {
            VersionCache.UsesBestellungen = true;
            VersionCache.HasCsvImport = true;
            VersionCache.HasErbBund = true;
            VersionCache.HasZahlungen = true;

            VersionCache.CheckFeatures(new CryptoLicense { LicenseCode = "ABCD-1234" });

            Assert.Equal(VersionCodes.Standard, VersionCache.VersionCode);
            Assert.Equal(0, VersionCache.RemainingDay);
            Assert.False(VersionCache.UsesBestellungen);
            Assert.False(VersionCache.HasCsvImport);
            Assert.False(VersionCache.HasErbBund);
            // Standard hides suppliers, stock and the extra fields.
            Assert.False(VersionCache.UsesLieferanten);
            Assert.False(VersionCache.UsesLager);
            Assert.False(VersionCache.UsesFelder);
            // Only an evaluation licence sets the payments switch; nothing clears it.
            Assert.True(VersionCache.HasZahlungen);
        }

        [Fact]
        public void UsageReportNamesTheFeatureEditionAndProgramVersion()
        {
            var licence = new CryptoLicense();
            VersionCache.CheckFeatures(licence);
            UsageReporter.Init(licence);
            var error = Console.Error;
            var captured = new StringWriter();
            Console.SetError(captured);
            try
            {
                Assert.True(UsageReporter.LogSync("Gestartet"));
            }
            finally
            {
                Console.SetError(error);
            }

            var line = captured.ToString();
            Assert.StartsWith("UsageReport Gestartet: ", line);
            Assert.Contains("ProduktVersion=Standard;", line);
            Assert.Contains("AssemblyVersion=Version " + typeof(VersionCache).Assembly.GetName().Version.ToString(3), line);
        }
    }
}
