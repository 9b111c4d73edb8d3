/*
 * The ebInterface 4.0 invoice (EasyFirma.ElRechnung): an invoice as the schema lays it out, read by
 * EbInterfaceV40Helper.MakeEbInterface_Invoice(string) as the expenses screen imports it, and
 * written again by XmlSerializer as the helper's writers do; and the writers' error path. The
 * builder MakeEbInterface_Invoice(DokumentViewItem) loads the document through its own
 * DalContainer before anything else, and no ObjectContext opens here, so it is not reached.
 * ERB_WerbserviceWindow, which uploads the written invoice, is a WPF Window and cannot be loaded
 * under Mono.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using EasyFirma.ElRechnung;
using EasyFirma.UserControls.ViewItems;
using Xunit;

namespace EasyFirma.Tests
{
    public class EbInterfaceTests
    {
        /// <summary>
        /// Two positions at 20 and 10 percent, 5 percent reduction on each rate, a recipient with a
        /// UID: 240 + 50 net, less 12 and 2.50, plus 45.60 and 4.75 VAT gives 325.85 gross.
        /// </summary>
        private const string Rechnung =
            "<eb:Invoice xmlns:eb=\"http://www.ebinterface.at/schema/4p0/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\""
            + " eb:GeneratingSystem=\"CyriVel\" eb:DocumentType=\"Invoice\" eb:InvoiceCurrency=\"EUR\" eb:ManualProcessing=\"true\""
            + " eb:DocumentTitle=\"Wartung März\" eb:Language=\"deu\">"
            + "<eb:InvoiceNumber>2014-0815</eb:InvoiceNumber><eb:InvoiceDate>2014-03-17</eb:InvoiceDate>"
            + "<eb:Delivery><eb:Date>2014-03-14</eb:Date></eb:Delivery>"
            + "<eb:Biller><eb:VATIdentificationNumber>ATU12345678</eb:VATIdentificationNumber>"
            + "<eb:InvoiceRecipientsBillerID>4711</eb:InvoiceRecipientsBillerID>"
            + "<eb:Address><eb:Name>Muster GmbH</eb:Name><eb:Street>Ring 5</eb:Street><eb:Town>Wien</eb:Town><eb:ZIP>1010</eb:ZIP>"
            + "<eb:Country eb:CountryCode=\"AT\">Österreich</eb:Country><eb:Email>office@muster.example</eb:Email></eb:Address></eb:Biller>"
            + "<eb:InvoiceRecipient><eb:VATIdentificationNumber>DE123456789</eb:VATIdentificationNumber>"
            + "<eb:BillersInvoiceRecipientID>4711</eb:BillersInvoiceRecipientID>"
            + "<eb:OrderReference><eb:OrderID>B-77</eb:OrderID><eb:ReferenceDate>2014-03-14</eb:ReferenceDate></eb:OrderReference>"
            + "<eb:Address><eb:Salutation>Firma</eb:Salutation><eb:Name>Kunde AG</eb:Name><eb:Street>Hauptstraße 1</eb:Street>"
            + "<eb:Town>München</eb:Town><eb:ZIP>80331</eb:ZIP><eb:Country>Deutschland</eb:Country></eb:Address></eb:InvoiceRecipient>"
            + "<eb:Details><eb:HeaderDescription>Wartung</eb:HeaderDescription><eb:ItemList>"
            + "<eb:ListLineItem><eb:PositionNumber>1</eb:PositionNumber><eb:Description>Beratung</eb:Description><eb:Description>Vor Ort</eb:Description>"
            + "<eb:Quantity eb:Unit=\"Std.\">3</eb:Quantity><eb:UnitPrice>80.00</eb:UnitPrice><eb:TaxRate>20</eb:TaxRate>"
            + "<eb:InvoiceRecipientsOrderReference><eb:OrderID>B-77</eb:OrderID><eb:OrderPositionNumber>1</eb:OrderPositionNumber></eb:InvoiceRecipientsOrderReference>"
            + "<eb:LineItemAmount>240.00</eb:LineItemAmount></eb:ListLineItem>"
            + "<eb:ListLineItem><eb:PositionNumber>2</eb:PositionNumber><eb:Description>Fachbuch</eb:Description>"
            + "<eb:ArticleNumber eb:ArticleNumberType=\"InvoiceRecipientsArticleNumber\">FB-2</eb:ArticleNumber>"
            + "<eb:Quantity eb:Unit=\"Stk.\">2</eb:Quantity><eb:UnitPrice>25.00</eb:UnitPrice><eb:TaxRate>10</eb:TaxRate>"
            + "<eb:LineItemAmount>50.00</eb:LineItemAmount></eb:ListLineItem>"
            + "</eb:ItemList><eb:FooterDescription>Danke</eb:FooterDescription></eb:Details>"
            + "<eb:ReductionAndSurchargeDetails>"
            + "<eb:Reduction><eb:BaseAmount>240.00</eb:BaseAmount><eb:Percentage>5</eb:Percentage><eb:TaxRate eb:TaxCode=\"ATXXX\">20</eb:TaxRate></eb:Reduction>"
            + "<eb:Reduction><eb:BaseAmount>50.00</eb:BaseAmount><eb:Percentage>5</eb:Percentage><eb:TaxRate eb:TaxCode=\"ATXXX\">10</eb:TaxRate></eb:Reduction>"
            + "</eb:ReductionAndSurchargeDetails>"
            + "<eb:Tax><eb:VAT>"
            + "<eb:Item><eb:TaxedAmount>228.00</eb:TaxedAmount><eb:TaxRate>20</eb:TaxRate><eb:Amount>45.60</eb:Amount></eb:Item>"
            + "<eb:Item><eb:TaxedAmount>47.50</eb:TaxedAmount><eb:TaxRate>10</eb:TaxRate><eb:Amount>4.75</eb:Amount></eb:Item>"
            + "</eb:VAT></eb:Tax>"
            + "<eb:TotalGrossAmount>325.85</eb:TotalGrossAmount>"
            + "<eb:PaymentMethod xsi:type=\"eb:UniversalBankTransactionType\"><eb:BeneficiaryAccount><eb:BIC>BKAUATWW</eb:BIC>"
            + "<eb:IBAN>AT611904300234573201</eb:IBAN><eb:BankAccountOwner>Muster GmbH</eb:BankAccountOwner></eb:BeneficiaryAccount></eb:PaymentMethod>"
            + "</eb:Invoice>";

        /// <summary>
        /// Each element with its attributes and, for a leaf, its text, in document order; the
        /// xsi:type of the payment method and the namespace declarations are left out.
        /// </summary>
        private static string[] Inhalt(string pXml)
        {
            return XDocument.Parse(pXml).Descendants().Select(x => x.Name + " "
                + string.Join(" ", x.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace != XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance"))
                    .Select(a => a.Name + "=" + a.Value).OrderBy(a => a))
                + (x.HasElements ? string.Empty : " | " + x.Value)).ToArray();
        }

        [Fact]
        public void InvoiceIsReadAsImportedAndWrittenAgainInTheSchemasForm()
        {
            var invoice = EbInterfaceV40Helper.MakeEbInterface_Invoice(Rechnung);

            Assert.Equal("2014-0815", invoice.InvoiceNumber);
            Assert.Equal(new DateTime(2014, 3, 17), invoice.InvoiceDate);
            Assert.Equal("Wartung März", invoice.DocumentTitle);
            Assert.Equal("ATU12345678", invoice.Biller.VATIdentificationNumber);
            Assert.Equal("Muster GmbH", invoice.Biller.Address.Name);
            Assert.Equal(CountryCodeType.AT, invoice.Biller.Address.Country.CountryCode);
            Assert.Equal("DE123456789", invoice.InvoiceRecipient.VATIdentificationNumber);
            Assert.Equal("Kunde AG", invoice.InvoiceRecipient.Address.Name);
            var lines = invoice.Details.ItemList.Single().ListLineItem;
            Assert.Equal(new[] { "Beratung", "Vor Ort" }, lines[0].Description);
            Assert.Equal("Std.", lines[0].Quantity.Unit);
            Assert.Equal(3m, lines[0].Quantity.Value);
            Assert.Equal(new[] { 240m, 50m }, lines.Select(x => x.LineItemAmount));
            Assert.Equal(new[] { 20m, 10m }, lines.Select(x => x.TaxRate.Value));
            Assert.Equal("FB-2", lines[1].ArticleNumber.Single().Text.Single());
            Assert.Equal(new[] { ItemsChoiceType4.Reduction, ItemsChoiceType4.Reduction }, invoice.ReductionAndSurchargeDetails.ItemsElementName);
            Assert.Equal(5m, invoice.ReductionAndSurchargeDetails.Items[1].Percentage);
            Assert.Equal(10m, invoice.ReductionAndSurchargeDetails.Items[1].TaxRate.Value);
            // What the expenses import books per rate: net (taxed) amount, rate and VAT amount.
            Assert.Equal(new[] { "228.00 20 45.60", "47.50 10 4.75" },
                invoice.Tax.VAT.Items.Select(x => x.TaxedAmount + " " + x.TaxRate.Value + " " + x.Amount));
            Assert.Equal(325.85m, invoice.TotalGrossAmount);
            Assert.Equal("AT611904300234573201", ((UniversalBankTransactionType)invoice.PaymentMethod).BeneficiaryAccount.Single().IBAN);

            // Written as WriteEbInterface and the ERB upload write it: the same elements in the
            // schema's order, attributes and values.
            var written = new StringWriter();
            new XmlSerializer(typeof(InvoiceType)).Serialize(written, invoice);
            Assert.Equal(Inhalt(Rechnung), Inhalt(written.ToString()));
            var readBack = EbInterfaceV40Helper.MakeEbInterface_Invoice(written.ToString());
            Assert.IsType<UniversalBankTransactionType>(readBack.PaymentMethod);
            Assert.Equal(325.85m, readBack.TotalGrossAmount);
        }

        [Fact]
        public void WritersReportADocumentThatCannotBeLoadedAndNoSelectionGivesNoInvoice()
        {
            Assert.Null(EbInterfaceV40Helper.MakeEbInterface_Invoice((DokumentViewItem)null));

            var item = new DokumentViewItem { Id = Guid.NewGuid(), Name = "Rechnung 12" };
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

            // The builder loads the document through its own data context, which the tests have
            // none of: the file writer names document and path and keeps the cause, writing nothing.
            var ex = Assert.Throws<Exception>(() => EbInterfaceV40Helper.WriteEbInterface(item, path));
            Assert.Equal("Fehlerhaftes Dokument: Rechnung 12\nPfad: " + path + "\n\n", ex.Message);
            Assert.NotNull(ex.InnerException);
            Assert.False(File.Exists(path));

            // The string writer hands back the error text instead of throwing.
            Assert.Equal(ex.InnerException.GetType().FullName, EbInterfaceV40Helper.MakeEbInterfaceString(item).Split(':')[0]);
        }
    }
}
