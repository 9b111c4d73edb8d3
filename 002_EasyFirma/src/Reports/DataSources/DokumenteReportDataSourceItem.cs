/*
 * Turns one ReportDokument into a single flat row for a document-list report. The constructor is
 * the only logic: it copies the header fields and builds one customer label from the customer
 * number, company and AnredeNameTitel. It takes the place line from the customer's ReAd address
 * and copies the totals for each tax rate from Summen, working out each rate's gross as net plus
 * tax. The properties are plain storage that the report binds to.
 */
using System;
using EasyFirma.UserControls.ViewItems;
using DevExpress.XtraReports.UI;
using EasyFirma.Konfig;

namespace EasyFirma.Reports.DataSources
{
    public class DokumenteReportDataSourceItem : DokumentViewItem
    {
        public DokumenteReportDataSourceItem(ReportDokument reportDokument, Dal.Kunde pKunde)
        {
            Typ = reportDokument.Dokument.Typ;
            Nummer = reportDokument.Dokument.Nummer;
            Name = reportDokument.Dokument.Name;
            // Only the date part is kept, so any time of day is dropped. A null Datum leaves the
            // property unset.
            if (reportDokument.Dokument.Datum != null)
            {
                var datum = reportDokument.Dokument.Datum;
                Datum = datum.Value.Date;
            }
            Status = reportDokument.Dokument.Status;
            StatusCode = reportDokument.Dokument.StatusCode;
            Betreff = reportDokument.Dokument.Betreff;
            Referenz = reportDokument.Dokument.Referenz;
            Faellig = reportDokument.Dokument.Faellig;

            // A blank or whitespace-only Firma gives AnredeNameTitel alone. Otherwise the label is
            // "Firma, AnredeNameTitel".
            if (string.IsNullOrWhiteSpace(reportDokument.Kunde.Firma))
            {
                Kunde = reportDokument.Kunde.AnredeNameTitel;
            }
            else
            {
                Kunde = string.Format("{0}, {1}", reportDokument.Kunde.Firma, reportDokument.Kunde.AnredeNameTitel);
            }
            // KundeItem is only built when a customer is passed in. With null, this constructor
            // leaves it unset.
            if (pKunde != null)
            {
                KundeItem = new KundenViewItem(pKunde);
            }

            // This must run after the Firma branch because it wraps the label already built there.
            // With Nummer 7 and a blank Firma the result is "7, " followed by AnredeNameTitel.
            Kunde = string.Format("{0}, {1}", reportDokument.Kunde.Nummer, Kunde);

            Addresse = reportDokument.Kunde.ReAd.PlzOrtLand;

            // Netto, USt and Brutto come from the whole-document Gesamt totals, not from adding up
            // the three per-rate sums.
            Netto = reportDokument.Summen.GesamtNettoBetrag;
            USt = reportDokument.Summen.GesamtMwStBetrag;
            Brutto = reportDokument.Summen.GesamtBruttoBetrag;
            USt1Netto = reportDokument.Summen.USt1Summe;
            USt1Prozent = reportDokument.Summen.USt1Prozent;
            USt1Betrag = reportDokument.Summen.USt1Betrag;
            // The sum uses lifted decimal? addition. For example, 100 + 20 gives 120, but a null
            // net or a null tax amount makes the gross null.
            USt1Brutto = USt1Netto + USt1Betrag;
            USt2Netto = reportDokument.Summen.USt2Summe;
            USt2Prozent = reportDokument.Summen.USt2Prozent;
            USt2Betrag = reportDokument.Summen.USt2Betrag;
            USt2Brutto = USt2Netto + USt2Betrag;
            USt3Netto = reportDokument.Summen.USt3Summe;
            USt3Prozent = reportDokument.Summen.USt3Prozent;
            USt3Betrag = reportDokument.Summen.USt3Betrag;
            USt3Brutto = USt3Netto + USt3Betrag;
        }

        public string Typ { get; set; }
        public int? Nummer { get; set; }
        public string Name { get; set; }
        public DateTime? Datum { get; set; }
        public string Status { get; set; }
        public int StatusCode { get; set; }
        public string Betreff { get; set; }
        public string Referenz { get; set; }
        public DateTime? Faellig { get; set; }

        public string Kunde { get; set; }
        public KundenViewItem KundeItem { get; set; }
        public string Addresse { get; set; }


        // Netto = Summe netto, USt, Brutto = Summe mit MwSt
        public decimal? Netto { get; set; }
        public decimal? USt { get; set; }
        public decimal? Brutto { get; set; }
        public decimal? USt1Netto { get; set; }
        public decimal? USt1Brutto { get; set; }
        public decimal? USt1Prozent { get; set; }
        public decimal? USt1Betrag { get; set; }
        public decimal? USt2Netto { get; set; }
        public decimal? USt2Brutto { get; set; }
        public decimal? USt2Prozent { get; set; }
        public decimal? USt2Betrag { get; set; }
        public decimal? USt3Netto { get; set; }
        public decimal? USt3Brutto { get; set; }
        public decimal? USt3Prozent { get; set; }
        public decimal? USt3Betrag { get; set; }
    }
}
