/*
 * The ERB upload service's answer (EasyFirma.ErbUpload_1_2): a SOAP body in the service's shape,
 * tns:uploadDocumentResponse holding tns:return with Success or Error in the upload-status
 * namespace, read through the client's response message contract as the WCF channel reads it, into
 * what ERB_WerbserviceWindow.SendDokument reads. The window itself is a WPF Window and cannot be
 * loaded under Mono.
 */
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Text;
using System.Xml;
using EasyFirma.ErbUpload_1_2;
using Xunit;

namespace EasyFirma.Tests
{
    public class ErbUploadTests
    {
        private static TypeUploadResponse Antwort(string status)
        {
            var xml = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
                + "<tns:uploadDocumentResponse xmlns:tns=\"http://erb.eproc.brz.gv.at/ws/documentupload/20121205/\""
                + " xmlns:us=\"http://www.brz.gv.at/schema/eproc/invoice-uploadstatus-1.0.0/\"><tns:return>"
                + status + "</tns:return></tns:uploadDocumentResponse></s:Body></s:Envelope>";
            var message = Message.CreateMessage(XmlReader.Create(new StringReader(xml)), int.MaxValue, MessageVersion.Soap11);
            var converter = TypedMessageConverter.Create(typeof(uploadDocumentResponse), null, new XmlSerializerFormatAttribute());
            return ((uploadDocumentResponse)converter.FromMessage(message)).@return;
        }

        [Fact]
        public void SuccessGivesTheReceiptAndErrorItsFieldsAndMessages()
        {
            var success = Assert.IsType<TypeSuccess>(Antwort("<us:Success><us:DocumentID>ERB-4711</us:DocumentID>"
                + "<us:SupplierID>0123456789</us:SupplierID><us:SupplierEmail>office@muster.example</us:SupplierEmail>"
                + "<us:SupplierInvoiceNumber>2014-0815</us:SupplierInvoiceNumber>"
                + "<us:PrintableInvoice us:type=\"application/pdf\">JVBERi0xLjQ=</us:PrintableInvoice></us:Success>").Item);
            Assert.Equal("ERB-4711", success.DocumentID);
            Assert.Equal("%PDF-1.4", Encoding.ASCII.GetString(success.PrintableInvoice.Value));

            var error = Assert.IsType<TypeError>(Antwort("<us:Error><us:ErrorDetails>"
                + "<us:ErrorDetail><us:Field>InvoiceRecipient/OrderReference/OrderID</us:Field><us:Message>Auftragsreferenz fehlt</us:Message></us:ErrorDetail>"
                + "<us:ErrorDetail><us:Field>Biller/VATIdentificationNumber</us:Field><us:Message>UID ungültig</us:Message></us:ErrorDetail>"
                + "</us:ErrorDetails></us:Error>").Item);
            Assert.Equal(new[] { "InvoiceRecipient/OrderReference/OrderID: Auftragsreferenz fehlt", "Biller/VATIdentificationNumber: UID ungültig" },
                error.ErrorDetails.ErrorDetail.Select(x => x.Field + ": " + x.Message));
        }
    }
}
