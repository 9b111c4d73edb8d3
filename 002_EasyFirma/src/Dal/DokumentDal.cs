/*
 * Creates, saves, copies and merges billing documents and their line items, and adjusts product
 * stock and payment or dunning status along the way. Generate builds a new document from the
 * default texts for its type, takes the next running number and adds a creation entry to the
 * history text. CopyZusammenfassen starts from a saved Generate result and fills it from several
 * source documents. Every copied line is passed to MakeLager, which uses the document type and the
 * stock settings to decide whether and how to change the product's Bestand. Most methods open
 * their own DalContainer; those that receive one either leave saving to the caller or call
 * DalHelpers.Save on it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using EasyFirma.Konfig;
using EasyFirma.UserControls;
using EasyFirma.UserControls.ViewItems;
using Helpers = EasyFirma.Konfig.Helpers;

namespace EasyFirma.Dal
{
    /// <summary>
    /// Static helpers only, with no instance state; the running numbers live in the settings row
    /// and in EinstellungCache.
    /// </summary>
    public class DokumentDal
    {
        /// <summary>
        /// Tells MakeLager how to change stock. Add and Subtract move Bestand by the line's Menge.
        /// Renew compares the line with its stored copy and applies only the difference.
        /// </summary>
        public enum LagerMode
        {
            Add,
            Subtract,
            Renew
        }

        /// <summary>
        /// Builds a document of the given type in memory and inserts it only when pSaveToDB is
        /// true. When it is false, the tracked settings counters are never written by SaveChanges,
        /// and the EinstellungCache counters are not incremented, so the number can be handed out
        /// again.
        /// </summary>
        public static Dokument Generate(bool pSaveToDB, DokumentTyp pDokumentTyp)
        {
            using (var dal = new DalContainer())
            {
                // All texts are loaded once and filtered in memory; for each of the four text
                // slots the first default entry of this document type wins.
                var dokTexte = dal.DokTexte.ToList();

                Einstellung settings = dal.Einstellungen.FirstOrDefault();

                var dokText1 = dokTexte.Find(
                    x =>
                    x.Standard.GetValueOrDefault(false) && x.DokumentTyp == (int)pDokumentTyp &&
                    x.TextTyp == (int)DokumentTextTyp.Kopftext);
                var dokText2 = dokTexte.Find(
                    x =>
                    x.Standard.GetValueOrDefault(false) && x.DokumentTyp == (int)pDokumentTyp &&
                    x.TextTyp == (int)DokumentTextTyp.Haupttext);
                var dokText3 = dokTexte.Find(
                    x =>
                    x.Standard.GetValueOrDefault(false) && x.DokumentTyp == (int)pDokumentTyp &&
                    x.TextTyp == (int)DokumentTextTyp.Extratext);
                var dokText4 = dokTexte.Find(
                    x =>
                    x.Standard.GetValueOrDefault(false) && x.DokumentTyp == (int)pDokumentTyp &&
                    x.TextTyp == (int)DokumentTextTyp.Schlusstext);

                // GetText turns a missing default text into an empty string, so every text field
                // starts non-null.
                var newDok = Dokument.CreateDokument(
                    Guid.NewGuid(), GetText(dokText2), GetText(dokText1), GetText(dokText3), GetText(dokText4));

                // A payment-terms text whose name has two characters, one separator and then
                // "Tage" sets the first dunning date. For example, "14 Tage netto" gives
                // Substring(3) = "Tage netto" and Substring(0, 2) = "14", so Nextmahnung is today
                // plus 14 days. "7 Tage" fails the StartsWith check, and an unparsable prefix
                // leaves Nextmahnung unset.
                if (dokText3 != null && dokText3.Name != null && dokText3.Name.Length > 3 &&
                    dokText3.Name.Substring(3).StartsWith("Tage"))
                {
                    int daysTillDue = -1;
                    string num = dokText3.Name.Substring(0, 2);
                    if (int.TryParse(num, out daysTillDue))
                    {
                        newDok.Nextmahnung = DateTime.Now.Date.AddDays(daysTillDue);
                    }
                }

                // Each case reads the current counter as this document's number, then advances it.
                // Types not listed here keep Name and Nummer from CreateDokument.
                switch (pDokumentTyp)
                {
                    case DokumentTyp.Angebot:
                        newDok.Name = DalHelpers.MakeName(
                            settings.Angebottext, settings.Angebotnummer, DateTime.Now);
                        newDok.Nummer = settings.Angebotnummer;
                        // This counter change is on the tracked settings row, so it is written
                        // only by the SaveChanges below, which runs only when pSaveToDB is true.
                        settings.Angebotnummer = settings.Angebotnummer + 1;
                        break;

                    case DokumentTyp.Rechnung:
                        newDok.Name = DalHelpers.MakeName(
                            settings.Rechnungtext, settings.Rechnungnummer, DateTime.Now);
                        newDok.Nummer = settings.Rechnungnummer;
                        settings.Rechnungnummer = settings.Rechnungnummer + 1;
                        break;

                    case DokumentTyp.Auftragsbestätigung:
                        newDok.Name = DalHelpers.MakeName(settings.Auftragtext, settings.Auftragnummer, DateTime.Now);
                        newDok.Nummer = settings.Auftragnummer;
                        settings.Auftragnummer = settings.Auftragnummer + 1;
                        break;

                    case DokumentTyp.Lieferschein:
                        newDok.Name = DalHelpers.MakeName(
                            settings.Lieferscheintext, settings.Lieferscheinnummer, DateTime.Now);
                        newDok.Nummer = settings.Lieferscheinnummer;
                        settings.Lieferscheinnummer = settings.Lieferscheinnummer + 1;
                        break;

                    case DokumentTyp.Gutschrift:
                        newDok.Name = DalHelpers.MakeName(
                            settings.Gutschrifttext, settings.Gutschriftnummer, DateTime.Now);
                        newDok.Nummer = settings.Gutschriftnummer;
                        settings.Gutschriftnummer = settings.Gutschriftnummer + 1;
                        break;

                    case DokumentTyp.Bestellung:
                        newDok.Name = DalHelpers.MakeName(
                            EinstellungCache.BestellungNameVorlage, EinstellungCache.BestellungNummer, DateTime.Now);
                        newDok.Nummer = EinstellungCache.BestellungNummer;
                        // These counters come from EinstellungCache instead of the settings row,
                        // so they are advanced explicitly and only for a saved document.
                        if (pSaveToDB)
                        {
                            EinstellungCache.BestellungNummer++;
                        }
                        break;

                    // All three reminder levels share one name template and one running number.
                    case DokumentTyp.Zahlungserinnerung:
                    case DokumentTyp.ErsteMahnung:
                    case DokumentTyp.LetzteMahnung:
                        newDok.Name = DalHelpers.MakeName(
                            EinstellungCache.MahnungNameVorlage, EinstellungCache.MahnungNummer, DateTime.Now);
                        newDok.Nummer = EinstellungCache.MahnungNummer;
                        if (pSaveToDB)
                        {
                            EinstellungCache.MahnungNummer++;
                        }
                        break;
                }
                // The subject is the enum member name, a space, then the generated Name.
                newDok.Betreff = string.Format("{0} {1}", Enum.GetName(typeof (DokumentTyp), pDokumentTyp), newDok.Name);
                newDok.Typ = (int?)pDokumentTyp;
                newDok.Datum = DateTime.Now;

                newDok.Waehrung = EinstellungCache.Aktuelle.Waehrung;

                newDok.Status = (int)DocStatusTyp.StatusErstellt;
                newDok.LiefIstAdr = false;
                newDok.KeineUSt = false;
                newDok.ZuAbSchlagUSt1 = EinstellungCache.StandardMwst;
                newDok.ZuAbSchlagUSt2 = EinstellungCache.StandardMwst;

                // With a null context the history entry is only added in memory, so it becomes
                // part of the insert below.
                WriteHistorie(null, newDok, "Erstellt");

                if (pSaveToDB)
                {
                    dal.Dokumente.AddObject(newDok);
                    dal.SaveChanges();
                }

                // Called on both paths, including when nothing was inserted.
                EinstellungCache.Save();

                return newDok;
            }
        }

        /// <summary>
        /// The history entry is added before Attach so that it is saved together with the other
        /// changes. Marking the entity Modified makes all of its scalar properties part of the
        /// update. Calc runs after Attach and before the save, so recalculated values are included.
        /// </summary>
        public static void Save(Dokument dok)
        {
            using (var dal = new DalContainer())
            {
                WriteHistorie(null, dok, "Gespeichert");

                dal.Dokumente.Attach(dok);
                dal.ObjectStateManager.ChangeObjectState(dok, EntityState.Modified);
                dok.Calc();
                DalHelpers.Save(dal);
            }
        }

        /// <summary>
        /// Appends a timestamped line to Historie. The first entry has no leading newline, and
        /// later ones start with one. The timestamp uses the current culture's general date/time
        /// format and is followed by " - ", the text and a trailing space. Only a non-null context
        /// makes the method save.
        /// </summary>
        public static void WriteHistorie(DalContainer pDal, Dokument pDokument, string pText)
        {
            if (pDokument.Historie == null)
            {
                pDokument.Historie = string.Format("{0:G} - {1} ", DateTime.Now, pText);
            }
            else
            {
                pDokument.Historie += string.Format("\n{0:G} - {1} ", DateTime.Now, pText);
            }
            if (pDal != null)
            {
                pDal.ObjectStateManager.ChangeObjectState(pDokument, EntityState.Modified);
                DalHelpers.Save(pDal);
            }
        }

        /// <summary>
        /// Loads the document by ID in a fresh context and returns silently if none exists. Because
        /// it always prepends "\n", a null Historie yields text that starts with a newline.
        /// </summary>
        public static void WriteHistorie(Guid pDokumentId, string pText)
        {
            using (var dal = new DalContainer())
            {
                var dok = dal.Dokumente.FirstOrDefault(x => x.ID == pDokumentId);
                if (dok == null)
                {
                    return;
                }
                dok.Historie += string.Format("\n{0:G} - {1} ", DateTime.Now, pText);
                dal.ObjectStateManager.ChangeObjectState(dok, EntityState.Modified);
                DalHelpers.Save(dal);
            }
        }

        /// <summary>
        /// The three flags choose what is copied on top of the target's own header: subject, the
        /// four texts, and the customer and extra fields. Line items are always copied, and each
        /// copied line adjusts stock for pTargetDokumentTyp.
        /// </summary>
        public static void CopyDokPlain(DalContainer pDal, Dokument pSourceDokument, Dokument pTargetDokument, DokumentTyp pTargetDokumentTyp, bool pCopyAll, bool pCopyTexte, bool pCopyBetreff)
        {
            if (pCopyBetreff)
            {
                pTargetDokument.Betreff = pSourceDokument.Betreff;
            }

            if (pCopyTexte)
            {
                pTargetDokument.Kopftext = pSourceDokument.Kopftext;
                pTargetDokument.Haupttext = pSourceDokument.Haupttext;
                pTargetDokument.Extratext = pSourceDokument.Extratext;
                pTargetDokument.Schlusstext = pSourceDokument.Schlusstext;
            }

            if (pCopyAll)
            {
                CopyDokumentFields(pTargetDokument, new DokumentViewItem(pSourceDokument));
            }

            // ToList takes a snapshot of the source lines before any new line is added.
            pSourceDokument.PositionenListe.ToList().ForEach(pos =>
                {
                    CopyPosition(pDal, pTargetDokument, pTargetDokumentTyp, pos);
                });
        }

        /// <summary>
        /// The copy gets a new ID and belongs to the target document, while Index and PositionIndex
        /// keep the source order. Nothing is saved here; the caller must save pDal for the new line
        /// and any stock change to persist.
        /// </summary>
        public static void CopyPosition(DalContainer pDal, Dokument pTargetDokument, DokumentTyp pTargetDokumentTyp, Position pos)
        {
            var newPos = Position.CreatePosition(Guid.NewGuid(), pos.Index, pTargetDokument.ID);

            newPos.Name = pos.Name;
            newPos.Menge = pos.Menge;
            newPos.Netto = pos.Netto;
            newPos.Ustbetrag = pos.Ustbetrag;
            newPos.Ustprozent = pos.Ustprozent;
            newPos.Brutto = pos.Brutto;
            newPos.Beschreibung = pos.Beschreibung;
            newPos.Rabatt = pos.Rabatt;
            newPos.Rabattprozent = pos.Rabattprozent;
            newPos.Kategorie = pos.Kategorie;
            newPos.Subkategorie = pos.Subkategorie;
            newPos.ProduktID = pos.ProduktID;
            newPos.PositionIndex = pos.PositionIndex;
            newPos.Einheit = pos.Einheit;

            newPos.Feld1 = pos.Feld1;
            newPos.Feld2 = pos.Feld2;
            newPos.Feld3 = pos.Feld3;
            newPos.Feld4 = pos.Feld4;
            newPos.Feld5 = pos.Feld5;
            newPos.Zahl1 = pos.Zahl1;
            newPos.Zahl2 = pos.Zahl2;
            newPos.Zahl3 = pos.Zahl3;
            newPos.Zahl4 = pos.Zahl4;
            newPos.Zahl5 = pos.Zahl5;

            pTargetDokument.Positionen.Add(newPos);

            // The stock change counts as a subtraction for the target type. MakeLager turns it
            // into an addition for a Bestellung.
            if (VersionCache.UsesLager)
            {
                MakeLager(newPos, pDal, LagerMode.Subtract, pTargetDokumentTyp);
            }
        }

        /// <summary>
        /// Copies customer data, the two surcharge/discount texts and amounts, the extra fields and
        /// Leistungsdatum. Texts, subject and line items are handled by the callers.
        /// </summary>
        public static void CopyDokumentFields(Dokument pTargetDokument, DokumentViewItem pSourceDokument)
        {
            CopyKundenFields(pTargetDokument, pSourceDokument);

            pTargetDokument.ZuAbSchlagText1 = pSourceDokument.ZuAbSchlagText1;
            pTargetDokument.ZuAbSchlagText2 = pSourceDokument.ZuAbSchlagText2;
            pTargetDokument.ZuAbSchlagBetrag1 = pSourceDokument.ZuAbSchlagBetrag1;
            pTargetDokument.ZuAbSchlagBetrag2 = pSourceDokument.ZuAbSchlagBetrag2;

            pTargetDokument.Feld1 = pSourceDokument.Feld1;
            pTargetDokument.Feld2 = pSourceDokument.Feld2;
            pTargetDokument.Feld3 = pSourceDokument.Feld3;
            pTargetDokument.Feld4 = pSourceDokument.Feld4;
            pTargetDokument.Feld5 = pSourceDokument.Feld5;
            pTargetDokument.Zahl1 = pSourceDokument.Zahl1;
            pTargetDokument.Zahl2 = pSourceDokument.Zahl2;
            pTargetDokument.Zahl3 = pSourceDokument.Zahl3;
            pTargetDokument.Zahl4 = pSourceDokument.Zahl4;
            pTargetDokument.Zahl5 = pSourceDokument.Zahl5;

            pTargetDokument.Leistungsdatum = pSourceDokument.Leistungsdatum;
        }

        /// <summary>
        /// Copies every customer and address field, including both the billing address and the
        /// delivery address together with the LiefIstAdr flag. This way the target shows the same
        /// recipient even if it is no longer linked to the customer data.
        /// </summary>
        public static void CopyKundenFields(Dokument pTargetDokument, DokumentViewItem pSourceDokument)
        {
            pTargetDokument.KundeID = pSourceDokument.KundeID;
            pTargetDokument.Sachbearbeiter = pSourceDokument.Sachbearbeiter;
            pTargetDokument.Referenz = pSourceDokument.Referenz;
            pTargetDokument.Uid = pSourceDokument.Uid;
            pTargetDokument.KeineUSt = pSourceDokument.KeineUSt;
            pTargetDokument.Kundenreferenz = pSourceDokument.Kundenreferenz;
            pTargetDokument.Anrede = pSourceDokument.Anrede;
            pTargetDokument.Titel = pSourceDokument.Titel;
            pTargetDokument.Vorname = pSourceDokument.Vorname;
            pTargetDokument.Nachname = pSourceDokument.Nachname;
            pTargetDokument.Firma = pSourceDokument.Firma;
            pTargetDokument.Abteilung = pSourceDokument.Abteilung;
            pTargetDokument.LiefIstAdr = pSourceDokument.LiefIstAdr;
            pTargetDokument.AdrStrasse = pSourceDokument.AdrStrasse;
            pTargetDokument.AdrPlz = pSourceDokument.AdrPlz;
            pTargetDokument.AdrOrt = pSourceDokument.AdrOrt;
            pTargetDokument.AdrLand = pSourceDokument.AdrLand;
            pTargetDokument.AdrPostfach = pSourceDokument.AdrPostfach;
            pTargetDokument.LiefStrasse = pSourceDokument.LiefStrasse;
            pTargetDokument.LiefPlz = pSourceDokument.LiefPlz;
            pTargetDokument.LiefOrt = pSourceDokument.LiefOrt;
            pTargetDokument.LiefLand = pSourceDokument.LiefLand;
            pTargetDokument.LiefPostfach = pSourceDokument.LiefPostfach;
            pTargetDokument.Steuernummer = pSourceDokument.Steuernummer;
            pTargetDokument.KundeZahl1 = pSourceDokument.KundeZahl1;
            pTargetDokument.KundeZahl2 = pSourceDokument.KundeZahl2;
            pTargetDokument.KundeZahl3 = pSourceDokument.KundeZahl3;
            pTargetDokument.KundeZahl4 = pSourceDokument.KundeZahl4;
            pTargetDokument.KundeZahl5 = pSourceDokument.KundeZahl5;
            pTargetDokument.KundeFeld1 = pSourceDokument.KundeFeld1;
            pTargetDokument.KundeFeld2 = pSourceDokument.KundeFeld2;
            pTargetDokument.KundeFeld3 = pSourceDokument.KundeFeld3;
            pTargetDokument.KundeFeld4 = pSourceDokument.KundeFeld4;
            pTargetDokument.KundeFeld5 = pSourceDokument.KundeFeld5;
        }

        /// <summary>
        /// Merges several documents into one new document. Generate(true) has already inserted the
        /// target and used up its number in its own context. The target is then attached to a
        /// second context, where the lines are added and everything is saved with one SaveChanges.
        /// </summary>
        public static Dokument CopyZusammenfassen(IEnumerable<DokumentViewItem> pSourceDokuments, DokumentTyp pTargetDokumentTyp, bool pCopyAll, bool pCopyTexte, bool pCopyBetreff)
        {
            var pNewDok = Generate(true, pTargetDokumentTyp);

            using (var dal = new DalContainer())
            {
                dal.Attach(pNewDok);

                // The subject starts as "Sammel" plus the lower-case document name and ": ". Each
                // source name is then appended with ", ".
                pNewDok.Betreff = string.Format("Sammel{0}: ", Helpers.GetDokumentName(pNewDok.Typ).ToLower());

                int posIndex = 0;
                // Customer and header fields come only from the first source; later sources
                // contribute only their lines and names.
                if (pSourceDokuments.Count() > 0)
                {
                    if (pCopyAll)
                    {
                        DokumentDal.CopyDokumentFields(pNewDok, pSourceDokuments.FirstOrDefault());
                    }
                    if (pCopyTexte)
                    {
                        var firstDok = pSourceDokuments.FirstOrDefault().GetDokument();
                        pNewDok.Kopftext = firstDok.Kopftext;
                        pNewDok.Haupttext = firstDok.Haupttext;
                        pNewDok.Extratext = firstDok.Extratext;
                        pNewDok.Schlusstext = firstDok.Schlusstext;
                    }
                }

                foreach (var pSourceDokument in pSourceDokuments)
                {
                    pNewDok.Betreff += pSourceDokument.Name + ", ";
                    var dok = pSourceDokument.GetDokument();
                    dal.Attach(dok);
                    dok.Positionen.ToList().ForEach(pos =>
                    {
                        // posIndex runs on across all sources, so lines are renumbered 0, 1, 2 ...
                        // without gaps. With two sources of two lines each, the Index values are 0
                        // to 3.
                        var newPos = Position.CreatePosition(Guid.NewGuid(), posIndex++, pNewDok.ID);

                        newPos.Name = pos.Name;
                        newPos.Menge = pos.Menge;
                        newPos.Netto = pos.Netto;
                        newPos.Ustbetrag = pos.Ustbetrag;
                        newPos.Ustprozent = pos.Ustprozent;
                        newPos.Brutto = pos.Brutto;
                        newPos.Beschreibung = pos.Beschreibung;
                        newPos.Rabatt = pos.Rabatt;
                        newPos.Rabattprozent = pos.Rabattprozent;
                        // The source document's name becomes the category and the original
                        // category moves down to Subkategorie, so the merged lines stay grouped by
                        // source. Unlike CopyPosition, the Feld and Zahl columns are not carried
                        // over.
                        newPos.Kategorie = dok.Name;
                        newPos.Subkategorie = pos.Kategorie;
                        newPos.ProduktID = pos.ProduktID;
                        newPos.PositionIndex = pos.PositionIndex;
                        newPos.Einheit = pos.Einheit;

                        pNewDok.Positionen.Add(newPos);

                        if (VersionCache.UsesLager)
                        {
                            DokumentDal.MakeLager(newPos, dal, DokumentDal.LagerMode.Subtract, pTargetDokumentTyp);
                        }
                    });
                }

                // Removes the last two characters. With sources A and B, "...: A, B, " becomes
                // "...: A, B". With no sources, only ": " is removed.
                pNewDok.Betreff = pNewDok.Betreff.Substring(0, pNewDok.Betreff.Length - 2);

                pNewDok.Calc();

                dal.SaveChanges();
            }
            return pNewDok;
        }

        /// <summary>
        /// Changes the stock of the line's product in pDal without saving. It continues only when
        /// the stock setting for pDokumentTyp is on, or when the type is Bestellung. It stops when
        /// the line's linked document has a different type whose stock setting is also on. Lines
        /// without a found product, and products whose Lager flag is not true, are left alone.
        /// </summary>
        public static void MakeLager(Position pPosition, DalContainer pDal, LagerMode pLagerMode, DokumentTyp pDokumentTyp)
        {
            // Check if this document has lager functionality enabled in settings
            if (pDokumentTyp != DokumentTyp.Angebot || !EinstellungCache.LagerAngebot)
            {
                if (pDokumentTyp != DokumentTyp.Rechnung || !EinstellungCache.LagerRechnung)
                {
                    if (pDokumentTyp != DokumentTyp.Auftragsbestätigung || !EinstellungCache.LagerAuftrag)
                    {
                        if (pDokumentTyp != DokumentTyp.Gutschrift || !EinstellungCache.LagerGutschrift)
                        {
                            if (pDokumentTyp != DokumentTyp.Lieferschein || !EinstellungCache.LagerLieferschein)
                            {
                                if (pDokumentTyp != DokumentTyp.Bestellung) // always count orders
                                {
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            // Check if newer document type is already enabled in lager settings. If so, do not handle the change in the older document type

            if (pPosition.Dokumente != null && pPosition.Dokumente.Typ != null)
            {
                // Typ holds the enum's integer value, so the cast just maps it back to
                // DokumentTyp.
                var docType = (DokumentTyp)pPosition.Dokumente.Typ;

                if (docType != pDokumentTyp)
                {
                    if (docType == DokumentTyp.Angebot && EinstellungCache.LagerAngebot ||
                         docType == DokumentTyp.Rechnung && EinstellungCache.LagerRechnung ||
                         docType == DokumentTyp.Auftragsbestätigung && EinstellungCache.LagerAuftrag ||
                         docType == DokumentTyp.Gutschrift && EinstellungCache.LagerGutschrift ||
                         docType == DokumentTyp.Lieferschein && EinstellungCache.LagerLieferschein)
                        return;
                }
            }

            // Nicht für Zeilen ohne Produkt
            Produkt produkt = pDal.Produkte.Where(x => x.ID == pPosition.ProduktID).FirstOrDefault();
            if (produkt != null)
            {
                // For a Bestellung the direction is reversed, because ordered goods increase
                // stock. Subtract with Menge 5 adds 5 to Bestand, and Add removes 5.
                var mode = pLagerMode;
                // For orders, change Add/Subtract mode to opposite
                if (pDokumentTyp == DokumentTyp.Bestellung && pLagerMode == LagerMode.Subtract)
                {
                    mode = LagerMode.Add; // orders never subtracted from lager, always added
                }
                if (pDokumentTyp == DokumentTyp.Bestellung && pLagerMode == LagerMode.Add)
                {
                    mode = LagerMode.Subtract; // return of orders never added to lager, always subtracted
                }
                switch (mode)
                {
                    case LagerMode.Add:
                        if (produkt.Lager == true)
                            produkt.Bestand = produkt.Bestand + (pPosition.Menge ?? 0);
                        break;
                    case LagerMode.Subtract:
                        if (produkt.Lager == true)
                            produkt.Bestand = produkt.Bestand - (pPosition.Menge ?? 0);
                        break;
                    // Renew reads the stored version of the same line from a separate context, so
                    // oldPos holds the values from before the current edit. If no stored line
                    // exists yet, Renew changes nothing.
                    case LagerMode.Renew: // Identify if product changed, adjust lager accordingly
                        using (var dalContainer = new DalContainer())
                        {
                            Position oldPos = dalContainer.Positionen.Where(x => x.ID == pPosition.ID).FirstOrDefault();
                            if (oldPos != null)
                            {
                                // When the product has changed, the new product loses the new
                                // Menge and the old product, loaded through pDal so that it is
                                // saved with it, gets the old Menge back.
                                if (oldPos.ProduktID != produkt.ID)
                                {
                                    // Restore old product bestand to original value
                                    if (produkt.Lager == true)
                                        produkt.Bestand = produkt.Bestand - (pPosition.Menge ?? 0);
                                    var oldProduct = pDal.Produkte.Where(x => x.ID == oldPos.ProduktID).FirstOrDefault();
                                    if (oldProduct != null)
                                        if (oldProduct.Lager == true)
                                            oldProduct.Bestand = oldProduct.Bestand + (oldPos.Menge ?? 0);
                                }
                                else
                                {
                                    // With the same product only the difference counts. Bestand
                                    // 10, stored Menge 3 and new Menge 5 give 10 + 3 - 5 = 8.
                                    if (produkt.Lager == true)
                                        produkt.Bestand = produkt.Bestand + (oldPos.Menge ?? 0) - (pPosition.Menge ?? 0);
                                }
                            }
                        }
                        break;
                    default:
                        // Reached only by a LagerMode value outside the three defined members.
                        throw new ArgumentOutOfRangeException("pLagerMode");
                }
            }
        }

        /// <summary>
        /// Returns an empty string for a missing text, so callers never get null.
        /// </summary>
        static string GetText(DokText dokText)
        {
            if (dokText == null)
            {
                return string.Empty;
            }
            return dokText.Text;
        }

        /// <summary>
        /// Sets the payment status and writes the old and new enum names into the history. It does
        /// nothing when the item or its current Status is null. Setting Bezahlt also clears
        /// Mahnstatus. The save runs even if the document could not be loaded, and exceptions are
        /// passed to Common.HandleException instead of reaching the caller.
        /// </summary>
        internal static void SetStatus(DokumentViewItem pDok, DokumentStatus pStatus, DokumentTyp pDokumentTyp, DalContainer dal)
        {
            try
            {
                if (pDok == null || pDok.Status == null) return;

                var oldStatusText = Enum.GetName(typeof(DokumentStatus), pDok.Status);
                var newStatusText = Enum.GetName(typeof(DokumentStatus), (int)pStatus);

                Dokument pThis = pDok.GetDokument(dal);
                if (pThis != null)
                {
                    pThis.Historie += string.Format("\n{0:G} - Status: von {1} auf {2}", DateTime.Now, oldStatusText, newStatusText);
                    pThis.Status = (int)pStatus;

                    if (pStatus == DokumentStatus.Bezahlt)
                    {
                        pThis.Mahnstatus = null;
                    }
                }
                DalHelpers.Save(dal);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        /// <summary>
        /// Sets the dunning status and logs the change in the history, writing "(leer)" when there
        /// was none before. Unlike SetStatus, a null current value does not stop the method. Saving
        /// and exception handling follow SetStatus.
        /// </summary>
        internal static void SetMahnstatus(DokumentViewItem pDok, MahnStatus pMahnStatus, DalContainer pDalContainer)
        {
            try
            {
                if (pDok == null) return;

                var oldMahnstatusOption = pDok.Mahnstatus.HasValue ? Enum.GetName(typeof(MahnStatus), pDok.Mahnstatus) : "(leer)";
                var newMahnstatusOption = Enum.GetName(typeof(MahnStatus), (int)pMahnStatus);

                Dokument pThis = pDok.GetDokument(pDalContainer);
                if (pThis != null)
                {
                    pThis.Historie += string.Format("\n{0:G} - Mahnstatus: von {1} auf {2}", DateTime.Now, oldMahnstatusOption, newMahnstatusOption);
                    pThis.Mahnstatus = (int)pMahnStatus;
                }
                DalHelpers.Save(pDalContainer);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }
    }
}
