/*
 * Creates and evaluates repeat schedules for documents. Generate stores a new monthly schedule for
 * a document. CalculateWiederholungen walks a schedule's due dates up to today and builds one
 * numbered copy of the template per date, or per date and per customer of a group.
 * CountWiederholungen walks the dates of a cached schedule without building anything. Both walks
 * get every date from AddInterval, measured from a fixed base date. Lookups go through
 * EinstellungCache, so its lists must be loaded before these methods run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Printing;
using DevExpress.XtraReports.UI;
using EasyFirma.Konfig;
using EasyFirma.Reports;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.Dal
{
    public class WiederholungDal
    {
        public static Wiederholung Generate(Dokument pDokument)
        {
            // The entity is added to the context before the document is loaded from that same
            // context, so the relation and the saved row belong to one context.
            var ret = Wiederholung.CreateWiederholung(Guid.NewGuid(), true);
            var db = new DalContainer();

            try
            {
                db.Wiederholungen.AddObject(ret);
                Dokument dokument = db.Dokumente.FirstOrDefault(x => x.ID == pDokument.ID);
                ret.Dokument = dokument;
                ret.Betreff = dokument.Betreff;
                ret.IstAktiv = true;
                ret.Von = DateTime.Now.Date;
                ret.LetzteBisAnzahl = 0;
                ret.BisAnzahl = 1;
                ret.Typ = (int?) WiederholungsTyp.BisDatum;
                // Enum.GetName yields the string "Monat", which is one of the values AddInterval's
                // switch recognises.
                ret.IntervalTyp = Enum.GetName(typeof (WiederholungIntervalTyp), WiederholungIntervalTyp.Monat);
                ret.Interval = 1;
                db.SaveChanges();
            }
            finally
            {
                // The context is disposed even when saving throws, and the returned entity is used
                // after its context has been disposed.
                if (db != null)
                {
                    ((IDisposable) db).Dispose();
                }
            }
            return ret;
        }

        public static void SetReportData(Dokument pDokument, XtraReport pReport)
        {
            if (pReport == null)
            {
                return;
            }
            // ReSharper disable PossibleInvalidCastException
            var report = (pReport as IReportSetData);
            // Only reports that implement IReportSetData receive the current settings and the
            // document; other reports keep their own data.
            if (report != null)
            {
                report.SetData(EinstellungCache.Aktuelle, pDokument);
            }
            // ReSharper restore PossibleInvalidCastException

            pReport.ExportOptions.PrintPreview.ShowOptionsBeforeExport = false;
            pReport.ExportOptions.Pdf.DocumentOptions.Subject = pDokument.Betreff;
            pReport.ExportOptions.Pdf.DocumentOptions.Title = pDokument.Name;
            pReport.ExportOptions.Pdf.DocumentOptions.Application = "SolmeRel EasyFirma";
            // Slashes, dots, asterisks and question marks all become hyphens, so a document name
            // "A/1.2" gives the report name "A-1-2".
            pReport.Name = pDokument.Name.Replace("/", "-");
            pReport.Name = pReport.Name.Replace(".", "-");
            pReport.Name = pReport.Name.Replace("*", "-");
            pReport.Name = pReport.Name.Replace("?", "-");
            pReport.DisplayName = pReport.Name;
        }

        public static List<Dokument> CalculateWiederholungen(WiederholungsViewItem dalItem)
        {
            var ret = new List<Dokument>();
            var kunden = new List<Kunde>();
            // With a blank group the customer list stays empty, and each date then yields a single
            // copy without customer data.
            if (!string.IsNullOrWhiteSpace(dalItem.KundenGruppe))
            {
                kunden =
                    EinstellungCache.KundenListe.Where(x => x.Gruppe == dalItem.KundenGruppe).
                        ToList();
            }
            // The first date is the start plus LetzteBisAnzahl intervals, with 1 used when that is
            // null. For BisDatum it is replaced by the start plus one interval.
            DateTime vonDatum = AddInterval(dalItem.LetzteBisAnzahl ?? 1,
                dalItem.VonDatum ?? DateTime.Now.Date, dalItem.IntervalTyp,
                dalItem.Interval);
            if (dalItem.Typ == WiederholungsTyp.BisDatum)
            {
                vonDatum = AddInterval(1, dalItem.VonDatum ?? DateTime.Now.Date,
                    dalItem.IntervalTyp, dalItem.Interval);
            }
            // Later dates are computed from this fixed base with a growing multiplier instead of
            // being chained. With monthly steps from the 31st, the base plus two months lands on
            // the 31st again, whereas chaining would stay on the 28th.
            DateTime vDatum = vonDatum.Date;
            Dokument doc =
                EinstellungCache.DokumentenListe.FirstOrDefault(
                    x => x.ID == dalItem.Dokument.ID);

            DokumentTyp wiederholungsTyp = (DokumentTyp) doc.Typ.Value;
            // The number is a local copy that is raised once per created document, so copies get
            // consecutive numbers. If it is null, every copy gets null.
            int? aktuelleNummer = EinstellungCache.GetAktuelleNummer(wiederholungsTyp);

            int i = 1;
            // For BisAnzahl, i limits the loop both by BisAnzahl and by the remaining BisAnzahl
            // minus LetzteBisAnzahl. So BisAnzahl 5 with LetzteBisAnzahl 2 allows at most 3
            // passes. For BisDatum, the loop stops after BisDatum, or runs up to today when
            // BisDatum is null.
            while (dalItem.IstAktiv.GetValueOrDefault(false)
                   && vonDatum <= DateTime.Now.Date
                   && ((dalItem.Typ == WiederholungsTyp.BisAnzahl
                        && i <= (dalItem.BisAnzahl.Value)
                        && (dalItem.LetzteBisAnzahl == null
                            || (dalItem.BisAnzahl - dalItem.LetzteBisAnzahl) >= i))
                       ||
                       (dalItem.Typ == WiederholungsTyp.BisDatum
                        && (dalItem.BisDatum == null
                            || vonDatum <= dalItem.BisDatum.Value))))
            {
                // Dates before LetzteBisDatum are skipped but still advance i and the date.
                bool bereitsErstellt = dalItem.Typ != WiederholungsTyp.BisAnzahl &&
                                       dalItem.LetzteBisDatum != null &&
                                       vonDatum < dalItem.LetzteBisDatum;

                if (!bereitsErstellt)
                {
                    if (kunden.Count > 0)
                    {
                        foreach (Kunde kunde in kunden)
                        {
                            Dokument dok = MakeDok(dalItem, vonDatum, wiederholungsTyp,
                                aktuelleNummer++);

                            dok.KundeID = kunde.ID;

                            InsertKundenValuesToDokument(kunde, dok);

                            ret.Add(dok);
                        }
                    }
                    else
                    {
                        Dokument dok = MakeDok(dalItem, vonDatum, wiederholungsTyp,
                            aktuelleNummer++);

                        ret.Add(dok);
                    }
                }

                // i starts at 1, so the second date is the base plus one interval.
                vonDatum = AddInterval(i++, vDatum, dalItem.IntervalTyp, dalItem.Interval);
            }
            return ret;
        }

        public static int CountWiederholungen(Guid pItem)
        {
            // Only schedules in the cached list are found; an unknown ID counts as 0.
            Wiederholung rItem =
                EinstellungCache.WiederholungenListe.FirstOrDefault(x => x.ID == pItem);

            if (rItem == null)
            {
                return 0;
            }
            DateTime nextDate = AddInterval(rItem.LetzteBisAnzahl ?? 1,
                rItem.Von ?? DateTime.Now.Date, rItem.IntervalTyp,
                rItem.Interval);
            // When LetzteBisDatum already reaches the first date, counting starts one interval
            // later.
            if (rItem.Typ == (int) WiederholungsTyp.BisDatum &&
                rItem.LetzteBisDatum != null && rItem.LetzteBisDatum >= nextDate)
            {
                nextDate = AddInterval(1, nextDate, rItem.IntervalTyp, rItem.Interval);
            }
            DateTime vDatum = nextDate.Date;

            int count = 0;
            // The body is empty. The condition and the step do all the work, and count is the
            // number of passes. Dates are counted, not per-customer documents.
            for (;
                rItem.IstAktiv && nextDate <= DateTime.Now.Date
                && ((rItem.Typ == (int) WiederholungsTyp.BisAnzahl
                     && count < (rItem.BisAnzahl.Value)
                     && (rItem.LetzteBisAnzahl == null
                         || (rItem.BisAnzahl - rItem.LetzteBisAnzahl) > count))
                    ||
                    (rItem.Typ == (int) WiederholungsTyp.BisDatum
                     && (rItem.BisDatum == null || nextDate <= rItem.BisDatum.Value)));
                nextDate = AddInterval(++count, vDatum, rItem.IntervalTyp, rItem.Interval))
            {
            }
            return count;
        }

        public static void InsertKundenValuesToDokument(Kunde pKunde, Dokument pDok)
        {
            // A null customer leaves the document unchanged. Otherwise every customer field
            // overwrites the template's values, including the discount in ZuAbSchlagBetrag1.
            if (pKunde != null)
            {
                pDok.KundeID = pKunde.ID;
                pDok.Anrede = pKunde.Anrede;
                pDok.Titel = pKunde.Titel;
                pDok.Vorname = pKunde.Vorname;
                pDok.Nachname = pKunde.Nachname;
                pDok.Firma = pKunde.Firma;
                pDok.Abteilung = pKunde.Abteilung;
                pDok.Uid = pKunde.Uid;
                pDok.KeineUSt = pKunde.KeineUSt;
                pDok.AdrStrasse = pKunde.AdrStrasse;
                pDok.AdrPlz = pKunde.AdrPlz;
                pDok.AdrOrt = pKunde.AdrOrt;
                pDok.AdrLand = pKunde.AdrLand;
                pDok.AdrPostfach = pKunde.AdrPostfach;
                pDok.LiefStrasse = pKunde.LiefStrasse;
                pDok.LiefPlz = pKunde.LiefPlz;
                pDok.LiefOrt = pKunde.LiefOrt;
                pDok.LiefLand = pKunde.LiefLand;
                pDok.LiefPostfach = pKunde.LiefPostfach;
                pDok.LiefIstAdr = pKunde.LiefIstAdr;
                pDok.Referenz = pKunde.Kundenreferenz;
                pDok.KundeFeld1 = pKunde.Feld1;
                pDok.KundeFeld2 = pKunde.Feld2;
                pDok.KundeFeld3 = pKunde.Feld3;
                pDok.KundeFeld4 = pKunde.Feld4;
                pDok.KundeFeld5 = pKunde.Feld5;
                pDok.KundeZahl1 = pKunde.Zahl1;
                pDok.KundeZahl2 = pKunde.Zahl2;
                pDok.KundeZahl3 = pKunde.Zahl3;
                pDok.KundeZahl4 = pKunde.Zahl4;
                pDok.KundeZahl5 = pKunde.Zahl5;
                pDok.ZuAbSchlagBetrag1 = pKunde.RabattProzent;
            }
        }

        public static Dokument MakeDok(WiederholungsViewItem dalItem, DateTime pDate,
            DokumentTyp dokumentTyp, int? nummer)
        {
            // The copy takes its subject from the schedule's Betreff, not from the template.
            Dokument pDok = dalItem.Dokument.DeepCopy();
            pDok.Nummer = nummer;
            pDok.Datum = pDate;
            // The name is built with the current time, not with the document date pDate.
            pDok.Name = DalHelpers.MakeName(
                EinstellungCache.GetAktuelleNummerText(dokumentTyp), nummer, DateTime.Now);
            pDok.Betreff = dalItem.Betreff ?? string.Empty;
            // The placeholders are matched case-sensitively. [Datum] becomes the culture's short
            // date, [Monat] the full month name, and [Tag] the day without a leading zero.
            pDok.Betreff = pDok.Betreff.Replace("[Datum]", pDate.ToString("d"));
            pDok.Betreff = pDok.Betreff.Replace("[Monat]", pDate.ToString("MMMM"));
            pDok.Betreff = pDok.Betreff.Replace("[Jahr]", pDate.Year.ToString());
            pDok.Betreff = pDok.Betreff.Replace("[Tag]", pDate.Day.ToString());
            return pDok;
        }

        public static DateTime AddInterval(int pMulitplier, DateTime start,
            string pIntervalTyp, int? pInterval)
        {
            DateTime back = start;
            // A null interval counts as 1. For example, multiplier 3 with interval 2 and "Quartal"
            // adds 18 months.
            int intervall = pMulitplier*pInterval.GetValueOrDefault(1);
            // Any other type string, including null, returns start unchanged, and so does a
            // multiplier of 0.
            switch (pIntervalTyp)
            {
                case "Tag":
                    back = start.AddDays(intervall);
                    break;
                case "Woche":
                    back = start.AddDays(intervall*7);
                    break;
                case "Monat":
                    back = start.AddMonths(intervall);
                    break;
                case "Quartal":
                    back = start.AddMonths(intervall*3);
                    break;
                case "Jahr":
                    back = start.AddYears(intervall);
                    break;
            }
            return back;
        }

        public static int CalcOffeneWiederholungen(
            IEnumerable<Wiederholung> pWiederholungen)
        {
            // A schedule counts as open when it is not Manuell and CountWiederholungen finds at
            // least one due date for its ID.
            return pWiederholungen.Count(wiederholung =>
            {
                var istManuell = wiederholung.Typ == (int) WiederholungsTyp.Manuell;
                return !istManuell && CountWiederholungen(wiederholung.ID) > 0;
            });
        }
    }
}
