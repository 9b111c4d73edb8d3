/*
 * The editions of the program and the licence features that select them. VersionCache.CheckFeatures
 * sets the edition from the features a licence carries (CryptoLicense.IsFeaturePresent takes the
 * feature's number); the screens show or hide their parts by the edition. Demo is the edition of an
 * evaluation licence and the value before CheckFeatures has run.
 */
namespace EasyFirma.Konfig
{
    public enum VersionCodes
    {
        Demo,
        Basic,
        Standard,
        Premium,
        Ulitmate,
        PremiumUnterlizenzierung,
        PremiumUntermietbetrieb
    }

    /// <summary>
    /// The numbers of the features in a licence code.
    /// </summary>
    public static class EasyFirmaLicenseFeatures
    {
        public const int Premium = 1;
        public const int Ultimate = 2;
        public const int UltimatePlus = 3;
        public const int Basic = 4;
        public const int ErbBund = 5;
    }
}
