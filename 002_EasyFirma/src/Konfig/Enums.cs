/*
 * The codes that the data layer stores as integers or names, and the small VAT rate type. Values
 * follow what the code reads and writes: DokumentTyp and DokumentStatus numbers are stored in
 * Dokument.Typ and Dokument.Status (a new document gets status 1, 4 is paid, 6 cancelled, and the
 * database version row uses document type 99), BuchungTyp numbers in Buchung.Typ (0, 1 and 12 are
 * the payments that Dokument.GetZahlungen counts), DokumentTextTyp numbers in DokText.TextTyp,
 * KundenTyp and WiederholungIntervalTyp as member names.
 */
namespace EasyFirma.Konfig
{
    public enum DokumentTyp
    {
        /// <summary>
        /// Fallback when no type is known; never offered as a choice and numbered with 0.
        /// </summary>
        Internal = 0,
        Angebot = 1,
        Rechnung = 2,
        Auftragsbestätigung = 3,
        Lieferschein = 4,
        Gutschrift = 5,
        Vertrag = 6,
        Bestellung = 7,
        Zahlungserinnerung = 8,
        ErsteMahnung = 9,
        LetzteMahnung = 10,
        /// <summary>
        /// Rows of DokTexte that belong to no printable document, such as the database version.
        /// </summary>
        NotForPrint = 99
    }

    /// <summary>
    /// Festgeschrieben and BezahltWeitereZahlungErwartet are open documents (a finalised document
    /// not yet fully paid) and BezahltRgKassa is a paid one, so they share the numbers that the
    /// rest of the code counts as open (1) and paid (4).
    /// </summary>
    public enum DokumentStatus
    {
        Erstellt = 0,
        Festgeschrieben = 1,
        Offen = 1,
        BezahltWeitereZahlungErwartet = 1,
        Mahnung1 = 2,
        Mahnung2 = 3,
        Bezahlt = 4,
        BezahltRgKassa = 4,
        Mahnung3 = 5,
        Storniert = 6,
        Entwurf = 7
    }

    /// <summary>
    /// Status codes that the data layer writes back itself: StatusErstellt is the status of a
    /// created document that is not paid, the 1 that DokumentDal.Generate gives a new document.
    /// </summary>
    public enum DocStatusTyp
    {
        StatusErstellt = 1
    }

    public enum MahnStatus
    {
        KeineMahnung = 0,
        Zahlungserinnerung = 1,
        ErsteMahnung = 2,
        LetzteMahnung = 3,
        Storniert = 4
    }

    /// <summary>
    /// Zahlung, Gutschrift (payment of a credit note) and Skontobetrag are the payments of a
    /// document. Skonto, Gebühr and ZahlungGutschrift are the names the expenses screen uses for
    /// the bookings that the payment window writes as Skontobetrag, Gebühren and Gutschrift.
    /// The expenses screen's form (and its e-invoice import) writes AusgabeNeu, Buchung, Einlage,
    /// Entnahme, Eröffnung and SonstigeEinnahme, which share the numbers of the types that its
    /// "Buchungen" list reads (AusgabenDal.ReadAllManual); the journal knows them by the form's
    /// names. A synced expense (SyncAusgabe) so reads as an AusgabeNeu. Enum.GetName finds a shared
    /// number by a binary search over the members in declaration order, so the order within each
    /// pair decides the name shown: it gives Buchung, Einlage, Entnahme and Eröffnung, the names
    /// the form's type box knows (AusgabeNeu and SonstigeEinnahme get their own text).
    /// </summary>
    public enum BuchungTyp
    {
        Zahlung = 0,
        Gutschrift = 1,
        ZahlungGutschrift = 1,
        Ausgabe = 2,
        Einnahme = 3,
        Gebühren = 4,
        Gebühr = 4,
        Manuell = 5,
        Eröffnung = 5,
        Buchung = 6,
        Umbuchung = 6,
        GgbBgBau = 7,
        SonstigeEinnahme = 7,
        GgbBgDienstleistung = 8,
        Entnahme = 9,
        SachbezugPkw = 9,
        SteuerlicheBetriebsMittel = 10,
        Einlage = 10,
        SyncAusgabe = 11,
        AusgabeNeu = 11,
        Skontobetrag = 12,
        Skonto = 12,
        OffeneForderung = 13
    }

    /// <summary>
    /// Stored by name in Kunde.Typ; the Lieferant members mark suppliers.
    /// </summary>
    public enum KundenTyp
    {
        Firma,
        Privat,
        FirmaLieferant,
        PrivatLieferant
    }

    /// <summary>
    /// Written to Dokument.Status of a contract and read back through DokumentStatus, so the
    /// numbers are those of Offen, Bezahlt and Storniert.
    /// </summary>
    public enum VertragStatus
    {
        Aktiv = 1,
        Beendet = 4,
        Storniert = 6
    }

    /// <summary>
    /// Billing type of a contract, stored in Wiederholung.Typ. A new contract is stored with
    /// WiederholungsTyp.Unbegrenzt (2), which reads as Monatsbeginn, matching its monthly interval.
    /// </summary>
    public enum VertragAbbrechnungStatus
    {
        Individuell = 0,
        IndividuellEnde = 1,
        Monatsbeginn = 2,
        Monatsende = 3,
        Jahresbeginn = 4,
        Jahresende = 5,
        Vertragbeginn = 6,
        Vertragsende = 7
    }

    /// <summary>
    /// How a repeat schedule ends, stored in Wiederholung.Typ.
    /// </summary>
    public enum WiederholungsTyp
    {
        BisAnzahl = 0,
        BisDatum = 1,
        Unbegrenzt = 2,
        Manuell = 3,
        Intelligent = 4
    }

    /// <summary>
    /// Stored by name in Wiederholung.IntervalTyp; WiederholungDal.AddInterval knows these names.
    /// </summary>
    public enum WiederholungIntervalTyp
    {
        Tag,
        Woche,
        Monat,
        Quartal,
        Jahr
    }

    /// <summary>
    /// The slot of a stored text (DokText.TextTyp) in a document, and the mail text.
    /// </summary>
    public enum DokumentTextTyp
    {
        Kopftext = 1,
        Haupttext = 2,
        Extratext = 3,
        Schlusstext = 4,
        EMail = 5
    }

    /// <summary>
    /// Positions of the three configured VAT rates in EinstellungCache.GetMwst, as stored in
    /// Einstellung.StandardMwst.
    /// </summary>
    public enum MwstIndices
    {
        Steuersatz0 = 0,
        Steuersatz1 = 1,
        Steuersatz2 = 2
    }

    /// <summary>
    /// One selectable VAT rate: the display name and the rate as a fraction (0.19 for 19 %).
    /// </summary>
    public class MwSt
    {
        public string Name { get; set; }

        public decimal Prozent { get; set; }
    }
}
