/*
 * Tests of what the customers and products screens run without WPF or a database: the search over
 * customers (entities as the documents screen holds them, and the customers screen's rows), the
 * search over products, and a product's list price in gross and net mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;
using Xunit;

namespace EasyFirma.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel. These tests share EinstellungCache
    /// state with the other tests of the collection through CacheState.Load.
    /// </summary>
    [Collection("EinstellungCache")]
    public class KundenProdukteTests
    {
        /// <summary>
        /// A null company name makes the customer "Privat", and the Firma stays null. Any other
        /// value, even an empty one, makes it "Firma".
        /// </summary>
        private static Kunde NeuerKunde(int pNummer, string pFirma, string pNachname, string pPlz, string pOrt)
        {
            var kunde = Kunde.CreateKunde(Guid.NewGuid(), DateTime.Now);
            kunde.Nummer = pNummer;
            kunde.Typ = pFirma != null ? "Firma" : "Privat";
            kunde.Firma = pFirma;
            kunde.Nachname = pNachname;
            kunde.AdrPlz = pPlz;
            kunde.AdrOrt = pOrt;
            return kunde;
        }

        /// <summary>
        /// The numbers are sorted, so the assertions do not depend on the order the search returns.
        /// They are cast to int? to compare with the expected arrays.
        /// </summary>
        private static int?[] Nummern(IEnumerable<Kunde> pKunden)
        {
            return pKunden.Select(x => (int?)x.Nummer).OrderBy(x => x).ToArray();
        }

        [Fact]
        public void KundenSucheFindetNachNameOrtUndNummer()
        {
            // Puts EinstellungCache into a known state before searching.
            CacheState.Load(false);
            var kunden = new List<Kunde>
            {
                NeuerKunde(7, "Holzbau Berger", null, "8010", "Graz"),
                NeuerKunde(12, null, "Wagner", "4020", "Linz"),
                NeuerKunde(30, "Bäckerei Linzer", null, "1010", "Wien"),
            };

            // The match ignores case: "wagner" finds the last name Wagner.
            Assert.Equal(new int?[] { 12 }, Nummern(Helpers.SearchInKunden("wagner", kunden)));
            // Spaces around the term are ignored: " Graz " still finds the city Graz.
            Assert.Equal(new int?[] { 7 }, Nummern(Helpers.SearchInKunden(" Graz ", kunden)));
            // The search finds text inside words and across fields: "linz" hits Wagner's city Linz
            // and the company name Bäckerei Linzer.
            Assert.Equal(new int?[] { 12, 30 }, Nummern(Helpers.SearchInKunden("linz", kunden)));
            Assert.Equal(new int?[] { 12 }, Nummern(Helpers.SearchInKunden("12", kunden)));
            // An empty term returns every customer; a term that matches nothing returns an empty
            // result.
            Assert.Equal(new int?[] { 7, 12, 30 }, Nummern(Helpers.SearchInKunden("", kunden)));
            Assert.Empty(Helpers.SearchInKunden("Salzburg", kunden));

            // The customers screen searches its rows, built from the same customers, alike.
            var zeilen = kunden.Select(x => new KundenViewItem(x)).ToList();
            Assert.Equal(new int?[] { 12, 30 }, Helpers.SearchInKunden("LINZ", zeilen).Select(x => x.Nummer).OrderBy(x => x).ToArray());
            // The customer number is searched as text, so "30" finds customer 30.
            Assert.Equal(new int?[] { 30 }, Helpers.SearchInKunden("30", zeilen).Select(x => x.Nummer).ToArray());
        }

        [Fact]
        public void ProduktSucheFindetNachNameKategorieUndArtikelnummer()
        {
            var schraube = Produkt.CreateProdukt(Guid.NewGuid(), DateTime.Now);
            schraube.Nummer = 1;
            schraube.Name = "Schraube M4";
            schraube.Kategorie = "Kleinteile";
            var mutter = Produkt.CreateProdukt(Guid.NewGuid(), DateTime.Now);
            mutter.Nummer = 2;
            mutter.Name = "Mutter M4";
            mutter.Artikelnummer = "A-77";
            var produkte = new[] { schraube, mutter };

            // Results keep the input order, which is why these asserts compare without sorting.
            Assert.Equal(new[] { schraube, mutter }, Helpers.SearchInProdukte("m4", produkte).ToArray());
            Assert.Equal(new[] { schraube }, Helpers.SearchInProdukte("kleinteile", produkte).ToArray());
            Assert.Equal(new[] { mutter }, Helpers.SearchInProdukte("A-77", produkte).ToArray());
        }

        [Fact]
        public void ProduktPreisIstBruttoOderNettoNachEinstellung()
        {
            var produkt = Produkt.CreateProdukt(Guid.NewGuid(), DateTime.Now);
            produkt.Nettopreis = 84.03m;
            produkt.Ust = 0.19m;

            CacheState.Load(false);
            // Load(false) is net mode, so Preis is the net price. Bruttopreis is 84.03 × 1.19 =
            // 99.9957, shown rounded to 100.00.
            Assert.Equal(84.03m, produkt.Preis);
            Assert.Equal(100.00m, produkt.Bruttopreis);

            // Load(true) switches to gross mode, so the same product now gives its gross price,
            // 100.00.
            CacheState.Load(true);
            Assert.Equal(100.00m, produkt.Preis);

            // Without a VAT rate the gross price is the net price; without a price there is none.
            produkt.Ust = null;
            // Still in gross mode, but with no VAT rate the price falls back to the net 84.03.
            Assert.Equal(84.03m, produkt.Preis);
            produkt.Nettopreis = null;
            Assert.Null(produkt.Preis);
        }
    }
}
