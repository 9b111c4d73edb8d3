/*
 * Recurrence dates of repeat schedules (WiederholungDal.CalculateWiederholungen and AddInterval)
 * and the count of open schedules (CountWiederholungen, CalcOffeneWiederholungen), on schedules and
 * their template documents in memory.
 */
using System;
using System.Linq;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;
using Xunit;

namespace EasyFirma.Tests
{
    /// <summary>
    /// These tests clear and refill EinstellungCache.WiederholungenListe, so they share an xUnit
    /// collection and never run in parallel with other tests that use that cache.
    /// </summary>
    [Collection("EinstellungCache")]
    public class WiederholungTests
    {
        /// <summary>
        /// Every schedule made here repeats once per interval and copies an invoice template
        /// numbered 7. The loaded settings' invoice counter is set to 42, and the tests expect the
        /// copies to be numbered from that counter, not from the template.
        /// </summary>
        private static Wiederholung Schedule(WiederholungsTyp pTyp, DateTime pVon, WiederholungIntervalTyp pInterval)
        {
            var einstellung = CacheState.Load(false);
            einstellung.Rechnungnummer = 42;
            einstellung.Rechnungtext = "RE-{0}";
            var vorlage = Dokument.CreateDokument(Guid.NewGuid(), string.Empty, string.Empty, string.Empty, string.Empty);
            vorlage.Typ = (int)DokumentTyp.Rechnung;
            vorlage.Nummer = 7;
            CacheState.AddDokument(vorlage);

            var wiederholung = Wiederholung.CreateWiederholung(Guid.NewGuid(), true);
            wiederholung.Dokument = vorlage;
            wiederholung.Typ = (int)pTyp;
            wiederholung.Von = pVon;
            wiederholung.IntervalTyp = pInterval.ToString();
            wiederholung.Interval = 1;
            // The placeholder [Jahr] takes the copy's year: a copy dated 2020-02-29 gets the
            // subject "Miete 2020".
            wiederholung.Betreff = "Miete [Jahr]";
            return wiederholung;
        }

        [Fact]
        public void MonthlyScheduleKeepsTheDayOfMonthForItsCount()
        {
            var schedule = Schedule(WiederholungsTyp.BisAnzahl, new DateTime(2020, 1, 31), WiederholungIntervalTyp.Monat);
            schedule.BisAnzahl = 3;
            // With no copies made yet, all three of the BisAnzahl copies are due.
            schedule.LetzteBisAnzahl = 0;

            var dokumente = WiederholungDal.CalculateWiederholungen(new WiederholungsViewItem(schedule));

            // The day of month comes from the start date, not from the previous copy. Jan 31 gives
            // Feb 29 in the leap year 2020, and then Mar 31 again rather than Mar 29.
            Assert.Equal(new[] { new DateTime(2020, 1, 31), new DateTime(2020, 2, 29), new DateTime(2020, 3, 31) },
                dokumente.Select(x => x.Datum.Value).ToArray());
            // Each copy takes the next invoice number from 42 upward, so the second copy is 43 and
            // its name is "RE-43".
            Assert.Equal(new int?[] { 42, 43, 44 }, dokumente.Select(x => x.Nummer).ToArray());
            Assert.Equal("RE-43", dokumente[1].Name);
            Assert.Equal("Miete 2020", dokumente[1].Betreff);
            // The copies keep the template's key, so the positions are found by it.
            Assert.All(dokumente, x => Assert.Equal(schedule.Dokument.ID, x.ID));
        }

        [Fact]
        public void CountLimitedScheduleResumesAfterTheCopiesAlreadyMade()
        {
            var schedule = Schedule(WiederholungsTyp.BisAnzahl, new DateTime(2020, 1, 31), WiederholungIntervalTyp.Monat);
            schedule.BisAnzahl = 5;
            // Two of five copies are made, so the third to fifth months remain: Mar 31, Apr 30 and
            // May 31.
            schedule.LetzteBisAnzahl = 2;

            Assert.Equal(new[] { new DateTime(2020, 3, 31), new DateTime(2020, 4, 30), new DateTime(2020, 5, 31) },
                WiederholungDal.CalculateWiederholungen(new WiederholungsViewItem(schedule)).Select(x => x.Datum.Value).ToArray());
        }

        [Fact]
        public void OpenRecurrencesLeaveOutSchedulesWhoseCountOrEndDateIsReached()
        {
            // A schedule whose copies made equal its count, 3 of 3, has nothing open.
            var erledigt = Schedule(WiederholungsTyp.BisAnzahl, new DateTime(2020, 1, 15), WiederholungIntervalTyp.Monat);
            erledigt.BisAnzahl = 3;
            erledigt.LetzteBisAnzahl = 3;
            // At 2 of 3, one copy is still open.
            var offen = Schedule(WiederholungsTyp.BisAnzahl, new DateTime(2020, 1, 15), WiederholungIntervalTyp.Monat);
            offen.BisAnzahl = 3;
            offen.LetzteBisAnzahl = 2;
            // Quarterly from Jan 15 with the last copy on Oct 15, the next date would be Jan 15,
            // 2021. That lies past BisDatum, Dec 31, 2020, so nothing is open.
            var bisDatum = Schedule(WiederholungsTyp.BisDatum, new DateTime(2020, 1, 15), WiederholungIntervalTyp.Quartal);
            bisDatum.BisDatum = new DateTime(2020, 12, 31);
            bisDatum.LetzteBisAnzahl = 3;
            bisDatum.LetzteBisDatum = new DateTime(2020, 10, 15);
            EinstellungCache.WiederholungenListe.Clear();
            EinstellungCache.WiederholungenListe.AddRange(new[] { erledigt, offen, bisDatum });

            Assert.Equal(0, WiederholungDal.CountWiederholungen(erledigt.ID));
            Assert.Equal(1, WiederholungDal.CountWiederholungen(offen.ID));
            Assert.Equal(0, WiederholungDal.CountWiederholungen(bisDatum.ID));
            // Only offen has an open copy, so the total over the list is 1.
            Assert.Equal(1, WiederholungDal.CalcOffeneWiederholungen(EinstellungCache.WiederholungenListe));
        }

        [Fact]
        public void QuarterlyScheduleStartsOneQuarterAfterItsStartAndSkipsWhatWasMade()
        {
            // No copy has been made yet. The first date is one quarter after Von, and Jan 15, 2021
            // falls after BisDatum, so three dates result.
            var schedule = Schedule(WiederholungsTyp.BisDatum, new DateTime(2020, 1, 15), WiederholungIntervalTyp.Quartal);
            schedule.BisDatum = new DateTime(2020, 12, 31);
            var wiederholung = new WiederholungsViewItem(schedule);

            Assert.Equal(new[] { new DateTime(2020, 4, 15), new DateTime(2020, 7, 15), new DateTime(2020, 10, 15) },
                WiederholungDal.CalculateWiederholungen(wiederholung).Select(x => x.Datum.Value).ToArray());

            // A last-made date of June 1 drops Apr 15, which lies before it, so the copies resume
            // at Jul 15.
            wiederholung.LetzteBisDatum = new DateTime(2020, 6, 1);
            Assert.Equal(new[] { new DateTime(2020, 7, 15), new DateTime(2020, 10, 15) },
                WiederholungDal.CalculateWiederholungen(wiederholung).Select(x => x.Datum.Value).ToArray());
        }
    }
}
