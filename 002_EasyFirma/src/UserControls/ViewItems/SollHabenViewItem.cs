/*
 * Plain record for one ledger line, with the date, account and contra account, booking text, debit
 * (Soll) and credit (Haben) amounts, and the account number.
 */
namespace EasyFirma.UserControls.ViewItems
{
	using System;
	using System.Linq.Expressions;

	[Serializable]
    [System.Diagnostics.DebuggerDisplay("{Datum} {Konto} {GegenKonto} {Text} {Soll} {Haben}")]
    class SollHabenViewItem
    {
		public DateTime? Datum { get; set; }

		public String Konto { get; set; }

		public String GegenKonto { get; set; }

		public String Text { get; set; }

		public decimal? Soll { get; set; }

		public decimal? Haben { get; set; }

		public String KontoNummer { get; set; }
    }
}
