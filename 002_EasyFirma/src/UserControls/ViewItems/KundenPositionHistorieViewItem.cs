/*
 * Builds one read-only row of a customer's position history from a document and one of its
 * positions. The constructor hands both to SetValue, which wraps the document in a
 * DokumentViewItem and maps the document status to a display text and rank. It then copies dates,
 * numbers, quantity, price and the free fields. SortId comes from the size of the list passed in,
 * and Umsatz is computed on demand from Menge and Preis.
 */
using System;
using System.Collections.Generic;
using EasyFirma.Dal;
using System.Diagnostics;
using EasyFirma.Konfig;
using System.Collections;

namespace EasyFirma.UserControls.ViewItems
{
    [Serializable]
    [DebuggerDisplay("{Nummer} {Name}")]
    public class KundenPositionHistorieViewItem
    {
        #region Constructors
        public KundenPositionHistorieViewItem(Dokument pDokument, Position pPosition, IList pList)
        {
            SetValue(pDokument, pPosition, pList);
        }
        #endregion

        /// <summary>
        /// Expects non-null pDokument, pPosition and pList; all three are used without checks.
        /// </summary>
        private void SetValue(Dokument pDokument, Position pPosition, IList pList)
        {
            Dokument = new DokumentViewItem(pDokument);
            Produkt = pPosition.Produkte;

            DokumentBezeichnung = Helpers.GetDokumentName(pDokument.Typ);
            DokumentStatus = pDokument.Status;
            if (pDokument.Status != null)
            {
                // Only Offen, Bezahlt and Storniert produce a StatusText and StatusWert. Erstellt,
                // the three Mahnung states, any other value and a null status leave both null.
                switch ((EasyFirma.Konfig.DokumentStatus)pDokument.Status)
                {
                    case EasyFirma.Konfig.DokumentStatus.Erstellt:
                        break;
                    case EasyFirma.Konfig.DokumentStatus.Offen:
                        StatusText = Enum.GetName(typeof(EasyFirma.Konfig.DokumentStatus), (EasyFirma.Konfig.DokumentStatus)DokumentStatus);
                        StatusWert = 1;
                        // Both sides are cut to the date, so the time of day is ignored and a
                        // reminder date of today already counts. An Offen document then gets
                        // "Fällig" with rank 2 instead of rank 1.
                        if (pDokument.Nextmahnung != null && pDokument.Nextmahnung.Value.Date <= DateTime.Now.Date)
                        {
                            StatusText = "Fällig";
                            StatusWert = 2;
                        }
                        break;
                    case EasyFirma.Konfig.DokumentStatus.Bezahlt:
                        StatusText = EasyFirma.Konfig.DokumentStatus.Bezahlt.ToString();
                        StatusWert = 4;
                        break;
                    case EasyFirma.Konfig.DokumentStatus.Mahnung1:
                        break;
                    case EasyFirma.Konfig.DokumentStatus.Mahnung2:
                        break;
                    case EasyFirma.Konfig.DokumentStatus.Mahnung3:
                        break;
                    case EasyFirma.Konfig.DokumentStatus.Storniert:
                        StatusText = EasyFirma.Konfig.DokumentStatus.Storniert.ToString();
                        StatusWert = 6;
                        break;
                    default:
                        break;
                }
            }
            Datum = pDokument.Datum;
            Name = pDokument.Name;
            Nummer = pDokument.Nummer;
            Position = pPosition.Name;
            Menge = pPosition.Menge;
            Einheit = pPosition.Einheit;
            // Numbered from the list's current length: for example, three entries already in pList
            // give SortId 4. Rows therefore run 1, 2, 3 only if each row is added to the list
            // before the next one is built.
            SortId = pList.Count + 1;
            Preis = pPosition.Preis;
            Index = pPosition.Index;
            Typ = Helpers.GetDokumentName(pDokument.Typ);
            Feld1 = pPosition.Feld1;
            Feld2 = pPosition.Feld2;
            Feld3 = pPosition.Feld3;
            Feld4 = pPosition.Feld4;
            Feld5 = pPosition.Feld5;
            Zahl1 = pPosition.Zahl1;
            Zahl2 = pPosition.Zahl2;
            Zahl3 = pPosition.Zahl3;
            Zahl4 = pPosition.Zahl4;
            Zahl5 = pPosition.Zahl5;

        }

        public DokumentViewItem Dokument { get; set; }
        public Produkt Produkt { get; set; }
        public string DokumentBezeichnung { get; set; }
        public int? DokumentStatus { get; set; }
        public string StatusText { get; set; }
        public int? StatusWert { get; set; }
        public int SortId { get; set; }
        public string Typ { get; set; }
        public int? Nummer { get; set; }
        public int? Index { get; set; }
        public DateTime? Datum { get; set; }
        public string Name { get; set; }
        public string Position { get; set; }
        public string Einheit { get; set; }
        public decimal? Menge { get; set; }
        public decimal? Preis { get; set; }
        /// <summary>
        /// A missing Menge counts as 1, while a missing Preis gives null. For example, Menge 3 with
        /// Preis 2.50 gives 7.50, and Menge null with Preis 2.50 gives 2.50.
        /// </summary>
        public decimal? Umsatz { get { return (Menge??1) * Preis; } }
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
    }
}
