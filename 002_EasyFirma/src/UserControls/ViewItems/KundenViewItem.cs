/*
 * Turns a Kunde entity into a flat record for display. SetValue copies the stored fields, runs
 * most text fields through CleanUp, and derives the combined labels (KundenBezeichnung,
 * Bezeichnung, BezeichnungNummer, the address lines, the salutation name) plus the supplier and
 * tax flags. OverWrite later replaces the editable fields from another KundenViewItem and rebuilds
 * the same labels from that item's values. It leaves ID, Typ, Nummer, Name, Kundennummer,
 * Steuernummer, Iban and Bic as they were. A few read-only properties build names on demand, and
 * GetKunde fetches the entity again from the database by ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyFirma.Dal;
using System.Diagnostics;
using EasyFirma.Reports;
using EasyFirma.Konfig;

namespace EasyFirma.UserControls.ViewItems
{
    [Serializable]
    [DebuggerDisplay("{Nummer} {Bezeichnung}")]
    public class KundenViewItem
    {
        /// <summary>
        /// Runs the parameterless constructor first, so the list and both ReportAdresse objects
        /// exist before SetValue; a null Kunde leaves the item with only those defaults.
        /// </summary>
        public KundenViewItem(Kunde pKunde)
            : this()
        {
            SetValue(pKunde);
        }

        /// <summary>
        /// Creates the Positionen list and both report addresses, so a freshly built item never has
        /// null there; all other properties keep their default values.
        /// </summary>
        public KundenViewItem()
        {
            Positionen = new List<ProduktPositionHistorieViewItem>();
            ReAd = new ReportAdresse();
            LiAd = new ReportAdresse();
        }

        public Guid ID { get; set; }
        public int SortId { get; set; }
        public string Name { get; set; }
        public string Typ { get; set; }
        public string Firma { get; set; }     
        public string Abteilung { get; set; }
        public string Kundenreferenz { get; set; }
        public int? Nummer { get; set; }
        public string Kundennummer { get; set; }
        public string Anrede { get; set; }
        public string Titel { get; set; }
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public string Email { get; set; }
        public string Email2 { get; set; }
        public string Homepage { get; set; }
        public string Telefon { get; set; }
        public string Mobil { get; set; }
        public string Fax { get; set; }
        public string Uid { get; set; }
        public string Steuernummer { get; set; }
        public decimal? RabattProzent { get; set; }
        public bool? VerrechneMwst { get; set; }       
        public string Gruppe { get; set; }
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
        public string Kommentar { get; set; }
        public bool? LiefIstAdr { get; set; }

        /// <summary>
        /// erste Freitext-Meldefeld
        /// </summary>
        public string Feld1 { get; set; }
        /// <summary>
        /// zweite Freitext-Meldefeld
        /// </summary>
        public string Feld2 { get; set; }
        /// <summary>
        /// dritte Freitext-Meldefeld
        /// </summary>
        public string Feld3 { get; set; }
        /// <summary>
        /// vierte Freitext-Meldefeld
        /// </summary>
        public string Feld4 { get; set; }
        /// <summary>
        /// fünfte Freitext-Meldefeld
        /// </summary>
        public string Feld5 { get; set; }
        /// <summary>
        /// erste Zahl-Meldefeld
        /// </summary>
        public decimal? Zahl1 { get; set; }
        /// <summary>
        /// zweite Zahl-Meldefeld
        /// </summary>
        public decimal? Zahl2 { get; set; }
        /// <summary>
        /// dritte Zahl-Meldefeld
        /// </summary>
        public decimal? Zahl3 { get; set; }
        /// <summary>
        /// vierte Zahl-Meldefeld
        /// </summary>
        public decimal? Zahl4 { get; set; }
        /// <summary>
        /// fünfte Zahl-Meldefeld
        /// </summary>
        public decimal? Zahl5 { get; set; }
        public string BezeichnungNummer { get; set; }
        public string KundenBezeichnung { get; set; }
        /// <summary>
        /// Firmenname oder Anrede, Titel, Name
        /// </summary>
        public string Bezeichnung { get; set; }
        public string AdresseGesamt { get; set; }
        public string LiefAdresseGesamt { get; set; }
        public string AnredeTitleName { get; set; }
        public bool IstLieferant { get; set; }

        public bool? KeineUSt { get; set; }
        public DateTime? Registerdatum { get; set; }

        /// <summary>
        /// IBAN-Nummer
        /// </summary>
        public string Iban { get; set; }
        /// <summary>
        /// BIC-Nummer
        /// </summary>
        public string Bic { get; set; }

        /// <summary>
        /// Starts empty; nothing in this class adds to it.
        /// </summary>
        public List<ProduktPositionHistorieViewItem> Positionen { get; set; }

        public bool HatLiAd { get; set; }
        public ReportAdresse ReAd { get; set; }
        public ReportAdresse LiAd { get; set; }



        public string Ansprechpartner { get; set; }
        /// <summary>
        /// Built from TitelName, which itself wraps NameText, so the parts read Anrede, Titel,
        /// Vorname, Nachname. For example, Anrede "Herr", Titel "Dr.", Vorname "A" and Nachname "B"
        /// give "Herr Dr. A B" before CleanUp. Each level joins two parts with one space and passes
        /// the result through CleanUp.
        /// </summary>
        public string AnredeNameTitel { get { return string.Format("{0} {1}", Anrede, TitelName).CleanUp(); } }
        public string NameText { get { return string.Format("{0} {1}", Vorname, Nachname).CleanUp(); } }
        public string TitelName { get { return string.Format("{0} {1}", Titel, NameText).CleanUp(); } }

        /// <summary>
        /// Picks the template from EinstellungCache by Anrede: an exact "Frau" uses AnredeFrau, any
        /// Anrede containing "Herr" (so also "Herrn") uses AnredeMann, and everything else uses
        /// AnredeDefault. Every template gets the same arguments, so placeholders {0} to {5} stand
        /// for Anrede, Titel, Vorname, Nachname, Firma and Abteilung, in that order.
        /// </summary>
        public string PersönlicheAnrede
        {
            get
            {
                if (Anrede == "Frau")
                {
                    return string.Format(EinstellungCache.AnredeFrau, Anrede, Titel, Vorname, Nachname, Firma, Abteilung).CleanUp();
                }
                else if (Anrede.ToNullString().Contains("Herr"))
                {
                    return string.Format(EinstellungCache.AnredeMann, Anrede, Titel, Vorname, Nachname, Firma, Abteilung).CleanUp();
                }
                else
                {
                    return string.Format(EinstellungCache.AnredeDefault, Anrede, Titel, Vorname, Nachname, Firma, Abteilung).CleanUp();
                }
            }
        }

        /// <summary>
        /// Copies the entity field by field, then derives the composite labels. The labels are
        /// built from the raw pKunde fields, not from the CleanUp results stored just above. Only a
        /// null Kunde is rejected; pKunde.Typ is used with Contains further down, so it is expected
        /// to be non-null.
        /// </summary>
        public void SetValue(Kunde pKunde)
        {
            if (pKunde == null) return;

            ID = pKunde.ID;
            Typ = pKunde.Typ.CleanUp();
            Firma = pKunde.Firma;
            Abteilung = pKunde.Abteilung.CleanUp();
            Kundenreferenz = pKunde.Kundenreferenz;
            Nummer = pKunde.Nummer;
            Kundennummer = pKunde.Name;
            Name = pKunde.Name;
            Anrede = pKunde.Anrede.CleanUp();
            Titel = pKunde.Titel.CleanUp();
            Vorname = pKunde.Vorname.CleanUp();
            Nachname = pKunde.Nachname.CleanUp();
            Email = pKunde.Email.CleanUp();
            Email2 = pKunde.Email2.CleanUp();
            Homepage = pKunde.Homepage.CleanUp();
            Telefon = pKunde.Telefon.CleanUp();
            Mobil = pKunde.Mobil.CleanUp();
            Fax = pKunde.Fax.CleanUp();
            Uid = pKunde.Uid.CleanUp();
            Steuernummer = pKunde.Steuernummer.CleanUp();
            RabattProzent = pKunde.RabattProzent;
            VerrechneMwst = pKunde.VerrechneMwst;
            Gruppe = pKunde.Gruppe.CleanUp();

            AdrStrasse = pKunde.AdrStrasse;
            AdrPlz = pKunde.AdrPlz.CleanUp();
            AdrOrt = pKunde.AdrOrt.CleanUp();
            AdrLand = pKunde.AdrLand.CleanUp();
            AdrPostfach = pKunde.AdrPostfach;

            LiefIstAdr = pKunde.LiefIstAdr;

            LiefStrasse = pKunde.LiefStrasse;
            LiefPlz = pKunde.LiefPlz.CleanUp();
            LiefOrt = pKunde.LiefOrt.CleanUp();
            LiefLand = pKunde.LiefLand.CleanUp();
            LiefPostfach = pKunde.LiefPostfach;

            Kommentar = pKunde.Kommentar;

            Feld1 = pKunde.Feld1;
            Feld2 = pKunde.Feld2;
            Feld3 = pKunde.Feld3;
            Feld4 = pKunde.Feld4;
            Feld5 = pKunde.Feld5;

            Zahl1 = pKunde.Zahl1;
            Zahl2 = pKunde.Zahl2;
            Zahl3 = pKunde.Zahl3;
            Zahl4 = pKunde.Zahl4;
            Zahl5 = pKunde.Zahl5;

            Iban = pKunde.Iban;
            Bic = pKunde.Bic;

            // With no firm name (null, empty or whitespace), the label uses the person's name. For
            // example, Vorname "A", Nachname "B", AdrPlz "1234" and AdrOrt "X" give "A B, 1234 X";
            // with Firma "F" the label becomes "F, 1234 X".
            if (string.IsNullOrWhiteSpace(pKunde.Firma))
            {
                KundenBezeichnung = string.Format("{0} {1}, {2} {3}", pKunde.Vorname, pKunde.Nachname, pKunde.AdrPlz, pKunde.AdrOrt).CleanUp();
            }
            else
            {
                KundenBezeichnung = string.Format("{0}, {1} {2}", pKunde.Firma, pKunde.AdrPlz, pKunde.AdrOrt).CleanUp();
            }

            // Typ must equal the KundenTyp.Firma name exactly. A Typ holding the FirmaLieferant
            // name does not match, so it gets the person-style AnredeTitleName instead of the firm
            // name.
            if(Typ == Enum.GetName(typeof(KundenTyp), KundenTyp.Firma))
            {
                Bezeichnung = pKunde.Firma;
            }
            else
            {
                Bezeichnung = pKunde.AnredeTitleName;
            }

            AdresseGesamt = pKunde.AdrStrasse.FormatAdresse(pKunde.AdrPlz, pKunde.AdrOrt, pKunde.AdrPostfach, pKunde.AdrLand);
            LiefAdresseGesamt = pKunde.LiefStrasse.FormatAdresse(pKunde.LiefPlz, pKunde.LiefOrt, pKunde.LiefPostfach, pKunde.LiefLand);
            AnredeTitleName = pKunde.Anrede.FormatAnredeTitelName(pKunde.Vorname, pKunde.Nachname, pKunde.Titel);
            // A substring test against both supplier enum names, so any Typ text that contains
            // either name counts as a supplier.
            IstLieferant = pKunde.Typ.Contains(Enum.GetName(typeof(KundenTyp), KundenTyp.FirmaLieferant)) ||
                pKunde.Typ.Contains(Enum.GetName(typeof(KundenTyp), KundenTyp.PrivatLieferant));

            // The label comes first and the Nummer follows in parentheses, e.g. "F, 1234 X, (42)
            // "; a null Nummer leaves empty parentheses before CleanUp.
            BezeichnungNummer = string.Format("{1}, ({0}) ", pKunde.Nummer, KundenBezeichnung).CleanUp();

            // The label is replaced only when the Zahl1 field is configured as "Provision" and
            // Zahl1 has a value. Zahl1 is divided by 100 because the p2 format multiplies by 100,
            // so a stored 5 shows as 5 percent with two decimals. This variant has no comma before
            // the parentheses.
            if (EinstellungCache.Aktuelle.KundeZahl1 == "Provision")//nur beim Vertreter relevant
            {
            if (pKunde.Zahl1 != null)
                BezeichnungNummer = string.Format("{1} ({0}) P={2:p2}", pKunde.Nummer, KundenBezeichnung, pKunde.Zahl1 / 100).CleanUp();
            }

            // Negation of a bool?: true gives false, false gives true, and null stays null.
            KeineUSt = !pKunde.VerrechneMwst;

            Registerdatum = pKunde.Registerdatum;
        }

        /// <summary>
        /// wird benötigt beim Übernehmen einer zurückgewiesenen Finanzverwaltung-Meldedatei
        /// </summary>
        /// <param name="pKunde"></param>
        public void OverWrite(KundenViewItem pKunde)
        {
            // Only a null source is ignored. Otherwise every copied field is overwritten, even
            // when the source value is empty, so an empty field there replaces the value here.
            if (pKunde == null) return;

            Firma = pKunde.Firma.CleanUp();
            Abteilung = pKunde.Abteilung.CleanUp();
            Kundenreferenz = pKunde.Kundenreferenz.CleanUp();
            Anrede = pKunde.Anrede.CleanUp();
            Titel = pKunde.Titel.CleanUp();
            Vorname = pKunde.Vorname.CleanUp();
            Nachname = pKunde.Nachname.CleanUp();
            Email = pKunde.Email.CleanUp();
            Email2 = pKunde.Email2.CleanUp();
            Homepage = pKunde.Homepage.CleanUp();
            Telefon = pKunde.Telefon.CleanUp();
            Mobil = pKunde.Mobil.CleanUp();
            Fax = pKunde.Fax.CleanUp();
            Uid = pKunde.Uid.CleanUp();
            RabattProzent = pKunde.RabattProzent;
            VerrechneMwst = pKunde.VerrechneMwst;
            Gruppe = pKunde.Gruppe.CleanUp();

            AdrStrasse = pKunde.AdrStrasse.CleanUp();
            AdrPlz = pKunde.AdrPlz.CleanUp();
            AdrOrt = pKunde.AdrOrt.CleanUp();
            AdrLand = pKunde.AdrLand.CleanUp();
            AdrPostfach = pKunde.AdrPostfach.CleanUp();

            LiefIstAdr = pKunde.LiefIstAdr;

            LiefStrasse = pKunde.LiefStrasse.CleanUp();
            LiefPlz = pKunde.LiefPlz.CleanUp();
            LiefOrt = pKunde.LiefOrt.CleanUp();
            LiefLand = pKunde.LiefLand.CleanUp();
            LiefPostfach = pKunde.LiefPostfach.CleanUp();

            Kommentar = pKunde.Kommentar.CleanUp();

            Feld1 = pKunde.Feld1.CleanUp();
            Feld2 = pKunde.Feld2.CleanUp();
            Feld3 = pKunde.Feld3.CleanUp();
            Feld4 = pKunde.Feld4.CleanUp();
            Feld5 = pKunde.Feld5.CleanUp();

            Zahl1 = pKunde.Zahl1;
            Zahl2 = pKunde.Zahl2;
            Zahl3 = pKunde.Zahl3;
            Zahl4 = pKunde.Zahl4;
            Zahl5 = pKunde.Zahl5;

            if (string.IsNullOrWhiteSpace(pKunde.Firma))
            {
                KundenBezeichnung = string.Format("{0} {1}, {2} {3}", pKunde.Vorname, pKunde.Nachname, pKunde.AdrPlz, pKunde.AdrOrt).CleanUp();
            }
            else
            {
                KundenBezeichnung = string.Format("{0}, {1} {2}", pKunde.Firma, pKunde.AdrPlz, pKunde.AdrOrt).CleanUp();
            }

            // Compares this item's own Typ, which OverWrite does not copy, so the choice between
            // firm name and person name follows the type this item already had.
            if (Typ == Enum.GetName(typeof(KundenTyp), KundenTyp.Firma))
            {
                Bezeichnung = pKunde.Firma;
            }
            else
            {
                // Takes the source's stored AnredeTitleName field, not the value rebuilt a few
                // lines below from the source's name parts.
                Bezeichnung = pKunde.AnredeTitleName;
            }

            AdresseGesamt = pKunde.AdrStrasse.FormatAdresse(pKunde.AdrPlz, pKunde.AdrOrt, pKunde.AdrPostfach, pKunde.AdrLand);
            LiefAdresseGesamt = pKunde.LiefStrasse.FormatAdresse(pKunde.LiefPlz, pKunde.LiefOrt, pKunde.LiefPostfach, pKunde.LiefLand);
            AnredeTitleName = pKunde.Anrede.FormatAnredeTitelName(pKunde.Vorname, pKunde.Nachname, pKunde.Titel);
            // Unlike SetValue, this path accepts a null source Typ; in that case IstLieferant
            // keeps its previous value.
            if (pKunde.Typ != null)
            {
                IstLieferant = pKunde.Typ.Contains(Enum.GetName(typeof(KundenTyp), KundenTyp.FirmaLieferant)) ||
                pKunde.Typ.Contains(Enum.GetName(typeof(KundenTyp), KundenTyp.PrivatLieferant));
            }

            // Rebuilt without the "Provision" variant that SetValue may apply, so after OverWrite
            // the label always has the plain "label, (Nummer)" form.
            BezeichnungNummer = string.Format("{1}, ({0}) ", pKunde.Nummer, KundenBezeichnung).CleanUp();
            KeineUSt = !pKunde.VerrechneMwst;

            Registerdatum = pKunde.Registerdatum;
        }

        /// <summary>
        /// Looks the entity up by this item's ID in a new DalContainer and returns null when no row
        /// matches. The context is disposed on return, so the returned Kunde is no longer tracked
        /// by it, and saving changes to it needs another context.
        /// </summary>
        public Kunde GetKunde()
        {
            using (DalContainer _DataContext = new DalContainer())
            {
                return _DataContext.Kunden.FirstOrDefault(x => x.ID == ID);
            }
        }
    }
}
