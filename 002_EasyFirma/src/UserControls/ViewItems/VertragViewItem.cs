/*
 * Displays a service contract with its status, validity range, billing state and line items, and
 * builds a billing-interval label from the billing type.
 */
namespace EasyFirma.UserControls.ViewItems
{
	using System;
	using System.Collections.Generic;

	using EasyFirma.Konfig;

	[System.Diagnostics.DebuggerDisplay("{Nummer} {Kunde}")]
	public class VertragViewItem
	{
		/// <summary>
		/// The item list starts empty, never null, so callers can add positions straight away.
		/// </summary>
		public VertragViewItem()
		{
			this.VertragsPositionen = new List<VertragsPositionViewItem>();
		}

		#region Properties

		public Guid ID { get; set; }

		public Int32? Nummer { get; set; }

		public VertragStatus Status { get; set; }

		public String StatusText { get; set; }

		public Int32? StatusWert { get; set; }

		public DateTime? Datum { get; set; }

		public String Name { get; set; }

		public String Kunde { get; set; }

		public Guid? KundeId { get; set; }

		public DateTime? VonDatum { get; set; }

		public DateTime? BisDatum { get; set; }

		public Boolean? AutoWiederholung { get; set; }

		public DateTime? VerrechnetBis { get; set; }

		public VertragAbbrechnungStatus VerrechnungsTyp { get; set; }

		/// <summary>
		/// Individual billing shows interval and unit, for example 3 and Monat give "3 Monat".
		/// IndividuellEnde appends " E". A null Interval formats as empty text, giving " Monat".
		/// Every other type shows its enum name, which is null for a value the enum does not
		/// define.
		/// </summary>
		public String VerrechnungsTypText
		{
			get
			{
				switch (this.VerrechnungsTyp)
				{
					case VertragAbbrechnungStatus.Individuell:
						{
							return String.Format("{0} {1}", this.Interval, this.IntervalTyp);
						}

					case VertragAbbrechnungStatus.IndividuellEnde:
						{
							return String.Format("{0} {1} E", this.Interval, this.IntervalTyp);
						}
				}

				return Enum.GetName(typeof(VertragAbbrechnungStatus), this.VerrechnungsTyp);
			}
		}

		/// <summary>
		/// Interval and IntervalTyp only appear in the label for the two individual billing types.
		/// </summary>
		public Int32? Interval { get; set; }

		public String IntervalTyp { get; set; }

		public IList<VertragsPositionViewItem> VertragsPositionen { get; set; }

		#endregion
	}
}
