/*
 * Handles expense bookings: each public method opens its own DalContainer, loads or creates
 * Buchung entities, and either returns AusgabenViewItem wrappers or writes changes back with
 * SaveChanges before the container is disposed. Edits never reuse entities from the caller; each
 * one reloads the entity by the view item's Id and uses MapBuchungToItem or a targeted field
 * change. EinstellungCache.AusgabenNumber is shared state. Generate advances it after a successful
 * insert, and Delete recomputes it from the highest number of the remaining bookings without a
 * document.
 */
namespace EasyFirma.Dal
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using EasyFirma.UserControls.ViewItems;
    using EasyFirma.Konfig;

    /// <summary>
    /// DAL-Class for Ausgaben.
    /// </summary>
    internal class AusgabenDal
    {
        /// <summary>
        /// Creates a new Buchung.
        /// </summary>
        public static AusgabenViewItem Generate(AusgabenViewItem pItem)
        {
            using (DalContainer dal = new DalContainer())
            {
                // The entity gets a fresh Guid key here, so the view item's Id plays no part in
                // creating it.
                Buchung buchung = Buchung.CreateBuchung(Guid.NewGuid());

                MapBuchungToItem(pItem, buchung);
                // This must come after MapBuchungToItem, because the mapping copies pItem.Nummer
                // and this line overwrites it with the running expense number.
                buchung.Nummer = EinstellungCache.AusgabenNummer;

                dal.Buchungen.AddObject(buchung);
                dal.SaveChanges();

                // The counter advances only after SaveChanges returns. If the insert throws, the
                // number is not used up and the next Generate tries it again.
                EinstellungCache.AusgabenNummer++;
                EinstellungCache.Save();

                // The returned item is built from the saved entity, so it carries the new Id and
                // the assigned Nummer rather than the caller's values.
                return new AusgabenViewItem(buchung);
            }
        } // Generate()

        /// <summary>
        /// Get Buchungen.
        /// </summary>
        public static IEnumerable<AusgabenViewItem> Read(BuchungTyp pBuchungTyp)
        {
            // Delegates to the overload, which yields the bookings of that type sorted by date and
            // account.
            return AusgabenDal.Read(null, pBuchungTyp);
        }

        /// <summary>
        /// Get Ausgaben alle.
        /// </summary>
        public static List<AusgabenViewItem> ReadAusgabenAll(DateTime? pDatumVon, DateTime? pDatumBis)
        {
            List<AusgabenViewItem> vItems = new List<AusgabenViewItem>();

            using (DalContainer dal = new DalContainer())
            {
                // The upper bound is moved one day later for the database query so that bookings
                // stamped later on the end day still pass. For example, with an end of 31.03
                // 00:00, a booking at 31.03 14:00 passes because it is before 01.04 00:00.
                DateTime? bisDatum = default(DateTime?);

                if (pDatumBis.HasValue)
                {
                    bisDatum = pDatumBis.Value.AddDays(1);
                }

                // This is a coarse server-side filter on all booking types. Bookings with no Datum
                // always pass, and so does either bound when it is null.
                var buchungList = dal.Buchungen.Where(
                    buchung => (pDatumVon == default(DateTime?) || buchung.Datum == default(DateTime?) || pDatumVon <= buchung.Datum)
                    && (bisDatum == default(DateTime?) || buchung.Datum == default(DateTime?) || bisDatum >= buchung.Datum)).ToList();

                // This exact filter runs in memory and compares only calendar dates. With an end
                // of 31.03, a booking at 01.04 00:00 survived the widened query but is dropped
                // here because 31.03 >= 01.04 is false. Bookings without a date are still kept.
                buchungList = buchungList.Where(x =>
                {
                    if (pDatumVon.HasValue && x.Datum.HasValue && pDatumVon.Value.Date > x.Datum.Value.Date)
                    {
                        return false;
                    }
                    if (pDatumBis.HasValue && x.Datum.HasValue)
                    {
                        return pDatumBis.Value.Date >= x.Datum.Value.Date;
                    }
                    return true;
                }).ToList();

                vItems.AddRange(buchungList.Select(pBuchung => new AusgabenViewItem(pBuchung)));
            }

            return vItems;
        } // ReadAusgabenAll()    

        /// <summary>
        /// Get alle Manual.
        /// </summary>
        public static List<AusgabenViewItem> ReadAllManual(DateTime? pDatumVon = null, DateTime? pDatumBis = null)
        {
            List<AusgabenViewItem> vItems = new List<AusgabenViewItem>();

            using (DalContainer dal = new DalContainer())
            {
                // The bounds here are compared as full timestamps, with no day widening. Only the
                // listed types are returned; plain Ausgabe is not among them, but bookings retyped
                // to SyncAusgabe are.
                var buchungList = dal.Buchungen.Where(
                    buchung => (pDatumVon == default(DateTime?) || pDatumVon <= buchung.Datum)
                    && (pDatumBis == default(DateTime?) || pDatumBis >= buchung.Datum)
                    && (buchung.Typ == (int)BuchungTyp.GgbBgBau
                    || buchung.Typ == (int)BuchungTyp.GgbBgDienstleistung
                    || buchung.Typ == (int)BuchungTyp.Manuell
                    || buchung.Typ == (int)BuchungTyp.SachbezugPkw
                    || buchung.Typ == (int)BuchungTyp.SteuerlicheBetriebsMittel
                    || buchung.Typ == (int)BuchungTyp.SyncAusgabe
                    || buchung.Typ == (int)BuchungTyp.Umbuchung)).ToList();

                vItems.AddRange(buchungList.Select(pBuchung => new AusgabenViewItem(pBuchung)));
            }

            return vItems;
        } // ReadAllManual()    

        /// <summary>
        /// Get Buchungen.
        /// </summary>
        public static IList<AusgabenViewItem> Read(string pSearch, BuchungTyp pBuchungTyp)
        {
            using (DalContainer dal = new DalContainer())
            {
                // ReadBuchungen materialises the entities while the container is still open, so
                // the view items below are built from loaded data.
                List<Buchung> buchungList = ReadBuchungen(dal, pBuchungTyp);
                List<AusgabenViewItem> vItems = new List<AusgabenViewItem>(buchungList.Count);

                foreach (Buchung buchung in buchungList)
                {
                    AusgabenViewItem vi = new AusgabenViewItem(buchung);

                    vItems.Add(vi);
                } // foreach

                // The final order is newest date first, then Konto and Kategorie ascending, then
                // Brutto descending. This replaces the date-only ordering from ReadBuchungen.
                return vItems.OrderByDescending(x => x.Datum).ThenBy(x => x.Konto).ThenBy(x => x.Kategorie).ThenByDescending(x => x.Brutto).ToList();
            } // using DalContainer
        } // Read()

        /// <summary>
        /// Get Buchungen.
        /// </summary>
        private static List<Buchung> ReadBuchungen(DalContainer dal, BuchungTyp pBuchungTyp)
        {
            // Rows with a null Typ are excluded before the cast, so only bookings with a stored
            // type can match.
            var buchungList = dal.Buchungen.Where(x => x.Typ != null && (BuchungTyp)x.Typ == pBuchungTyp).OrderByDescending(x => x.Datum);

            return buchungList.ToList();
        } // ReadBuchungen()

        /// <summary>
        /// Save.
        /// </summary>
        public static void Save(AusgabenViewItem pItem)
        {
            if (pItem == null)
            {
                return;
            }

            using (DalContainer dal = new DalContainer())
            {
                // get existing buchung
                Buchung buchung = dal.Buchungen.FirstOrDefault(x => x.ID == pItem.Id);

                if (buchung != null)
                {
                    // All mapped fields, including Nummer, are overwritten from the item. Unlike
                    // Generate, this keeps whatever number the item holds.
                    MapBuchungToItem(pItem, buchung);

                    // The whole entity is marked Modified, so every mapped column is written even
                    // if its value did not change.
                    dal.ObjectStateManager.ChangeObjectState(buchung, EntityState.Modified);
                } // if

                // This runs even when no booking was found. In that case the context has no
                // pending changes and nothing is written.
                dal.SaveChanges();
            } // using DalContainer
        } // Save()

        /// <summary>
        /// SwitchKonto.
        /// </summary>
        public static void SwitchKonto(AusgabenViewItem pItem)
        {
            if (pItem == null)
            {
                return;
            }

            using (DalContainer dal = new DalContainer())
            {
                // get existing buchung
                Buchung buchung = dal.Buchungen.FirstOrDefault(x => x.ID == pItem.Id);

                if (buchung != null)
                {
                    // This swaps Konto and GKonto. Because GKonto is what the view item shows as
                    // Kategorie, account and category trade places.
                    var tmp = buchung.Konto;
                    buchung.Konto = buchung.GKonto;
                    buchung.GKonto = tmp;

                    dal.ObjectStateManager.ChangeObjectState(buchung, EntityState.Modified);
                } // if

                dal.SaveChanges();
            } // using DalContainer
        } // SwitchKonto()

        /// <summary>
        /// SwitchValue.
        /// </summary>
        public static void SwitchValue(AusgabenViewItem pItem)
        {
            if (pItem == null)
            {
                return;
            }

            using (DalContainer dal = new DalContainer())
            {
                // get existing buchung
                Buchung buchung = dal.Buchungen.FirstOrDefault(x => x.ID == pItem.Id);

                if (buchung != null)
                {
                    // Only Netto changes sign, for example 100 becomes -100. Ust and the other
                    // fields stay as stored.
                    buchung.Netto = buchung.Netto * (-1);

                    dal.ObjectStateManager.ChangeObjectState(buchung, EntityState.Modified);
                } // if

                dal.SaveChanges();
            } // using DalContainer
        } // SwitchValue()

        /// <summary>
        /// SyncAusgabe.
        /// </summary>
        public static void SyncAusgabe(AusgabenViewItem pItem)
        {
            if (pItem == null)
            {
                return;
            }

            // The check uses the type on the view item, not the stored one, so a stale item can
            // still retype a booking.
            if (pItem.Typ != BuchungTyp.Ausgabe)
            {
                return;
            }

            using (DalContainer dal = new DalContainer())
            {
                // get existing buchung
                Buchung buchung = dal.Buchungen.FirstOrDefault(x => x.ID == pItem.Id);

                if (buchung != null)
                {
                    // Once retyped, the booking no longer appears in Read(BuchungTyp.Ausgabe) and
                    // is not counted when Delete recomputes the expense number.
                    buchung.Typ = (int)BuchungTyp.SyncAusgabe;

                    dal.ObjectStateManager.ChangeObjectState(buchung, EntityState.Modified);
                } // if

                dal.SaveChanges();
            } // using DalContainer
        } // SyncAusgabe()

        /// <summary>
        /// SyncAusgabeSwitchKonto.
        /// </summary>
        public static void SyncAusgabeSwitchKonto(AusgabenViewItem pItem)
        {
            if (pItem == null)
            {
                return;
            }

            if (pItem.Typ != BuchungTyp.Ausgabe)
            {
                return;
            }

            using (DalContainer dal = new DalContainer())
            {
                // get existing buchung
                Buchung buchung = dal.Buchungen.FirstOrDefault(x => x.ID == pItem.Id);

                if (buchung != null)
                {
                    // This combines retyping and the account swap of SwitchKonto so that both are
                    // saved in a single SaveChanges.
                    buchung.Typ = (int)BuchungTyp.SyncAusgabe;

                    var tmp = buchung.Konto;
                    buchung.Konto = buchung.GKonto;
                    buchung.GKonto = tmp;

                    dal.ObjectStateManager.ChangeObjectState(buchung, EntityState.Modified);
                } // if

                dal.SaveChanges();
            } // using DalContainer
        } // SyncAusgabeSwitchKonto()

        /// <summary>
        /// Delete.
        /// </summary>
        public static void Delete(AusgabenViewItem pItem)
        {
            if (pItem == null)
            {
                return;
            }

            using (DalContainer dal = new DalContainer())
            {
                // get existing buchung
                Buchung buchung = dal.Buchungen.FirstOrDefault(x => x.ID == pItem.Id);
                Dokument pDoc = null;

                if (buchung != null)
                {
                    // The linked document is captured before the entity is deleted, so it can be
                    // updated in the same save.
                    pDoc = buchung.Dokument;

                    dal.DeleteObject(buchung);

                    if (pDoc != null)
                    {
                        // The document's payments are recalculated and its status is reset to
                        // StatusErstellt. These changes are saved together with the deletion.
                        pDoc.CalcZahlungen(true);
                        pDoc.Status = (int)DocStatusTyp.StatusErstellt;
                    }
                } // if                

                dal.SaveChanges();

                // This query runs after SaveChanges, so the deleted booking is no longer counted.
                // Generate numbers every booking it stores, and none of them is linked to a
                // document; payments carry their own numbers per document.
                int? maxNummer = dal.Buchungen.Where(x => x.Dokument == null).Max(x => x.Nummer);

                // The next number is the highest number still in use plus one, or 1 when none
                // remain.
                EinstellungCache.AusgabenNummer = (maxNummer ?? 0) + 1;
                EinstellungCache.Save();
            } // using DalContainer
        } // Delete()

        /// <summary>
        /// Map.
        /// </summary>
        private static void MapBuchungToItem(AusgabenViewItem pItem, Buchung pBuchung)
        {
            // A null item leaves the entity untouched. In Generate, that would store a booking
            // with only its key and the assigned number.
            if (pItem == null)
            {
                return;
            }
            // The view item's values are copied into the entity, despite the direction the method
            // name suggests. ID is never touched, so Save cannot re-key a booking.
            pBuchung.Typ = (int)pItem.Typ;
            pBuchung.Datum = pItem.Datum;
            pBuchung.Nummer = pItem.Nummer;
            pBuchung.Konto = pItem.Konto;
            // Kategorie is stored in GKonto. SwitchKonto and SyncAusgabeSwitchKonto rely on this
            // pairing when they swap Konto and GKonto.
            pBuchung.GKonto = pItem.Kategorie;
            pBuchung.Text = pItem.Text;
            pBuchung.Netto = pItem.Netto;
            pBuchung.Ust = pItem.Ust;
            pBuchung.Beleg = pItem.Beleg;
            pBuchung.BelegDatum = pItem.BelegDatum;
        }
    } // class AusgabenDal
} // namespace EasyFirma.Dal
