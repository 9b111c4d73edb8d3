/*
 * Flattens a Dokument entity into a plain row for lists and reports. SetValue copies the fields
 * and derives what is not stored directly: a status text, a due state when the next reminder date
 * has passed, year and month of the document date, overdue days and an open sum. Only Id ties the
 * row back to the database, and the GetDokument and GetPositonen methods use it to reload the
 * entity and its positions.
 */
using System;
using System.Collections.Generic;
using EasyFirma.Dal;
using System.Diagnostics;
using EasyFirma.Konfig;
using System.Linq;

namespace EasyFirma.UserControls.ViewItems
{
	[Serializable]
    [DebuggerDisplay("{Name} {Nummer} {Betreff}")]
    // ReSharper disable InconsistentNaming
	public class DokumentViewItem
	// ReSharper restore InconsistentNaming
    {
        /// <summary>
        /// Leaves every property at its default until SetValue is called.
        /// </summary>
        public DokumentViewItem()
        {
        }

        public DokumentViewItem(Dokument pDok)
        {
            SetValue(pDok);
        }

        /// <summary>
        /// Only key used by GetDokument and GetPositonen to find the entity again.
        /// </summary>
        public Guid Id { get; set; }

        public int SortId { get; set; }

        public int? Typ { get; set; }

        public int? Status { get; set; }

        public int? Mahnstatus { get; set; }

        public string StatusText { get; set; }

        public string Betreff { get; set; }
        public string Kopftext { get; set; }
        public string Haupttext { get; set; }
        public string Extratext { get; set; }
        public string Schlusstext { get; set; }
        public int? Nummer { get; set; }
        public string Name { get; set; }
        public DateTime? Datum { get; set; }
        /// <summary>
        /// Both are 0 when the document has no date, which lets grouping by year or month work
        /// without nulls.
        /// </summary>
        public int Jahr { get; set; }
        public int Monat { get; set; }
        public Guid? KundenId { get; set; }
        public DateTime? Nextmahnung { get; set; }
        public string Sachbearbeiter { get; set; }
        public string Referenz { get; set; }
        public string Uid { get; set; }
        public bool? KeineUSt { get; set; }
        public string Kundenreferenz { get; set; }
        public string ZuAbSchlagText1 { get; set; }
        public string ZuAbSchlagText2 { get; set; }
        public decimal? ZuAbSchlagBetrag1 { get; set; }
        public decimal? ZuAbSchlagBetrag2 { get; set; }
        public string Anrede { get; set; }
        public string Titel { get; set; }
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public string Firma { get; set; }
        public string Abteilung { get; set; }
        public bool? LiefIstAdr { get; set; }
        public string AdrStrasse { get; set; }
        public string AdrPlz { get; set; }
        public string AdrOrt { get; set; }
        public string AdrLand { get; set; }
        public string AdrPostfach { get; set; }
        public string LiefStrasse { get; set; }
        public string LiefPlz { get; set; }
        public string LiefOrt { get; set; }
        public string LiefLand { get; set; }
        public string LiefPostfach { get; set; }
        public Guid? KundeID { get; set; }
        public string Steuernummer { get; set; }
        public decimal? GesamtPreisBrutto { get; set; }
        public decimal? GesamtPreisNetto { get; set; }
        public decimal? GesamtUst { get; set; }
        public decimal? OffenerBetrag { get; set; }
        public decimal? OffeneSumme { get; set; }
        public int? ZahlungsverzugTage { get; set; }
        public decimal? Betrag { get; set; }
        public string Feld1 { get; set; }
        public string Feld2 { get; set; }
        public string Feld3 { get; set; }
        public string Feld4 { get; set; }
        public string Feld5 { get; set; }
        public decimal? Zahl1 { get; set; }
        public decimal? Zahl2 { get; set; }
        public decimal? Zahl3 { get; set; }
        public decimal? Zahl4 { get; set; }
        public decimal? Zahl5 { get; set; }
        public string KundenBezeichnung { get; set; }
        public string AnredeTitleName { get; set; }
        public string AdresseGesamt { get; set; }
        public string LiefAdresseGesamt { get; set; }
        public string Kommentar { get; set; }
        public string Historie { get; set; }
        public decimal? KundeZahl1 { get; set; }
        public decimal? KundeZahl2 { get; set; }
        public decimal? KundeZahl3 { get; set; }
        public decimal? KundeZahl4 { get; set; }
        public decimal? KundeZahl5 { get; set; }
        public string KundeFeld1 { get; set; }
        public string KundeFeld2 { get; set; }
        public string KundeFeld3 { get; set; }
        public string KundeFeld4 { get; set; }
        public string KundeFeld5 { get; set; }
        public DateTime? Leistungsdatum { get; set; }
        public DateTime? Zahldatum { get; set; }

        /// <summary>
        /// Every property is overwritten from pDok except ZahlungsverzugTage and StatusText, which
        /// keep an earlier value when their conditions below do not apply; keep this in mind when
        /// reusing an instance.
        /// </summary>
        public void SetValue(Dokument pDok)
        {
            Id = pDok.ID;
            Typ = pDok.Typ;
            Status = pDok.Status;
            Mahnstatus = pDok.Mahnstatus;

            if (pDok.Status != null)
            {
                // The stored integer is cast straight to the enum; a value outside the listed
                // cases falls through the switch and leaves StatusText as it was.
                var enumValue = (DokumentStatus)pDok.Status.Value;
                switch (enumValue)
                {
                    // Drafts get no status text.
                    case DokumentStatus.Entwurf:
                        break;
                    case DokumentStatus.Offen:
                        {
                            StatusText = "Offen";
                            // Due once the reminder date is today or earlier, compared by date
                            // only. An open document with Nextmahnung at 15:00 today is shown as
                            // "Fällig" and Status is set to 2, while the stored status of the
                            // entity is unchanged.
                            if (pDok.Nextmahnung != null &&
                               (pDok.Nextmahnung.Value.Date <= DateTime.Now.Date))
                            {
                                StatusText = "Fällig";
                                Status = 2;
                            }
                            break;
                        }
                    case DokumentStatus.Bezahlt:
                        StatusText = "Bezahlt";
                        break;
                    case DokumentStatus.Storniert:
                        StatusText = "Storniert";
                        break;
                }
            }

            Betreff = pDok.Betreff;
            Kopftext = pDok.Kopftext;
            Haupttext = pDok.Haupttext;
            Extratext = pDok.Extratext;
            Schlusstext = pDok.Schlusstext;
            Nummer = pDok.Nummer;
            Name = pDok.Name.CleanUp(0);
            Datum = pDok.Datum;

            // Without a date, year and month fall back to 0 (see the rule at the properties).
            if (pDok.Datum != null)
            {
                Jahr = pDok.Datum.Value.Year;
                Monat = pDok.Datum.Value.Month;
            }
            else
            {
                Jahr = 0;
                Monat = 0;
            }
            KundeID = pDok.KundeID;
            Nextmahnung = pDok.Nextmahnung;

            // offener Zahlungsverzug in Tagen ermitteln
            var today = DateTime.Now.Date;
            // Subtracting a nullable date gives null when Nextmahnung is null, so no overdue days
            // are set then. With today the 10th and Nextmahnung on the 3rd at 15:00 the span is
            // 6.375 days, and Days truncates it to 6.
            var span = today - Nextmahnung;
            if (span != null)
            {
                // Zero or negative spans, meaning not yet due, leave the property untouched.
                if (span.Value.Days > 0)
                    ZahlungsverzugTage = span.Value.Days;
            }

            Sachbearbeiter = pDok.Sachbearbeiter;
            Referenz = pDok.Referenz;
            Uid = pDok.Uid.CleanUp(0);
            KeineUSt = pDok.KeineUSt;
            Kundenreferenz = pDok.Kundenreferenz;
            ZuAbSchlagText1 = pDok.ZuAbSchlagText1;
            ZuAbSchlagText2 = pDok.ZuAbSchlagText2;
            ZuAbSchlagBetrag1 = pDok.ZuAbSchlagBetrag1;
            ZuAbSchlagBetrag2 = pDok.ZuAbSchlagBetrag2;
            Anrede = pDok.Anrede;
            Titel = pDok.Titel;
            Vorname = pDok.Vorname;
            Nachname = pDok.Nachname;
            Firma = pDok.Firma;
            Abteilung = pDok.Abteilung;
            LiefIstAdr = pDok.LiefIstAdr;
            AdrStrasse = pDok.AdrStrasse;
            AdrPlz = pDok.AdrPlz;
            AdrOrt = pDok.AdrOrt;
            AdrLand = pDok.AdrLand;
            AdrPostfach = pDok.AdrPostfach;
            LiefStrasse = pDok.LiefStrasse;
            LiefPlz = pDok.LiefPlz;
            LiefOrt = pDok.LiefOrt;
            LiefLand = pDok.LiefLand;
            LiefPostfach = pDok.LiefPostfach;
            KundeID = pDok.KundeID;
            Steuernummer = pDok.Steuernummer;
            GesamtPreisBrutto = pDok.GesamtPreisBrutto;
            GesamtPreisNetto = pDok.GesamtPreisNetto;
            // The tax total is taken from the entity's Ust field.
            GesamtUst = pDok.Ust;
            OffenerBetrag = pDok.OffenerBetrag;
            // Falls back step by step: the open amount, then the gross total, then 0. With no open
            // amount and a gross total of 119.00 the result is 119.00, and it is never null.
            OffeneSumme = pDok.OffenerBetrag ?? pDok.GesamtPreisBrutto ?? 0;
            // Betrag always mirrors the gross total.
            Betrag = GesamtPreisBrutto;
            Feld1 = pDok.Feld1;
            Feld2 = pDok.Feld2;
            Feld3 = pDok.Feld3;
            Feld4 = pDok.Feld4;
            Feld5 = pDok.Feld5;
            Zahl1 = pDok.Zahl1;
            Zahl2 = pDok.Zahl2;
            Zahl3 = pDok.Zahl3;
            Zahl4 = pDok.Zahl4;
            Zahl5 = pDok.Zahl5;
            KundeFeld1 = pDok.KundeFeld1;
            KundeFeld2 = pDok.KundeFeld2;
            KundeFeld3 = pDok.KundeFeld3;
            KundeFeld4 = pDok.KundeFeld4;
            KundeFeld5 = pDok.KundeFeld5;
            KundeZahl1 = pDok.KundeZahl1;
            KundeZahl2 = pDok.KundeZahl2;
            KundeZahl3 = pDok.KundeZahl3;
            KundeZahl4 = pDok.KundeZahl4;
            KundeZahl5 = pDok.KundeZahl5;
            KundenBezeichnung = pDok.KundenBezeichnung;
            AnredeTitleName = pDok.AnredeTitleName;
            AdresseGesamt = pDok.AdresseGesamt;
            LiefAdresseGesamt = pDok.LiefAdresseGesamt;
            Kommentar = pDok.Kommentar;
            Historie = pDok.Historie;
            Leistungsdatum = pDok.Leistungsdatum;
            Zahldatum = pDok.Zahldatum;
        }

        /// <summary>
        /// Runs against the caller's context, so the entity it returns can be changed and saved
        /// there; it returns null when no document has this Id.
        /// </summary>
        public Dokument GetDokument(DalContainer dal)
        {
            return dal.Dokumente.FirstOrDefault(x => x.ID == Id);
        }

        /// <summary>
        /// Returns the positions sorted by Index, and RenewPreise runs on each before they are
        /// returned. A missing document gives an empty list, never null.
        /// </summary>
        public List<Position> GetPositonen(DalContainer dal)
        {
            var result = GetDokument(dal);
            if (result != null)
            {
                var positionen = result.Positionen.OrderBy(x => x.Index).ToList();
                positionen.ForEach(x => x.RenewPreise()); // Preise aktualisieren

                return positionen;
            }
            return new List<Position>();
        }

        /// <summary>
        /// Opens its own context and disposes it on return, so the entity is no longer attached to
        /// an open context; use the overload taking a DalContainer when related data or changes are
        /// needed.
        /// </summary>
        public Dokument GetDokument()
        {
            using (var dal = new DalContainer())
            {
                return dal.Dokumente.FirstOrDefault(x => x.ID == Id);
            }
        }
    }
}
