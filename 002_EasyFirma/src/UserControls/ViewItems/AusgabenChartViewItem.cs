/*
 * Holds one chart point, an expense or income category with its summed amount.
 */
namespace EasyFirma.UserControls.ViewItems
{
	using System;
	using System.Linq.Expressions;

	[Serializable]
    [System.Diagnostics.DebuggerDisplay("{Kategorie} {Betrag}")]
    class AusgabenChartViewItem
    {
		public String Kategorie { get; set; }

		public decimal? Betrag { get; set; }
    }
}
