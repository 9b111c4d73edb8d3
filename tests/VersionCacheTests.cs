/*
 * The edition and feature switches that VersionCache.CheckFeatures derives from a licence, with the
 * licence stand-in, which refuses every code: no evaluation licence and no feature.
 */
using EasyFirma.Konfig;
using LogicNP.CryptoLicensing;
using Xunit;

namespace EasyFirma.Tests
{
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
    }
}
