/*
 * Describes one contract line item with quantity, price, tax rate and service period, and derives
 * its revenue from quantity and price.
 */
namespace EasyFirma.UserControls.ViewItems
{
	using System;

	using EasyFirma.Konfig;

	public class VertragsPositionViewItem
	{
		public Guid ID { get; set; }

		public Int32 SortId { get; set; }

		public Guid? VertragID { get; set; }

		public String Vertrag { get; set; }

		public String Kunde { get; set; }

		public Guid? KundeID { get; set; }

		public String Name { get; set; }

		public decimal? Menge { get; set; }

		public decimal? Preis { get; set; }

		public string Beschreibung { get; set; }

		public Guid? ProduktID { get; set; }

		public decimal? Ustprozent { get; set; }

		/// <summary>
		/// A missing quantity counts as 1, and a missing price gives null. Example: Menge null and
		/// Preis 50 give 50, while Menge 3 and Preis 20 give 60.
		/// </summary>
		public decimal? Umsatz 
		{
			get
			{
				decimal tMenge = this.Menge ?? 1;

				return this.Preis != null ? tMenge * (decimal)this.Preis : (decimal?)null;
			}
		}

		public String Leistungszeitraum { get; set; }
	}
}
