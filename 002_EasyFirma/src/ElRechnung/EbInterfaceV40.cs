/*
 * Classes of the public ebInterface 4.0 invoice schema (namespace
 * http://www.ebinterface.at/schema/4p0/) in the form the schema code generator writes them, with
 * only the types and members that EbInterfaceV40Helper and its callers use. XmlSerializer turns an
 * InvoiceType into an <Invoice> document with the schema's element names and order; its
 * attributes are namespace-qualified, as the schema declares them. A *Specified flag exists where
 * the helper sets one and decides whether the optional value is written.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EasyFirma.ElRechnung {
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    [XmlRoot("Invoice", Namespace = "http://www.ebinterface.at/schema/4p0/", IsNullable = false)]
    public partial class InvoiceType {
        public string InvoiceNumber { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime InvoiceDate { get; set; }

        public DeliveryType Delivery { get; set; }

        public BillerType Biller { get; set; }

        public InvoiceRecipientType InvoiceRecipient { get; set; }

        public DetailsType Details { get; set; }

        public ReductionAndSurchargeDetailsType ReductionAndSurchargeDetails { get; set; }

        public TaxType Tax { get; set; }

        public decimal TotalGrossAmount { get; set; }

        public PaymentMethodType PaymentMethod { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public string GeneratingSystem { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public DocumentTypeType DocumentType { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public CurrencyType InvoiceCurrency { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public bool ManualProcessing { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public string DocumentTitle { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public LanguageType Language { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public enum DocumentTypeType {
        Invoice,
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public enum CurrencyType {
        EUR,
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public enum LanguageType {
        deu,
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class DeliveryType {
        /// <summary>The schema's choice of Date or Period; only Date is used.</summary>
        [XmlElement("Date", typeof(DateTime), DataType = "date")]
        public object Item { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class BillerType {
        public string VATIdentificationNumber { get; set; }

        public string InvoiceRecipientsBillerID { get; set; }

        public AddressType Address { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class AddressType {
        public string Salutation { get; set; }

        public string Name { get; set; }

        public string Street { get; set; }

        public string POBox { get; set; }

        public string Town { get; set; }

        public string ZIP { get; set; }

        public CountryType Country { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }

        public string Contact { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class CountryType {
        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public CountryCodeType CountryCode { get; set; }

        [XmlIgnore]
        public bool CountryCodeSpecified { get; set; }

        [XmlText]
        public string[] Text { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public enum CountryCodeType {
        AT,
    }

    [XmlInclude(typeof(UniversalBankTransactionType))]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public abstract partial class PaymentMethodType {
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class UniversalBankTransactionType : PaymentMethodType {
        [XmlElement("BeneficiaryAccount")]
        public AccountType[] BeneficiaryAccount { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class AccountType {
        public string BIC { get; set; }

        public string IBAN { get; set; }

        public string BankAccountOwner { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class InvoiceRecipientType {
        public string VATIdentificationNumber { get; set; }

        public string BillersInvoiceRecipientID { get; set; }

        public OrderReferenceType OrderReference { get; set; }

        public AddressType Address { get; set; }
    }

    [XmlInclude(typeof(OrderReferenceDetailType))]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class OrderReferenceType {
        public string OrderID { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime ReferenceDate { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// ReferenceDate is optional in the schema; the helper sets it without a Specified flag,
        /// so an unset date is left out instead of being written as 0001-01-01.
        /// </summary>
        public bool ShouldSerializeReferenceDate() {
            return ReferenceDate != default(DateTime);
        }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class OrderReferenceDetailType : OrderReferenceType {
        public string OrderPositionNumber { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class DetailsType {
        public string HeaderDescription { get; set; }

        [XmlElement("ItemList")]
        public ItemListType[] ItemList { get; set; }

        public string FooterDescription { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class ItemListType {
        [XmlElement("ListLineItem")]
        public ListLineItemType[] ListLineItem { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class ListLineItemType {
        [XmlElement(DataType = "positiveInteger")]
        public string PositionNumber { get; set; }

        [XmlElement("Description")]
        public string[] Description { get; set; }

        [XmlElement("ArticleNumber")]
        public ArticleNumberType[] ArticleNumber { get; set; }

        public UnitType Quantity { get; set; }

        public decimal UnitPrice { get; set; }

        public TaxRateType TaxRate { get; set; }

        public OrderReferenceDetailType InvoiceRecipientsOrderReference { get; set; }

        public decimal LineItemAmount { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class ArticleNumberType {
        [XmlAttribute("ArticleNumberType", Form = XmlSchemaForm.Qualified)]
        public ArticleNumberTypeType ArticleNumberType1 { get; set; }

        [XmlIgnore]
        public bool ArticleNumberType1Specified { get; set; }

        [XmlText]
        public string[] Text { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public enum ArticleNumberTypeType {
        InvoiceRecipientsArticleNumber,
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class UnitType {
        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public string Unit { get; set; }

        [XmlText]
        public decimal Value { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class TaxRateType {
        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public string TaxCode { get; set; }

        [XmlText]
        public decimal Value { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class TaxType {
        public VATType VAT { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class VATType {
        /// <summary>The schema's Item entries, one per tax rate.</summary>
        [XmlElement("Item")]
        public ItemType[] Items { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class ItemType {
        public decimal TaxedAmount { get; set; }

        public TaxRateType TaxRate { get; set; }

        public decimal Amount { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class ReductionAndSurchargeDetailsType {
        /// <summary>Reduction and Surcharge entries; ItemsElementName names each one's kind.</summary>
        [XmlElement("Reduction", typeof(ReductionAndSurchargeType))]
        [XmlElement("Surcharge", typeof(ReductionAndSurchargeType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public ReductionAndSurchargeType[] Items { get; set; }

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType4[] ItemsElementName { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/")]
    public partial class ReductionAndSurchargeType {
        public decimal BaseAmount { get; set; }

        public decimal Percentage { get; set; }

        [XmlIgnore]
        public bool PercentageSpecified { get; set; }

        public decimal Amount { get; set; }

        [XmlIgnore]
        public bool AmountSpecified { get; set; }

        public TaxRateType TaxRate { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [XmlType(Namespace = "http://www.ebinterface.at/schema/4p0/", IncludeInSchema = false)]
    public enum ItemsChoiceType4 {
        Reduction,
        Surcharge,
    }
}
