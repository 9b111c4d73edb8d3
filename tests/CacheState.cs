/*
 * Puts settings and cached lists into EinstellungCache the way a load from the database would, so
 * that code reading the cache runs on entity objects in memory (no ObjectContext opens under Mono);
 * settings set by an earlier test and not saved are dropped.
 * Tests that use it share one collection, because the cache is static.
 */
using System.Collections.Generic;
using System.Reflection;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using Xunit;

namespace EasyFirma.Tests
{
    [CollectionDefinition("EinstellungCache", DisableParallelization = true)]
    public class EinstellungCacheCollection
    {
    }

    internal static class CacheState
    {
        private static FieldInfo Field(string pName)
        {
            return typeof(EinstellungCache).GetField(pName, BindingFlags.Static | BindingFlags.NonPublic);
        }

        /// <summary>
        /// A settings row with prices entered net or gross, and the given name/value settings.
        /// </summary>
        public static Einstellung Load(bool pPreiseSindBrutto, params Einstellung2[] pWerte)
        {
            var einstellung = Einstellung.CreateEinstellung(System.Guid.NewGuid());
            einstellung.PreiseSindBrutto = pPreiseSindBrutto;
            Field("_einstellungsCache").SetValue(null, einstellung);
            Field("_einstellung2Cache").SetValue(null, pWerte);
            ((List<Einstellung2>)Field("_einstellung2CacheChange").GetValue(null)).Clear();
            Field("_dokumenteListe").SetValue(null, new List<Dokument>());
            Field("_kundenListe").SetValue(null, new List<Kunde>());
            Field("_buchungenListe").SetValue(null, new List<Buchung>());
            Field("_positonenListe").SetValue(null, new List<Position>());
            return einstellung;
        }

        public static void AddDokument(Dokument pDokument)
        {
            ((List<Dokument>)Field("_dokumenteListe").GetValue(null)).Add(pDokument);
        }
    }
}
