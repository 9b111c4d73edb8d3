/*
 * Builds a flat, serializable row for a product's sales history from one document position. The
 * row can also carry the position's product, its parent document and that document's customer. The
 * main constructor copies names, quantity, custom fields and document data. It derives a unit
 * price from the position's net total and maps the document status to a display text and a
 * sortable number. Umsatz is computed on read from Menge and Preis, so changing either property
 * changes the revenue.
 */
using System;
using System.Diagnostics;

using EasyFirma.Dal;
using EasyFirma.Konfig;

namespace EasyFirma.UserControls.ViewItems
{
    [Serializable]
    [DebuggerDisplay("{Position} {DokumentNummer} {DokumentDatum}")]
    public class ProduktPositionHistorieViewItem
    {
        #region Constructor

        /// <summary>
        /// Leaves all values unset but gives Dokument and Kunde empty objects, so nested property
        /// paths have a non-null target.
        /// </summary>
        public ProduktPositionHistorieViewItem()
        {
            Dokument = new DokumentViewItem();
            Kunde = new KundenViewItem();
        }

        /// <summary>
        /// Same as the three-argument form without product data, so the Produkt fields stay null.
        /// </summary>
        public ProduktPositionHistorieViewItem(Position pPosition, int pSortId)
            : this(pPosition, pSortId, null)
        {
        }

        public ProduktPositionHistorieViewItem(Position pPosition, int pSortId, Produkt pProdukt)
        {
            // RenewPreise is called before NettoGesamt is read below; pPosition must not be null.
            pPosition.RenewPreise();

            Name = pPosition.Name;
            Position = pPosition.Name.CleanUp();

            SortId = pSortId;

            // A null quantity counts as 1.
            Menge = pPosition.Menge != null ? pPosition.Menge : 1;
            
            var tmpMenge = Menge;
            // Unit price is the net total divided by the quantity, e.g. 50 over 4 gives 12.5; a
            // quantity of 0 keeps the whole net total as the price instead of dividing by zero.
            Preis = tmpMenge ==  0 ? pPosition.NettoGesamt : (pPosition.NettoGesamt / tmpMenge);

            Index = pPosition.Index;
            Kategorie = pPosition.Kategorie;
            Subkategorie = pPosition.Subkategorie;

            if (pProdukt != null)
            {
                ProduktNummer = pProdukt.Nummer;
                ProduktArtikelnummer = pProdukt.Artikelnummer;
                ProduktName = pProdukt.Name;
                ProduktKategorie = pProdukt.Kategorie;
            }

            if(pPosition.Dokumente != null)
            {
                if (pPosition.Dokumente.Status != null)
                {
                    // StatusWert gives a sort order: Offen 1, due 2, Bezahlt 4, Storniert 6; any
                    // other status leaves StatusText and StatusWert null.
                    switch ((DokumentStatus) pPosition.Dokumente.Status)
                    {
                        case Konfig.DokumentStatus.Offen:
                            StatusText = "Offen";
                            StatusWert = 1;

                            // An open document counts as due once its next reminder date is today
                            // or earlier, comparing dates only.
                            if (pPosition.Dokumente.Nextmahnung != null && pPosition.Dokumente.Nextmahnung.Value.Date <= DateTime.Now.Date)
                            {
                                StatusText = "Fällig";
                                StatusWert = 2;
                            }
                            break;
                        case Konfig.DokumentStatus.Bezahlt:
                            StatusText = "Bezahlt";
                            StatusWert = 4;
                            break;
                        case Konfig.DokumentStatus.Storniert:
                            StatusText = "Storniert";
                            StatusWert = 6;
                            break;
                    }
                }

                DokumentStatus = pPosition.Dokumente.Status;
                // A missing document date falls back to a fixed early date, and the time part is
                // dropped.
                DokumentDatum = pPosition.Dokumente.Datum.GetValueOrDefault(new DateTime(1990, 01, 01)).Date;
                DokumentNummer = pPosition.Dokumente.Nummer;
                DokumentName = pPosition.Dokumente.Name;
                DokumentBetreff = pPosition.Dokumente.Betreff;
                DokumentTyp = pPosition.Dokumente.Typ;
                
                // Typ and DokumentBezeichnung get the same text from the document type.
                DokumentBezeichnung = pPosition.Dokumente.Typ.GetDokumentName();
                Typ = pPosition.Dokumente.Typ.GetDokumentName();

                DokumentKunde = pPosition.Dokumente.KundenBezeichnung;

                Dokument = new DokumentViewItem(pPosition.Dokumente);

                // Without a customer, Kunde stays null here, unlike in the parameterless
                // constructor.
                if (pPosition.Dokumente.Kunden != null)
                {
                    Kunde = new KundenViewItem(pPosition.Dokumente.Kunden);
                }
            }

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

        #endregion

        #region Public Properties

        public string DokumentBezeichnung { get; set; }

        public int? DokumentStatus { get; set; }

        public string StatusText { get; set; }

        public int? StatusWert { get; set; }

        public int? DokumentNummer { get; set; }

        public string DokumentBetreff { get; set; }

        public string DokumentName { get; set; }

        public int? DokumentTyp { get; set; }

        public DateTime? DokumentDatum { get; set; }

        public string DokumentKunde { get; set; }

        public int SortId { get; set; }

        public string Typ { get; set; }

        public int?  Index { get; set; }

        public DokumentViewItem Dokument { get; set; }

        public KundenViewItem Kunde { get; set; }

        public int? ProduktNummer { get; set; }

        public string ProduktArtikelnummer { get; set; }

        public string ProduktName { get; set; }

        public string ProduktKategorie { get; set; }

        public string ProduktSubKategorie { get; set; }

        public string Name { get; set; }

        public decimal? Menge { get; set; }

        public decimal? Preis { get; set; }

        /// <summary>
        /// Revenue is quantity times unit price, with a null quantity taken as 1; e.g. Menge 4 and
        /// Preis 12.5 give 50. A null price yields null, and a zero quantity yields 0 even though
        /// Preis then holds the full net total.
        /// </summary>
        public decimal? Umsatz
        {
            get
            {
                decimal tmpMenge = Menge ?? (default(decimal) + 1);
                
                if (Preis == null) return null;
                
                return tmpMenge * (decimal)Preis;
            }
        }

        public string Position { get; set; }

        public string Kategorie { get; set; }

        public string Subkategorie { get; set; }
        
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

        #endregion
    }
}
