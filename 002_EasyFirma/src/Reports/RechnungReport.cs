/*
 * Lays out an A4 invoice as a DevExpress report that binds its controls to fields of the assigned
 * data source. A header band shows the sender, the customer address and the document data. A
 * level-0 detail report lists line items sorted by Index, with a totals footer; level 1 holds the
 * closing texts and level 2 the payments with the open amount. Formatting rules check document
 * flags on each row to hide controls, such as the discount column when Dokument.HatRabatt is
 * false. SetData then swaps the design-time logo and fills the parameters that the header and
 * footer rich texts display.
 */
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using EasyFirma.Dal;

namespace EasyFirma.Reports
{
	[System.Reflection.Obfuscation(Exclude = true)]
	internal class RechnungReport : XtraReport, IReportSetData, IReport
	{
		private System.ComponentModel.IContainer components;
		private XRRichText xrRichText5;
		private DetailBand ZahlungenPositionen;
		private XRLabel label58;
		private XRLabel label57;
		private XRLabel label56;
		private XRLabel label55;
		private XRLine line2;
		private XRLabel label48;
		private XRLabel label16;
		private XRLabel label34;
		private XRLabel label33;
		private XRLabel label3;
		private XRLabel label17;
		private FormattingRule Storno;
		private XRLabel label43;
		private XRLabel label42;
		private FormattingRule HatRabatt;
		private BottomMarginBand UntererRand;
		private XRRichText xrRichText1;
		private Parameter Fusszeile;
		private XRLabel label10;
		private XRLine line5;
		private XRLabel label39;
		private XRRichText xrRichText4;
		private Parameter Absender;
		private XRLabel label38;
		private XRPictureBox Logo;
		/// <summary>
		/// Hides only line4 when there is no surcharge; the surcharge labels vanish on their own
		/// because null values suppress and shrink them.
		/// </summary>
		private FormattingRule HatZuOderAbschlag;
		private XRLabel label46;
		private XRLabel label29;
		private XRLabel label52;
		private XRLabel label37;
		private XRLabel label35;
		private FormattingRule AusweisUst;
		private XRLabel label8;
		private XRLabel label9;
		private XRRichText richText1;
		private Parameter Kopfzeile;
		private FormattingRule HatGruppierung;
		private XRLabel label36;
		private XRLabel label28;
		private FormattingRule HatKeinSachbearbeiter;
		private XRRichText xrRichText7;
		private XRLabel label27;
		private DetailBand Positionen;
		private XRLabel label14;
		private XRLabel label25;
		private XRLabel label15;
		private XRLabel label5;
		private XRLabel label6;
		private XRLabel label7;
		private XRLabel xrLabel5;
		private FormattingRule HatKeineZahlungen;
		private XRLabel label22;
		private FormattingRule StornoNicht;
		private XRLabel xrLabel27;
		private XRLabel label21;
		private GroupFooterBand ZahlungenFuss;
		private XRLabel label60;
		private XRLabel label59;
		private DetailReportBand ExtraTextReport;
		private DetailBand Extratext;
		private XRRichText xrRichText8;
		private XRLine line3;
		private XRLabel label40;
		private XRLabel label18;
		private XRLabel label44;
		private XRLabel label51;
		private XRLabel label2;
		private XRLabel label47;
		private FormattingRule HatFaelligkeit;
		private XRLabel label50;
		private XRLabel label45;
		private FormattingRule HatUID;
		private XRLabel label1;
		private XRLabel label26;
		private XRLabel label24;
		private GroupHeaderBand ArtikelKopf;
		private XRLabel label11;
		private XRLabel label19;
		private XRLabel label12;
		private XRLabel label13;
		private XRLabel label20;
		private XRLabel label61;
		private FormattingRule HatKeinLeistungsdatum;
		private XRLabel label32;
		/// <summary>
		/// DetailCountOnEmptyDataSource of 0 prints no blank item row when ArtikelPositionen is
		/// empty.
		/// </summary>
		private DetailReportBand Aritkel;
		private ReportFooterBand AritkelFuss;
		private XRLabel label41;
		private XRLabel label53;
		private XRLine line4;
		private XRLabel label31;
		private XRLabel label30;
		private XRLine line1;
		private XRLabel label4;
		private XRLabel label49;
		private TopMarginBand ObererRand;
		private XRLabel label23;
		private FormattingRule HatZwischenSumme;
		/// <summary>
		/// Hidden entirely by HatKeineZahlungen when Dokument.HatZahlungen is false.
		/// </summary>
		private DetailReportBand Zahlungen;
		private ReportHeaderBand ZahlungenKopf;
		private XRLabel label54;
		private ReportHeaderBand Kopf;
		private XRRichText xrRichText6;
		private DetailBand Detail;

		public RechnungReport()
		{
			InitializeComponent();
		}

		public void SetData(Einstellung einstellung)
		{
			// Passes a null document; the two-argument overload never reads it, so both overloads
			// behave the same.
			SetData(einstellung, null);
		}

		public void SetData(Einstellung einstellung, Dokument dokument)
		{
			try
			{
				// Logo sits in the top margin band, so the image loaded from the settings buffer
				// prints on every page.
				Logo.Image = Konfig.Common.ImageFromBuffer(einstellung.Logo);
				ReportHelper.SetParameters(einstellung, Parameters);
			}
			catch (Exception ex)
			{
				// The exception is handled and not rethrown, so the report still renders with
				// whatever logo and parameter values were already set.
				Konfig.Common.HandleException(ex, false, true);
			}
		}

		/// <summary>
		/// Does nothing; data binding depends on a data source assigned to the report.
		/// </summary>
		public void LoadDataSource()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Coordinates are in tenths of a millimetre: the A4 width of 2101 minus margins of 212 and
		/// 196 leaves 1693, which is why the controls end near x = 1690.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RechnungReport));
			xrRichText5 = new XRRichText();
			ZahlungenPositionen = new DetailBand();
			line2 = new XRLine();
			label48 = new XRLabel();
			label16 = new XRLabel();
			label34 = new XRLabel();
			label33 = new XRLabel();
			label3 = new XRLabel();
			label17 = new XRLabel();
			Storno = new FormattingRule();
			label43 = new XRLabel();
			label42 = new XRLabel();
			UntererRand = new BottomMarginBand();
			label10 = new XRLabel();
			line5 = new XRLine();
			label39 = new XRLabel();
			xrRichText4 = new XRRichText();
			label38 = new XRLabel();
			Logo = new XRPictureBox();
			HatZuOderAbschlag = new FormattingRule();
			label46 = new XRLabel();
			label29 = new XRLabel();
			label52 = new XRLabel();
			label37 = new XRLabel();
			label35 = new XRLabel();
			label8 = new XRLabel();
			label9 = new XRLabel();
			richText1 = new XRRichText();
			HatGruppierung = new FormattingRule();
			label36 = new XRLabel();
			label28 = new XRLabel();
			HatKeinSachbearbeiter = new FormattingRule();
			xrRichText7 = new XRRichText();
			label27 = new XRLabel();
			Positionen = new DetailBand();
			xrLabel5 = new XRLabel();
			HatKeineZahlungen = new FormattingRule();
			label57 = new XRLabel();
			label22 = new XRLabel();
			StornoNicht = new FormattingRule();
			xrLabel27 = new XRLabel();
			label21 = new XRLabel();
			label25 = new XRLabel();
			label14 = new XRLabel();
			ZahlungenFuss = new GroupFooterBand();
			label55 = new XRLabel();
			ExtraTextReport = new DetailReportBand();
			line3 = new XRLine();
			label40 = new XRLabel();
			xrRichText8 = new XRRichText();
			label58 = new XRLabel();
			HatRabatt = new FormattingRule();
			label18 = new XRLabel();
			label44 = new XRLabel();
			label51 = new XRLabel();
			label2 = new XRLabel();
			label47 = new XRLabel();
			label50 = new XRLabel();
			label45 = new XRLabel();
			HatUID = new FormattingRule();
			label1 = new XRLabel();
			Absender = new Parameter();
			label26 = new XRLabel();
			xrRichText1 = new XRRichText();
			label5 = new XRLabel();
			label24 = new XRLabel();
			ArtikelKopf = new GroupHeaderBand();
			label61 = new XRLabel();
			label32 = new XRLabel();
			Aritkel = new DetailReportBand();
			label11 = new XRLabel();
			ObererRand = new TopMarginBand();
			label53 = new XRLabel();
			label23 = new XRLabel();
			line4 = new XRLine();
			label6 = new XRLabel();
			label60 = new XRLabel();
			HatZwischenSumme = new FormattingRule();
			Zahlungen = new DetailReportBand();
			label7 = new XRLabel();
			label15 = new XRLabel();
			label4 = new XRLabel();
			HatFaelligkeit = new FormattingRule();
			Fusszeile = new Parameter();
			AusweisUst = new FormattingRule();
			line1 = new XRLine();
			label12 = new XRLabel();
			label30 = new XRLabel();
			HatKeinLeistungsdatum = new FormattingRule();
			ZahlungenKopf = new ReportHeaderBand();
			Kopf = new ReportHeaderBand();
			label19 = new XRLabel();
			label13 = new XRLabel();
			label49 = new XRLabel();
			label41 = new XRLabel();
			label31 = new XRLabel();
			label20 = new XRLabel();
			label54 = new XRLabel();
			label59 = new XRLabel();
			Detail = new DetailBand();
			AritkelFuss = new ReportFooterBand();
			label56 = new XRLabel();
			Extratext = new DetailBand();
			xrRichText6 = new XRRichText();
			Kopfzeile = new Parameter();
			((System.ComponentModel.ISupportInitialize)(xrRichText5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(xrRichText4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(richText1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(xrRichText7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(xrRichText8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(xrRichText1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(xrRichText6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// xrRichText5
			// 
			xrRichText5.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Rtf", null, "Kopftext")});
			xrRichText5.Dpi = 254F;
			xrRichText5.Font = new Font("Verdana", 10F);
			xrRichText5.LocationFloat = new PointFloat(7.524977F, 1016.919F);
			xrRichText5.Name = "xrRichText5";
			xrRichText5.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
			xrRichText5.SerializableRtfString = resources.GetString("xrRichText5.SerializableRtfString");
			xrRichText5.SizeF = new SizeF(1670.42F, 37.56409F);
			xrRichText5.StylePriority.UseFont = false;
			xrRichText5.StylePriority.UsePadding = false;
			// 
			// ZahlungenPositionen
			// 
			ZahlungenPositionen.Controls.AddRange(new XRControl[] {
				label58,
				label57,
				label56,
				label55});
			ZahlungenPositionen.Dpi = 254F;
			ZahlungenPositionen.HeightF = 42.33333F;
			ZahlungenPositionen.KeepTogether = true;
			ZahlungenPositionen.Name = "ZahlungenPositionen";
			// 
			// line2
			// 
			line2.Dpi = 254F;
			line2.LineWidth = 3;
			line2.LocationFloat = new PointFloat(10.58333F, 65.38167F);
			line2.Name = "line2";
			line2.SizeF = new SizeF(1678.844F, 13.22917F);
			// 
			// label48
			// 
			label48.CanGrow = false;
			label48.CanShrink = true;
			label48.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.ZuAbschlagSummeText")});
			label48.Dpi = 254F;
			label48.Font = new Font("Verdana", 10F);
			label48.LocationFloat = new PointFloat(873.4677F, 17.11913F);
			label48.Name = "label48";
			label48.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label48.ProcessNullValues = ValueSuppressType.SuppressAndShrink;
			label48.SizeF = new SizeF(465.6666F, 42.54504F);
			label48.StylePriority.UseFont = false;
			label48.StylePriority.UseTextAlignment = false;
			label48.Text = "Summe:";
			label48.TextAlignment = TextAlignment.TopRight;
			label48.WordWrap = false;
			// 
			// label16
			// 
			label16.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "ArtikelPositionen.MwStProzent", "{0:0%}")});
			label16.Dpi = 254F;
			label16.Font = new Font("Verdana", 9F);
			label16.LocationFloat = new PointFloat(814.786F, 0F);
			label16.Name = "label16";
			label16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label16.SizeF = new SizeF(104.8994F, 46.64928F);
			label16.StylePriority.UseFont = false;
			label16.StylePriority.UsePadding = false;
			label16.StylePriority.UseTextAlignment = false;
			label16.Text = "label16";
			label16.TextAlignment = TextAlignment.TopRight;
			// 
			// label34
			// 
			label34.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.GesamtMwSt3Prozent", "{0:0%}:")});
			label34.Dpi = 254F;
			label34.Font = new Font("Verdana", 8F);
			label34.LocationFloat = new PointFloat(681.5417F, 222.5083F);
			label34.Name = "label34";
			label34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label34.SizeF = new SizeF(113.7707F, 31.96173F);
			label34.StylePriority.UseFont = false;
			label34.StylePriority.UseTextAlignment = false;
			label34.Text = "label34";
			label34.TextAlignment = TextAlignment.TopRight;
			// 
			// label33
			// 
			label33.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.GesamtMwSt3Betrag", "{0:c2}")});
			label33.Dpi = 254F;
			label33.Font = new Font("Verdana", 8F);
			label33.LocationFloat = new PointFloat(796.2466F, 222.5085F);
			label33.Name = "label33";
			label33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label33.SizeF = new SizeF(182.5626F, 31.96169F);
			label33.StylePriority.UseFont = false;
			label33.StylePriority.UseTextAlignment = false;
			label33.Text = "label33";
			label33.TextAlignment = TextAlignment.TopRight;
			// 
			// label3
			// 
			label3.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.GesamtMwStBetrag", "{0:c2}")});
			label3.Dpi = 254F;
			label3.Font = new Font("Verdana", 10F);
			label3.LocationFloat = new PointFloat(1339.135F, 201.1291F);
			label3.Name = "label3";
			label3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label3.SizeF = new SizeF(347.3751F, 42.54504F);
			label3.StylePriority.UseFont = false;
			label3.StylePriority.UseTextAlignment = false;
			label3.Text = "label3";
			label3.TextAlignment = TextAlignment.TopRight;
			// 
			// label17
			// 
			label17.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "ArtikelPositionen.GesamtBetrag", "{0:c2}")});
			label17.Dpi = 254F;
			label17.Font = new Font("Verdana", 9F);
			label17.LocationFloat = new PointFloat(1408.226F, 0F);
			label17.Name = "label17";
			label17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label17.SizeF = new SizeF(278.2844F, 46.64928F);
			label17.StylePriority.UseFont = false;
			label17.StylePriority.UseTextAlignment = false;
			label17.Text = "label17";
			label17.TextAlignment = TextAlignment.TopRight;
			// 
			// Storno
			// 
			Storno.Condition = "[Dokument.StatusCode] == 6";
			Storno.Formatting.Visible = DefaultBoolean.True;
			Storno.Name = "Storno";
			// 
			// label43
			// 
			label43.CanGrow = false;
			label43.CanShrink = true;
			label43.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.ZuAbschlagBetrag1", "{0:c2}")});
			label43.Dpi = 254F;
			label43.Font = new Font("Verdana", 10F);
			label43.LocationFloat = new PointFloat(1339.134F, 60.26491F);
			label43.Name = "label43";
			label43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label43.ProcessNullValues = ValueSuppressType.SuppressAndShrink;
			label43.SizeF = new SizeF(347.3749F, 42.54505F);
			label43.StylePriority.UseFont = false;
			label43.StylePriority.UseTextAlignment = false;
			label43.Text = "label4";
			label43.TextAlignment = TextAlignment.TopRight;
			label43.WordWrap = false;
			// 
			// label42
			// 
			label42.CanGrow = false;
			label42.CanShrink = true;
			label42.Dpi = 254F;
			label42.Font = new Font("Calibri", 12F, FontStyle.Bold);
			label42.FormattingRules.Add(HatRabatt);
			label42.LocationFloat = new PointFloat(654.5677F, 0F);
			label42.Name = "label42";
			label42.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label42.SizeF = new SizeF(163.1363F, 58.42004F);
			label42.StylePriority.UseFont = false;
			label42.StylePriority.UseTextAlignment = false;
			label42.Text = "Rabatt";
			label42.TextAlignment = TextAlignment.TopRight;
			// 
			// UntererRand
			// 
			UntererRand.Controls.AddRange(new XRControl[] {
				xrRichText1});
			UntererRand.Dpi = 254F;
			UntererRand.HeightF = 249F;
			UntererRand.Name = "UntererRand";
			UntererRand.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
			UntererRand.TextAlignment = TextAlignment.TopLeft;
			// 
			// label10
			// 
			label10.CanGrow = false;
			label10.Dpi = 254F;
			label10.Font = new Font("Verdana", 10F);
			label10.LocationFloat = new PointFloat(1198.905F, 158.585F);
			label10.Name = "label10";
			label10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label10.SizeF = new SizeF(140.2291F, 42.54504F);
			label10.StylePriority.UseFont = false;
			label10.StylePriority.UseTextAlignment = false;
			label10.Text = "Netto:";
			label10.TextAlignment = TextAlignment.TopRight;
			label10.WordWrap = false;
			// 
			// line5
			// 
			line5.Dpi = 254F;
			line5.LineWidth = 5;
			line5.LocationFloat = new PointFloat(852.3009F, 0F);
			line5.Name = "line5";
			line5.SizeF = new SizeF(825.6432F, 24.99977F);
			// 
			// label39
			// 
			label39.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.GesamtMwSt2Summe", "{0:c2}")});
			label39.Dpi = 254F;
			label39.Font = new Font("Verdana", 8F);
			label39.LocationFloat = new PointFloat(434.6034F, 190.5466F);
			label39.Name = "label39";
			label39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label39.SizeF = new SizeF(238.1251F, 31.96171F);
			label39.StylePriority.UseFont = false;
			label39.StylePriority.UseTextAlignment = false;
			label39.Text = "label31";
			label39.TextAlignment = TextAlignment.TopRight;
			// 
			// xrRichText4
			// 
			xrRichText4.DataBindings.AddRange(new XRBinding[] {
				new XRBinding(Absender, "Rtf", "")});
			xrRichText4.Dpi = 254F;
			xrRichText4.Font = new Font("Times New Roman", 10F, FontStyle.Underline);
			xrRichText4.LocationFloat = new PointFloat(10.58333F, 116.3132F);
			xrRichText4.Name = "xrRichText4";
			xrRichText4.SerializableRtfString = resources.GetString("xrRichText4.SerializableRtfString");
			xrRichText4.SizeF = new SizeF(980.9384F, 34.71675F);
			xrRichText4.StylePriority.UseFont = false;
			// 
			// label38
			// 
			label38.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.GesamtMwSt1Summe", "{0:c2}")});
			label38.Dpi = 254F;
			label38.Font = new Font("Verdana", 8F);
			label38.LocationFloat = new PointFloat(434.6034F, 158.585F);
			label38.Name = "label38";
			label38.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label38.SizeF = new SizeF(238.1251F, 31.9617F);
			label38.StylePriority.UseFont = false;
			label38.StylePriority.UseTextAlignment = false;
			label38.Text = "label29";
			label38.TextAlignment = TextAlignment.TopRight;
			// 
			// Logo
			// 
			Logo.Dpi = 254F;
			Logo.Image = ((Image)(resources.GetObject("Logo.Image")));
			Logo.LocationFloat = new PointFloat(1030.14F, 25.00001F);
			Logo.Name = "Logo";
			Logo.SizeF = new SizeF(655.47F, 248.4375F);
			Logo.Sizing = ImageSizeMode.ZoomImage;
			// 
			// HatZuOderAbschlag
			// 
			HatZuOderAbschlag.Condition = "[Dokument.HatZuOderAbschlag] == false";
			HatZuOderAbschlag.Formatting.Visible = DefaultBoolean.False;
			HatZuOderAbschlag.Name = "HatZuOderAbschlag";
			// 
			// label46
			// 
			label46.CanGrow = false;
			label46.CanShrink = true;
			label46.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.ZuAbschlagText2", "{0}")});
			label46.Dpi = 254F;
			label46.Font = new Font("Verdana", 10F);
			label46.LocationFloat = new PointFloat(873.4677F, 102.8098F);
			label46.Name = "label46";
			label46.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label46.ProcessNullValues = ValueSuppressType.SuppressAndShrink;
			label46.SizeF = new SizeF(465.6666F, 42.54504F);
			label46.StylePriority.UseFont = false;
			label46.StylePriority.UseTextAlignment = false;
			label46.Text = "Netto:";
			label46.TextAlignment = TextAlignment.TopRight;
			label46.WordWrap = false;
			// 
			// label29
			// 
			label29.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.GesamtMwSt1Betrag", "{0:c2}")});
			label29.Dpi = 254F;
			label29.Font = new Font("Verdana", 8F);
			label29.LocationFloat = new PointFloat(796.2466F, 158.585F);
			label29.Name = "label29";
			label29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label29.SizeF = new SizeF(182.5626F, 31.96166F);
			label29.StylePriority.UseFont = false;
			label29.StylePriority.UseTextAlignment = false;
			label29.Text = "label29";
			label29.TextAlignment = TextAlignment.TopRight;
			// 
			// label52
			// 
			label52.CanShrink = true;
			label52.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Kunde.ReAd.Postfach")});
			label52.Dpi = 254F;
			label52.Font = new Font("Verdana", 10F);
			label52.LocationFloat = new PointFloat(35.58332F, 323.6439F);
			label52.Multiline = true;
			label52.Name = "label52";
			label52.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label52.SizeF = new SizeF(842.7897F, 47.83655F);
			label52.StylePriority.UseFont = false;
			label52.Text = "label22";
			// 
			// label37
			// 
			label37.CanGrow = false;
			label37.CanShrink = true;
			label37.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Dokument.Typ")});
			label37.Dpi = 254F;
			label37.Font = new Font("Verdana", 10F, FontStyle.Bold);
			label37.LocationFloat = new PointFloat(1015.89F, 25.00001F);
			label37.Name = "label37";
			label37.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label37.SizeF = new SizeF(677.1097F, 47.83663F);
			label37.StylePriority.UseFont = false;
			label37.Text = "label37";
			// 
			// label35
			// 
			label35.Dpi = 254F;
			label35.Font = new Font("Verdana", 8F);
			label35.FormattingRules.Add(AusweisUst);
			label35.LocationFloat = new PointFloat(134.1659F, 158.5846F);
			label35.Name = "label35";
			label35.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label35.SizeF = new SizeF(300.4375F, 31.96171F);
			label35.StylePriority.UseFont = false;
			label35.StylePriority.UseTextAlignment = false;
			label35.Text = "Ausweisung USt.:";
			label35.TextAlignment = TextAlignment.TopRight;
			// 
			// label8
			// 
			label8.CanGrow = false;
			label8.Dpi = 254F;
			label8.Font = new Font("Verdana", 10F, FontStyle.Bold);
			label8.LocationFloat = new PointFloat(1169.801F, 243.6751F);
			label8.Name = "label8";
			label8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label8.SizeF = new SizeF(169.3333F, 42.54504F);
			label8.StylePriority.UseFont = false;
			label8.StylePriority.UseTextAlignment = false;
			label8.Text = "Brutto:";
			label8.TextAlignment = TextAlignment.TopRight;
			label8.WordWrap = false;
			// 
			// label9
			// 
			label9.CanGrow = false;
			label9.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.GesamtMwStProzent", "{0:0%}")});
			label9.Dpi = 254F;
			label9.Font = new Font("Verdana", 10F);
			label9.LocationFloat = new PointFloat(1138.051F, 201.13F);
			label9.Name = "label9";
			label9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label9.SizeF = new SizeF(111.125F, 42.54504F);
			label9.StylePriority.UseFont = false;
			label9.StylePriority.UseTextAlignment = false;
			label9.Text = "USt.:";
			label9.TextAlignment = TextAlignment.TopRight;
			label9.WordWrap = false;
			// 
			// richText1
			// 
			richText1.CanShrink = true;
			richText1.DataBindings.AddRange(new XRBinding[] {
				new XRBinding(Kopfzeile, "Rtf", "")});
			richText1.Dpi = 254F;
			richText1.Font = new Font("Times New Roman", 10F);
			richText1.LocationFloat = new PointFloat(1015.89F, 72.83664F);
			richText1.Name = "richText1";
			richText1.SerializableRtfString = resources.GetString("richText1.SerializableRtfString");
			richText1.SizeF = new SizeF(677.1097F, 439.5077F);
			richText1.StylePriority.UseFont = false;
			// 
			// HatGruppierung
			// 
			HatGruppierung.Condition = "[ArtikelPositionen.KategorieIndex] == 1";
			HatGruppierung.Formatting.Visible = DefaultBoolean.False;
			HatGruppierung.Name = "HatGruppierung";
			// 
			// label36
			// 
			label36.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Kunde.PersönlicheAnrede")});
			label36.Dpi = 254F;
			label36.Font = new Font("Verdana", 10F);
			label36.LocationFloat = new PointFloat(7.524977F, 943.0474F);
			label36.Name = "label36";
			label36.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label36.SizeF = new SizeF(1670.42F, 47.25684F);
			label36.StylePriority.UseFont = false;
			label36.StylePriority.UseTextAlignment = false;
			label36.Text = "label36";
			label36.TextAlignment = TextAlignment.TopLeft;
			// 
			// label28
			// 
			label28.CanGrow = false;
			label28.CanShrink = true;
			label28.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Kunde.Kundenreferenz")});
			label28.Dpi = 254F;
			label28.Font = new Font("Verdana", 10F);
			label28.LocationFloat = new PointFloat(35.58335F, 541.4487F);
			label28.Name = "label28";
			label28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label28.SizeF = new SizeF(842.7897F, 39.89905F);
			label28.StylePriority.UseFont = false;
			label28.Text = "label28";
			label28.WordWrap = false;
			// 
			// HatKeinSachbearbeiter
			// 
			HatKeinSachbearbeiter.Condition = "IsNullOrEmpty([Dokument.Sachbearbeiter])";
			HatKeinSachbearbeiter.Formatting.Visible = DefaultBoolean.False;
			HatKeinSachbearbeiter.Name = "HatKeinSachbearbeiter";
			// 
			// xrRichText7
			// 
			xrRichText7.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Rtf", null, "Extratext")});
			xrRichText7.Dpi = 254F;
			xrRichText7.Font = new Font("Verdana", 10F);
			xrRichText7.LocationFloat = new PointFloat(7.665189F, 0F);
			xrRichText7.Name = "xrRichText7";
			xrRichText7.SerializableRtfString = resources.GetString("xrRichText7.SerializableRtfString");
			xrRichText7.SizeF = new SizeF(1670.42F, 40.89156F);
			xrRichText7.StylePriority.UseFont = false;
			// 
			// label27
			// 
			label27.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Dokument.Betreff")});
			label27.Dpi = 254F;
			label27.Font = new Font("Verdana", 10F, FontStyle.Bold);
			label27.LocationFloat = new PointFloat(0F, 831.2146F);
			label27.Name = "label27";
			label27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label27.SizeF = new SizeF(1677.944F, 47.83655F);
			label27.StylePriority.UseFont = false;
			label27.StylePriority.UseTextAlignment = false;
			label27.Text = "label27";
			label27.TextAlignment = TextAlignment.TopLeft;
			// 
			// Positionen
			// 
			Positionen.Controls.AddRange(new XRControl[] {
				label14,
				label25,
				label15,
				label17,
				label16,
				label5,
				label6,
				label7});
			Positionen.Dpi = 254F;
			Positionen.Font = new Font("Verdana", 10F);
			Positionen.HeightF = 83.90266F;
			Positionen.Name = "Positionen";
			Positionen.SortFields.AddRange(new GroupField[] {
				new GroupField("Index", XRColumnSortOrder.Ascending)});
			Positionen.StylePriority.UseFont = false;
			// 
			// xrLabel5
			// 
			xrLabel5.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Kunde.Firma")});
			xrLabel5.Dpi = 254F;
			xrLabel5.Font = new Font("Verdana", 10F);
			xrLabel5.LocationFloat = new PointFloat(35.58334F, 182.7799F);
			xrLabel5.Multiline = true;
			xrLabel5.Name = "xrLabel5";
			xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel5.SizeF = new SizeF(842.7897F, 47.83665F);
			xrLabel5.StylePriority.UseFont = false;
			xrLabel5.Text = "xrLabel5";
			// 
			// HatKeineZahlungen
			// 
			HatKeineZahlungen.Condition = "[Dokument.HatZahlungen] ==  false";
			HatKeineZahlungen.Formatting.Visible = DefaultBoolean.False;
			HatKeineZahlungen.Name = "HatKeineZahlungen";
			// 
			// label57
			// 
			label57.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Zahlungen.Text")});
			label57.Dpi = 254F;
			label57.LocationFloat = new PointFloat(1157.864F, 0F);
			label57.Name = "label57";
			label57.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label57.SizeF = new SizeF(285.0145F, 39.89905F);
			label57.Text = "label57";
			// 
			// label22
			// 
			label22.CanGrow = false;
			label22.CanShrink = true;
			label22.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Kunde.Abteilung")});
			label22.Dpi = 254F;
			label22.Font = new Font("Verdana", 10F);
			label22.LocationFloat = new PointFloat(35.58334F, 230.6166F);
			label22.Name = "label22";
			label22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label22.SizeF = new SizeF(842.7897F, 47.83655F);
			label22.StylePriority.UseFont = false;
			label22.Text = "label22";
			label22.WordWrap = false;
			// 
			// StornoNicht
			// 
			StornoNicht.Condition = "[Dokument.StatusCode] != 6";
			StornoNicht.Formatting.Visible = DefaultBoolean.False;
			StornoNicht.Name = "StornoNicht";
			// 
			// xrLabel27
			// 
			xrLabel27.Dpi = 254F;
			xrLabel27.Font = new Font("Verdana", 10F);
			xrLabel27.LocationFloat = new PointFloat(903.7911F, 682.8362F);
			xrLabel27.Name = "xrLabel27";
			xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel27.SizeF = new SizeF(774.1538F, 45.19073F);
			xrLabel27.StylePriority.UseFont = false;
			xrLabel27.StylePriority.UseTextAlignment = false;
			xrLabel27.Text = "[Dokument.Typ]: [Dokument.Name]";
			xrLabel27.TextAlignment = TextAlignment.TopRight;
			// 
			// label21
			// 
			label21.CanShrink = true;
			label21.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Kunde.ReAd.Strasse")});
			label21.Dpi = 254F;
			label21.Font = new Font("Verdana", 10F);
			label21.LocationFloat = new PointFloat(35.58332F, 384.7096F);
			label21.Name = "label21";
			label21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label21.SizeF = new SizeF(842.7897F, 47.83664F);
			label21.StylePriority.UseFont = false;
			label21.Text = "label21";
			label21.WordWrap = false;
			// 
			// label25
			// 
			label25.CanShrink = true;
			label25.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "ArtikelPositionen.RabattProzent", "{0:0.00%}")});
			label25.Dpi = 254F;
			label25.Font = new Font("Verdana", 9F);
			label25.FormattingRules.Add(HatRabatt);
			label25.LocationFloat = new PointFloat(659.7648F, 0F);
			label25.Name = "label25";
			label25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label25.SizeF = new SizeF(155.0212F, 46.64928F);
			label25.StylePriority.UseFont = false;
			label25.StylePriority.UseTextAlignment = false;
			label25.Text = "label25";
			label25.TextAlignment = TextAlignment.TopRight;
			// 
			// label14
			// 
			label14.Dpi = 254F;
			label14.Font = new Font("Verdana", 9F);
			label14.LocationFloat = new PointFloat(919.6855F, 0F);
			label14.Name = "label14";
			label14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label14.SizeF = new SizeF(251.4081F, 46.64928F);
			label14.StylePriority.UseFont = false;
			label14.StylePriority.UseTextAlignment = false;
			label14.Text = "[Menge!n2] [Einheit]";
			label14.TextAlignment = TextAlignment.TopRight;
			// 
			// ZahlungenFuss
			// 
			ZahlungenFuss.Controls.AddRange(new XRControl[] {
				label60,
				line5,
				label59});
			ZahlungenFuss.Dpi = 254F;
			ZahlungenFuss.HeightF = 76.72916F;
			ZahlungenFuss.KeepTogether = true;
			ZahlungenFuss.Name = "ZahlungenFuss";
			// 
			// label55
			// 
			label55.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Zahlungen.Datum", "{0:dd.MM.yyyy}")});
			label55.Dpi = 254F;
			label55.LocationFloat = new PointFloat(852.301F, 0F);
			label55.Name = "label55";
			label55.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label55.SizeF = new SizeF(185.2084F, 39.89917F);
			label55.Text = "label55";
			// 
			// ExtraTextReport
			// 
			ExtraTextReport.Bands.AddRange(new Band[] {
				Extratext});
			ExtraTextReport.Dpi = 254F;
			ExtraTextReport.Expanded = false;
			ExtraTextReport.Level = 1;
			ExtraTextReport.Name = "ExtraTextReport";
			// 
			// line3
			// 
			line3.Dpi = 254F;
			line3.LineWidth = 3;
			line3.LocationFloat = new PointFloat(1168.22F, 286.2201F);
			line3.Name = "line3";
			line3.SizeF = new SizeF(518.2891F, 20.36954F);
			// 
			// label40
			// 
			label40.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.GesamtMwSt3Summe", "{0:c2}")});
			label40.Dpi = 254F;
			label40.Font = new Font("Verdana", 8F);
			label40.LocationFloat = new PointFloat(434.6034F, 222.5085F);
			label40.Name = "label40";
			label40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label40.SizeF = new SizeF(238.1251F, 31.9617F);
			label40.StylePriority.UseFont = false;
			label40.StylePriority.UseTextAlignment = false;
			label40.Text = "label33";
			label40.TextAlignment = TextAlignment.TopRight;
			// 
			// xrRichText8
			// 
			xrRichText8.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Rtf", null, "Schlusstext")});
			xrRichText8.Dpi = 254F;
			xrRichText8.Font = new Font("Verdana", 10F);
			xrRichText8.LocationFloat = new PointFloat(7.523967F, 40.89156F);
			xrRichText8.Name = "xrRichText8";
			xrRichText8.SerializableRtfString = resources.GetString("xrRichText8.SerializableRtfString");
			xrRichText8.SizeF = new SizeF(1670.42F, 37.71943F);
			xrRichText8.StylePriority.UseFont = false;
			// 
			// label58
			// 
			label58.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Zahlungen.Betrag", "{0:c2}")});
			label58.Dpi = 254F;
			label58.LocationFloat = new PointFloat(1442.879F, 0F);
			label58.Name = "label58";
			label58.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label58.SizeF = new SizeF(238.125F, 39.89905F);
			label58.StylePriority.UseTextAlignment = false;
			label58.Text = "label58";
			label58.TextAlignment = TextAlignment.TopRight;
			// 
			// HatRabatt
			// 
			HatRabatt.Condition = "[Dokument.HatRabatt] == false";
			HatRabatt.Formatting.Visible = DefaultBoolean.False;
			HatRabatt.Name = "HatRabatt";
			// 
			// label18
			// 
			label18.Dpi = 254F;
			label18.Font = new Font("Calibri", 12F, FontStyle.Bold);
			label18.LocationFloat = new PointFloat(1187.241F, 0F);
			label18.Name = "label18";
			label18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label18.SizeF = new SizeF(223.9024F, 58.42005F);
			label18.StylePriority.UseFont = false;
			label18.StylePriority.UseTextAlignment = false;
			label18.Text = "Preis";
			label18.TextAlignment = TextAlignment.TopRight;
			// 
			// label44
			// 
			label44.CanGrow = false;
			label44.CanShrink = true;
			label44.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.ZuAbschlagBetrag2", "{0:c2}")});
			label44.Dpi = 254F;
			label44.Font = new Font("Verdana", 10F);
			label44.LocationFloat = new PointFloat(1339.134F, 102.81F);
			label44.Name = "label44";
			label44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label44.ProcessNullValues = ValueSuppressType.SuppressAndShrink;
			label44.SizeF = new SizeF(347.3749F, 42.54505F);
			label44.StylePriority.UseFont = false;
			label44.StylePriority.UseTextAlignment = false;
			label44.Text = "label4";
			label44.TextAlignment = TextAlignment.TopRight;
			label44.WordWrap = false;
			// 
			// label51
			// 
			label51.CanGrow = false;
			label51.CanShrink = true;
			label51.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Dokument.Referenz")});
			label51.Dpi = 254F;
			label51.Font = new Font("Verdana", 8F);
			label51.LocationFloat = new PointFloat(7.524977F, 879.0512F);
			label51.Name = "label51";
			label51.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label51.SizeF = new SizeF(1670.419F, 37.25299F);
			label51.StylePriority.UseFont = false;
			label51.StylePriority.UseTextAlignment = false;
			label51.Text = "label51";
			label51.TextAlignment = TextAlignment.TopLeft;
			label51.WordWrap = false;
			// 
			// label2
			// 
			label2.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.GesamtBruttoBetrag", "{0:c2}")});
			label2.Dpi = 254F;
			label2.Font = new Font("Verdana", 10F, FontStyle.Bold);
			label2.LocationFloat = new PointFloat(1339.135F, 243.6751F);
			label2.Name = "label2";
			label2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label2.SizeF = new SizeF(347.3749F, 42.54504F);
			label2.StylePriority.UseFont = false;
			label2.StylePriority.UseTextAlignment = false;
			label2.Text = "label2";
			label2.TextAlignment = TextAlignment.TopRight;
			// 
			// label47
			// 
			label47.CanGrow = false;
			label47.CanShrink = true;
			label47.Dpi = 254F;
			label47.Font = new Font("Verdana", 10F);
			label47.FormattingRules.Add(HatFaelligkeit);
			label47.LocationFloat = new PointFloat(546.603F, 773.2179F);
			label47.Name = "label47";
			label47.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label47.SizeF = new SizeF(1131.341F, 42.1217F);
			label47.StylePriority.UseFont = false;
			label47.StylePriority.UseTextAlignment = false;
			label47.Text = "Fällig: [Dokument.Faellig!dd.MM.yyyy]";
			label47.TextAlignment = TextAlignment.TopRight;
			label47.WordWrap = false;
			// 
			// label50
			// 
			label50.CanShrink = true;
			label50.Dpi = 254F;
			label50.Font = new Font("Verdana", 10F);
			label50.FormattingRules.Add(HatKeinSachbearbeiter);
			label50.LocationFloat = new PointFloat(546.6036F, 728.0271F);
			label50.Name = "label50";
			label50.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label50.SizeF = new SizeF(1131.341F, 45.1908F);
			label50.StylePriority.UseFont = false;
			label50.StylePriority.UseTextAlignment = false;
			label50.Text = "Sachbearbeiter: [Dokument.Sachbearbeiter]";
			label50.TextAlignment = TextAlignment.TopRight;
			// 
			// label45
			// 
			label45.CanGrow = false;
			label45.CanShrink = true;
			label45.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.ZuAbschlagText1", "{0}")});
			label45.Dpi = 254F;
			label45.Font = new Font("Verdana", 10F);
			label45.LocationFloat = new PointFloat(873.4677F, 60.26491F);
			label45.Name = "label45";
			label45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label45.ProcessNullValues = ValueSuppressType.SuppressAndShrink;
			label45.SizeF = new SizeF(465.6666F, 42.54504F);
			label45.StylePriority.UseFont = false;
			label45.StylePriority.UseTextAlignment = false;
			label45.Text = "[";
			label45.TextAlignment = TextAlignment.TopRight;
			label45.WordWrap = false;
			// 
			// HatUID
			// 
			HatUID.Condition = "IsNullOrEmpty([Kunde.Uid])";
			HatUID.Formatting.Visible = DefaultBoolean.False;
			HatUID.Name = "HatUID";
			// 
			// label1
			// 
			label1.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Dokument.Datum", "Datum: {0:dd.MM.yyyy}")});
			label1.Dpi = 254F;
			label1.Font = new Font("Verdana", 10F);
			label1.LocationFloat = new PointFloat(902.8909F, 637.6458F);
			label1.Name = "label1";
			label1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label1.SizeF = new SizeF(775.0541F, 45.19055F);
			label1.StylePriority.UseFont = false;
			label1.StylePriority.UseTextAlignment = false;
			label1.Text = "label1";
			label1.TextAlignment = TextAlignment.TopRight;
			// 
			// Absender
			// 
			Absender.Name = "Absender";
			Absender.Value = resources.GetString("Absender.Value");
			Absender.Visible = false;
			// 
			// label26
			// 
			label26.CanGrow = false;
			label26.CanShrink = true;
			label26.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Kunde.ReAd.Land")});
			label26.Dpi = 254F;
			label26.Font = new Font("Verdana", 10F);
			label26.KeepTogether = true;
			label26.LocationFloat = new PointFloat(35.58335F, 480.3828F);
			label26.Name = "label26";
			label26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label26.SizeF = new SizeF(842.7897F, 45.19067F);
			label26.StylePriority.UseFont = false;
			label26.Text = "label26";
			// 
			// xrRichText1
			// 
			xrRichText1.DataBindings.AddRange(new XRBinding[] {
				new XRBinding(Fusszeile, "Rtf", "")});
			xrRichText1.Dpi = 254F;
			xrRichText1.LocationFloat = new PointFloat(0F, 0F);
			xrRichText1.Name = "xrRichText1";
			xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
			xrRichText1.SizeF = new SizeF(1686.51F, 214.3125F);
			// 
			// label5
			// 
			label5.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "ArtikelPositionen.Index")});
			label5.Dpi = 254F;
			label5.Font = new Font("Verdana", 9F);
			label5.LocationFloat = new PointFloat(7.665189F, 0.0001614888F);
			label5.Name = "label5";
			label5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label5.SizeF = new SizeF(126.5007F, 46.64928F);
			label5.StylePriority.UseFont = false;
			label5.Text = "label5";
			// 
			// label24
			// 
			label24.CanShrink = true;
			label24.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Kunde.AnredeNameTitel")});
			label24.Dpi = 254F;
			label24.Font = new Font("Verdana", 10F);
			label24.LocationFloat = new PointFloat(35.58334F, 278.4531F);
			label24.Name = "label24";
			label24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label24.SizeF = new SizeF(842.7897F, 45.1908F);
			label24.StylePriority.UseFont = false;
			label24.Text = "[Kunde.AnredeNameTitel]";
			label24.WordWrap = false;
			// 
			// ArtikelKopf
			// 
			ArtikelKopf.Controls.AddRange(new XRControl[] {
				label11,
				label42,
				label19,
				line2,
				label12,
				label13,
				label18,
				label20});
			ArtikelKopf.Dpi = 254F;
			ArtikelKopf.HeightF = 78.61084F;
			ArtikelKopf.KeepTogether = true;
			ArtikelKopf.Name = "ArtikelKopf";
			ArtikelKopf.RepeatEveryPage = true;
			// 
			// label61
			// 
			label61.Dpi = 254F;
			label61.Font = new Font("Verdana", 10F);
			label61.FormattingRules.Add(HatKeinLeistungsdatum);
			label61.LocationFloat = new PointFloat(7.665189F, 294.3693F);
			label61.Name = "label61";
			label61.NullValueText = "nichts";
			label61.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label61.SizeF = new SizeF(842.6495F, 45.19089F);
			label61.StylePriority.UseFont = false;
			label61.Text = "Leistungsdatum: [Dokument.Leistungsdatum!dd.MM.yyyy]";
			// 
			// label32
			// 
			label32.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.GesamtMwSt2Prozent", "{0:0%}:")});
			label32.Dpi = 254F;
			label32.Font = new Font("Verdana", 8F);
			label32.LocationFloat = new PointFloat(681.5417F, 190.5466F);
			label32.Name = "label32";
			label32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label32.SizeF = new SizeF(113.7707F, 31.96171F);
			label32.StylePriority.UseFont = false;
			label32.StylePriority.UseTextAlignment = false;
			label32.Text = "label32";
			label32.TextAlignment = TextAlignment.TopRight;
			// 
			// Aritkel
			// 
			Aritkel.Bands.AddRange(new Band[] {
				Positionen,
				AritkelFuss,
				ArtikelKopf});
			Aritkel.DataMember = "ArtikelPositionen";
			Aritkel.Dpi = 254F;
			Aritkel.Level = 0;
			Aritkel.Name = "Aritkel";
			Aritkel.ReportPrintOptions.DetailCountOnEmptyDataSource = 0;
			// 
			// label11
			// 
			label11.Dpi = 254F;
			label11.Font = new Font("Calibri", 12F, FontStyle.Bold);
			label11.LocationFloat = new PointFloat(10.58333F, 0F);
			label11.Name = "label11";
			label11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label11.SizeF = new SizeF(93.1878F, 58.42F);
			label11.StylePriority.UseFont = false;
			label11.Text = "Pos.";
			// 
			// ObererRand
			// 
			ObererRand.Controls.AddRange(new XRControl[] {
				Logo});
			ObererRand.Dpi = 254F;
			ObererRand.HeightF = 298.4375F;
			ObererRand.Name = "ObererRand";
			ObererRand.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
			ObererRand.TextAlignment = TextAlignment.TopLeft;
			// 
			// label53
			// 
			label53.CanGrow = false;
			label53.CanShrink = true;
			label53.Dpi = 254F;
			label53.Font = new Font("Verdana", 10F);
			label53.FormattingRules.Add(HatUID);
			label53.LocationFloat = new PointFloat(7.524977F, 254.4703F);
			label53.Name = "label53";
			label53.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label53.SizeF = new SizeF(842.7897F, 39.89905F);
			label53.StylePriority.UseFont = false;
			label53.Text = "Ihre UID: [Kunde.Uid]";
			label53.WordWrap = false;
			// 
			// label23
			// 
			label23.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Kunde.ReAd.PlzOrt")});
			label23.Dpi = 254F;
			label23.Font = new Font("Verdana", 10F);
			label23.LocationFloat = new PointFloat(35.58335F, 432.5461F);
			label23.Name = "label23";
			label23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label23.SizeF = new SizeF(842.7897F, 47.83655F);
			label23.StylePriority.UseFont = false;
			label23.Text = "label21";
			// 
			// line4
			// 
			line4.Dpi = 254F;
			line4.FormattingRules.Add(HatZuOderAbschlag);
			line4.LineWidth = 3;
			line4.LocationFloat = new PointFloat(8.330402F, 145.3549F);
			line4.Name = "line4";
			line4.SizeF = new SizeF(1677.28F, 13.22957F);
			// 
			// label6
			// 
			label6.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "ArtikelPositionen.Name")});
			label6.Dpi = 254F;
			label6.Font = new Font("Verdana", 9F, FontStyle.Bold);
			label6.LocationFloat = new PointFloat(134.1659F, 0F);
			label6.Name = "label6";
			label6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label6.SizeF = new SizeF(525.5988F, 46.64928F);
			label6.StylePriority.UseFont = false;
			label6.Text = "label6";
			// 
			// label60
			// 
			label60.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.OffenBetrag", "{0:c2}")});
			label60.Dpi = 254F;
			label60.Font = new Font("Verdana", 8F, FontStyle.Bold);
			label60.LocationFloat = new PointFloat(1225.92F, 24.99977F);
			label60.Name = "label60";
			label60.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label60.SizeF = new SizeF(455.0834F, 45.19072F);
			label60.StylePriority.UseFont = false;
			label60.StylePriority.UseTextAlignment = false;
			label60.Text = "label60";
			label60.TextAlignment = TextAlignment.TopRight;
			// 
			// HatZwischenSumme
			// 
			HatZwischenSumme.Condition = "[Dokument.HatZwischenSummen] ==  false";
			HatZwischenSumme.Formatting.Visible = DefaultBoolean.False;
			HatZwischenSumme.Name = "HatZwischenSumme";
			// 
			// Zahlungen
			// 
			Zahlungen.Bands.AddRange(new Band[] {
				ZahlungenPositionen,
				ZahlungenKopf,
				ZahlungenFuss});
			Zahlungen.DataMember = "Zahlungen";
			Zahlungen.Dpi = 254F;
			Zahlungen.Expanded = false;
			Zahlungen.Font = new Font("Verdana", 8F);
			Zahlungen.FormattingRules.Add(HatKeineZahlungen);
			Zahlungen.Level = 2;
			Zahlungen.Name = "Zahlungen";
			// 
			// label7
			// 
			label7.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "ArtikelPositionen.Preis", "{0:c2}")});
			label7.Dpi = 254F;
			label7.Font = new Font("Verdana", 9F);
			label7.LocationFloat = new PointFloat(1171.094F, 0F);
			label7.Name = "label7";
			label7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label7.SizeF = new SizeF(237.1317F, 46.64928F);
			label7.StylePriority.UseFont = false;
			label7.StylePriority.UseTextAlignment = false;
			label7.Text = "label7";
			label7.TextAlignment = TextAlignment.TopRight;
			// 
			// label15
			// 
			label15.CanShrink = true;
			label15.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "ArtikelPositionen.Beschreibung")});
			label15.Dpi = 254F;
			label15.Font = new Font("Verdana", 8F);
			label15.LocationFloat = new PointFloat(134.1661F, 46.64993F);
			label15.Multiline = true;
			label15.Name = "label15";
			label15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label15.ProcessNullValues = ValueSuppressType.SuppressAndShrink;
			label15.SizeF = new SizeF(1551.444F, 37.25257F);
			label15.StylePriority.UseFont = false;
			label15.Text = "label15";
			// 
			// label4
			// 
			label4.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.GesamtNettoBetrag", "{0:c2}")});
			label4.Dpi = 254F;
			label4.Font = new Font("Verdana", 10F);
			label4.LocationFloat = new PointFloat(1339.134F, 158.5844F);
			label4.Name = "label4";
			label4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label4.SizeF = new SizeF(347.3749F, 42.54504F);
			label4.StylePriority.UseFont = false;
			label4.StylePriority.UseTextAlignment = false;
			label4.Text = "label4";
			label4.TextAlignment = TextAlignment.TopRight;
			// 
			// HatFaelligkeit
			// 
			HatFaelligkeit.Condition = "IsNullOrEmpty([Dokument.Faellig])";
			HatFaelligkeit.Formatting.Visible = DefaultBoolean.False;
			HatFaelligkeit.Name = "HatFaelligkeit";
			// 
			// Fusszeile
			// 
			Fusszeile.Name = "Fusszeile";
			Fusszeile.Value = resources.GetString("Fusszeile.Value");
			Fusszeile.Visible = false;
			// 
			// AusweisUst
			// 
			AusweisUst.Condition = "[Summen.ExtraAusweisUSt] == False";
			AusweisUst.Formatting.Visible = DefaultBoolean.False;
			AusweisUst.Name = "AusweisUst";
			// 
			// line1
			// 
			line1.Dpi = 254F;
			line1.LineWidth = 3;
			line1.LocationFloat = new PointFloat(8.330401F, 4.144665F);
			line1.Name = "line1";
			line1.SizeF = new SizeF(1678.179F, 12.97444F);
			// 
			// label12
			// 
			label12.Dpi = 254F;
			label12.Font = new Font("Calibri", 12F, FontStyle.Bold);
			label12.LocationFloat = new PointFloat(137.084F, 0F);
			label12.Name = "label12";
			label12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label12.SizeF = new SizeF(511.0373F, 58.42021F);
			label12.StylePriority.UseFont = false;
			label12.Text = "Bezeichnung";
			// 
			// label30
			// 
			label30.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.GesamtMwSt1Prozent", "{0:0%}:")});
			label30.Dpi = 254F;
			label30.Font = new Font("Verdana", 8F);
			label30.LocationFloat = new PointFloat(681.5417F, 158.5846F);
			label30.Name = "label30";
			label30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label30.SizeF = new SizeF(113.7707F, 31.96166F);
			label30.StylePriority.UseFont = false;
			label30.StylePriority.UseTextAlignment = false;
			label30.Text = "label30";
			label30.TextAlignment = TextAlignment.TopRight;
			// 
			// HatKeinLeistungsdatum
			// 
			HatKeinLeistungsdatum.Condition = "[Dokument.Leistungsdatum] ==  null";
			HatKeinLeistungsdatum.Formatting.Visible = DefaultBoolean.False;
			HatKeinLeistungsdatum.Name = "HatKeinLeistungsdatum";
			// 
			// ZahlungenKopf
			// 
			ZahlungenKopf.Controls.AddRange(new XRControl[] {
				label54});
			ZahlungenKopf.Dpi = 254F;
			ZahlungenKopf.HeightF = 34.60754F;
			ZahlungenKopf.KeepTogether = true;
			ZahlungenKopf.Name = "ZahlungenKopf";
			// 
			// Kopf
			// 
			Kopf.Controls.AddRange(new XRControl[] {
				label47,
				label52,
				label51,
				label50,
				label28,
				label27,
				label37,
				label1,
				richText1,
				label36,
				xrRichText6,
				xrRichText5,
				xrLabel27,
				label26,
				label24,
				label23,
				label22,
				label21,
				xrRichText4,
				xrLabel5});
			Kopf.Dpi = 254F;
			Kopf.Expanded = false;
			Kopf.HeightF = 1131.229F;
			Kopf.Name = "Kopf";
			// 
			// label19
			// 
			label19.Dpi = 254F;
			label19.Font = new Font("Calibri", 12F, FontStyle.Bold);
			label19.LocationFloat = new PointFloat(825.8191F, 0F);
			label19.Name = "label19";
			label19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label19.SizeF = new SizeF(96.78442F, 58.41999F);
			label19.StylePriority.UseFont = false;
			label19.StylePriority.UseTextAlignment = false;
			label19.Text = "USt.";
			label19.TextAlignment = TextAlignment.TopRight;
			// 
			// label13
			// 
			label13.Dpi = 254F;
			label13.Font = new Font("Calibri", 12F, FontStyle.Bold);
			label13.LocationFloat = new PointFloat(940.9468F, 0F);
			label13.Name = "label13";
			label13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label13.SizeF = new SizeF(233.0649F, 58.42021F);
			label13.StylePriority.UseFont = false;
			label13.StylePriority.UseTextAlignment = false;
			label13.Text = "Menge";
			label13.TextAlignment = TextAlignment.TopRight;
			// 
			// label49
			// 
			label49.CanGrow = false;
			label49.CanShrink = true;
			label49.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.ZuAbschlagSummeBetrag", "{0:c2}")});
			label49.Dpi = 254F;
			label49.Font = new Font("Verdana", 10F);
			label49.LocationFloat = new PointFloat(1339.134F, 17.71987F);
			label49.Name = "label49";
			label49.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label49.ProcessNullValues = ValueSuppressType.SuppressAndShrink;
			label49.SizeF = new SizeF(347.3749F, 42.54504F);
			label49.StylePriority.UseFont = false;
			label49.StylePriority.UseTextAlignment = false;
			label49.Text = "label4";
			label49.TextAlignment = TextAlignment.TopRight;
			label49.WordWrap = false;
			// 
			// label41
			// 
			label41.CanGrow = false;
			label41.Dpi = 254F;
			label41.Font = new Font("Verdana", 10F);
			label41.LocationFloat = new PointFloat(1249.176F, 201.13F);
			label41.Name = "label41";
			label41.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label41.SizeF = new SizeF(89.95935F, 42.54504F);
			label41.StylePriority.UseFont = false;
			label41.StylePriority.UseTextAlignment = false;
			label41.Text = "USt:";
			label41.TextAlignment = TextAlignment.TopRight;
			label41.WordWrap = false;
			// 
			// label31
			// 
			label31.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Summen.GesamtMwSt2Betrag", "{0:c2}")});
			label31.Dpi = 254F;
			label31.Font = new Font("Verdana", 8F);
			label31.LocationFloat = new PointFloat(796.2466F, 190.5466F);
			label31.Name = "label31";
			label31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label31.SizeF = new SizeF(182.5626F, 31.96171F);
			label31.StylePriority.UseFont = false;
			label31.StylePriority.UseTextAlignment = false;
			label31.Text = "label31";
			label31.TextAlignment = TextAlignment.TopRight;
			// 
			// label20
			// 
			label20.Dpi = 254F;
			label20.Font = new Font("Calibri", 12F, FontStyle.Bold);
			label20.LocationFloat = new PointFloat(1411.144F, 0F);
			label20.Name = "label20";
			label20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label20.SizeF = new SizeF(278.2836F, 58.42004F);
			label20.StylePriority.UseFont = false;
			label20.StylePriority.UseTextAlignment = false;
			label20.Text = "Gesamt";
			label20.TextAlignment = TextAlignment.TopRight;
			// 
			// label54
			// 
			label54.Dpi = 254F;
			label54.Font = new Font("Verdana", 8F, FontStyle.Bold);
			label54.LocationFloat = new PointFloat(852.3009F, 0F);
			label54.Name = "label54";
			label54.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label54.SizeF = new SizeF(825.6432F, 34.60754F);
			label54.StylePriority.UseFont = false;
			label54.Text = "Bisher erhaltene Zahlungen";
			// 
			// label59
			// 
			label59.Dpi = 254F;
			label59.Font = new Font("Verdana", 8F, FontStyle.Bold);
			label59.LocationFloat = new PointFloat(852.301F, 24.99977F);
			label59.Name = "label59";
			label59.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label59.SizeF = new SizeF(373.6191F, 45.19104F);
			label59.StylePriority.UseFont = false;
			label59.Text = "Offener Betrag:";
			// 
			// Detail
			// 
			Detail.Dpi = 254F;
			Detail.Font = new Font("Verdana", 12F);
			Detail.HeightF = 0F;
			Detail.KeepTogether = true;
			Detail.Name = "Detail";
			Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
			Detail.StylePriority.UseFont = false;
			Detail.TextAlignment = TextAlignment.TopLeft;
			// 
			// AritkelFuss
			// 
			AritkelFuss.Controls.AddRange(new XRControl[] {
				label61,
				label41,
				label53,
				line4,
				label40,
				label39,
				label38,
				label35,
				label34,
				label33,
				label32,
				label31,
				label30,
				label29,
				line1,
				label9,
				label3,
				label2,
				label4,
				label8,
				label10,
				line3,
				label48,
				label49,
				label45,
				label43,
				label44,
				label46});
			AritkelFuss.Dpi = 254F;
			AritkelFuss.Font = new Font("Verdana", 12F);
			AritkelFuss.HeightF = 339.5602F;
			AritkelFuss.Name = "AritkelFuss";
			AritkelFuss.StylePriority.UseFont = false;
			// 
			// label56
			// 
			label56.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Text", null, "Zahlungen.Konto")});
			label56.Dpi = 254F;
			label56.LocationFloat = new PointFloat(1037.509F, 0F);
			label56.Name = "label56";
			label56.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			label56.SizeF = new SizeF(120.3551F, 39.89905F);
			label56.Text = "label56";
			// 
			// Extratext
			// 
			Extratext.Controls.AddRange(new XRControl[] {
				xrRichText7,
				xrRichText8});
			Extratext.Dpi = 254F;
			Extratext.HeightF = 89.19433F;
			Extratext.Name = "Extratext";
			// 
			// xrRichText6
			// 
			xrRichText6.DataBindings.AddRange(new XRBinding[] {
				new XRBinding("Rtf", null, "Haupttext")});
			xrRichText6.Dpi = 254F;
			xrRichText6.Font = new Font("Verdana", 10F);
			xrRichText6.LocationFloat = new PointFloat(7.524977F, 1054.483F);
			xrRichText6.Name = "xrRichText6";
			xrRichText6.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
			xrRichText6.SerializableRtfString = resources.GetString("xrRichText6.SerializableRtfString");
			xrRichText6.SizeF = new SizeF(1670.42F, 42.35071F);
			xrRichText6.StylePriority.UseFont = false;
			xrRichText6.StylePriority.UsePadding = false;
			// 
			// Kopfzeile
			// 
			Kopfzeile.Name = "Kopfzeile";
			Kopfzeile.Value = resources.GetString("Kopfzeile.Value");
			Kopfzeile.Visible = false;
			// 
			// RechnungReport
			// 
			Bands.AddRange(new Band[] {
				Detail,
				ObererRand,
				UntererRand,
				Aritkel,
				Kopf,
				Zahlungen,
				ExtraTextReport});
			DisplayName = "Auftragsbestätigung";
			Dpi = 254F;
			ExportOptions.Pdf.DocumentOptions.Subject = "RechnungVorlage.repx";
			ExportOptions.Pdf.DocumentOptions.Title = "Rechnung";
			ExportOptions.PrintPreview.ShowOptionsBeforeExport = false;
			Font = new Font("Calibri", 12F);
			FormattingRuleSheet.AddRange(new FormattingRule[] {
				AusweisUst,
				Storno,
				StornoNicht,
				HatRabatt,
				HatZwischenSumme,
				HatZuOderAbschlag,
				HatKeinSachbearbeiter,
				HatFaelligkeit,
				HatUID,
				HatGruppierung,
				HatKeineZahlungen,
				HatKeinLeistungsdatum});
			Margins = new System.Drawing.Printing.Margins(212, 196, 298, 249);
			PageHeight = 2969;
			PageWidth = 2101;
			PaperKind = System.Drawing.Printing.PaperKind.A4;
			Parameters.AddRange(new Parameter[] {
				Kopfzeile,
				Fusszeile,
				Absender});
			ReportUnit = ReportUnit.TenthsOfAMillimeter;
			SnapGridSize = 31.75F;
			Tag = "C:\\Users\\zenvaza\\Desktop\\EasyFirma\\trunk\\SourceCode\\EasyFirma\\bin\\Release\\Vorlagen\\StandardVorlage.repx";
			Version = "12.1";
			((System.ComponentModel.ISupportInitialize)(xrRichText5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(xrRichText4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(richText1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(xrRichText7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(xrRichText8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(xrRichText1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(xrRichText6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}
	}
}
