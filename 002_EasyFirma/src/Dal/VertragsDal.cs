/*
 * Stores each contract as a Dokument of type Vertrag, linked to a Wiederholung record that holds
 * its recurrence and to Position rows that hold its line items. Every public method opens its own
 * DalContainer, does all its work inside it, and returns VertragViewItem objects that Merge builds
 * from the entities. Update writes the view item back through FillItems, which rebuilds the line
 * items. Create takes the next contract number from EinstellungCache and advances it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.Dal
{
    internal class VertragsDal
    {
        public static VertragViewItem Create()
        {
            VertragViewItem vertragVi;
            using (var context = new DalContainer())
            {
                // The document's four string fields start empty; only Betreff and Name are filled
                // in below.
                Dokument neuesDokument = Dokument.CreateDokument(Guid.NewGuid(), string.Empty, string.Empty, string.Empty, string.Empty);
                Wiederholung wiederholungItem = Wiederholung.CreateWiederholung(Guid.NewGuid(), true);
                neuesDokument.Typ = (int) DokumentTyp.Vertrag;
                // The contract takes the cached number as it stands, and the cache is then
                // incremented. For example, if VertragsNummer is 42, this contract gets 42 and the
                // next Create gets 43.
                neuesDokument.Nummer = EinstellungCache.VertragsNummer;
                neuesDokument.Datum = DateTime.Now.Date;
                neuesDokument.Betreff = "Vertrag";
                wiederholungItem.Dokument = neuesDokument;
                wiederholungItem.Betreff = neuesDokument.Betreff;
                wiederholungItem.IstAktiv = true;
                wiederholungItem.Von = DateTime.Now.Date;
                wiederholungItem.LetzteBisAnzahl = 0;
                wiederholungItem.BisAnzahl = 1;
                // A new contract is of type Unbegrenzt with BisAnzahl 1 and LetzteBisAnzahl 0,
                // repeating every 1 Monat.
                wiederholungItem.Typ = (int) WiederholungsTyp.Unbegrenzt;
                // IntervalTyp is stored as the enum member's name, not its number, and Merge
                // copies that string back unchanged.
                wiederholungItem.IntervalTyp = Enum.GetName(typeof (WiederholungIntervalTyp), WiederholungIntervalTyp.Monat);
                wiederholungItem.Interval = 1;

                // The template receives the number as argument 0, the interval type name as
                // argument 2, and null for arguments 1, 3 and 4. String.Format renders those nulls
                // as empty text.
                neuesDokument.Name = string.Format(EinstellungCache.VertragsNameVorlage, EinstellungCache.VertragsNummer,
                    null, wiederholungItem.IntervalTyp, null, null).CleanUp();

                // The counter is advanced and saved before context.SaveChanges runs, so the number
                // is used up even if writing the entities fails.
                EinstellungCache.VertragsNummer++;
                EinstellungCache.Save();

                context.Dokumente.AddObject(neuesDokument);
                context.Wiederholungen.AddObject(wiederholungItem);
                wiederholungItem.Dokument = neuesDokument;
                context.SaveChanges();

                // The new document has no positions yet, so the returned item's VertragsPositionen
                // list is empty.
                vertragVi = Merge(neuesDokument, wiederholungItem);
            }
            return vertragVi;
        }

        /// <summary>
        /// Yields one view item per Wiederholung, so a contract document with two recurrence
        /// records appears twice. Every Position is loaded while the context is still open, because
        /// the search below runs after the context is disposed.
        /// </summary>
        public static IEnumerable<VertragViewItem> Read(String pSearch)
        {
            var vertragsListe = new List<VertragViewItem>();
            IEnumerable<Position> alleVertragsPositionen = null;

            using (var context = new DalContainer())
            {
                // Merge reads the Wiederholung and Positionen collections, so the items are built
                // inside the using block.
                var alleVertrage = context.Dokumente.Where(x => x.Typ == (int)DokumentTyp.Vertrag);
                foreach (var dokument in alleVertrage)
                {
                    foreach (var wiederholung in dokument.Wiederholung)
                    {
                        var vertrag = Merge(dokument, wiederholung);
                        vertragsListe.Add(vertrag);
                    }
                }

                // This loads the positions of all documents, not just contracts. The join below
                // limits the matches to contracts.
                alleVertragsPositionen = context.Positionen.ToList();
            }

            //Suche im Dokument:
            var dokumenteList = Helpers.SearchInVerträge(pSearch, vertragsListe).ToList();

            //Suche in den Positionen:
            var vertragsPosList = alleVertragsPositionen.Where(x => Common.SearchGridFields(pSearch, x.Name)
                                                || Common.SearchGridFields(pSearch, x.Beschreibung)
                                                || Common.SearchGridFields(pSearch, x.Einheit)
                                                || Common.SearchGridFields(pSearch, x.Kategorie)
                                                || Common.SearchGridFields(pSearch, x.Subkategorie)
                                                || Common.SearchGridFields(pSearch, x.Feld1)
                                                || Common.SearchGridFields(pSearch, x.Feld2)
                                                || Common.SearchGridFields(pSearch, x.Feld3)
                                                || Common.SearchGridFields(pSearch, x.Feld4)
                                                || Common.SearchGridFields(pSearch, x.Feld5)).ToList();

            //Suche ids im Dokument:
            var liste = (from dok in vertragsListe
                         join x in vertragsPosList on dok.ID equals x.DokumentID
                         select dok).ToList();

            // Contracts found through their own fields come first, followed by those found only
            // through a matching position. Union uses the default equality of VertragViewItem to
            // drop duplicates, including a contract reached through several matching positions.
            dokumenteList = dokumenteList.Union(liste).ToList();

            return dokumenteList;
        }

        /// <summary>
        /// Returns null when no document has the id. The document type is not checked, and First
        /// throws if the document has no Wiederholung.
        /// </summary>
        public static VertragViewItem Read(Guid? pId)
        {
            using (var context = new DalContainer())
            {
                var dokument = context.Dokumente.FirstOrDefault(x => x.ID == pId);

                if (dokument != null)
                {
                    return Merge(dokument, dokument.Wiederholung.First());
                }
            }
            return null;
        }

        /// <summary>
        /// Deletes every existing position and lets FillItems recreate them from the view item. If
        /// no document matches, SaveChanges runs with nothing to save. The method returns true
        /// whenever no exception is thrown.
        /// </summary>
        public static bool Update(VertragViewItem pVertrag)
        {
            using (var context = new DalContainer())
            {
                var dokument = context.Dokumente.FirstOrDefault(x => x.ID == pVertrag.ID);

                if (dokument != null)
                {
                    // The positions are copied to a list first, so deleting them does not change
                    // the collection being enumerated.
                    var positionen = dokument.Positionen.ToList();
                    foreach (Position position in positionen)
                    {
                        // The Produkte reference is cleared before the position is marked for
                        // deletion.
                        position.Produkte = null;
                        context.Positionen.DeleteObject(position);
                    }

                    // Only the first recurrence record is updated, matching what Read(Guid?)
                    // shows.
                    var wiederholungs = dokument.Wiederholung.First();
                    FillItems(pVertrag, dokument, wiederholungs);

                    // Both entities are marked Modified explicitly, so they are written even when
                    // the change tracker sees no difference.
                    context.ObjectStateManager.ChangeObjectState(dokument, EntityState.Modified);
                    context.ObjectStateManager.ChangeObjectState(wiederholungs, EntityState.Modified);
                }

                context.SaveChanges();
            }
            return true;
        }

        /// <summary>
        /// Deletes the recurrences and positions before the document itself. If no document has the
        /// id, nothing is removed and the method still returns true.
        /// </summary>
        public static bool Delete(VertragViewItem pVertrag)
        {
            using (var context = new DalContainer())
            {
                Dokument dokument = context.Dokumente.FirstOrDefault(x => x.ID == pVertrag.ID);
                if (dokument != null)
                {
                    // The collection is copied so that deleting does not alter it during
                    // enumeration.
                    List<Wiederholung> liste = dokument.Wiederholung.ToList();
                    foreach (Wiederholung wiederholung in liste)
                    {
                        context.Wiederholungen.DeleteObject(wiederholung);
                    }

                    List<Position> positionen = dokument.Positionen.ToList();
                    foreach (Position position in positionen)
                    {
                        context.DeleteObject(position);
                    }

                    context.DeleteObject(dokument);
                }
                context.SaveChanges();
            }
            return true;
        }

        /// <summary>
        /// Builds a detached view item from a document and one of its recurrences, including the
        /// document's positions sorted by Index.
        /// </summary>
        private static VertragViewItem Merge(Dokument pDokument, Wiederholung pWiederholung)
        {
            var vertrag = new VertragViewItem
                {
                    ID = pDokument.ID,
                    Nummer = pDokument.Nummer
                };

            // Maps the document status as follows: Offen becomes Aktiv, Bezahlt becomes Beendet,
            // and Storniert stays Storniert. A null status or any other value becomes Aktiv, so a
            // Bezahlt document shows StatusText "Beendet".
            if (pDokument.Status != null)
            {
                var dokumentStatus = (DokumentStatus) pDokument.Status.Value;
                switch (dokumentStatus)
                {
                    case DokumentStatus.Offen:
                        vertrag.Status = VertragStatus.Aktiv;
                        break;
                    case DokumentStatus.Bezahlt:
                        vertrag.Status = VertragStatus.Beendet;
                        break;
                    case DokumentStatus.Storniert:
                        vertrag.Status = VertragStatus.Storniert;
                        break;
                    default:
                        vertrag.Status = VertragStatus.Aktiv;
                        break;
                }
            }
            else
            {
                vertrag.Status = VertragStatus.Aktiv;
            }
            vertrag.StatusText = Enum.GetName(typeof (VertragStatus), vertrag.Status);
            vertrag.StatusWert = (int?) vertrag.Status;
            vertrag.Datum = pDokument.Datum;
            vertrag.Name = pDokument.Name;
            // The customer shown is the document's Nachname field.
            vertrag.Kunde = pDokument.Nachname;
            vertrag.KundeId = pDokument.KundeID;
            vertrag.VonDatum = pWiederholung.Von;
            vertrag.BisDatum = pWiederholung.BisDatum;
            vertrag.AutoWiederholung = pWiederholung.IstAktiv;
            vertrag.VerrechnetBis = pWiederholung.LetzteBisDatum;

            // When Typ is null, VerrechnungsTyp keeps the view item's default value.
            if (pWiederholung.Typ != null)
            {
                vertrag.VerrechnungsTyp = (VertragAbbrechnungStatus) pWiederholung.Typ.Value;
            }

            vertrag.Interval = pWiederholung.Interval;
            vertrag.IntervalTyp = pWiederholung.IntervalTyp;


            // Index becomes SortId, which keeps the grid order the same as the stored order.
            var liste = pDokument.Positionen.OrderBy(x => x.Index).ToList();
            foreach (Position position in liste)
            {
                var vpos = new VertragsPositionViewItem
                    {
                        ID = position.ID,
                        Name = position.Name,
                        Beschreibung = position.Beschreibung,
                        Preis = position.Netto,
                        Menge = position.Menge,
                        SortId = position.Index,
                        Ustprozent = position.Ustprozent,
                        ProduktID = position.ProduktID
                    };
                vertrag.VertragsPositionen.Add(vpos);
            }

            return vertrag;
        }

        /// <summary>
        /// Copies the view item onto the tracked entities. Status receives the numeric
        /// VertragStatus value of the view item.
        /// </summary>
        private static void FillItems(VertragViewItem pVertragViewItem, Dokument pDokument, Wiederholung pWiederholung)
        {
            pDokument.ID = pVertragViewItem.ID;
            pDokument.Nummer = pVertragViewItem.Nummer;
            pDokument.Status = (int?) pVertragViewItem.Status;
            pDokument.Datum = pVertragViewItem.Datum;
            pDokument.Name = pVertragViewItem.Name;
            pDokument.KundeID = pVertragViewItem.KundeId;
            pDokument.Nachname = pVertragViewItem.Kunde;
            pWiederholung.Von = pVertragViewItem.VonDatum;
            pWiederholung.BisDatum = pVertragViewItem.BisDatum;
            // A null AutoWiederholung is stored as false.
            pWiederholung.IstAktiv = pVertragViewItem.AutoWiederholung.GetValueOrDefault(false);
            pWiederholung.LetzteBisDatum = pVertragViewItem.VerrechnetBis;
            // Only the date part of VerrechnetBis is kept, so 15:30 on a given day is stored as
            // midnight of that day.
            if (pWiederholung.LetzteBisDatum != null)
            {
                pWiederholung.LetzteBisDatum = pWiederholung.LetzteBisDatum.Value.Date;
            }
            pWiederholung.Typ = (int) pVertragViewItem.VerrechnungsTyp;
            pWiederholung.Interval = pVertragViewItem.Interval;
            pWiederholung.IntervalTyp = pVertragViewItem.IntervalTyp;

            // Update has already deleted these positions from the context, and here they are also
            // removed from the collection.
            pDokument.Positionen.Clear();
            var index = 0;
            foreach (var vpos in pVertragViewItem.VertragsPositionen)
            {
                // Each item gets a new Guid, and Index runs from 0 in list order while the item's
                // own SortId is ignored. Three items therefore get 0, 1 and 2.
                var pos = Position.CreatePosition(Guid.NewGuid(), index++, pDokument.ID);
                pos.Menge = vpos.Menge;
                pos.Name = vpos.Name;
                pos.ProduktID = vpos.ProduktID;
                pos.Netto = vpos.Preis;
                pos.Ustprozent = vpos.Ustprozent;
                pos.Beschreibung = vpos.Beschreibung;
                // Each position's Kategorie is set to the contract name.
                pos.Kategorie = pVertragViewItem.Name;
                pDokument.Positionen.Add(pos);
            }
        }
    }
}
