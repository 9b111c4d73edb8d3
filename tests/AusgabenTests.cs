/*
 * Rows of the expenses journal as AusgabenViewItem builds them from stored bookings (each type the
 * form writes also one the "Buchungen" list reads) and from an open invoice or credit note. The
 * running balance, the split of payments by VAT rate and the
 * debit/credit lines are computed inside AusgabenUserControl (a WPF UserControl, not loadable under
 * Mono) and are not reached here.
 */
using System;
using System.Data;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;
using Xunit;

namespace EasyFirma.Tests
{
    [Collection("EinstellungCache")]
    public class AusgabenTests
    {
        private static Buchung Buchung(BuchungTyp pTyp, string pKonto, string pGKonto, decimal pNetto, decimal pUst)
        {
            var buchung = new Buchung { ID = Guid.NewGuid(), Typ = (int)pTyp, Datum = new DateTime(2021, 3, 31), Konto = pKonto, GKonto = pGKonto };
            buchung.Netto = pNetto;
            buchung.Ust = pUst;
            return buchung;
        }

        [Fact]
        public void BookingRowsTakeGrossFromNetAndRateAndShowExpensesWithSwappedAccounts()
        {
            var ausgabe = new AusgabenViewItem(Buchung(BuchungTyp.Ausgabe, "Kassa (2700)", "Büromaterial (7600)", 10.05m, 0.07m));
            Assert.Equal(10.75m, ausgabe.Brutto);
            Assert.Equal(0.70m, ausgabe.UstBetrag);
            Assert.Equal("Büromaterial (7600)", ausgabe.Konto);
            Assert.Equal("Kassa (2700)", ausgabe.Kategorie);
            Assert.Equal("Ausgabe", ausgabe.TypText);
            Assert.Equal(3, ausgabe.Monat);
            Assert.Equal(2021, ausgabe.Jahr);

            var einnahme = new AusgabenViewItem(Buchung(BuchungTyp.SonstigeEinnahme, "Bank (2800)", "Bankzinsen (8650)", 100m, 0m));
            Assert.Equal(100m, einnahme.Brutto);
            Assert.Equal("Bank (2800)", einnahme.Konto);
            Assert.Equal("sonst. Einnahme", einnahme.TypText);

            // A payment keeps the key of the document it pays, which the journal uses to split it
            // by the document's VAT rates.
            var dokumentId = Guid.NewGuid();
            var zahlung = Buchung(BuchungTyp.Zahlung, "Bank (2800)", null, 50m, 0.2m);
            zahlung.DokumentReference.EntityKey = new EntityKey("DalContainer.Dokumente", "ID", dokumentId);
            Assert.Equal(dokumentId, new AusgabenViewItem(zahlung).DokumentId);
        }

        [Fact]
        public void EachBookingOfTheFormIsListedAndJournalledUnderTheNameOfItsTypeBox()
        {
            // The types of AusgabenDal.ReadAllManual's query (the "Buchungen" list; Mono opens no
            // ObjectContext) and the type branches of AusgabenUserControl.ComputeBuchungen.
            var liste = new[] { BuchungTyp.GgbBgBau, BuchungTyp.GgbBgDienstleistung, BuchungTyp.Manuell, BuchungTyp.SachbezugPkw, BuchungTyp.SteuerlicheBetriebsMittel, BuchungTyp.SyncAusgabe, BuchungTyp.Umbuchung };
            var journal = new[]
            {
                new[] { BuchungTyp.Buchung, BuchungTyp.Einlage, BuchungTyp.Entnahme, BuchungTyp.Eröffnung },
                new[] { BuchungTyp.Einnahme, BuchungTyp.SonstigeEinnahme }, new[] { BuchungTyp.Ausgabe, BuchungTyp.AusgabeNeu },
                new[] { BuchungTyp.Zahlung }, new[] { BuchungTyp.ZahlungGutschrift }, new[] { BuchungTyp.Gebühr }, new[] { BuchungTyp.Skonto }
            };
            // MapAusgabenViewItem's type for each entry of the type box, in the box's order.
            var form = new[] { BuchungTyp.AusgabeNeu, BuchungTyp.Buchung, BuchungTyp.Einlage, BuchungTyp.Entnahme, BuchungTyp.Eröffnung, BuchungTyp.SonstigeEinnahme };
            var typBox = new[] { "Ausgabe", "Buchung", "Einlage", "Entnahme", "Eröffnung", "sonst. Einnahme" };

            for (var i = 0; i < form.Length; i++)
            {
                var buchung = Buchung(form[i], "Bank (2800)", "Kassa (2700)", 100m, 0m);
                Assert.Contains(liste, x => buchung.Typ == (int)x);
                var zeile = new AusgabenViewItem(buchung);
                Assert.Equal(typBox[i], zeile.TypText);
                Assert.Single(journal, x => Array.IndexOf(x, zeile.Typ) >= 0);
            }
        }

        [Fact]
        public void OpenInvoiceIsAReceivableOnTheRevenueAccountAndACreditNoteALiability()
        {
            CacheState.Load(false);
            var rechnung = Dokument.CreateDokument(Guid.NewGuid(), string.Empty, string.Empty, string.Empty, string.Empty);
            rechnung.Typ = (int)DokumentTyp.Rechnung;
            rechnung.Name = "RE-7";
            rechnung.Betreff = "Wartung";
            rechnung.Datum = new DateTime(2021, 5, 3);
            rechnung.Netto = 200m;
            rechnung.Ust = 40m;

            var forderung = new AusgabenViewItem(new DokumentViewItem(rechnung));
            Assert.Equal(BuchungTyp.OffeneForderung, forderung.Typ);
            Assert.Equal("Forderung", forderung.TypTextEa);
            Assert.Equal(EinstellungCache.KontenplanOffeneForderung, forderung.Konto);
            Assert.Equal(EinstellungCache.KontenplanErtragskontoList[0], forderung.Kategorie);
            Assert.Equal(0.2m, forderung.Ust);
            Assert.Equal(240m, forderung.Brutto);
            Assert.Equal("RE-7 - Wartung", forderung.Text);
            Assert.Equal(rechnung.ID, forderung.DokumentId);

            rechnung.Typ = (int)DokumentTyp.Gutschrift;
            var gutschrift = new AusgabenViewItem(new DokumentViewItem(rechnung));
            Assert.Equal(BuchungTyp.ZahlungGutschrift, gutschrift.Typ);
            Assert.Equal(EinstellungCache.KontenplanGutschrift, gutschrift.Konto);
            Assert.Equal(EinstellungCache.KontenplanVerbindlichkeitGutschrift, gutschrift.Kategorie);
        }
    }
}
