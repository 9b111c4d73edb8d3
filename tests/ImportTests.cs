/*
 * The import wizard's mapping without its WPF pages: a shipped CSV sample read by DelimitedTextReader (as
 * PreviewDataPage does), the fields from the resources with same-named columns assigned (as
 * MapFieldsPage.DataBind and BtnAutoClick do), and each row written into a new entity through
 * SetPropertyWert (the loop of KundenImportPage/ProdukteImportPage.WorkerDoWork, which needs WPF and
 * a database and is repeated here).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using EasyFirma.Dal;
using EasyFirma.Import.Providers;
using EasyFirma.Konfig;
using EasyFirma.Restext;
using Xunit;

namespace EasyFirma.Tests
{
    public class ImportTests
    {
        private static List<T> Importieren<T>(string pBeispiel, ResourceManager pResource, Func<T> pNeu, bool pIgnoreErrors = false)
        {
            // The samples are copied beside the tests (GetImportBeispielPath would name xunit's shadow copy).
            var data = DelimitedTextReader.ReadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ImportBeispiele", pBeispiel), ";");
            var columns = data.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToList();
            var mapping = ImportHelper.GetProperties(typeof(T), pResource);
            foreach (var item in mapping.Where(x => columns.Contains(x.DisplayName)))
            {
                item.Field = item.DisplayName;
            }

            var result = new List<T>();
            foreach (DataRow row in data.Rows)
            {
                var entity = pNeu();
                foreach (var item in mapping.Where(x => !string.IsNullOrEmpty(x.Field) && row[x.Field] != DBNull.Value))
                {
                    entity.SetPropertyWert(item.Name, row[item.Field], pIgnoreErrors);
                }
                result.Add(entity);
            }
            return result;
        }

        private static void MitKultur(string pName, Action pAction)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(pName);
                pAction();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void KundenBeispielWirdAufKundenAbgebildet()
        {
            var kunden = Importieren("Kunden.csv", KundenResource.ResourceManager, () => Kunde.CreateKunde(Guid.NewGuid(), DateTime.Now));

            Assert.Equal(2, kunden.Count);
            Assert.Equal(1, kunden[0].Nummer);
            Assert.Equal("Holzbau Berger GmbH", kunden[0].Firma);
            Assert.Equal("Ing.", kunden[0].Titel);
            Assert.Equal("Annenstraße 12", kunden[0].AdrStrasse);
            Assert.Equal("8010", kunden[0].AdrPlz);
            Assert.Equal("Österreich", kunden[0].AdrLand);
            Assert.Equal("ATU12345678", kunden[0].Uid);
            Assert.Equal(2, kunden[1].Nummer);
            Assert.Equal(string.Empty, kunden[1].Firma);
            Assert.Equal("Wagner", kunden[1].Nachname);
            Assert.Equal("maria.wagner@example.at", kunden[1].Email);

            // A text that is no number stops the import, unless errors are ignored: then the
            // field keeps its value and the rest of the row is taken.
            var kunde = kunden[0];
            var ex = Assert.Throws<Exception>(() => kunde.SetPropertyWert("Nummer", "A-42", false));
            Assert.Contains("A-42", ex.Message);
            kunde.SetPropertyWert("Nummer", "A-42", true);
            Assert.Equal(1, kunde.Nummer);
        }

        [Fact]
        public void ProdukteBeispielFuelltPreiseUndMaximalpreis()
        {
            MitKultur("de-AT", () =>
            {
                var produkte = Importieren("Produkte.csv", ProdukteResource.ResourceManager, () => Produkt.CreateProdukt(Guid.NewGuid(), DateTime.Now));

                Assert.Equal("Beratung", produkte[0].Name);
                Assert.Equal(90m, produkte[0].Nettopreis);
                Assert.Equal(0.2m, produkte[0].Ust);
                Assert.Equal(80m, produkte[0].Minimalpreis);
                Assert.Equal(120m, produkte[0].Maximalpreis);
                Assert.Equal(12.5m, produkte[1].Nettopreis);
                Assert.Null(produkte[1].Maximalpreis);
            });
        }
    }
}
