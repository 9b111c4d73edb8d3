/*
 * Flattens a document or a booking into one grid row for expenses and income, copying identity and
 * dates and computing net, gross and tax. The document constructor picks the accounts and type
 * from the document type. The booking constructor derives gross from net and rate, then adjusts
 * accounts and display text by booking type. The copy constructor duplicates every property of
 * another row.
 */
namespace EasyFirma.UserControls.ViewItems
{
	using EasyFirma.Konfig;
	using System;
	using System.Data;
	using System.Linq;
	using System.Linq.Expressions;

	[Serializable]
    [System.Diagnostics.DebuggerDisplay("{Nummer} {TypText} {Konto} {Kategorie} {Text} {Brutto}")]
    class AusgabenViewItem
    {
		#region Properties

		public Guid Id { get; set; }

		public int? Nummer { get; set; }

		public DateTime? Datum { get; set; }

		public String Konto { get; set; }

		public String Kategorie { get; set; }

		public String Text { get; set; }

		public decimal? Netto { get; set; }

		public decimal? Brutto { get; set; }

		public decimal? Ust { get; set; }

		public decimal? UstBetrag { get; set; }

		public int? Monat { get; set; }

		public int? Jahr { get; set; }

		public int? Woche { get; set; }

		public String Beleg { get; set; }

		public DateTime? BelegDatum { get; set; }

		public decimal? SaldoBrutto { get; set; }

		public decimal? SaldoNetto { get; set; }

		public BuchungTyp Typ { get; set; }

		public string TypText { get; set; }

		public string TypTextEa { get; set; }

		public Guid? DokumentId { get; set; }

		#endregion

		#region Construktors

		public AusgabenViewItem()
		{
		}

		/// <summary>
		/// Builds a receivable or credit-note row from a document, taking amounts from the document
		/// totals rather than recomputing them.
		/// </summary>
		public AusgabenViewItem(DokumentViewItem pSource)
		{
			this.Id = pSource.Id;
			this.Nummer = pSource.Nummer;
			this.Datum = pSource.Datum;

			// Credit notes get the credit-note accounts and the ZahlungGutschrift type. Every
			// other document type is treated as an open receivable.
			if (pSource.Typ == (int)EasyFirma.Konfig.DokumentTyp.Gutschrift)
			{
				this.Konto = EasyFirma.Konfig.EinstellungCache.KontenplanGutschrift;
				this.Kategorie = EasyFirma.Konfig.EinstellungCache.KontenplanVerbindlichkeitGutschrift;
				this.Typ = BuchungTyp.ZahlungGutschrift;
				this.TypText = "Gutschrift";
				this.TypTextEa = "Gutschrift";
			}
			else
			{
				this.Konto = EasyFirma.Konfig.EinstellungCache.KontenplanOffeneForderung;
				// FirstOrDefault leaves Kategorie null if no revenue account is configured.
				this.Kategorie = EasyFirma.Konfig.EinstellungCache.KontenplanErtragskontoList.FirstOrDefault();
				this.Typ = BuchungTyp.OffeneForderung;
				this.TypText = "Forderung";
				this.TypTextEa = "Forderung";
			}

			// The placeholders are reordered so the text reads document name, then customer, then
			// subject.
			this.Text = String.Format("{2} {0} - {1}", pSource.KundenBezeichnung, pSource.Betreff, pSource.Name).CleanUp(0);

			// Beträge
			this.Netto = pSource.GesamtPreisNetto;
			this.Brutto = pSource.GesamtPreisBrutto;
			// Ust becomes a rate derived from the tax total and the net total, while UstBetrag
			// keeps the absolute tax amount.
			this.Ust = pSource.GesamtUst.Divide(pSource.GesamtPreisNetto, pSource.GesamtUst);
			this.UstBetrag = pSource.GesamtUst;

			// Period fields follow Datum, not the service date stored in BelegDatum.
			this.Monat = this.Datum.ToNullMonth();
			this.Jahr = this.Datum.ToNullYear();
			this.Woche = this.Datum.ToNullWeek();

			this.Beleg = pSource.Name;
			this.BelegDatum = pSource.Leistungsdatum;
			// For document rows Id and DokumentId both hold the document's id.
			this.DokumentId = pSource.Id;
		}

		/// <summary>
		/// Copies every property one by one. New properties must be added here too, or copies lose
		/// them.
		/// </summary>
		public AusgabenViewItem(AusgabenViewItem pSource)
		{
			this.Id = pSource.Id;
			this.Nummer = pSource.Nummer;
			this.Datum = pSource.Datum;
			this.Konto = pSource.Konto;
			this.Kategorie = pSource.Kategorie;
			this.Text = pSource.Text;
			this.Netto = pSource.Netto;
			this.Brutto = pSource.Brutto;
			this.Ust = pSource.Ust;
			this.UstBetrag = pSource.UstBetrag;
			this.Monat = pSource.Monat;
			this.Jahr = pSource.Jahr;
			this.Woche = pSource.Woche;
			this.Beleg = pSource.Beleg;
			this.SaldoBrutto = pSource.SaldoBrutto;
			this.SaldoNetto = pSource.SaldoNetto;
			this.Typ = pSource.Typ;
			this.TypText = pSource.TypText;
			this.TypTextEa = pSource.TypTextEa;
			this.BelegDatum = pSource.BelegDatum;
			this.DokumentId = pSource.DokumentId;
		}

		public AusgabenViewItem(EasyFirma.Dal.Buchung pBuchung)
		{
			this.Id = pBuchung.ID;

			// The document id comes from the first value of the reference's entity key. The 'as
			// Guid?' cast yields null if that value is not a Guid.
			if (pBuchung.DokumentReference != null)
			{
				var tEntityKey = pBuchung.DokumentReference.EntityKey;
				if (tEntityKey != null && tEntityKey.EntityKeyValues != null && tEntityKey.EntityKeyValues.Length > 0)
				{
					var tDokumentId = tEntityKey.EntityKeyValues[0].Value as Guid?;

					this.DokumentId = tDokumentId;
				}
			}

			// With no type on the booking, Typ keeps its default value and TypText stays null.
			if(pBuchung.Typ.HasValue)
			{
				this.Typ = (BuchungTyp)pBuchung.Typ;
				this.TypText = Enum.GetName(typeof(BuchungTyp), pBuchung.Typ);
			}
			this.Nummer = pBuchung.Nummer;
			this.Datum = pBuchung.Datum;
			this.Konto = pBuchung.Konto;
			this.Kategorie = pBuchung.GKonto;

			this.Text = pBuchung.Text;
			this.Monat = Datum.ToNullMonth();
			this.Jahr = Datum.ToNullYear();
			this.Woche = Datum.ToNullWeek();
			this.Beleg = pBuchung.Beleg;
			this.BelegDatum = pBuchung.BelegDatum;

			this.Netto = pBuchung.Netto;
			// If Netto or Ust is null the product is null. Example: Netto 10.05 and Ust 0.07 give
			// 10.7535, rounded to 10.75, so UstBetrag becomes 0.70 and absorbs the rounding.
			this.Brutto = (pBuchung.Netto * ((pBuchung.Ust) + 1)).RoundTo2Decimal();
			this.UstBetrag = this.Brutto - this.Netto;
			this.Ust = pBuchung.Ust;

			// For Ausgabe bookings the two accounts are swapped, so Kategorie shows the booking's
			// Konto and Konto shows its GKonto.
			if (Typ == BuchungTyp.Ausgabe)
			{
				String tTmpKat = Kategorie;

				Kategorie = Konto;
				Konto = tTmpKat;
			}

			// These overrides replace the raw enum name set above with readable labels for
			// selected types.
			if (Typ == BuchungTyp.AusgabeNeu)
			{
				TypText = "Ausgabe";
			}

			if (Typ == BuchungTyp.SonstigeEinnahme)
			{
				TypText = "sonst. Einnahme";
			}

			if (Typ == BuchungTyp.ZahlungGutschrift)
			{
				TypText = "Gutschrift";
			}
		}
		#endregion
	}
}
