/*
 * WCF client of the ERB e-invoice upload web service (version 1.2), in the form a service reference
 * writes it, with only the operation and the types that ERB_WerbserviceWindow uses: uploadDocument
 * sends the invoice XML with its attachments and settings and answers with either TypeSuccess (the
 * document ID and the printable PDF receipt) or TypeError (the rejected fields with their
 * messages). The messages are XmlSerializer-formatted SOAP; the caller builds the binding, takes the
 * endpoint address from the settings and sets the user name credentials. The web service itself is
 * not part of this program.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

namespace EasyFirma.ErbUpload_1_2 {
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "http://erb.eproc.brz.gv.at/ws/documentupload/20121205/",
        ConfigurationName = "ErbUpload_1_2.wsupload")]
    public interface wsupload {
        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        uploadDocumentResponse uploadDocument(uploadDocumentRequest request);
    }

    [GeneratedCode("System.Xml", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://erb.eproc.brz.gv.at/ws/documentupload/20121205/")]
    public partial class DocumentType {
        [XmlAttribute]
        public string encoding { get; set; }

        [XmlText(DataType = "base64Binary")]
        public byte[] Value { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://erb.eproc.brz.gv.at/ws/documentupload/20121205/")]
    public partial class AttachmentType {
    }

    [GeneratedCode("System.Xml", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://erb.eproc.brz.gv.at/ws/documentupload/20121205/")]
    public partial class SettingsType {
        [XmlAttribute]
        public bool test { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brz.gv.at/schema/eproc/invoice-uploadstatus-1.0.0/")]
    public partial class TypeUploadResponse {
        /// <summary>TypeSuccess or TypeError, as the service answers.</summary>
        [XmlElement("Error", typeof(TypeError))]
        [XmlElement("Success", typeof(TypeSuccess))]
        public object Item { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brz.gv.at/schema/eproc/invoice-uploadstatus-1.0.0/")]
    public partial class TypeSuccess {
        public string DocumentID { get; set; }

        public TypePrintableInvoice PrintableInvoice { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brz.gv.at/schema/eproc/invoice-uploadstatus-1.0.0/")]
    public partial class TypePrintableInvoice {
        [XmlText(DataType = "base64Binary")]
        public byte[] Value { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brz.gv.at/schema/eproc/invoice-uploadstatus-1.0.0/")]
    public partial class TypeError {
        public TypeErrorDetails ErrorDetails { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brz.gv.at/schema/eproc/invoice-uploadstatus-1.0.0/")]
    public partial class TypeErrorDetails {
        [XmlElement("ErrorDetail")]
        public TypeErrorDetail[] ErrorDetail { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brz.gv.at/schema/eproc/invoice-uploadstatus-1.0.0/")]
    public partial class TypeErrorDetail {
        public string Field { get; set; }

        public string Message { get; set; }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "uploadDocument",
        WrapperNamespace = "http://erb.eproc.brz.gv.at/ws/documentupload/20121205/", IsWrapped = true)]
    public partial class uploadDocumentRequest {
        [MessageBodyMember(Namespace = "http://erb.eproc.brz.gv.at/ws/documentupload/20121205/", Order = 0)]
        public DocumentType Document;

        [MessageBodyMember(Namespace = "http://erb.eproc.brz.gv.at/ws/documentupload/20121205/", Order = 1)]
        [XmlElement("Attachment")]
        public AttachmentType[] Attachment;

        [MessageBodyMember(Namespace = "http://erb.eproc.brz.gv.at/ws/documentupload/20121205/", Order = 2)]
        public SettingsType Settings;

        public uploadDocumentRequest() {
        }

        public uploadDocumentRequest(DocumentType Document, AttachmentType[] Attachment, SettingsType Settings) {
            this.Document = Document;
            this.Attachment = Attachment;
            this.Settings = Settings;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "uploadDocumentResponse",
        WrapperNamespace = "http://erb.eproc.brz.gv.at/ws/documentupload/20121205/", IsWrapped = true)]
    public partial class uploadDocumentResponse {
        [MessageBodyMember(Namespace = "http://erb.eproc.brz.gv.at/ws/documentupload/20121205/", Order = 0)]
        public TypeUploadResponse @return;

        public uploadDocumentResponse() {
        }

        public uploadDocumentResponse(TypeUploadResponse @return) {
            this.@return = @return;
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class wsuploadClient : ClientBase<wsupload>, wsupload {
        public wsuploadClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress) {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        uploadDocumentResponse wsupload.uploadDocument(uploadDocumentRequest request) {
            return Channel.uploadDocument(request);
        }

        public TypeUploadResponse uploadDocument(DocumentType Document, AttachmentType[] Attachment, SettingsType Settings) {
            var inValue = new uploadDocumentRequest(Document, Attachment, Settings);
            var retVal = ((wsupload) this).uploadDocument(inValue);
            return retVal.@return;
        }
    }
}
