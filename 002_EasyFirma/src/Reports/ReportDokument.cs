/*
 * Defines the data model behind one printed document. ReportDokument groups the header values
 * (ReportDaten), the customer, the totals (ReportSummen), the reminder data (ReportMahnung), free
 * texts, line items and payments. ReportAdresse joins postcode, city and country into printable
 * lines. ReportSummen stores net, discount, surcharge and tax totals. It turns up to three
 * per-rate tax figures into a list of UStItem rows, falling back to one overall rate when no
 * per-rate amount is set.
 */
using System;
using System.Collections.Generic;
using EasyFirma.Forms;
using EasyFirma.UserControls.ViewItems;
using EasyFirma.Konfig;

namespace EasyFirma.Reports
{
    [Serializable]
    public class ReportDokument
    {
        /// <summary>
        /// Every sub-object and list starts out non-null, so code that reads Kunde.Firma or Summen
        /// totals on a fresh instance does not hit a null object. The four text properties stay
        /// null until set.
        /// </summary>
        public ReportDokument()
        {
            ArtikelPositionen = new List<ReportPositionen>();
            Kunde = new KundenViewItem();
            Dokument = new ReportDaten();
            Summen = new ReportSummen();
            Mahnung = new ReportMahnung();
            Zahlungen = new List<ZahlungViewItem>();
        }     

        public ReportDaten Dokument { get; set; }
        public KundenViewItem Kunde { get; set; }
        public ReportSummen Summen { get; set; }
        public ReportMahnung Mahnung { get; set; }

        public string Kopftext { get; set; }
        public string Haupttext { get; set; }
        public string Extratext { get; set; }
        public string Schlusstext { get; set; }

        /// <summary>
        /// Both lists have public setters, so callers can replace them, including with null, after
        /// construction.
        /// </summary>
        public List<ReportPositionen> ArtikelPositionen { get; set; }
        public List<ZahlungViewItem> Zahlungen { get; set; }
    }

    [Serializable]
    public class ReportDaten
    {
        public string Typ { get; set; }
        public int? Nummer { get; set; }
        public string Name { get; set; }
        public DateTime? Datum { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Unlike the nullable fields, StatusCode is an int and defaults to 0 when never set.
        /// </summary>
        public int StatusCode { get; set; }
        public string Betreff { get; set; }
        public string Waehrungsymbol { get; set; }
        public string Referenz { get; set; }
        public DateTime? Faellig { get; set; }
        public string Sachbearbeiter { get; set; }
        public DateTime? Leistungsdatum { get; set; }
        public string LeistungsdatumText { get; set; }
        public DateTime? Zahldatum { get; set; }
        public Boolean HatRabatt { get; set; }
        public Boolean HatZuOderAbschlag { get; set; }
        public Boolean HatZwischenSummen { get; set; }
        public Boolean HatUid { get; set; }
        public Boolean HatUSt { get; set; }
        public Boolean HatUidUndUSt { get; set; }
        public Boolean HatZahlungen { get; set; }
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
        public string Umsatzsteuerbefreiung { get; set; }
    }

    [Serializable]
    public class ReportMahnung
    {
        public decimal? OffeneSumme { get; set; }
        public decimal? GesamtSumme { get; set; }
        public int? ZahlungszielTage { get; set; }
        public DateTime? Zahlungsziel { get; set; }
        public DateTime? Stichtag { get; set; }
        public decimal? Mahnkosten { get; set; }
        public decimal? Mahnzinsen { get; set; }
        public decimal? MahnzinsenProzent { get; set; }
        public string IBAN { get; set; }
        public string BIC { get; set; }
        public string Rechnung { get; set; }
    }

    [Serializable]
    public class ReportAdresse
    {
        public string Strasse { get; set; }
        public string Postfach { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Land { get; set; }

        /// <summary>
        /// Plz and Ort are joined with one space before CleanUp is applied. For example, Plz "1234"
        /// and Ort "Ort" give "1234 Ort" as the input to CleanUp.
        /// </summary>
        public string PlzOrt
        {
            get
            {
                return string.Format("{0} {1}", Plz, Ort).CleanUp();
            }
        }

        /// <summary>
        /// This builds on PlzOrt, so CleanUp runs once on the postcode/city part and again on the
        /// whole line with Land added.
        /// </summary>
        public string PlzOrtLand
        {
            get
            {
                return string.Format("{0} {1}", PlzOrt, Land).CleanUp();
            }
        }
    }

    [Serializable]
    public class ReportSummen
    {
        public decimal? ArtikelNettoBetrag { get; set; }
        public decimal? ArtikelRabattBetrag { get; set; }
        public decimal? ArtikelRabattBetragNetto { get; set; }
        public decimal? ArtikelRabattBetragBrutto { get; set; }
        public decimal? ArtikelRabattProzent { get; set; }
        public decimal? ArtikelMwStBetrag { get; set; }
        public decimal? ArtikelBruttoBetrag { get; set; }

        public string ZuAbschlagSummeText { get; set; }
        public decimal? ZuAbschlagSummeBetrag { get; set; }

        public string ZuAbschlagText1 { get; set; }
        public decimal? ZuAbschlagBetrag1 { get; set; }
        public decimal? ZuAbschlagProzent1 { get; set; }
        public decimal? ZuAbschlagUStProzent1 { get; set; }
        public decimal? ZuAbschlagUStBetrag1 { get; set; }

        public string ZuAbschlagText2 { get; set; }
        public decimal? ZuAbschlagBetrag2 { get; set; }
        public decimal? ZuAbschlagUStProzent2 { get; set; }
        public decimal? ZuAbschlagUStBetrag2 { get; set; }

        public decimal? OffenBetrag { get; set; }

        //Gesamtrabatt
        public decimal? GesamtNettoBetrag { get; set; }
        public decimal? GesamtRabattBetrag { get; set; }
        public decimal? GesamtRabattBetragNetto { get; set; }
        public decimal? GesamtRabattBetragBrutto { get; set; }
        public decimal? GesamtRabattProzent { get; set; }
        public decimal? GesamtMwStBetrag { get; set; }
        public decimal? GesamtMwStSumme { get; set; }
        public decimal? GesamtMwStProzent { get; set; }
        public decimal? GesamtBruttoBetrag { get; set; }

        public decimal? GesamtMwSt1Betrag { get; set; }
        public decimal? GesamtMwSt2Betrag { get; set; }
        public decimal? GesamtMwSt3Betrag { get; set; }

        public decimal? GesamtMwSt1Summe { get; set; }
        public decimal? GesamtMwSt2Summe { get; set; }
        public decimal? GesamtMwSt3Summe { get; set; }

        public decimal? GesamtMwSt1Prozent { get; set; }
        public decimal? GesamtMwSt2Prozent { get; set; }
        public decimal? GesamtMwSt3Prozent { get; set; }

        //Umsatzsteuer
        public decimal? USt1Summe { get; set; }
        public decimal? USt1Prozent { get; set; }
        public decimal? USt1Betrag { get; set; }

        public decimal? USt2Summe { get; set; }
        public decimal? USt2Prozent { get; set; }
        public decimal? USt2Betrag { get; set; }

        public decimal? USt3Summe { get; set; }
        public decimal? USt3Prozent { get; set; }
        public decimal? USt3Betrag { get; set; }

        /// <summary>
        /// This is true as soon as any of the three per-rate amounts is non-null, even if it is 0.
        /// It ignores GesamtMwStBetrag, so a document with only the overall amount gives false
        /// although UStListe still returns one row for it.
        /// </summary>
        public bool ExtraAusweisUSt
        {
            get
            {
                if (GesamtMwSt1Betrag == null && GesamtMwSt2Betrag == null && GesamtMwSt3Betrag == null)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// A new list is built on every read, in the order rate 1, 2, 3. A rate is included only
        /// when its Betrag is non-null, and its missing Prozent or Summe becomes 0.
        /// </summary>
        public List<UStItem> UStListe
        {
            get
            {
                var list = new List<UStItem>();
                UStItem item;
                if (GesamtMwSt1Betrag != null)
                {
                    list.Add(item = new UStItem()
                    {
                        Betrag = GesamtMwSt1Betrag ?? 0,
                        Prozent = GesamtMwSt1Prozent ?? 0,
                        Summe = GesamtMwSt1Summe ?? 0,
                    });
                }
                if (GesamtMwSt2Betrag != null)
                {
                    list.Add(item = new UStItem()
                    {
                        Betrag = GesamtMwSt2Betrag ?? 0,
                        Prozent = GesamtMwSt2Prozent ?? 0,
                        Summe = GesamtMwSt2Summe ?? 0,
                    });
                }
                if (GesamtMwSt3Betrag != null)
                {
                    list.Add(item = new UStItem()
                    {
                        Betrag = GesamtMwSt3Betrag ?? 0,
                        Prozent = GesamtMwSt3Prozent ?? 0,
                        Summe = GesamtMwSt3Summe ?? 0,
                    });
                }

                // The overall amount is used only when no per-rate row was added. For example,
                // with all three per-rate amounts null, GesamtMwStBetrag 20, GesamtMwStProzent 20
                // and GesamtMwStSumme 100, the result is one row (Summe 100, Prozent 20, Betrag
                // 20). If GesamtMwStBetrag is also null, the list is empty.
                if (list.Count == 0 && GesamtMwStBetrag != null)
                {
                    item = new UStItem()
                    {
                        Betrag = GesamtMwStBetrag ?? 0,
                        Prozent = GesamtMwStProzent ?? 0,
                        Summe = GesamtMwStSumme ?? 0,
                    };
                    list.Add(item);
                }
                return list;
            }
        }
    }

    /// <summary>
    /// One tax-rate row for the report. Its values are non-nullable because UStListe replaces nulls
    /// with 0.
    /// </summary>
    public class UStItem
    {
        public decimal Summe { get; set; }
        public decimal Prozent { get; set; }
        public decimal Betrag { get; set; }
    }
}
