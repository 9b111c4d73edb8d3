/*
 * Creates, lists and deletes customer records, and each call uses its own short-lived DalContainer
 * context. Generate takes the next customer number from the first settings row and raises that
 * counter. DeleteKunde later recomputes the counter from the highest number still stored, so the
 * two methods keep the counter one above the largest existing number. Read loads every customer,
 * stamps an order index on each and returns view items sorted for display.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.Dal
{
    public class KundenDal
    {
        /// <summary>
        /// Builds a customer whose number is the current counter value and whose name is made from
        /// the settings text. When original is given, its data fields and product links are copied
        /// over. The record is only stored when pSaveToDB is true.
        /// </summary>
        public static Kunde Generate(bool pSaveToDB = true, Kunde original = null)
        {
            Kunde kunde;

            using (var entities = new DalContainer())
            {
                var einstellungen = entities.Einstellungen.FirstOrDefault();

                kunde = Kunde.CreateKunde(Guid.NewGuid(), DateTime.Now);

                kunde.VerrechneMwst = einstellungen.VerrechneMwst;

                kunde.LiefIstAdr = false;
                kunde.Typ = Enum.GetName(typeof (KundenTyp), KundenTyp.Firma);
                // Name and Nummer are read before the counter is raised, so both use the same
                // value: with Kundennummer 42 the customer gets number 42 and the counter becomes
                // 43.
                kunde.Name = DalHelpers.MakeName(einstellungen.Kundentext, einstellungen.Kundennummer, DateTime.Now);
                kunde.Nummer = einstellungen.Kundennummer;
                kunde.Registerdatum = DateTime.Now;
                // The raised counter exists only in this context; when pSaveToDB is false no
                // SaveChanges runs, so the new value is dropped when the context is disposed and
                // the next call hands out the same number again.
                einstellungen.Kundennummer = einstellungen.Kundennummer + 1;

                if (original != null)
                {
                    // Attaching puts the detached original into this context so its Produkte
                    // collection can be read and linked to the new customer here.
                    entities.Attach(original);

                    // Copying overrides the defaults set above, including Typ, VerrechneMwst and
                    // LiefIstAdr, while Nummer, Name and Registerdatum stay those of the new
                    // record.
                    kunde.Typ = original.Typ;
                    kunde.Gruppe = original.Gruppe;
                    kunde.Firma = original.Firma;
                    kunde.Abteilung = original.Abteilung;
                    kunde.VerrechneMwst = original.VerrechneMwst;
                    kunde.Uid = original.Uid;
                    kunde.Kundenreferenz = original.Kundenreferenz;
                    kunde.Steuernummer = original.Steuernummer;
                    kunde.RabattProzent = original.RabattProzent;

                    kunde.Anrede = original.Anrede;
                    kunde.Vorname = original.Vorname;
                    kunde.Nachname = original.Nachname;
                    kunde.Titel = original.Titel;
                    kunde.Email = original.Email;
                    kunde.Email2 = original.Email2;
                    kunde.Telefon = original.Telefon;
                    kunde.Mobil = original.Mobil;
                    kunde.Fax = original.Fax;
                    kunde.Homepage = original.Homepage;

                    kunde.LiefIstAdr = original.LiefIstAdr;
                    kunde.AdrStrasse = original.AdrStrasse;
                    kunde.AdrPostfach = original.AdrPostfach;
                    kunde.AdrPlz = original.AdrPlz;
                    kunde.AdrOrt = original.AdrOrt;
                    kunde.AdrLand = original.AdrLand;
                    kunde.LiefStrasse = original.LiefStrasse;
                    kunde.LiefPostfach = original.LiefPostfach;
                    kunde.LiefPlz = original.LiefPlz;
                    kunde.LiefOrt = original.LiefOrt;
                    kunde.LiefLand = original.LiefLand;

                    kunde.Kommentar = original.Kommentar;

                    kunde.Feld1 = original.Feld1;
                    kunde.Feld2 = original.Feld2;
                    kunde.Feld3 = original.Feld3;
                    kunde.Feld4 = original.Feld4;
                    kunde.Feld5 = original.Feld5;

                    kunde.Zahl1 = original.Zahl1;
                    kunde.Zahl2 = original.Zahl2;
                    kunde.Zahl3 = original.Zahl3;
                    kunde.Zahl4 = original.Zahl4;
                    kunde.Zahl5 = original.Zahl5;

                    // The products themselves are shared, not duplicated: the copy gets links to
                    // the same Produkt entities.
                    foreach (Produkt produkt in original.Produkte)
                    {
                        kunde.Produkte.Add(produkt);
                    }
                }

                // Adding the customer and saving writes the new record, its product links and the
                // raised counter in a single SaveChanges.
                if (pSaveToDB)
                {
                    entities.Kunden.AddObject(kunde);
                    entities.SaveChanges();
                }

                EinstellungCache.Refresh();
            }

            return kunde;
        }

        /// <summary>
        /// Returns all customers as view items ordered by BezeichnungNummer. Every row is loaded,
        /// and the list is built while the context is still open.
        /// </summary>
        public static IList<KundenViewItem> Read(string pSearch)
        {
            List<KundenViewItem> sortedList;

            using (var entities = new DalContainer())
            {
                var temp = entities.Kunden.Select(x => x).OrderByDescending(x => x.Nummer)
                                   .ToList();

                var count = 0;

                sortedList = new List<KundenViewItem>(temp.Count);
                foreach (Kunde t in temp)
                {
                    sortedList.Add(new KundenViewItem(t));
                    // SortId counts up in descending number order, so the highest number gets 0:
                    // numbers 7, 4 and 2 receive SortId 0, 1 and 2, regardless of the later
                    // display sort.
                    t.SortId = count++;
                }

                return sortedList.OrderBy(x => x.BezeichnungNummer).ToList();
            }
        }

        /// <summary>
        /// Removes the customer with the view item's ID if it still exists, then resets the
        /// customer counter from what remains; the counter steps run even when no matching row was
        /// found.
        /// </summary>
        public static void DeleteKunde(KundenViewItem kunde)
        {
            using (var entities = new DalContainer())
            {
                var kundeFromDb = entities.Kunden.FirstOrDefault(x => x.ID == kunde.ID);

                if (kundeFromDb != null)
                {
                    // Clearing both relationship collections removes the customer's links to
                    // documents and products before the row itself is deleted.
                    kundeFromDb.Dokumente.Clear();
                    kundeFromDb.Produkte.Clear();

                    entities.Kunden.DeleteObject(kundeFromDb);
                }

                var einstellungen = entities.Einstellungen.First();

                if ((einstellungen.Kundennummer - 1) == kunde.Nummer)
                    einstellungen.Kundennummer = einstellungen.Kundennummer - 1;

                // This first save makes the deletion visible to the query below, so the highest
                // number is taken from the remaining customers only.
                entities.SaveChanges();

                var highestKunde = entities.Kunden.OrderByDescending(x => x.Nummer).FirstOrDefault();

                if (highestKunde != null)
                {
                    // The counter ends one above the largest remaining number: with 1, 2 and 5
                    // left it becomes 6; with no customers it restarts at 1.
                    einstellungen.Kundennummer = highestKunde.Nummer + 1;
                }
                else
                {
                    einstellungen.Kundennummer = 1;
                }

                entities.SaveChanges();
            }
        }
    }
}
