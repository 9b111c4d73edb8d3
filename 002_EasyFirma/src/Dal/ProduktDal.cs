/*
 * Creates, lists and deletes products, and each call uses its own DalContainer context. Generate
 * draws the next product number from the first settings row, raises that counter and fills
 * defaults from EinstellungCache. Delete recomputes the counter from the highest remaining number,
 * keeping it one above the largest existing product number. Read returns all products sorted by
 * name after stamping an order index on each.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;
using EasyFirma.Konfig;

namespace EasyFirma.Dal
{
    public class ProduktDal
    {
        /// <summary>
        /// Builds a product numbered with the current counter, using cached stock and tax defaults.
        /// When pOriginal is given, its fields, supplier links and picture replace those defaults.
        /// Only pSaveToDB true stores the product and the raised counter.
        /// </summary>
        public static Produkt Generate(bool pSaveToDB = true, Produkt pOriginal = null)
        {
            Produkt produkt;

            using (var entities = new DalContainer())
            {

                var einstellungen = entities.Einstellungen.FirstOrDefault();

                produkt = Produkt.CreateProdukt(Guid.NewGuid(), DateTime.Now);
                produkt.Nummer = einstellungen.Produktnummer;
                produkt.Registerdatum = DateTime.Now;
                // Name and Nummer use the counter before it is raised, so with Produktnummer 10
                // the product gets number 10 and the counter becomes 11.
                produkt.Name = DalHelpers.MakeName(einstellungen.Produkttext, einstellungen.Produktnummer, DateTime.Now);
                produkt.Ust = EinstellungCache.StandardMwst;
                produkt.Verfügbar = true;

                einstellungen.Produktnummer = einstellungen.Produktnummer + 1;

                produkt.Lager = EinstellungCache.UsesLagerDefault;
                produkt.Bestand = EinstellungCache.BestandDefault;
                produkt.Minimalbestand = EinstellungCache.MinimalbestandDefault;
                produkt.Maximalbestand = EinstellungCache.MaximalbestandDefault;

                if (pOriginal != null)
                {
                    // Attaching makes the detached original part of this context so its
                    // Lieferanten can be read and linked here.
                    entities.Attach(pOriginal);

                    // A copy is named by prefixing the original's name, which replaces the name
                    // generated from the settings text.
                    produkt.Name = "Kopie von " + pOriginal.Name;
                    produkt.Kategorie = pOriginal.Kategorie;
                    produkt.Einheit = pOriginal.Einheit;
                    produkt.Nettopreis = pOriginal.Nettopreis;
                    produkt.Ust = pOriginal.Ust;
                    produkt.Barcode = pOriginal.Barcode;
                    produkt.Kommentar = pOriginal.Kommentar;
                    produkt.Beschreibung = pOriginal.Beschreibung;
                    produkt.Lager = pOriginal.Lager;
                    produkt.Bestand = pOriginal.Bestand;
                    produkt.Minimalbestand = pOriginal.Minimalbestand;
                    produkt.Maximalbestand = pOriginal.Maximalbestand;
                    produkt.Minimalpreis = pOriginal.Minimalpreis;
                    produkt.Maximalpreis = pOriginal.Maximalpreis;
                    produkt.Maximalerrabatt = pOriginal.Maximalerrabatt;
                    produkt.Einkaufspreis = pOriginal.Einkaufspreis;

                    // ToList takes a fixed snapshot before the loop, so the iteration does not run
                    // over a live collection while links are added; the suppliers are linked, not
                    // duplicated.
                    pOriginal.Lieferanten.ToList().ForEach(x => produkt.Lieferanten.Add(x));
                    
                    produkt.Feld1 = pOriginal.Feld1;
                    produkt.Feld2 = pOriginal.Feld2;
                    produkt.Feld3 = pOriginal.Feld3;
                    produkt.Feld4 = pOriginal.Feld4;
                    produkt.Feld5 = pOriginal.Feld5;

                    produkt.Zahl1 = pOriginal.Zahl1;
                    produkt.Zahl2 = pOriginal.Zahl2;
                    produkt.Zahl3 = pOriginal.Zahl3;
                    produkt.Zahl4 = pOriginal.Zahl4;
                    produkt.Zahl5 = pOriginal.Zahl5;

                    produkt.Bild = pOriginal.Bild;
                }

                // Without pSaveToDB nothing is saved, so the raised counter is dropped with the
                // context and the same number is handed out again on the next call.
                if (pSaveToDB)
                {
                    entities.Produkte.AddObject(produkt);
                    entities.SaveChanges();
                }

                EinstellungCache.Refresh();
            }

            return produkt;
        }

        /// <summary>
        /// Loads every product, assigns SortId in descending number order so the highest number
        /// gets 0, and returns the list sorted by Name.
        /// </summary>
        public static IList<Produkt> Read(string pEmpty)
        {
            List<Produkt> sortedList;

            using (var entities = new DalContainer())
            {
                var temp = entities.Produkte.Select(x => x).OrderByDescending(x => x.Nummer)
                                   .ToList();

                var count = 0;

                sortedList = new List<Produkt>(temp.Count);
                foreach (Produkt t in temp)
                {
                    sortedList.Add(t);
                    t.SortId = count++;
                }

                return sortedList.OrderBy(x => x.Name).ToList();
            }
        }

        /// <summary>
        /// Deletes the product with the given ID if present, then rebuilds the product counter from
        /// the remaining rows. Here the settings row and the counter check come before the product
        /// lookup.
        /// </summary>
        public static void Delete(Produkt produkt)
        {
            using (var entities = new DalContainer())
            {
                var einstellungen = entities.Einstellungen.First();

                // When the product holds the last issued number, the counter is lowered by one: a
                // counter of 11 and product number 10 gives 10.
                if ((einstellungen.Produktnummer - 1) == produkt.Nummer)
                    einstellungen.Produktnummer = einstellungen.Produktnummer - 1;

                var produktFromDb = entities.Produkte.FirstOrDefault(x => x.ID == produkt.ID);

                if (produktFromDb != null)
                {
                    // Clearing Positionen and Lieferanten removes the product's links before the
                    // row is deleted.
                    produktFromDb.Positionen.Clear();
                    produktFromDb.Lieferanten.Clear();

                    entities.Produkte.DeleteObject(produktFromDb);
                }

                // Saving here commits the deletion, so the query below sees only the remaining
                // products.
                entities.SaveChanges();

                var highestProdukt = entities.Produkte.OrderByDescending(x => x.Nummer).FirstOrDefault();

                if (highestProdukt != null)
                {
                    // The counter is finally set one above the highest remaining number, so with 3
                    // and 8 left it becomes 9; an empty table restarts it at 1, and the second
                    // save stores that value.
                    einstellungen.Produktnummer = highestProdukt.Nummer + 1;
                }
                else
                {
                    einstellungen.Produktnummer = 1;
                }

                entities.SaveChanges();
            }
        }
    }
}
