/*
 * Wraps one recurring document schedule and its template document as a list row. The constructor
 * copies the schedule settings and flattens the template's type, name, number and gross amount.
 * The customer column shows the customer group when one is set and otherwise the template's
 * customer text.
 */
using System;
using System.Diagnostics;

using EasyFirma.Konfig;
using EasyFirma.Dal;

namespace EasyFirma.UserControls.ViewItems
{
    [DebuggerDisplay("{DokumentTypName} {DokumentNummer} {DokumentName}")]
    public class WiederholungsViewItem
    {
        #region Constructor

        /// <summary>
        /// pWiederholung.Dokument must be set, because its type, name, number and gross amount are
        /// always read.
        /// </summary>
        public WiederholungsViewItem(Wiederholung pWiederholung)
        {
            Id = pWiederholung.ID;
            // With a null type, Typ keeps the enum's default value.
            if (pWiederholung.Typ != null) Typ = (WiederholungsTyp) pWiederholung.Typ;
            OffeneWiederholungen = 0;
            Betreff = pWiederholung.Betreff;
            KundenGruppe = pWiederholung.KundenGruppe;
            // KundenGruppe is assigned on the line before because IstKundenGruppe reads it; a
            // blank or whitespace-only group counts as no group.
            if (IstKundenGruppe == false)
            {
                DokumentKunde = pWiederholung.Dokument.KundenBezeichnung;
            }
            else
            {
                DokumentKunde = KundenGruppe;
            }
      
            VonDatum = pWiederholung.Von;
            BisDatum = pWiederholung.BisDatum;
            Interval = pWiederholung.Interval;
            IntervalTyp = pWiederholung.IntervalTyp;
            // BisAnzahl is carried over only for the BisAnzahl type and is null for all other
            // types.
            if (Typ == WiederholungsTyp.BisAnzahl)
            {
                BisAnzahl = pWiederholung.BisAnzahl;
            }
            else
            {
                BisAnzahl = null;
            }
            LetzteBisDatum = pWiederholung.LetzteBisDatum;
            LetzteBisAnzahl = pWiederholung.LetzteBisAnzahl;
            IstAktiv = pWiederholung.IstAktiv;

            Dokument = pWiederholung.Dokument;
            DokumentTyp = pWiederholung.Dokument.Typ;
            DokumentName = pWiederholung.Dokument.Name;
            DokumentNummer = pWiederholung.Dokument.Nummer;
            Betrag = pWiederholung.Dokument.Brutto;

        }

        #endregion

        #region Public Properties

        public Guid Id { get; set; }

        public WiederholungsTyp Typ { get; set; }

        /// <summary>
        /// Not set by the constructor; stays 0 until assigned.
        /// </summary>
        public int SortId { get; set; }

        public int OffeneWiederholungen { get; set; }

        public Dokument Dokument { get; set; }

        public int? DokumentTyp { get; set; }

        public string DokumentTypName { get; set; }

        public string DokumentName { get; set; }

        public int? DokumentNummer { get; set; }

        public string Betreff { get; set; }

        public string DokumentKunde { get; set; }

        public bool IstKundenGruppe
        {
            get
            {
                return !string.IsNullOrWhiteSpace(KundenGruppe);
            }
        }

        public string KundenGruppe { get; set; }

        public string Kunde { get; set; }

        public decimal? Betrag { get; set; }

        public DateTime? VonDatum { get; set; }

        public DateTime? BisDatum { get; set; }

        public int? BisAnzahl { get; set; }

        /// <summary>
        /// True only for the BisAnzahl schedule type; it does not look at the BisAnzahl value.
        /// </summary>
        public bool IstBisAnzahl
        {
            get
            {
                return (Typ == WiederholungsTyp.BisAnzahl);
            }
        }

        /// <summary>
        /// The other end mode ("Bis zum"), which MapItem stores for every schedule not ended by
        /// its count.
        /// </summary>
        public bool IstBisDatum
        {
            get
            {
                return !IstBisAnzahl;
            }
        }

        public int? Interval { get; set; }

        public string IntervalTyp { get; set; }

        public DateTime? LetzteBisDatum { get; set; }

        public int? LetzteBisAnzahl { get; set; }

        public bool? IstAktiv { get; set; }

        #endregion
    }
}
