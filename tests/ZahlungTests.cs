/*
 * The amount typed into the payment window as TbZahlungBetragEditValueChanged reads it, with
 * Common.GetDecimalEnUs of the editor's text: the window writes the suggested amount with {0:n2} in
 * the user's culture ("1.190,00" in German), and the remainder, Skonto and fees rest on reading it
 * back, with either decimal mark and the grouping marks of other cultures. The window itself
 * cannot load under Mono.
 */
using System.Globalization;
using System.Threading;
using EasyFirma.Konfig;
using Xunit;

namespace EasyFirma.Tests
{
    public class ZahlungTests
    {
        [Fact]
        public void TypedAmountReadsAsTheWindowWritesItAndWithEitherDecimalMark()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal(1190m, Common.GetDecimalEnUs(string.Format("{0:n2}", 1190m)));
                Assert.Equal(97.5m, Common.GetDecimalEnUs("97,50"));
                Assert.Equal(97.5m, Common.GetDecimalEnUs("97.50"));
                Assert.Equal(1190m, Common.GetDecimalEnUs("1,190.00"));
                Assert.Equal(1190m, Common.GetDecimalEnUs(string.Format(new CultureInfo("de-CH"), "{0:n2}", 1190m)));
                Assert.Equal(1190m, Common.GetDecimalEnUs("1\u2019190.00"));
                Assert.Equal(1190m, Common.GetDecimalEnUs("1\u00a0190,00"));
                Assert.Equal(1190m, Common.GetDecimalEnUs(string.Format(new CultureInfo("fr-FR"), "{0:n2}", 1190m)));
                Assert.Null(Common.GetDecimalEnUs(string.Empty));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
