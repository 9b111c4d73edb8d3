/*
 * The default interest of a dunning letter as MahnungWindow.CalcBetrag reckons it: the rate from
 * the percent editor's text, the days from the days editor's value, through Helpers.CalculateZinsen.
 * The window itself cannot load under Mono; the parsing and the reckoning it joins can.
 */
using System.Globalization;
using System.Threading;
using EasyFirma.Konfig;
using Xunit;

namespace EasyFirma.Tests
{
    public class MahnungTests
    {
        [Fact]
        public void InterestReadsTheRateAsPercentAndTheDaysAsWholeNumber()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-AT");
                // The rate editor shows the stored 0.06 with its percent mask, as "6,00 %".
                Assert.Equal(0.06m, Common.GetDecimalFromPercent(0.06m.ToString("p2")));
                Assert.Equal(0.05m, Common.GetDecimalFromPercent("5"));
                Assert.Null(Common.GetDecimalFromPercent(string.Empty));

                var zinsen = Helpers.CalculateZinsen(1000m, Common.GetDecimalFromPercent("6,00 %"), Common.GetInteger("90"));
                Assert.Equal(15m, zinsen);
                Assert.Null(Helpers.CalculateZinsen(1000m, Common.GetDecimalFromPercent("6,00 %"), Common.GetInteger(null)));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
