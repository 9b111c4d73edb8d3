/*
 * Line totals of a position (Position.RenewPreise), entered net or gross.
 */
using System;
using EasyFirma.Dal;
using Xunit;

namespace EasyFirma.Tests
{
    public class PositionTests
    {
        /// <summary>
        /// Only the entered price is set, net or gross, and the other one is left for RenewPreise
        /// to work out. pRabatt is a fraction of the price, and a negative value is a surcharge.
        /// </summary>
        internal static Position Pos(int pIndex, decimal pPreis, decimal pMenge, decimal pUst, decimal? pRabatt = null, bool pBrutto = false)
        {
            var pos = Position.CreatePosition(Guid.NewGuid(), pIndex, Guid.Empty);
            pos.IstPreisBrutto = pBrutto;
            if (pBrutto)
            {
                pos.Brutto = pPreis;
            }
            else
            {
                pos.Netto = pPreis;
            }
            pos.Menge = pMenge;
            pos.Ustprozent = pUst;
            pos.Rabattprozent = pRabatt;
            return pos;
        }

        [Fact]
        public void RenewPreiseTakesDiscountFromNetAndSurchargeFromGross()
        {
            // Worked example: net 100 × 1.19 = gross 119. A 10 % discount is 10 a unit, 30 over 3
            // units. Net total 300 − 30 = 270, VAT 270 × 0.19 = 51.3, gross total 321.3.
            var rabatt = Pos(1, 100m, 3, 0.19m, 0.1m).RenewPreise();
            Assert.Equal(119m, rabatt.Brutto);
            Assert.Equal(10m, rabatt.Rabatt);
            Assert.Equal(30m, rabatt.RabattGesamt);
            Assert.Equal(51.3m, rabatt.UstGesamt);
            Assert.Equal(270m, rabatt.NettoGesamt);
            Assert.Equal(321.3m, rabatt.BruttoGesamt);

            // Entered gross: 2 x 11.90 at 19 % is net 10 a unit, plus 5 %.
            var zuschlag = Pos(1, 11.90m, 2, 0.19m, -0.05m, true).RenewPreise();
            // Worked example: 11.90 / 1.19 = 10 net. A −5 % discount is −0.5 a unit, −1 over 2
            // units. Net total 20 + 1 = 21, VAT 21 × 0.19 = 3.99, gross total 24.99.
            Assert.Equal(10m, zuschlag.Netto);
            Assert.Equal(-0.5m, zuschlag.Rabatt);
            Assert.Equal(-1m, zuschlag.RabattGesamt);
            Assert.Equal(3.99m, zuschlag.UstGesamt);
            Assert.Equal(24.99m, zuschlag.BruttoGesamt);
            Assert.Equal(21m, zuschlag.NettoGesamt);
        }
    }
}
