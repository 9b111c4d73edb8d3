/*
 * Plain data holder for one month: month number, count, net and gross decimal sums.
 */
namespace EasyFirma.SubControls
{
    internal class Monatswerte
    {
        public int Monat { get; set; }
        public int Anzahl { get; set; }
        public decimal SummeNetto { get; set; }
        public decimal SummeBrutto { get; set; }
    }
}
