/*
 * Tests of what the documents screen runs outside its WPF class, on entity objects in memory: the
 * search of its overview by text, date range and position texts (Helpers.SearchInDokumente over the
 * rows DataBind makes), and copying documents into one of another type (DokumentDal.CopyPosition
 * and CopyKundenFields, as SammelrechnungWindow calls them).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;
using Xunit;

namespace EasyFirma.Tests
{
    /// <summary>
    /// Joins the serial EinstellungCache collection because both tests reload the static cache.
    /// </summary>
    [Collection("EinstellungCache")]
    public class DokumenteTests
    {
        /// <summary>
        /// The name is type plus number, e.g. "Rechnung 3", which the search also matches.
        /// </summary>
        private static Dokument NeuesDokument(DokumentTyp pTyp, int pNummer, string pBetreff, DateTime? pDatum)
        {
            var dok = Dokument.CreateDokument(Guid.NewGuid(), string.Empty, string.Empty, string.Empty, string.Empty);
            dok.Typ = (int)pTyp;
            dok.Nummer = pNummer;
            dok.Name = pTyp + " " + pNummer;
            dok.Betreff = pBetreff;
            dok.Datum = pDatum;
            return dok;
        }

        [Fact]
        public void SucheFindetNachTextPositionUndZeitraum()
        {
            CacheState.Load(false);
            // The three dates sit around a month boundary (31 March, 1 April and none) for the
            // range checks below.
            var montage = NeuesDokument(DokumentTyp.Rechnung, 1, "Montage Küche", new DateTime(2014, 3, 31));
            var lieferung = NeuesDokument(DokumentTyp.Rechnung, 2, "Lieferung", new DateTime(2014, 4, 1));
            var ohneDatum = NeuesDokument(DokumentTyp.Rechnung, 3, "Reparatur", null);
            // The position is tied to the delivery document only through DokumentID. It reaches
            // the search in a separate list, not through that document's Positionen.
            var schraube = PositionTests.Pos(1, 1m, 100, 0.2m);
            schraube.Name = "Schraube M4";
            schraube.DokumentID = lieferung.ID;
            var positionen = new List<Position> { schraube };
            var zeilen = new[] { montage, lieferung, ohneDatum }.Select(x => new DokumentViewItem(x)).ToList();
            // Returns the numbers of the matching rows in the order the search yields them.
            Func<string, DateTime?, DateTime?, int?[]> suche = (pText, pVon, pBis) =>
                Helpers.SearchInDokumente(pText, zeilen, pVon, pBis, positionen).Select(x => x.Nummer).ToArray();

            // Matching ignores case: "küche" finds the subject "Montage Küche".
            Assert.Equal(new int?[] { 1 }, suche("küche", null, null));
            // A match in a position's name returns the document that position belongs to.
            Assert.Equal(new int?[] { 2 }, suche("schraube", null, null));
            Assert.Equal(new int?[] { 3 }, suche("Rechnung 3", null, null));
            Assert.Empty(suche("Mutter", null, null));
            // The range counts whole days at both ends; an undated document stays in every range.
            Assert.Equal(new int?[] { 1, 3 }, suche("", new DateTime(2014, 3, 1), new DateTime(2014, 3, 31, 12, 0, 0)));
            // A null text is accepted too. A start at 1 April 18:00 still includes the document
            // dated 1 April.
            Assert.Equal(new int?[] { 2, 3 }, suche(null, new DateTime(2014, 4, 1, 18, 0, 0), null));
            // Text and range must both hold: the screw belongs to the 1 April document, which lies
            // after the end date.
            Assert.Empty(suche("schraube", null, new DateTime(2014, 3, 31)));
        }

        [Fact]
        public void KopieInAndereArtUebernimmtKundePositionenUndSummen()
        {
            CacheState.Load(false);
            var angebot = NeuesDokument(DokumentTyp.Angebot, 5, "Angebot Küche", new DateTime(2014, 5, 2));
            angebot.KundeID = Guid.NewGuid();
            angebot.Firma = "Holzbau Berger";
            angebot.AdrOrt = "Graz";
            angebot.KeineUSt = false;
            // The first position has a 10 % discount at 20 %; the second is a gross price at 10 %
            // with no discount.
            angebot.Positionen.Add(PositionTests.Pos(1, 100m, 2, 0.2m, 0.1m));
            angebot.Positionen.Add(PositionTests.Pos(2, 12m, 1, 0.1m, pBrutto: true));
            // Calculates the offer first, so its totals can be compared with the copy's.
            angebot.Calc();
            // The invoice has its own date, which the copy of customer fields must leave as it is.
            var rechnung = NeuesDokument(DokumentTyp.Rechnung, 9, null, new DateTime(2014, 6, 1));

            // Copies the positions in index order from a ToList snapshot; the offer keeps its two
            // positions afterwards.
            foreach (var pos in angebot.Positionen.OrderBy(x => x.Index).ToList())
            {
                // The first argument is null here, and the target type is Rechnung.
                DokumentDal.CopyPosition(null, rechnung, DokumentTyp.Rechnung, pos);
            }
            DokumentDal.CopyKundenFields(rechnung, new DokumentViewItem(angebot));
            // The copied positions have no document totals until Calc runs on the invoice.
            rechnung.Calc();

            Assert.Equal(2, angebot.Positionen.Count);
            var kopien = rechnung.Positionen.OrderBy(x => x.Index).ToList();
            Assert.Equal(2, kopien.Count);
            Assert.All(kopien, x => Assert.Equal(rechnung.ID, x.DokumentID));
            // Each copy gets a new ID and points to the invoice, so no position is shared with the
            // offer.
            Assert.Empty(kopien.Select(x => x.ID).Intersect(angebot.Positionen.Select(x => x.ID)));
            Assert.Equal(new decimal?[] { 2, 1 }, kopien.Select(x => x.Menge).ToArray());
            // The discount percentage is carried over as it is, and a null stays null.
            Assert.Equal(new decimal?[] { 0.1m, null }, kopien.Select(x => x.Rabattprozent).ToArray());
            Assert.Equal(angebot.KundeID, rechnung.KundeID);
            Assert.Equal("Holzbau Berger", rechnung.Firma);
            Assert.Equal("Graz", rechnung.AdrOrt);
            // 2 x 100 less 10 % at 20 % and 12 gross at 10 %: net 180 + 10.91, gross 216 + 12.
            Assert.Equal(angebot.Netto, rechnung.Netto);
            Assert.Equal(angebot.Brutto, rechnung.Brutto);
            // 216 + 12 = 228, which shows the gross-priced position was copied with its gross
            // meaning.
            Assert.Equal(228m, rechnung.Brutto);
            // The invoice keeps 1 June; it does not take the offer's 2 May.
            Assert.Equal(new DateTime(2014, 6, 1), rechnung.Datum);
        }
    }
}
