/*
 * Totals of a document (Dokument.Calc) and its payment state (Dokument.CalcZahlungen), on entity
 * objects in memory.
 */
using System;
using System.Linq;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using Xunit;

namespace EasyFirma.Tests
{
    /// <summary>
    /// Runs in the serial EinstellungCache collection because each test reloads the static cache
    /// with its own price mode.
    /// </summary>
    [Collection("EinstellungCache")]
    public class DokumentTests
    {
        /// <summary>
        /// The four string arguments are passed as empty strings; amounts and positions are set by
        /// each test.
        /// </summary>
        private static Dokument NewDokument()
        {
            return Dokument.CreateDokument(Guid.NewGuid(), string.Empty, string.Empty, string.Empty, string.Empty);
        }

        [Fact]
        public void CalcSumsPositionsOfTwoRatesAndTakesTheDocumentDiscount()
        {
            // Net-price mode: unit prices are net and VAT is added on top.
            CacheState.Load(false);
            var dok = NewDokument();
            // 2 x 100 less 10 % at 19 %, 1 x 50 at 7 %, 3 x 19.99 at 19 %; then 10 % off the document.
            dok.Positionen.Add(PositionTests.Pos(3, 19.99m, 3, 0.19m));
            // Pos takes index, unit price, quantity, rate and an optional discount. Positions are
            // added out of index order (3 first), and the numbering check further down shows
            // PositionIndex follows Index, not insertion order.
            dok.Positionen.Add(PositionTests.Pos(1, 100m, 2, 0.19m, 0.1m));
            dok.Positionen.Add(PositionTests.Pos(2, 50m, 1, 0.07m));
            // A negative ZuAbSchlagBetrag1 of -0.1 is the 10 % document reduction described above.
            // It is applied after the positions are summed: the gross 339.06 less 33.91 gives
            // 305.15.
            dok.ZuAbSchlagBetrag1 = -0.1m;

            dok.Calc();

            // Positions: net 180 + 50 + 59.97 = 289.97, VAT 34.2 + 3.5 + 11.39 = 49.09, gross
            // 214.20 + 53.50 + 71.36 = 339.06. The discount rounds to -33.91 gross, -4.91 VAT.
            Assert.Equal(260.97m, dok.Netto);
            Assert.Equal(44.18m, dok.Ust);
            Assert.Equal(305.15m, dok.Brutto);
            // Rabatt sums only the position discounts, 2 x 100 x 10 % = 20, not the document
            // reduction.
            Assert.Equal(20m, dok.Rabatt);
            Assert.Equal(305.15m, dok.GesamtPreisBrutto);
            // With no categories, positions are numbered with plain strings "1", "2", "3".
            Assert.Equal(new[] { "1", "2", "3" }, dok.Positionen.OrderBy(x => x.Index).Select(x => x.PositionIndex).ToArray());

            // The per-rate list is ordered by rate and built from the positions before the
            // document reduction. At 19 % its VAT is 34.2 + 11.39 = 45.59, while the document's
            // Ust above is 44.18.
            dok.CalcUStItemList(true);
            Assert.Equal(new[] { 0.07m, 0.19m }, dok.UStItemList.Select(x => x.Prozent).ToArray());
            Assert.Equal(new[] { 50m, 239.97m }, dok.UStItemList.Select(x => x.Summe).ToArray());
            Assert.Equal(new[] { 3.5m, 45.59m }, dok.UStItemList.Select(x => x.Betrag).ToArray());
        }

        [Fact]
        public void CalcInGrossModeSplitsAFixedSurchargeByTheVatShare()
        {
            // Gross-price mode: the unit prices below already include VAT.
            CacheState.Load(true);
            var dok = NewDokument();
            // 119 gross at 19 % is 100 net and 19 VAT. Two units of 10.70 gross at 7 % are 21.40
            // gross, 20 net and 1.40 VAT.
            dok.Positionen.Add(PositionTests.Pos(1, 119m, 1, 0.19m, pBrutto: true));
            dok.Positionen.Add(PositionTests.Pos(2, 10.70m, 2, 0.07m, pBrutto: true));
            // A positive fixed amount is a surcharge. It takes VAT in proportion to the positions:
            // 14.04 / 140.40 x 20.40 = 2.04 VAT, leaving 12 net.
            dok.ZuAbSchlagBetrag2 = 14.04m;

            dok.Calc();

            // 14.04 is a tenth of the gross 140.40, so it carries a tenth of the VAT 20.40.
            Assert.Equal(154.44m, dok.Brutto);
            Assert.Equal(22.44m, dok.Ust);
            Assert.Equal(132m, dok.Netto);
        }

        [Fact]
        public void CalcNumbersPositionsByCategoryAndSubcategory()
        {
            CacheState.Load(false);
            var dok = NewDokument();
            // Text before "/" is the category and text after it the subcategory. "A/x" twice gives
            // 1.1.1 and 1.1.2, "A/y" gives 1.2.1, and "B/" gives 2.1. The two entries with no
            // category get single numbers, 3 and 4.
            var kategorien = new[] { "A/x", "A/x", "A/y", "B/", "", "" };
            for (int i = 0; i < kategorien.Length; i++)
            {
                // Price 1, quantity 1 and rate 0; only the numbering matters here.
                var pos = PositionTests.Pos(i, 1m, 1, 0m);
                var teile = kategorien[i].Split('/');
                pos.Kategorie = teile[0];
                // "B/" splits into "B" and "", so its subcategory is an empty string, not null,
                // and still yields a two-level number. "" splits into one part, so it gets
                // category "" and subcategory null.
                pos.Subkategorie = teile.Length > 1 ? teile[1] : null;
                dok.Positionen.Add(pos);
            }

            dok.Calc();

            Assert.Equal(new[] { "1.1.1", "1.1.2", "1.2.1", "2.1", "3", "4" },
                dok.Positionen.OrderBy(x => x.Index).Select(x => x.PositionIndex).ToArray());

            // Subcategories without a category, the first position's category never set.
            dok = NewDokument();
            // Only subcategories are set. All three positions share the unset category and are
            // numbered as if it were category 1.
            foreach (var subkategorie in new[] { "x", "x", "y" })
            {
                // Uses the current count as index, so the positions get 0, 1 and 2 in order.
                var pos = PositionTests.Pos(dok.Positionen.Count, 1m, 1, 0m);
                pos.Subkategorie = subkategorie;
                dok.Positionen.Add(pos);
            }

            dok.Calc();

            Assert.Equal(new[] { "1.1.1", "1.1.2", "1.2.1" },
                dok.Positionen.OrderBy(x => x.Index).Select(x => x.PositionIndex).ToArray());
        }

        /// <summary>
        /// Builds a booking whose VAT is zero, so its net amount is the whole sum counted toward
        /// the document.
        /// </summary>
        private static Buchung Zahlung(int pNummer, BuchungTyp pTyp, decimal pBetrag, DateTime pDatum)
        {
            var buchung = Buchung.CreateBuchung(Guid.NewGuid());
            buchung.Nummer = pNummer;
            buchung.Typ = (int)pTyp;
            buchung.Netto = pBetrag;
            buchung.Ust = 0;
            buchung.Datum = pDatum;
            return buchung;
        }

        [Fact]
        public void CalcZahlungenLeavesAPartlyPaidDocumentOpenAndASkontoPaysTheRest()
        {
            CacheState.Load(false);
            var dok = NewDokument();
            // Gross total 238, which the payments below are measured against.
            dok.Netto = 200m;
            dok.Ust = 38m;
            dok.Status = (int)DokumentStatus.Offen;
            // A reminder state is set so the test can show that full payment clears it.
            dok.Mahnstatus = (int)MahnStatus.Zahlungserinnerung;

            // With no bookings, both the paid and the remaining amount stay null rather than 0 and
            // 238.
            dok.CalcZahlungen(true);
            Assert.Null(dok.Offen);
            Assert.Null(dok.OffenerBetrag);

            dok.Zahlungen.Add(Zahlung(1, BuchungTyp.Zahlung, 100m, new DateTime(2020, 3, 1)));
            dok.CalcZahlungen(true);
            // Offen holds the sum paid (100), and OffenerBetrag holds the rest: 238 - 100 = 138.
            Assert.Equal(100m, dok.Offen);
            Assert.Equal(138m, dok.OffenerBetrag);
            Assert.Equal((int)DokumentStatus.Offen, dok.Status);
            // While an amount remains, the status stays open and no payment date is set.
            Assert.Null(dok.Zahldatum);

            // A fee booked beside the payments is no payment.
            dok.Zahlungen.Add(Zahlung(3, BuchungTyp.Gebühren, -5m, new DateTime(2020, 3, 9)));
            // The Skonto booking counts as payment, and the fee does not: 100 + 138 = 238, not
            // 233.
            dok.Zahlungen.Add(Zahlung(2, BuchungTyp.Skontobetrag, 138m, new DateTime(2020, 3, 8)));
            dok.CalcZahlungen(true);
            Assert.Equal(238m, dok.Offen);
            Assert.Equal(0m, dok.OffenerBetrag);
            // Once nothing remains, the status becomes paid and the reminder state is cleared.
            Assert.Equal((int)DokumentStatus.Bezahlt, dok.Status);
            Assert.Null(dok.Mahnstatus);
            // The payment date is the cash-discount booking's date, 8 March, not the later fee
            // date of 9 March.
            Assert.Equal(new DateTime(2020, 3, 8), dok.Zahldatum);
        }
    }
}
