/*
 * Holds one stored business document as an Entity Framework entity and derives its totals,
 * position numbers, payment state and print data. Every scalar setter raises change-tracking
 * notifications before and after it stores the value. The navigation properties reach positions,
 * customer, repetitions and bookings through the relationship manager. Calc walks the positions in
 * Index order to sum the amounts, numbers each position and applies the two surcharges, and
 * CalcZahlungen turns the payments from GetZahlungen into Offen, Status and Mahnstatus.
 * GenerateReportDokument copies the document into a ReportDokument and recomputes per-position and
 * per-VAT-rate sums, optionally running Calc first. Much of the arithmetic branches on the shared
 * EinstellungCache.PreiseSindBrutto flag, which decides whether gross or net is the leading amount
 * that the other is derived from.
 */
namespace EasyFirma.Dal
{
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System;
    using System.Windows;
    using EasyFirma.UserControls.ViewItems;
    using System.Collections.Generic;
    using EasyFirma.Reports;
    using EasyFirma.Konfig;
    using EasyFirma.Forms;

    /// <summary>
    /// DataContract with IsReference = true makes the data contract serializer keep object
    /// identity, so the cyclic graph of document, positions and customer serializes once per
    /// object. The debugger display reads GesamtPreisBrutto, so hovering an instance also evaluates
    /// EinstellungCache.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName = "Dal", Name = "Dokument")]
    [System.Diagnostics.DebuggerDisplay("{Nummer} {Name} {Betreff} {GesamtPreisBrutto}")]
    public class Dokument : EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new Dokument object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        /// <param name="haupttext">Initial value of the Haupttext property.</param>
        /// <param name="kopftext">Initial value of the Kopftext property.</param>
        /// <param name="extratext">Initial value of the Extratext property.</param>
        /// <param name="schlusstext">Initial value of the Schlusstext property.</param>
        public static Dokument CreateDokument(System.Guid id, string haupttext, string kopftext, string extratext, string schlusstext)
        {
            // Sets only the key and the four text columns that are declared non-nullable. Their
            // setters pass false to SetValidValue, which throws a ConstraintException on null, so
            // callers of this factory must supply non-null text, even if it is empty.
            Dokument Dokument = new Dokument();
            Dokument.ID = id;
            Dokument.Haupttext = haupttext;
            Dokument.Kopftext = kopftext;
            Dokument.Extratext = extratext;
            Dokument.Schlusstext = schlusstext;
            return Dokument;
        }

        #endregion
        #region Primitive Properties
        /// <summary>
        /// Entity key of the document. GenerateReportDokument and the cache lookups match positions
        /// and bookings against this value, so it must not change after positions refer to it.
        /// </summary>
        private System.Guid _ID;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public System.Guid ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // Only the key setter skips the notifications when the value is unchanged. Every
                // other setter below reports a change on each assignment, even when the same value
                // is written again, so Calc always marks its totals as modified.
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// Numeric document kind. GenerateReportDokument passes it to Helpers.GetDokumentName and
        /// branches on the values 2, 8, 9 and 10. The meaning of those codes is defined outside
        /// this class.
        /// </summary>
        private Nullable<int> _Typ;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<int> Typ
        {
            get
            {
                return _Typ;
            }
            set
            {
                ReportPropertyChanging("Typ");
                _Typ = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Typ");
            }
        }

        private string _Name;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
            }
        }

        private Nullable<System.DateTime> _Datum;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<System.DateTime> Datum
        {
            get
            {
                return _Datum;
            }
            set
            {
                ReportPropertyChanging("Datum");
                _Datum = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Datum");
            }
        }

        /// <summary>
        /// Stores an integer that GenerateReportDokument turns into a DokumentStatus name.
        /// CalcZahlungen overwrites it with DokumentStatus.Bezahlt once the payments cover the
        /// gross total.
        /// </summary>
        private Nullable<int> _Status;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<int> Status
        {
            get
            {
                return _Status;
            }
            set
            {
                ReportPropertyChanging("Status");
                _Status = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Status");
            }
        }

        private string _Betreff;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Betreff
        {
            get
            {
                return _Betreff;
            }
            set
            {
                ReportPropertyChanging("Betreff");
                _Betreff = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Betreff");
            }
        }

        private string _Anrede;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Anrede
        {
            get
            {
                return _Anrede;
            }
            set
            {
                ReportPropertyChanging("Anrede");
                _Anrede = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Anrede");
            }
        }

        private string _Titel;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Titel
        {
            get
            {
                return _Titel;
            }
            set
            {
                ReportPropertyChanging("Titel");
                _Titel = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Titel");
            }
        }

        private string _Vorname;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Vorname
        {
            get
            {
                return _Vorname;
            }
            set
            {
                ReportPropertyChanging("Vorname");
                _Vorname = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Vorname");
            }
        }

        private string _Nachname;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Nachname
        {
            get
            {
                return _Nachname;
            }
            set
            {
                ReportPropertyChanging("Nachname");
                _Nachname = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Nachname");
            }
        }

        private string _Ansprechpartner;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Ansprechpartner
        {
            get
            {
                return _Ansprechpartner;
            }
            set
            {
                ReportPropertyChanging("Ansprechpartner");
                _Ansprechpartner = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Ansprechpartner");
            }
        }

        private string _Firma;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Firma
        {
            get
            {
                return _Firma;
            }
            set
            {
                ReportPropertyChanging("Firma");
                _Firma = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Firma");
            }
        }

        private string _AdrStrasse;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AdrStrasse
        {
            get
            {
                return _AdrStrasse;
            }
            set
            {
                ReportPropertyChanging("AdrStrasse");
                _AdrStrasse = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AdrStrasse");
            }
        }

        private string _AdrPlz;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AdrPlz
        {
            get
            {
                return _AdrPlz;
            }
            set
            {
                ReportPropertyChanging("AdrPlz");
                _AdrPlz = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AdrPlz");
            }
        }

        private string _AdrOrt;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AdrOrt
        {
            get
            {
                return _AdrOrt;
            }
            set
            {
                ReportPropertyChanging("AdrOrt");
                _AdrOrt = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AdrOrt");
            }
        }

        private string _AdrLand;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AdrLand
        {
            get
            {
                return _AdrLand;
            }
            set
            {
                ReportPropertyChanging("AdrLand");
                _AdrLand = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AdrLand");
            }
        }

        /// <summary>
        /// Haupttext, Kopftext, Extratext and Schlusstext are the non-nullable columns. For
        /// document types 8, 9 and 10 the report passes them through RtfHelpers.ReplaceRtf, and for
        /// all other types it copies them as they are.
        /// </summary>
        private string _Haupttext;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Haupttext
        {
            get
            {
                return _Haupttext;
            }
            set
            {
                ReportPropertyChanging("Haupttext");
                // Passing false makes StructuralObject.SetValidValue reject null with a
                // ConstraintException, in line with IsNullable = false on the attribute.
                _Haupttext = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Haupttext");
            }
        }

        private string _Kopftext;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Kopftext
        {
            get
            {
                return _Kopftext;
            }
            set
            {
                ReportPropertyChanging("Kopftext");
                _Kopftext = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Kopftext");
            }
        }

        private string _Extratext;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Extratext
        {
            get
            {
                return _Extratext;
            }
            set
            {
                ReportPropertyChanging("Extratext");
                _Extratext = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Extratext");
            }
        }

        private string _Schlusstext;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Schlusstext
        {
            get
            {
                return _Schlusstext;
            }
            set
            {
                ReportPropertyChanging("Schlusstext");
                _Schlusstext = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Schlusstext");
            }
        }

        /// <summary>
        /// Brutto, Ust, Netto and Rabatt are totals that Calc recomputes from the positions and the
        /// surcharges. In gross mode GesamtPreisBrutto reads Brutto directly, and in net mode it
        /// reads Netto + Ust instead.
        /// </summary>
        private Nullable<decimal> _Brutto;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> Brutto
        {
            get
            {
                return _Brutto;
            }
            set
            {
                ReportPropertyChanging("Brutto");
                _Brutto = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Brutto");
            }
        }

        /// <summary>
        /// This is a VAT amount, the sum of the positions' UstGesamt plus the surcharge VAT. On
        /// Buchung, by contrast, CalcZahlungen treats Ust as a rate and multiplies Netto by Ust +
        /// 1.
        /// </summary>
        private Nullable<decimal> _Ust;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> Ust
        {
            get
            {
                return _Ust;
            }
            set
            {
                ReportPropertyChanging("Ust");
                _Ust = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Ust");
            }
        }

        private Nullable<decimal> _Netto;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> Netto
        {
            get
            {
                return _Netto;
            }
            set
            {
                ReportPropertyChanging("Netto");
                _Netto = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Netto");
            }
        }

        private Nullable<decimal> _Rabatt;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> Rabatt
        {
            get
            {
                return _Rabatt;
            }
            set
            {
                ReportPropertyChanging("Rabatt");
                _Rabatt = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Rabatt");
            }
        }

        /// <summary>
        /// Despite the name, CalcZahlungen stores the sum of received payments here. OffenerBetrag
        /// subtracts it from the gross total to get the amount still due. A null value means no
        /// payment is recorded, and then OffenerBetrag is null too.
        /// </summary>
        private Nullable<decimal> _Offen;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> Offen
        {
            get
            {
                return _Offen;
            }
            set
            {
                ReportPropertyChanging("Offen");
                _Offen = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Offen");
            }
        }

        private string _Waehrung;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Waehrung
        {
            get
            {
                return _Waehrung;
            }
            set
            {
                ReportPropertyChanging("Waehrung");
                _Waehrung = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Waehrung");
            }
        }

        /// <summary>
        /// Reminder level. CalcZahlungen clears it to null once the document is fully paid, so no
        /// further reminder state remains on a settled document.
        /// </summary>
        private Nullable<int> _Mahnstatus;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<int> Mahnstatus
        {
            get
            {
                return _Mahnstatus;
            }
            set
            {
                ReportPropertyChanging("Mahnstatus");
                _Mahnstatus = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Mahnstatus");
            }
        }

        /// <summary>
        /// GenerateReportDokument copies this date into the report's Faellig field unchanged.
        /// </summary>
        private Nullable<System.DateTime> _Nextmahnung;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<System.DateTime> Nextmahnung
        {
            get
            {
                return _Nextmahnung;
            }
            set
            {
                ReportPropertyChanging("Nextmahnung");
                _Nextmahnung = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Nextmahnung");
            }
        }

        private string _Reporttemplate;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Reporttemplate
        {
            get
            {
                return _Reporttemplate;
            }
            set
            {
                ReportPropertyChanging("Reporttemplate");
                _Reporttemplate = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Reporttemplate");
            }
        }

        /// <summary>
        /// Used only when the report is built detached: GenerateReportDokument looks up the
        /// customer with this ID in pKundenList. When attached, the Kunden navigation property is
        /// used instead.
        /// </summary>
        private Nullable<System.Guid> _KundeID;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<System.Guid> KundeID
        {
            get
            {
                return _KundeID;
            }
            set
            {
                ReportPropertyChanging("KundeID");
                _KundeID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KundeID");
            }
        }

        /// <summary>
        /// The Lief* columns hold the delivery address. They are printed only when LiefIstAdr is
        /// true, and otherwise the report overwrites them with the billing address.
        /// </summary>
        private string _LiefStrasse;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string LiefStrasse
        {
            get
            {
                return _LiefStrasse;
            }
            set
            {
                ReportPropertyChanging("LiefStrasse");
                _LiefStrasse = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("LiefStrasse");
            }
        }

        private string _LiefPlz;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string LiefPlz
        {
            get
            {
                return _LiefPlz;
            }
            set
            {
                ReportPropertyChanging("LiefPlz");
                _LiefPlz = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("LiefPlz");
            }
        }

        private string _LiefOrt;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string LiefOrt
        {
            get
            {
                return _LiefOrt;
            }
            set
            {
                ReportPropertyChanging("LiefOrt");
                _LiefOrt = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("LiefOrt");
            }
        }

        private string _LiefLand;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string LiefLand
        {
            get
            {
                return _LiefLand;
            }
            set
            {
                ReportPropertyChanging("LiefLand");
                _LiefLand = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("LiefLand");
            }
        }

        private Nullable<int> _Nummer;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<int> Nummer
        {
            get
            {
                return _Nummer;
            }
            set
            {
                ReportPropertyChanging("Nummer");
                _Nummer = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Nummer");
            }
        }

        /// <summary>
        /// Customer tax ID. A non-blank value sets HatUid on the report, and together with a
        /// non-zero VAT total it also sets HatUidUndUSt.
        /// </summary>
        private string _Uid;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Uid
        {
            get
            {
                return _Uid;
            }
            set
            {
                ReportPropertyChanging("Uid");
                _Uid = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Uid");
            }
        }

        private string _Sachbearbeiter;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Sachbearbeiter
        {
            get
            {
                return _Sachbearbeiter;
            }
            set
            {
                ReportPropertyChanging("Sachbearbeiter");
                _Sachbearbeiter = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Sachbearbeiter");
            }
        }

        private string _Feld1;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Feld1
        {
            get
            {
                return _Feld1;
            }
            set
            {
                ReportPropertyChanging("Feld1");
                _Feld1 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Feld1");
            }
        }

        private string _Feld2;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Feld2
        {
            get
            {
                return _Feld2;
            }
            set
            {
                ReportPropertyChanging("Feld2");
                _Feld2 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Feld2");
            }
        }

        private string _Feld3;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Feld3
        {
            get
            {
                return _Feld3;
            }
            set
            {
                ReportPropertyChanging("Feld3");
                _Feld3 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Feld3");
            }
        }

        private string _Feld4;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Feld4
        {
            get
            {
                return _Feld4;
            }
            set
            {
                ReportPropertyChanging("Feld4");
                _Feld4 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Feld4");
            }
        }

        private string _Feld5;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Feld5
        {
            get
            {
                return _Feld5;
            }
            set
            {
                ReportPropertyChanging("Feld5");
                _Feld5 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Feld5");
            }
        }

        private string _Steuernummer;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Steuernummer
        {
            get
            {
                return _Steuernummer;
            }
            set
            {
                ReportPropertyChanging("Steuernummer");
                _Steuernummer = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Steuernummer");
            }
        }

        private string _Referenz;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Referenz
        {
            get
            {
                return _Referenz;
            }
            set
            {
                ReportPropertyChanging("Referenz");
                _Referenz = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Referenz");
            }
        }

        /// <summary>
        /// Selects whether the delivery address fields are used. Null counts as false, and then the
        /// report prints the billing address as the delivery address.
        /// </summary>
        private Nullable<bool> _LiefIstAdr;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<bool> LiefIstAdr
        {
            get
            {
                return _LiefIstAdr;
            }
            set
            {
                ReportPropertyChanging("LiefIstAdr");
                _LiefIstAdr = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LiefIstAdr");
            }
        }

        private string _Abteilung;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Abteilung
        {
            get
            {
                return _Abteilung;
            }
            set
            {
                ReportPropertyChanging("Abteilung");
                _Abteilung = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Abteilung");
            }
        }

        private string _Kundenreferenz;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Kundenreferenz
        {
            get
            {
                return _Kundenreferenz;
            }
            set
            {
                ReportPropertyChanging("Kundenreferenz");
                _Kundenreferenz = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Kundenreferenz");
            }
        }

        private string _AdrPostfach;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AdrPostfach
        {
            get
            {
                return _AdrPostfach;
            }
            set
            {
                ReportPropertyChanging("AdrPostfach");
                _AdrPostfach = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AdrPostfach");
            }
        }

        private string _LiefPostfach;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string LiefPostfach
        {
            get
            {
                return _LiefPostfach;
            }
            set
            {
                ReportPropertyChanging("LiefPostfach");
                _LiefPostfach = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("LiefPostfach");
            }
        }

        /// <summary>
        /// Label printed before the first surcharge. When blank, the report uses a generic label
        /// chosen by the sign of ZuAbSchlagBetrag1.
        /// </summary>
        private string _ZuAbSchlagText1;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string ZuAbSchlagText1
        {
            get
            {
                return _ZuAbSchlagText1;
            }
            set
            {
                ReportPropertyChanging("ZuAbSchlagText1");
                _ZuAbSchlagText1 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ZuAbSchlagText1");
            }
        }

        /// <summary>
        /// A fraction, not an amount: Calc multiplies the totals by it, and the report prints it
        /// with the p2 percent format. For example, 0.1 adds 10 percent and -0.05 takes off 5
        /// percent. Null means no first surcharge.
        /// </summary>
        private Nullable<decimal> _ZuAbSchlagBetrag1;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> ZuAbSchlagBetrag1
        {
            get
            {
                return _ZuAbSchlagBetrag1;
            }
            set
            {
                ReportPropertyChanging("ZuAbSchlagBetrag1");
                _ZuAbSchlagBetrag1 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ZuAbSchlagBetrag1");
            }
        }

        private string _ZuAbSchlagText2;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string ZuAbSchlagText2
        {
            get
            {
                return _ZuAbSchlagText2;
            }
            set
            {
                ReportPropertyChanging("ZuAbSchlagText2");
                _ZuAbSchlagText2 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ZuAbSchlagText2");
            }
        }

        /// <summary>
        /// An absolute amount. In gross mode Calc adds it to Brutto as it is, and in both modes it
        /// is turned into a factor of the gross total so that it can be split into net and VAT
        /// parts. Null means no second surcharge.
        /// </summary>
        private Nullable<decimal> _ZuAbSchlagBetrag2;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> ZuAbSchlagBetrag2
        {
            get
            {
                return _ZuAbSchlagBetrag2;
            }
            set
            {
                ReportPropertyChanging("ZuAbSchlagBetrag2");
                _ZuAbSchlagBetrag2 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ZuAbSchlagBetrag2");
            }
        }

        /// <summary>
        /// ZuAbSchlagUSt1 and ZuAbSchlagUSt2 are only copied into the report summary as the
        /// surcharge VAT rates. Neither Calc nor the report arithmetic reads them.
        /// </summary>
        private Nullable<decimal> _ZuAbSchlagUSt1;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> ZuAbSchlagUSt1
        {
            get
            {
                return _ZuAbSchlagUSt1;
            }
            set
            {
                ReportPropertyChanging("ZuAbSchlagUSt1");
                _ZuAbSchlagUSt1 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ZuAbSchlagUSt1");
            }
        }

        private Nullable<decimal> _ZuAbSchlagUSt2;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> ZuAbSchlagUSt2
        {
            get
            {
                return _ZuAbSchlagUSt2;
            }
            set
            {
                ReportPropertyChanging("ZuAbSchlagUSt2");
                _ZuAbSchlagUSt2 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ZuAbSchlagUSt2");
            }
        }

        private string _Kommentar;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Kommentar
        {
            get
            {
                return _Kommentar;
            }
            set
            {
                ReportPropertyChanging("Kommentar");
                _Kommentar = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Kommentar");
            }
        }

        private Nullable<decimal> _KundeZahl1;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KundeZahl1
        {
            get
            {
                return _KundeZahl1;
            }
            set
            {
                ReportPropertyChanging("KundeZahl1");
                _KundeZahl1 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KundeZahl1");
            }
        }

        private Nullable<decimal> _KundeZahl2;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KundeZahl2
        {
            get
            {
                return _KundeZahl2;
            }
            set
            {
                ReportPropertyChanging("KundeZahl2");
                _KundeZahl2 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KundeZahl2");
            }
        }

        private Nullable<decimal> _KundeZahl3;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KundeZahl3
        {
            get
            {
                return _KundeZahl3;
            }
            set
            {
                ReportPropertyChanging("KundeZahl3");
                _KundeZahl3 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KundeZahl3");
            }
        }

        private Nullable<decimal> _KundeZahl5;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KundeZahl5
        {
            get
            {
                return _KundeZahl5;
            }
            set
            {
                ReportPropertyChanging("KundeZahl5");
                _KundeZahl5 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KundeZahl5");
            }
        }

        private Nullable<decimal> _KundeZahl4;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KundeZahl4
        {
            get
            {
                return _KundeZahl4;
            }
            set
            {
                ReportPropertyChanging("KundeZahl4");
                _KundeZahl4 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KundeZahl4");
            }
        }

        private Nullable<decimal> _Zahl1;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> Zahl1
        {
            get
            {
                return _Zahl1;
            }
            set
            {
                ReportPropertyChanging("Zahl1");
                _Zahl1 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Zahl1");
            }
        }

        private Nullable<decimal> _Zahl2;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> Zahl2
        {
            get
            {
                return _Zahl2;
            }
            set
            {
                ReportPropertyChanging("Zahl2");
                _Zahl2 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Zahl2");
            }
        }

        private Nullable<decimal> _Zahl3;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> Zahl3
        {
            get
            {
                return _Zahl3;
            }
            set
            {
                ReportPropertyChanging("Zahl3");
                _Zahl3 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Zahl3");
            }
        }

        private Nullable<decimal> _Zahl4;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> Zahl4
        {
            get
            {
                return _Zahl4;
            }
            set
            {
                ReportPropertyChanging("Zahl4");
                _Zahl4 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Zahl4");
            }
        }

        private Nullable<decimal> _Zahl5;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> Zahl5
        {
            get
            {
                return _Zahl5;
            }
            set
            {
                ReportPropertyChanging("Zahl5");
                _Zahl5 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Zahl5");
            }
        }

        /// <summary>
        /// Free text that the report copies into its Dokument section without reading it.
        /// </summary>
        private string _Historie;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Historie
        {
            get
            {
                return _Historie;
            }
            set
            {
                ReportPropertyChanging("Historie");
                _Historie = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Historie");
            }
        }

        private string _KundeFeld1;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string KundeFeld1
        {
            get
            {
                return _KundeFeld1;
            }
            set
            {
                ReportPropertyChanging("KundeFeld1");
                _KundeFeld1 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("KundeFeld1");
            }
        }

        private string _KundeFeld2;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string KundeFeld2
        {
            get
            {
                return _KundeFeld2;
            }
            set
            {
                ReportPropertyChanging("KundeFeld2");
                _KundeFeld2 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("KundeFeld2");
            }
        }

        private string _KundeFeld3;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string KundeFeld3
        {
            get
            {
                return _KundeFeld3;
            }
            set
            {
                ReportPropertyChanging("KundeFeld3");
                _KundeFeld3 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("KundeFeld3");
            }
        }

        private string _KundeFeld4;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string KundeFeld4
        {
            get
            {
                return _KundeFeld4;
            }
            set
            {
                ReportPropertyChanging("KundeFeld4");
                _KundeFeld4 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("KundeFeld4");
            }
        }

        private string _KundeFeld5;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string KundeFeld5
        {
            get
            {
                return _KundeFeld5;
            }
            set
            {
                ReportPropertyChanging("KundeFeld5");
                _KundeFeld5 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("KundeFeld5");
            }
        }

        /// <summary>
        /// Null counts as false. Only when Typ is 2 does a true value make the report print the
        /// configured VAT exemption text.
        /// </summary>
        private Nullable<bool> _KeineUSt;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<bool> KeineUSt
        {
            get
            {
                return _KeineUSt;
            }
            set
            {
                ReportPropertyChanging("KeineUSt");
                _KeineUSt = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KeineUSt");
            }
        }

        /// <summary>
        /// When this is empty and Typ is 2, the report prints EinstellungCache.LeistungsdatumText
        /// in its place.
        /// </summary>
        private Nullable<System.DateTime> _Leistungsdatum;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<System.DateTime> Leistungsdatum
        {
            get
            {
                return _Leistungsdatum;
            }
            set
            {
                ReportPropertyChanging("Leistungsdatum");
                _Leistungsdatum = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Leistungsdatum");
            }
        }

        /// <summary>
        /// CalcZahlungen fills this from the last payment only while it is still null, so a date
        /// that was already entered is never replaced.
        /// </summary>
        private Nullable<System.DateTime> _Zahldatum;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<System.DateTime> Zahldatum
        {
            get
            {
                return _Zahldatum;
            }
            set
            {
                ReportPropertyChanging("Zahldatum");
                _Zahldatum = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Zahldatum");
            }
        }

        private string _Anhang;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Anhang
        {
            get
            {
                return _Anhang;
            }
            set
            {
                ReportPropertyChanging("Anhang");
                _Anhang = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Anhang");
            }
        }

        #endregion
        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Dal", "FK_DokumentPositionen", "Positionen")]
        public EntityCollection<Position> Positionen
        {
            get
            {
                // The setter ignores null and otherwise initializes the relationship collection.
                // Calc, GetZahlungen and the attached paths of GenerateReportDokument and
                // CalcUStItemList enumerate this collection, so they see only the positions it
                // holds at that moment.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Position>("Dal.FK_DokumentPositionen", "Positionen");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Position>("Dal.FK_DokumentPositionen", "Positionen", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Dal", "FK_KundeDokument", "Kunden")]
        public Kunde Kunden
        {
            get
            {
                // Returns whatever the reference currently holds, which is null when no customer
                // is related or none is present in the reference. Assigning through the setter
                // changes the relationship, not the copied customer fields on this document.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Kunde>("Dal.FK_KundeDokument", "Kunden").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Kunde>("Dal.FK_KundeDokument", "Kunden").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Kunde> KundenReference
        {
            get
            {
                // Hidden from property browsers by Browsable(false). The setter, like the
                // collection setters, ignores null.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Kunde>("Dal.FK_KundeDokument", "Kunden");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Kunde>("Dal.FK_KundeDokument", "Kunden", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Dal", "WiederholungDokument", "Wiederholung")]
        public EntityCollection<Wiederholung> Wiederholung
        {
            get
            {
                // Repetition records linked to this document. No method in this class reads them.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Wiederholung>("Dal.WiederholungDokument", "Wiederholung");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Wiederholung>("Dal.WiederholungDokument", "Wiederholung", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Dal", "Zahlungen", "Buchung")]
        public EntityCollection<Buchung> Zahlungen
        {
            get
            {
                // Holds every booking in the Zahlungen relationship, of all types. GetZahlungen
                // keeps only the types 0, 1 and 12, and GetBuchungen keeps every booking whose
                // type is not null.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Buchung>("Dal.Zahlungen", "Buchung");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Buchung>("Dal.Zahlungen", "Buchung", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Carries no EDM attribute, so it is not part of the entity model and is never stored. It
        /// only lives on the in-memory object.
        /// </summary>
        public int SortId { get; set; }

        /// <summary>
        /// A blank or whitespace Firma falls back to "Nachname Vorname", in that order. Both
        /// results go through the CleanUp extension.
        /// </summary>
        public string KundenBezeichnung
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Firma))
                {
                    return String.Format("{0} {1}", Nachname, Vorname).CleanUp();
                }
                else
                {
                    return string.Format("{0}", Firma).CleanUp();
                }
            }
        }
        /// <summary>
        /// Passes the billing fields in the order street, postcode, city, PO box, country.
        /// LiefAdresseGesamt below uses the same order for the delivery fields.
        /// </summary>
        public string AdresseGesamt
        {
            get
            {
                return Helpers.FormatAdresse(AdrStrasse, AdrPlz, AdrOrt, AdrPostfach, AdrLand);
            }
        }
        public string LiefAdresseGesamt
        {
            get
            {
                return Helpers.FormatAdresse(LiefStrasse, LiefPlz, LiefOrt, LiefPostfach, LiefLand);
            }
        }
        /// <summary>
        /// Combines salutation, first name, last name and title through
        /// Helpers.FormatAnredeTitelName, in that argument order.
        /// </summary>
        public string AnredeTitleName
        {
            get
            {
                return Helpers.FormatAnredeTitelName(Anrede, Vorname, Nachname, Titel);
            }
        }
        /// <summary>
        /// Alias that always returns GesamtPreisBrutto.
        /// </summary>
        public Decimal? GesamtPreis
        {
            get
            {
                return GesamtPreisBrutto;
            }
        }
        /// <summary>
        /// In gross mode the stored Brutto is rounded, and a null Brutto is passed on as it is. In
        /// net mode missing parts count as 0, so Netto 100 and Ust null give 100, and Netto 100
        /// with Ust 19 gives 119.
        /// </summary>
        public Decimal? GesamtPreisBrutto
        {
            get
            {
                if (EinstellungCache.PreiseSindBrutto)
                {
                    return Helpers.RoundTo2Decimal(Brutto);
                }
                else
                {
                    return Helpers.RoundTo2Decimal((Netto ?? 0m) + (Ust ?? 0m));
                }
            }
        }

        /// <summary>
        /// Never null: a missing Netto reads as 0.
        /// </summary>
        public Decimal? GesamtPreisNetto
        {
            get
            {
                return (Netto ?? 0m);
            }
        }

        /// <summary>
        /// Each read opens its own DalContainer and runs a fresh query by DokumentID in Index
        /// order, then recalculates every position with RenewPreise. Callers that need the list
        /// more than once should keep the result instead of reading the property again.
        /// </summary>
        public List<Position> PositionenListe
        {
            get
            {
                using (DalContainer dc = new DalContainer())
                {
                    var result = dc.Positionen.Where(x => x.DokumentID == this.ID).OrderBy(x => x.Index).ToList();
                    result.ForEach(x => x.RenewPreise());
                    return result;
                }
            }
        }
        /// <summary>
        /// Subtracts the paid sum in Offen from the gross total. For example, gross 119 with 50
        /// paid gives 69, and overpayment gives a negative value. It is null when either side is
        /// null, which CalcZahlungen arranges when there are no payments.
        /// </summary>
        public decimal? OffenerBetrag
        {
            get
            {
                if (GesamtPreisBrutto != null && Offen != null)
                {
                    return GesamtPreisBrutto - Offen;
                }
                return null;
            }
        }

        /// <summary>
        /// Recomputes the payment state from the bookings. Pass true to read the Zahlungen
        /// navigation collection, or false to read the shared EinstellungCache.BuchungenListe.
        /// Because it reads GesamtPreisBrutto, Calc should run first when the positions have
        /// changed.
        /// </summary>
        public void CalcZahlungen(bool pIsAttchedToDB)
        {
            decimal zahlungsSumme = 0;
            IList<Buchung> zahlungen = GetZahlungen(pIsAttchedToDB);
            foreach (var zahlung in zahlungen)
            {
                // Each payment contributes its gross amount, Netto × (Ust + 1). For example, Netto
                // 100 at Ust 0.19 adds 119. If either value is null, the lifted product is null
                // and the payment adds 0.
                zahlungsSumme += (zahlung.Netto * (zahlung.Ust + 1)) ?? 0m;
            }
            // Writing the paid sum first is what lets OffenerBetrag in the next check reflect the
            // current payments.
            Offen = zahlungsSumme;
            // Fully paid or overpaid. This also fires when the gross total is 0 and no payment
            // exists, because 0 - 0 is 0, so such a document is marked Bezahlt before Offen is
            // reset below.
            if (OffenerBetrag <= 0 && OffenerBetrag != null)
            {
                if (Zahldatum == null && zahlungen.Count > 0)
                {
                    // GetZahlungen orders by Nummer, so the last element is the highest-numbered
                    // payment and its date becomes the payment date.
                    Zahldatum = zahlungen[zahlungen.Count - 1].Datum;
                }
                Status = (int)DokumentStatus.Bezahlt;
                Mahnstatus = null;
            }

            // With no payments Offen is 0, so OffenerBetrag equals the gross total whenever the
            // total is known. Resetting Offen to null then makes OffenerBetrag null, and the
            // report treats the document as having no payments.
            if (OffenerBetrag == GesamtPreisBrutto && zahlungen.Count == 0)
            {
                Offen = null;
            }
        }

        /// <summary>
        /// Liefert alle Zahlungen (Typ 0,1,12) im ViewItem für das Dokument. Liefert nur DB-Zahlungen wenn pIsAttachedToDB gesetzt ist,
        /// sonst nur Cache-Zahlungen
        /// </summary>
        public IList<Buchung> GetZahlungen(bool pIsAttchedToDB)
        {
            if (pIsAttchedToDB)
            {
                // Ordered by Nummer because CalcZahlungen takes its payment date from the last
                // entry.
                return Zahlungen.Where(buchung => (buchung.Typ == (int)BuchungTyp.Zahlung || buchung.Typ == (int)BuchungTyp.Gutschrift || buchung.Typ == (int)BuchungTyp.Skontobetrag)).OrderBy(x => x.Nummer).ToList();
            }
            else
            {
                // The cache path matches by the booking's Dokument.ID and skips bookings without a
                // document, so it works when this entity is not attached to a context.
                return EinstellungCache.BuchungenListe.Where(buchung => buchung.Dokument != null && buchung.Typ !=null  && buchung.Dokument.ID == this.ID && (buchung.Typ == (int)BuchungTyp.Zahlung || buchung.Typ == (int)BuchungTyp.Gutschrift || buchung.Typ == (int)BuchungTyp.Skontobetrag)).OrderBy(x => x.Nummer).ToList();
            }
        }

        public IList<Buchung> GetBuchungen()
        {
            // Unlike GetZahlungen, this reads only the navigation collection and keeps every type,
            // not just 0, 1 and 12.
            return Zahlungen.Where(buchung => buchung.Typ!=null ).OrderBy(x => x.Nummer).ToList();
        }
        public List<ZahlungViewItem> GetZahlungenViewItems(bool pIsAttchedToDB)
        {
            // The filtered payments are handed as an array to ZahlungWindow.GetZahlungViewItems
            // with true as its second argument. GenerateReportDokument uses the result as the
            // report's payment list.
            return ZahlungWindow.GetZahlungViewItems(GetZahlungen(pIsAttchedToDB).ToArray(), true);
        }


        /// <summary>
        /// Rebuilds Netto, Brutto, Rabatt and Ust from the positions, assigns each position its
        /// printed PositionIndex, and then adds the percentage surcharge 1 and the fixed surcharge
        /// 2. It mutates the positions, so GenerateReportDokument calls it first when attached.
        /// </summary>
        public void Calc()
        {
            // The totals restart from 0 on every call. Without this reset, repeated calls would
            // add the positions again on top of the old totals.
            Netto = 0;
            Brutto = 0;
            Rabatt = 0;
            Ust = 0;

            int posIndex;
            int unterIndex;
            int artikelIndex;

            posIndex = 0;
            unterIndex = 0;
            artikelIndex = 0;

            // Numbering depends on this order. Two positions in the same category must be adjacent
            // in Index order, or the category counter advances again.
            var liste = Positionen.OrderBy(x => x.Index).ToList();
            // With no positions the totals stay 0 and the surcharge block is skipped, so even a
            // fixed ZuAbSchlagBetrag2 is not added to an empty document.
            if (liste.Count > 0)
            {
                // Seeded from the first position's raw Kategorie and Subkategorie. Every branch
                // below forces its starting numbers when i == 0, so the first row does not depend
                // on this comparison.
                string lastPosKategorie = liste[0].Kategorie;
                string lastPosSubkategorie = liste[0].Subkategorie;

                for (int i = 0; i < liste.Count; i++)
                {
                    var pos = liste[i];
                    // Recomputes the position's own totals so that the sums below use current
                    // values.
                    pos.RenewPreise();

                    Netto = Netto + (pos.NettoGesamt ?? 0m);
                    Brutto = Brutto + (pos.BruttoGesamt ?? 0m);
                    Rabatt = Rabatt + (pos.RabattGesamt ?? 0m);
                    Ust = Ust + (pos.UstGesamt ?? 0m);

                    // The four branches compare these values against string.Empty, so the result
                    // of ToNullString decides which numbering case a position falls into.
                    string posKategorie = pos.Kategorie.ToNullString();
                    string posSubkategorie = pos.Subkategorie.ToNullString();

                    #region Sätze nummerieren
                    // A plain position with no category and no subcategory gets the next top-level
                    // number and resets the lower counters. For example, three plain positions
                    // come out as "1", "2", "3", and a plain position after a category "2" group
                    // becomes "3".
                    if (posKategorie == string.Empty && posSubkategorie == string.Empty)
                    {
                        posIndex += 1;
                        unterIndex = 0;
                        artikelIndex = 0;
                        if (i == 0)
                        {
                            posIndex = 1;
                        }
                    }

                    // Subcategory without a category. When the subcategory stays the same, only
                    // the item counter advances, and a change of subcategory advances the middle
                    // counter and restarts the item counter at 1.
                    if (posKategorie == string.Empty && posSubkategorie != string.Empty)
                    {
                        if (i == 0)
                        {
                            posIndex = 1;
                            unterIndex = 1;
                        }
                        if (i > 0 && posKategorie != lastPosKategorie)
                        {
                            posIndex += 1;
                            unterIndex = 1;
                        }
                        if (lastPosSubkategorie != posSubkategorie)
                        {
                            unterIndex += 1;
                            artikelIndex = 1;
                        }
                        else
                        {
                            artikelIndex += 1;
                        }
                    }

                    // Category without a subcategory numbers items as category.item. For example,
                    // A, A, B give "1.1", "1.2", "2.1": a new category raises posIndex and
                    // restarts unterIndex, which the shared increment then makes 1.
                    if (posKategorie != string.Empty && posSubkategorie == string.Empty)
                    {
                        if (posKategorie != lastPosKategorie)
                        {
                            posIndex += 1;
                            artikelIndex = 0;
                            unterIndex = 0;
                        }
                        if (lastPosSubkategorie != posSubkategorie)
                        {
                            // Leaving a subcategory zeroes the item counter, so MakeItemString
                            // prints only two levels for this case.
                            artikelIndex = 0;
                        }
                        unterIndex += 1;
                        if (i == 0)
                        {
                            posIndex = 1;
                            unterIndex = 1;
                        }
                    }
                    // Category and subcategory give three levels. For example, A/x, A/x, A/y, B/z
                    // give "1.1.1", "1.1.2", "1.2.1", "2.1.1".
                    if (posKategorie != string.Empty && posSubkategorie != string.Empty)
                    {
                        if (posKategorie != lastPosKategorie)
                        {
                            posIndex += 1;
                            unterIndex = 1;
                            artikelIndex = 1;
                        }
                        else
                        {
                            if (lastPosSubkategorie != posSubkategorie)
                            {
                                unterIndex += 1;
                                artikelIndex = 1;
                            }
                            else
                            {
                                artikelIndex += 1;
                            }
                        }
                        if (i == 0)
                        {
                            posIndex = 1;
                            unterIndex = 1;
                            artikelIndex = 1;
                        }
                    }
                    // Stored as converted values, so from the second row on the comparisons are
                    // between ToNullString results.
                    lastPosSubkategorie = posSubkategorie;
                    lastPosKategorie = posKategorie;
                    // MakeItemString drops the zero levels, so the counters above fully decide how
                    // deep the printed number is.
                    pos.PositionIndex = MakeItemString(posIndex, unterIndex, artikelIndex);
                    #endregion

                }

                decimal? zuAbschlagBrutto1;
                decimal? zuAbschlagUst1;
                decimal? zuAbschlagNetto1;
                decimal? zuAbschlagFaktor2;
                decimal? zuAbschlagBrutto2;
                decimal? zuAbschlagUst2;
                decimal? zuAbschlagNetto2;

                // In gross mode, surcharge 1 scales the gross and VAT totals and takes net as the
                // difference. Surcharge 2 is the given gross amount, and its VAT share follows the
                // ratio factor2 of that amount to the gross total after surcharge 1.
                if (EinstellungCache.PreiseSindBrutto)
                {
                    zuAbschlagBrutto1 = Brutto * ZuAbSchlagBetrag1;
                    zuAbschlagUst1 = Ust * ZuAbSchlagBetrag1;
                    zuAbschlagNetto1 = zuAbschlagBrutto1 - zuAbschlagUst1;

                    // The factor is obtained from Helpers.Divide, with 1m as its third argument
                    // here. GenerateReportDokument passes 0m in the same position. A null
                    // ZuAbSchlagBetrag1 makes zuAbschlagBrutto1 null, which is treated as 0 in the
                    // divisor.
                    zuAbschlagFaktor2 = Helpers.Divide(ZuAbSchlagBetrag2, Brutto + (zuAbschlagBrutto1 ?? 0m), 1m);
                    zuAbschlagBrutto2 = ZuAbSchlagBetrag2;
                    zuAbschlagUst2 = (Ust + (zuAbschlagUst1 ?? 0m)) * zuAbschlagFaktor2;
                    zuAbschlagNetto2 = zuAbschlagBrutto2 - zuAbschlagUst2;
                }
                else
                {
                    // In net mode the net and VAT totals are scaled and gross is their sum. For
                    // example, Netto 100, Ust 20, Brutto 120 with Betrag1 = -0.1 give -10, -2,
                    // -12. With Betrag2 = 10.8 the factor is 10.8 / 108 = 0.1, giving net 9, VAT
                    // 1.8 and gross 10.8.
                    zuAbschlagNetto1 = Netto * ZuAbSchlagBetrag1;
                    zuAbschlagUst1 = Ust * ZuAbSchlagBetrag1;
                    zuAbschlagBrutto1 = zuAbschlagNetto1 + zuAbschlagUst1;

                    zuAbschlagFaktor2 = Helpers.Divide(ZuAbSchlagBetrag2, Brutto + (zuAbschlagBrutto1 ?? 0m), 1m);
                    zuAbschlagNetto2 = (Netto + (zuAbschlagNetto1 ?? 0m)) * zuAbschlagFaktor2;
                    zuAbschlagUst2 = (Ust + (zuAbschlagUst1 ?? 0m)) * zuAbschlagFaktor2;
                    zuAbschlagBrutto2 = zuAbschlagNetto2 + zuAbschlagUst2;
                }

                // Gross and VAT of each surcharge are rounded and net is rederived as their
                // difference, so each surcharge keeps net + VAT = gross exactly. A null surcharge
                // becomes 0 here.
                zuAbschlagBrutto1 = Helpers.RoundTo2Decimal(zuAbschlagBrutto1 ?? 0m);
                zuAbschlagUst1 = Helpers.RoundTo2Decimal(zuAbschlagUst1 ?? 0m);
                zuAbschlagNetto1 = zuAbschlagBrutto1 - zuAbschlagUst1;

                zuAbschlagBrutto2 = Helpers.RoundTo2Decimal(zuAbschlagBrutto2 ?? 0m);
                zuAbschlagUst2 = Helpers.RoundTo2Decimal(zuAbschlagUst2 ?? 0m);
                zuAbschlagNetto2 = zuAbschlagBrutto2 - zuAbschlagUst2;

                // Continuing the example, the totals become Brutto 120 - 12 + 10.8 = 118.8, Netto
                // 100 - 10 + 9 = 99 and Ust 20 - 2 + 1.8 = 19.8.
                Brutto = Brutto + ((zuAbschlagBrutto1 ?? 0m) + (zuAbschlagBrutto2 ?? 0m));
                Netto = Netto + ((zuAbschlagNetto1 ?? 0m) + (zuAbschlagNetto2 ?? 0m));
                Ust = Ust + ((zuAbschlagUst1 ?? 0m) + (zuAbschlagUst2 ?? 0m));

                // The leading amount stays as summed and the other is derived and rounded. In
                // gross mode Netto = Brutto - Ust, and in net mode Brutto = Netto + Ust, here 99 +
                // 19.8 = 118.8.
                if (EinstellungCache.PreiseSindBrutto)
                {
                    Netto = Helpers.RoundTo2Decimal(Brutto - Ust);
                }
                else
                {
                    Brutto = Helpers.RoundTo2Decimal(Netto + Ust);
                }
            }
        }

        /// <summary>
        /// Builds the print model. When attached, positions and customer come from the navigation
        /// properties after Calc. When detached, they come from the passed lists or a fresh query,
        /// and the stored totals and PositionIndex values are used without Calc. Summary amounts
        /// are recomputed from the positions rather than taken from Netto or Brutto.
        /// </summary>
        public ReportDokument GenerateReportDokument(bool pIsAttchedToDB = false, List<Produkt> pProduktList=null, List<Kunde> pKundenList=null, List<Position> pPositionenList = null, bool pGenerateZahlungen=true)
        {
            var reportDokument = new ReportDokument();

            if (pIsAttchedToDB)
            {
                // Calc runs only here. In the detached path the positions keep whatever
                // PositionIndex they were last saved with.
                Calc();
            }

            // Collects the net base (Summe) and VAT (Betrag) per VAT rate, keyed by the rate. It
            // is filled by AddPos in the position loop and later scaled by the surcharges.
            Dictionary<decimal?, MwStCounter> mwStDictionary = new Dictionary<decimal?, MwStCounter>();

            reportDokument.Dokument.Typ = Helpers.GetDokumentName(this.Typ);
            reportDokument.Dokument.Nummer = this.Nummer;
            reportDokument.Dokument.Name = this.Name;
            reportDokument.Dokument.Datum = this.Datum;
            reportDokument.Dokument.Zahldatum = this.Zahldatum;
            reportDokument.Dokument.Leistungsdatum = this.Leistungsdatum;
            // A Typ 2 document without a service date prints the configured substitute text
            // instead.
            if (this.Typ == (int)DokumentTyp.Rechnung && reportDokument.Dokument.Leistungsdatum == null)
            {
                reportDokument.Dokument.LeistungsdatumText = EinstellungCache.LeistungsdatumText;
            }
            if (this.Status == null)
            {
                reportDokument.Dokument.Status = String.Empty;
                reportDokument.Dokument.StatusCode = 0;
            }
            else
            {
                // Enum.GetName returns null when no DokumentStatus constant has this value, so an
                // unknown code prints as an empty name while StatusCode keeps the number.
                reportDokument.Dokument.Status = Enum.GetName(typeof(DokumentStatus), Status);
                reportDokument.Dokument.StatusCode = Status ?? 0;
            }
            reportDokument.Dokument.Betreff = this.Betreff;
            reportDokument.Dokument.Waehrungsymbol = this.Waehrung;
            reportDokument.Dokument.Referenz = this.Referenz;
            reportDokument.Dokument.Sachbearbeiter = this.Sachbearbeiter;
            reportDokument.Dokument.Faellig = this.Nextmahnung;

            // Kundendaten
            if (pIsAttchedToDB && this.Kunden != null)
            {
                // The customer view item starts from the master record. The lines after this
                // branch overwrite most of its fields with the copies stored on the document.
                reportDokument.Kunde = new KundenViewItem(Kunden);
            }
            else if (pKundenList != null)
            {
                // When no customer in the list has this KundeID, FirstOrDefault yields null, and
                // that null is what KundenViewItem receives.
                var kunde = pKundenList.FirstOrDefault(x => x.ID == this.KundeID);
                reportDokument.Kunde = new KundenViewItem(kunde);
            }



            // The document's own copy of the name, address and extra fields wins over the customer
            // master data, so a printed document keeps the values it was created with.
            reportDokument.Kunde.Firma = this.Firma;
            reportDokument.Kunde.Abteilung = this.Abteilung;
            reportDokument.Kunde.Anrede = this.Anrede;
            reportDokument.Kunde.Titel = this.Titel;
            reportDokument.Kunde.Vorname = this.Vorname;
            reportDokument.Kunde.Nachname = this.Nachname;
            reportDokument.Kunde.Kundenreferenz = this.Kundenreferenz;
            reportDokument.Kunde.Uid = this.Uid;
            reportDokument.Kunde.KeineUSt = this.KeineUSt;
            // Derived after Uid is copied, so it reflects the document's tax ID rather than the
            // master record's.
            reportDokument.Dokument.HatUid = !string.IsNullOrWhiteSpace(reportDokument.Kunde.Uid);

            reportDokument.Kunde.ReAd.Strasse = this.AdrStrasse;
            reportDokument.Kunde.ReAd.Postfach = this.AdrPostfach;
            reportDokument.Kunde.ReAd.Plz = this.AdrPlz;
            reportDokument.Kunde.ReAd.Ort = this.AdrOrt;
            reportDokument.Kunde.ReAd.Land = this.AdrLand;

            reportDokument.Kunde.LiAd.Strasse = this.LiefStrasse;
            reportDokument.Kunde.LiAd.Postfach = this.LiefPostfach;
            reportDokument.Kunde.LiAd.Plz = this.LiefPlz;
            reportDokument.Kunde.LiAd.Ort = this.LiefOrt;
            reportDokument.Kunde.LiAd.Land = this.LiefLand;

            reportDokument.Kunde.Zahl1 = this.KundeZahl1;
            reportDokument.Kunde.Zahl2 = this.KundeZahl2;
            reportDokument.Kunde.Zahl3 = this.KundeZahl3;
            reportDokument.Kunde.Zahl4 = this.KundeZahl4;
            reportDokument.Kunde.Zahl5 = this.KundeZahl5;

            reportDokument.Kunde.Feld1 = this.KundeFeld1;
            reportDokument.Kunde.Feld2 = this.KundeFeld2;
            reportDokument.Kunde.Feld3 = this.KundeFeld3;
            reportDokument.Kunde.Feld4 = this.KundeFeld4;
            reportDokument.Kunde.Feld5 = this.KundeFeld5;

            // Only active when a home country is configured. The comparison is case-insensitive
            // through ToUpper on both sides.
            if (!string.IsNullOrWhiteSpace(EinstellungCache.LandRichtAdr))
            {
                // A billing country equal to the home country, or a blank one, blanks the country
                // on both addresses. The delivery country is cleared even when the delivery
                // address names a different country.
                if ((reportDokument.Kunde.ReAd.Land ?? "").ToUpper() == (EinstellungCache.LandRichtAdr ?? "").ToUpper() || string.IsNullOrWhiteSpace(reportDokument.Kunde.ReAd.Land))
                {
                    reportDokument.Kunde.LiAd.Land = string.Empty;
                    reportDokument.Kunde.ReAd.Land = string.Empty;
                }
                else
                {
                    // Foreign addresses get city and country in upper case, for billing and
                    // delivery alike.
                    reportDokument.Kunde.ReAd.Ort = (reportDokument.Kunde.ReAd.Ort ?? "").ToUpper();
                    reportDokument.Kunde.ReAd.Land = (reportDokument.Kunde.ReAd.Land ?? "").ToUpper();
                    reportDokument.Kunde.LiAd.Ort = (reportDokument.Kunde.LiAd.Ort ?? "").ToUpper();
                    reportDokument.Kunde.LiAd.Land = (reportDokument.Kunde.LiAd.Land ?? "").ToUpper();
                }
            }

            // Runs after the country handling, so a copied billing address carries the blanked or
            // upper-cased values into the delivery fields.
            reportDokument.Kunde.HatLiAd = (LiefIstAdr ?? false);
            if (!(LiefIstAdr ?? false))
            {
                // wenn keine Lieferadresse eingetragen worden ist, Rechnungsadresse in Lieferadresse übertragen
                reportDokument.Kunde.LiAd.Strasse = reportDokument.Kunde.ReAd.Strasse;
                reportDokument.Kunde.LiAd.Postfach = reportDokument.Kunde.ReAd.Postfach;
                reportDokument.Kunde.LiAd.Plz = reportDokument.Kunde.ReAd.Plz;
                reportDokument.Kunde.LiAd.Ort = reportDokument.Kunde.ReAd.Ort;
                reportDokument.Kunde.LiAd.Land = reportDokument.Kunde.ReAd.Land;
            }

            reportDokument.Dokument.Feld1 = this.Feld1;
            reportDokument.Dokument.Feld2 = this.Feld2;
            reportDokument.Dokument.Feld3 = this.Feld3;
            reportDokument.Dokument.Feld4 = this.Feld4;
            reportDokument.Dokument.Feld5 = this.Feld5;

            reportDokument.Dokument.Zahl1 = this.Zahl1;
            reportDokument.Dokument.Zahl2 = this.Zahl2;
            reportDokument.Dokument.Zahl3 = this.Zahl3;
            reportDokument.Dokument.Zahl4 = this.Zahl4;
            reportDokument.Dokument.Zahl5 = this.Zahl5;

            // These composite strings come from the entity's stored fields, not from the
            // country-adjusted ReAd and LiAd values above.
            reportDokument.Dokument.KundenBezeichnung = this.KundenBezeichnung;
            reportDokument.Dokument.AnredeTitleName = this.AnredeTitleName;
            reportDokument.Dokument.AdresseGesamt = this.AdresseGesamt;
            reportDokument.Dokument.LiefAdresseGesamt = this.LiefAdresseGesamt;

            reportDokument.Dokument.Kommentar = this.Kommentar;
            reportDokument.Dokument.Historie = this.Historie;

            reportDokument.Dokument.KundeZahl1 = this.KundeZahl1;
            reportDokument.Dokument.KundeZahl2 = this.KundeZahl2;
            reportDokument.Dokument.KundeZahl3 = this.KundeZahl3;
            reportDokument.Dokument.KundeZahl4 = this.KundeZahl4;
            reportDokument.Dokument.KundeZahl5 = this.KundeZahl5;

            reportDokument.Dokument.KundeFeld1 = this.KundeFeld1;
            reportDokument.Dokument.KundeFeld2 = this.KundeFeld2;
            reportDokument.Dokument.KundeFeld3 = this.KundeFeld3;
            reportDokument.Dokument.KundeFeld4 = this.KundeFeld4;
            reportDokument.Dokument.KundeFeld5 = this.KundeFeld5;

            // Starts false and is switched on inside the loop by the first position whose
            // top-level number exceeds 1. The KategorieIndex of later positions depends on it.
            reportDokument.Dokument.HatZwischenSummen = false;
            IEnumerable<Position> posList;
            // Source order: the navigation collection when attached, else the passed list filtered
            // by this ID, else a new database query through PositionenListe.
            if (pIsAttchedToDB)
            {
                posList = Positionen;
            }
            else if (pPositionenList != null)
            {
                posList = pPositionenList.Where(x => x.DokumentID == ID);
            }
            else
            {
                posList = this.PositionenListe;
            }

            // Ordered by Index, the same order Calc numbered in, so the report rows follow the
            // position numbers.
            foreach (var position in posList.OrderBy(x => x.Index))
            {
                // Recomputes the position's totals before they are copied, so the report does not
                // depend on stale values.
                position.RenewPreise();
                ReportPositionen reportPosition = new ReportPositionen
                {
                    Name = position.Name,
                    PositonIndex = position.PositionIndex,
                    Beschreibung = position.Beschreibung,
                    Menge = position.Menge,
                    Einheit = position.Einheit,
                    Kategorie = position.Kategorie,
                    SubKategorie = position.Subkategorie,
                    ProduktId = position.ProduktID
                };


                // For a number such as "2.1", the part before the first dot, 2, becomes
                // KategorieIndex. A value above 1 marks the document as having subtotals.
                if (position.PositionIndex.ToNullString().IndexOf(".") > 0)
                {
                    reportPosition.KategorieIndex = Convert.ToInt32(position.PositionIndex.Substring(0, position.PositionIndex.IndexOf(".")));
                    if (reportPosition.KategorieIndex > 1)
                    {
                        reportDokument.Dokument.HatZwischenSummen = true;
                    }
                }
                else if (!reportDokument.Dokument.HatZwischenSummen)
                {
                    // An undotted number before any subtotal is seen groups under 1. For example,
                    // "1" followed by "2.1" gives 1 and then 2.
                    reportPosition.KategorieIndex = 1;
                }
                else
                {
                    // After subtotals are on, an undotted number is its own group, so "3" gives 3.
                    // Convert.ToInt32 returns 0 for a null string.
                    reportPosition.KategorieIndex = Convert.ToInt32(position.PositionIndex);
                }




                if (position.IstPreisBrutto == true)
                {
                    reportPosition.Einzelpreis = position.Brutto;
                    reportPosition.NettoPreis = Helpers.Divide(position.Brutto, 1 + position.Ustprozent - (position.Rabatt ?? 0m), 0m);
                    reportPosition.BruttoPreis = reportPosition.NettoPreis * (1 + position.Ustprozent);
                }
                else
                {
                    // Net prices: the unit net price is Netto minus the Rabatt amount, and the
                    // unit gross price adds VAT. For example, Netto 100, Rabatt 10 and Ustprozent
                    // 0.2 give 90 and 108.
                    reportPosition.Einzelpreis = position.Netto;
                    reportPosition.NettoPreis = position.Netto - (position.Rabatt ?? 0m);
                    reportPosition.BruttoPreis = reportPosition.NettoPreis * (1 + position.Ustprozent);
                }

                // The displayed unit price follows the global mode, independent of the position's
                // own IstPreisBrutto flag.
                if (EinstellungCache.PreiseSindBrutto)
                {
                    reportPosition.Preis = position.Brutto;
                }
                else
                {
                    reportPosition.Preis = position.Netto;
                }

                reportPosition.NettoBetrag = position.Netto - (position.Rabatt ?? 0m);
                reportPosition.RabattBetrag = position.Rabatt;
                reportPosition.RabattProzent = position.Rabattprozent;
                reportPosition.MwStBetrag = position.UstGesamt;
                reportPosition.MwStProzent = position.Ustprozent;
                // Derived from the discounted unit net price, for example 90 × 1.2 = 108, rather
                // than taken from the position's BruttoGesamt.
                reportPosition.BruttoBetrag = reportPosition.NettoBetrag * (1 + position.Ustprozent);

                reportPosition.GesamtNettoBetrag = position.NettoGesamt;
                reportPosition.GesamtRabattBetrag = (position.RabattGesamt ?? 0m);
                reportPosition.GesamtRabattBetragNetto = (position.RabattGesamt ?? 0m);
                decimal rabattGesamt = (position.RabattGesamt ?? 0m);
                // Gross discount is the net discount plus VAT, rounded. For example, 10 at 0.2
                // gives 12. GesamtRabattBetrag then picks the gross or net variant by mode.
                reportPosition.GesamtRabattBetragBrutto = Helpers.RoundTo2Decimal(rabattGesamt * (1 + position.Ustprozent));
                if (EinstellungCache.PreiseSindBrutto)
                {
                    reportPosition.GesamtRabattBetrag = reportPosition.GesamtRabattBetragBrutto;
                }
                else
                {
                    reportPosition.GesamtRabattBetrag = reportPosition.GesamtRabattBetragNetto;
                }
                reportPosition.GesamtMwStBetrag = position.UstGesamt;
                reportPosition.GesamtBruttoBetrag = position.BruttoGesamt;

                if (EinstellungCache.PreiseSindBrutto)
                {
                    // The displayed line total, like Preis, follows the global gross or net mode.
                    reportPosition.GesamtBetrag = reportPosition.GesamtBruttoBetrag;
                }
                else
                {
                    reportPosition.GesamtBetrag = reportPosition.GesamtNettoBetrag;
                }

                reportPosition.Feld1 = position.Feld1;
                reportPosition.Feld2 = position.Feld2;
                reportPosition.Feld3 = position.Feld3;
                reportPosition.Feld4 = position.Feld4;
                reportPosition.Feld5 = position.Feld5;

                reportPosition.Zahl1 = position.Zahl1;
                reportPosition.Zahl2 = position.Zahl2;
                reportPosition.Zahl3 = position.Zahl3;
                reportPosition.Zahl4 = position.Zahl4;
                reportPosition.Zahl5 = position.Zahl5;

                //Summenberechnungen
                if (reportDokument.Summen.ArtikelNettoBetrag == null)
                {
                    // The sums start as null and are zeroed by the first position. With no
                    // positions they stay null, and the later "?? 0" steps turn them into 0.
                    reportDokument.Summen.ArtikelNettoBetrag = 0;
                    reportDokument.Summen.ArtikelRabattBetrag = 0;
                    reportDokument.Summen.ArtikelRabattBetragNetto = 0;
                    reportDokument.Summen.ArtikelRabattBetragBrutto = 0;
                    reportDokument.Summen.ArtikelMwStBetrag = 0;
                    reportDokument.Summen.ArtikelBruttoBetrag = 0;
                }

                // Each line adds its totals, with null counting as 0. The rounding happens once
                // after the loop.
                reportDokument.Summen.ArtikelNettoBetrag = reportDokument.Summen.ArtikelNettoBetrag + (reportPosition.GesamtNettoBetrag ?? 0m);
                reportDokument.Summen.ArtikelRabattBetrag = reportDokument.Summen.ArtikelRabattBetrag + (reportPosition.GesamtRabattBetrag ?? 0m);
                reportDokument.Summen.ArtikelRabattBetragNetto = reportDokument.Summen.ArtikelRabattBetragNetto + (reportPosition.GesamtRabattBetragNetto ?? 0m);
                reportDokument.Summen.ArtikelRabattBetragBrutto = reportDokument.Summen.ArtikelRabattBetragBrutto + (reportPosition.GesamtRabattBetragBrutto ?? 0m);
                reportDokument.Summen.ArtikelMwStBetrag = reportDokument.Summen.ArtikelMwStBetrag + (reportPosition.GesamtMwStBetrag ?? 0m);
                reportDokument.Summen.ArtikelBruttoBetrag = reportDokument.Summen.ArtikelBruttoBetrag + (reportPosition.GesamtBruttoBetrag ?? 0m);

                // Recomputed on every row, so the final value is total discount over total net.
                // For example, 10 discount on 200 net gives 0.05. With a zero net sum the previous
                // ratio remains.
                if (reportDokument.Summen.ArtikelNettoBetrag != 0)
                {
                    reportDokument.Summen.ArtikelRabattProzent = reportDokument.Summen.ArtikelRabattBetrag / reportDokument.Summen.ArtikelNettoBetrag;
                }

                // A 1-based running row number, independent of the hierarchical PositionIndex.
                reportPosition.Index = reportDokument.ArtikelPositionen.Count() + 1;

                if (pProduktList != null)
                {
                    // Image, article number and barcode come only from pProduktList. Without the
                    // list, or without a match on ProduktID, these fields stay unset.
                    var produkt = pProduktList.FirstOrDefault(x => x.ID == position.ProduktID);
                    if (produkt != null)
                    {
                        reportPosition.Bild = Common.BitmapFromBuffer(produkt.Bild);
                        reportPosition.Artikelnummer = produkt.Artikelnummer;
                        reportPosition.Barcode = produkt.Barcode;
                    }
                }

                // A row without a price has its totals and rate cleared. Those totals were already
                // added to the document sums above, and the null rate keeps the row out of the VAT
                // breakdown in AddPos.
                if (reportPosition.Preis == null)
                {
                    reportPosition.GesamtBetrag = null;
                    reportPosition.GesamtBruttoBetrag = null;
                    reportPosition.GesamtRabattBetrag = null;
                    reportPosition.GesamtRabattBetragBrutto = null;
                    reportPosition.GesamtRabattBetragNetto = null;
                    reportPosition.GesamtMwStBetrag = null;
                    reportPosition.GesamtNettoBetrag = null;
                    reportPosition.MwStProzent = null;
                }

                reportDokument.ArtikelPositionen.Add(reportPosition);

                // Adds the row to its VAT-rate bucket. The rate and amounts passed are the ones
                // left after the price check above.
                AddPos(mwStDictionary, reportPosition.MwStProzent, reportPosition.GesamtMwStBetrag, reportPosition.GesamtNettoBetrag);
            }



            // The leading sum is rounded and the other side derived, so Netto + MwSt = Brutto
            // exactly, the same as the final step of Calc.
            if (EinstellungCache.PreiseSindBrutto)
            {
                reportDokument.Summen.ArtikelBruttoBetrag = Helpers.RoundTo2Decimal(reportDokument.Summen.ArtikelBruttoBetrag ?? 0);
                reportDokument.Summen.ArtikelMwStBetrag = Helpers.RoundTo2Decimal(reportDokument.Summen.ArtikelMwStBetrag ?? 0);
                reportDokument.Summen.ArtikelNettoBetrag = reportDokument.Summen.ArtikelBruttoBetrag - reportDokument.Summen.ArtikelMwStBetrag;
            }
            else
            {
                reportDokument.Summen.ArtikelNettoBetrag = Helpers.RoundTo2Decimal(reportDokument.Summen.ArtikelNettoBetrag ?? 0);
                reportDokument.Summen.ArtikelMwStBetrag = Helpers.RoundTo2Decimal(reportDokument.Summen.ArtikelMwStBetrag ?? 0);
                reportDokument.Summen.ArtikelBruttoBetrag = reportDokument.Summen.ArtikelNettoBetrag + reportDokument.Summen.ArtikelMwStBetrag;
            }

            // The document totals start from the article sums and receive the surcharges below.
            reportDokument.Summen.GesamtNettoBetrag = reportDokument.Summen.ArtikelNettoBetrag ?? 0;
            reportDokument.Summen.GesamtRabattBetrag = reportDokument.Summen.ArtikelRabattBetrag ?? 0;
            reportDokument.Summen.GesamtRabattBetragNetto = reportDokument.Summen.ArtikelRabattBetragNetto ?? 0;
            reportDokument.Summen.GesamtRabattBetragBrutto = reportDokument.Summen.ArtikelRabattBetragBrutto ?? 0;
            reportDokument.Summen.GesamtMwStBetrag = reportDokument.Summen.ArtikelMwStBetrag ?? 0;
            reportDokument.Summen.GesamtBruttoBetrag = reportDokument.Summen.ArtikelBruttoBetrag ?? 0;

            // A discount shows only when it is positive. HatUSt is true whenever the VAT total is
            // not 0.
            reportDokument.Dokument.HatRabatt = reportDokument.Summen.GesamtRabattBetrag > 0 && reportDokument.Summen.GesamtRabattBetrag != null;
            reportDokument.Dokument.HatUSt = reportDokument.Summen.GesamtMwStBetrag != 0 || reportDokument.Summen.GesamtMwStBetrag == null;

            // The exemption text is printed only for Typ 2 documents flagged KeineUSt, and in
            // every other case it is cleared.
            if (this.Typ == (int)DokumentTyp.Rechnung && (this.KeineUSt ?? false))
            {
                reportDokument.Dokument.Umsatzsteuerbefreiung = EinstellungCache.UStBefreiungText;
            }
            else
            {
                reportDokument.Dokument.Umsatzsteuerbefreiung = null;
            }
            reportDokument.Dokument.HatUidUndUSt = reportDokument.Dokument.HatUid && reportDokument.Dokument.HatUSt;

            decimal? zuAbschlagBrutto1;
            decimal? zuAbschlagUst1;
            decimal? zuAbschlagNetto1;
            decimal? zuAbschlagFaktor2;
            decimal? zuAbschlagBrutto2;
            decimal? zuAbschlagUst2;
            decimal? zuAbschlagNetto2;

            // This uses the same surcharge formulas as Calc, but based on the rounded report sums,
            // with 0m instead of 1m as the third argument to Helpers.Divide.
            if (EinstellungCache.PreiseSindBrutto)
            {
                zuAbschlagBrutto1 = reportDokument.Summen.ArtikelBruttoBetrag * ZuAbSchlagBetrag1;
                zuAbschlagUst1 = reportDokument.Summen.ArtikelMwStBetrag * ZuAbSchlagBetrag1;
                zuAbschlagNetto1 = zuAbschlagBrutto1 - zuAbschlagUst1;

                zuAbschlagFaktor2 = Helpers.Divide(ZuAbSchlagBetrag2, reportDokument.Summen.ArtikelBruttoBetrag + (zuAbschlagBrutto1 ?? 0), 0m);
                zuAbschlagBrutto2 = ZuAbSchlagBetrag2;
                zuAbschlagUst2 = (reportDokument.Summen.ArtikelMwStBetrag + (zuAbschlagUst1 ?? 0)) * zuAbschlagFaktor2;
                zuAbschlagNetto2 = zuAbschlagBrutto2 - zuAbschlagUst2;
            }
            else
            {
                zuAbschlagNetto1 = reportDokument.Summen.ArtikelNettoBetrag * ZuAbSchlagBetrag1;
                zuAbschlagUst1 = reportDokument.Summen.ArtikelMwStBetrag * ZuAbSchlagBetrag1;
                zuAbschlagBrutto1 = zuAbschlagNetto1 + zuAbschlagUst1;

                zuAbschlagFaktor2 = Helpers.Divide(ZuAbSchlagBetrag2, reportDokument.Summen.ArtikelBruttoBetrag + (zuAbschlagBrutto1 ?? 0), 0m);
                zuAbschlagNetto2 = (reportDokument.Summen.ArtikelNettoBetrag + (zuAbschlagNetto1 ?? 0)) * zuAbschlagFaktor2;
                zuAbschlagUst2 = (reportDokument.Summen.ArtikelMwStBetrag + (zuAbschlagUst1 ?? 0)) * zuAbschlagFaktor2;
                zuAbschlagBrutto2 = zuAbschlagNetto2 + zuAbschlagUst2;
            }

            // Scales every VAT bucket first by surcharge 1 and then by factor2, compounded. For
            // example, a bucket with net 100 and VAT 20 becomes 90/18 with -0.1, then 99/19.8 with
            // factor 0.1.
            foreach (var item in mwStDictionary)
            {
                // The ?? binds looser than *, so a null ZuAbSchlagBetrag1 makes the product null
                // and the bucket gains 0.
                item.Value.Betrag += item.Value.Betrag * ZuAbSchlagBetrag1 ?? 0;
                item.Value.Summe += item.Value.Summe * ZuAbSchlagBetrag1 ?? 0;
                item.Value.Betrag += item.Value.Betrag * zuAbschlagFaktor2 ?? 0;
                item.Value.Summe += item.Value.Summe * zuAbschlagFaktor2 ?? 0;
            }

            reportDokument.Summen.GesamtBruttoBetrag = reportDokument.Summen.GesamtBruttoBetrag + ((zuAbschlagBrutto1 ?? 0) + (zuAbschlagBrutto2 ?? 0));
            reportDokument.Summen.GesamtNettoBetrag = reportDokument.Summen.GesamtNettoBetrag + ((zuAbschlagNetto1 ?? 0) + (zuAbschlagNetto2 ?? 0));
            // VAT is rederived as gross minus net, so it includes both surcharges.
            reportDokument.Summen.GesamtMwStBetrag = reportDokument.Summen.GesamtBruttoBetrag - reportDokument.Summen.GesamtNettoBetrag;

            // The surcharge amounts printed follow the mode: gross amounts when prices are gross,
            // net amounts otherwise.
            if (EinstellungCache.PreiseSindBrutto)
            {
                reportDokument.Summen.ZuAbschlagBetrag1 = zuAbschlagBrutto1;
                reportDokument.Summen.ZuAbschlagBetrag2 = zuAbschlagBrutto2;
            }
            else
            {
                reportDokument.Summen.ZuAbschlagBetrag1 = zuAbschlagNetto1;
                reportDokument.Summen.ZuAbschlagBetrag2 = zuAbschlagNetto2;
            }
            reportDokument.Summen.ZuAbschlagProzent1 = ZuAbSchlagBetrag1;
            reportDokument.Summen.ZuAbschlagUStBetrag1 = zuAbschlagUst1;
            reportDokument.Summen.ZuAbschlagUStBetrag2 = zuAbschlagUst2;
            reportDokument.Summen.ZuAbschlagUStProzent1 = ZuAbSchlagUSt1;
            reportDokument.Summen.ZuAbschlagUStProzent2 = ZuAbSchlagUSt2;

            // True when either printed surcharge amount is non-null. The subtotal line then shows
            // the article sum before surcharges.
            reportDokument.Dokument.HatZuOderAbschlag = reportDokument.Summen.ZuAbschlagBetrag1 != null || reportDokument.Summen.ZuAbschlagBetrag2 != null;
            if (reportDokument.Dokument.HatZuOderAbschlag)
            {
                reportDokument.Summen.ZuAbschlagSummeText = "Summe:";
                if (EinstellungCache.PreiseSindBrutto)
                {
                    reportDokument.Summen.ZuAbschlagSummeBetrag = reportDokument.Summen.ArtikelBruttoBetrag ?? 0;
                }
                else
                {
                    reportDokument.Summen.ZuAbschlagSummeBetrag = reportDokument.Summen.ArtikelNettoBetrag ?? 0;
                }

                if (ZuAbSchlagBetrag1 != null)
                {
                    if (!string.IsNullOrWhiteSpace(ZuAbSchlagText1))
                    {
                        // The custom label is prefixed with the percentage in p2 format, so 0.05
                        // prints as 5.00 with the culture's percent sign, before the label.
                        reportDokument.Summen.ZuAbschlagText1 = string.Format("{1:p2} {0}:", ZuAbSchlagText1, ZuAbSchlagBetrag1);
                    }
                    else if (ZuAbSchlagBetrag1 > 0)
                    {
                        // Without a label, a positive rate is labelled Zuschlag, and a zero or
                        // negative rate is labelled Rabatt.
                        reportDokument.Summen.ZuAbschlagText1 = string.Format("{1:p2} {0}:", "Zuschlag", ZuAbSchlagBetrag1);
                    }
                    else
                    {
                        reportDokument.Summen.ZuAbschlagText1 = string.Format("{1:p2} {0}:", "Rabatt", ZuAbSchlagBetrag1);
                    }
                }

                if (ZuAbSchlagBetrag2 != null)
                {
                    if (!string.IsNullOrWhiteSpace(ZuAbSchlagText2))
                    {
                        // Surcharge 2 is an amount, so its label carries no percentage. The
                        // fallback labels are Zuschlag for a positive amount and Abschlag
                        // otherwise.
                        reportDokument.Summen.ZuAbschlagText2 = ZuAbSchlagText2 + ":";
                    }
                    else if (ZuAbSchlagBetrag2 > 0)
                    {
                        reportDokument.Summen.ZuAbschlagText2 = string.Format("{0}:", "Zuschlag");
                    }
                    else
                    {
                        reportDokument.Summen.ZuAbschlagText2 = string.Format("{0}:", "Abschlag");
                    }
                }
            }

            // The buckets sorted by rate ascending. The one-, two- and three-rate branches below
            // take their lines from this list by position.
            var abschlagMwSt = mwStDictionary.OrderBy(x => x.Key).ToList();
            // The three configured rates are looked up by value in the buckets. A configured rate
            // that no position uses leaves its sum and amount unset.
            reportDokument.Summen.USt1Prozent = Konfig.EinstellungCache.Aktuelle.Mwst1;
            reportDokument.Summen.USt2Prozent = Konfig.EinstellungCache.Aktuelle.Mwst2;
            reportDokument.Summen.USt3Prozent = Konfig.EinstellungCache.Aktuelle.Mwst3;
            if (mwStDictionary.ContainsKey(reportDokument.Summen.USt1Prozent))
            {
                reportDokument.Summen.USt1Summe = mwStDictionary[reportDokument.Summen.USt1Prozent].Summe;
                reportDokument.Summen.USt1Betrag = mwStDictionary[reportDokument.Summen.USt1Prozent].Betrag;
            }
            if (mwStDictionary.ContainsKey(reportDokument.Summen.USt2Prozent))
            {
                reportDokument.Summen.USt2Summe = mwStDictionary[reportDokument.Summen.USt2Prozent].Summe;
                reportDokument.Summen.USt2Betrag = mwStDictionary[reportDokument.Summen.USt2Prozent].Betrag;
            }
            if (mwStDictionary.ContainsKey(reportDokument.Summen.USt3Prozent))
            {
                reportDokument.Summen.USt3Summe = mwStDictionary[reportDokument.Summen.USt3Prozent].Summe;
                reportDokument.Summen.USt3Betrag = mwStDictionary[reportDokument.Summen.USt3Prozent].Betrag;
            }

            // With a single rate, the total VAT comes from that bucket and is then recomputed from
            // the leading amount. For example, gross 118.8 at 0.2 gives VAT 118.8 - 99 = 19.8, and
            // in net mode, net 99 gives VAT 19.8 and gross 118.8.
            if (mwStDictionary.Count == 1)
            {
                reportDokument.Summen.GesamtMwStBetrag = abschlagMwSt[0].Value.Betrag;
                reportDokument.Summen.GesamtMwStSumme = abschlagMwSt[0].Value.Summe;
                reportDokument.Summen.GesamtMwStProzent = abschlagMwSt[0].Key;

                if (EinstellungCache.PreiseSindBrutto)
                {
                    reportDokument.Summen.GesamtBruttoBetrag = Helpers.RoundTo2Decimal(reportDokument.Summen.GesamtBruttoBetrag);
                    reportDokument.Summen.GesamtMwStBetrag = Helpers.RoundTo2Decimal(reportDokument.Summen.GesamtBruttoBetrag - Helpers.Divide(reportDokument.Summen.GesamtBruttoBetrag, (reportDokument.Summen.GesamtMwStProzent + 1), 0m));
                    reportDokument.Summen.GesamtNettoBetrag = reportDokument.Summen.GesamtBruttoBetrag - reportDokument.Summen.GesamtMwStBetrag;

                }
                else
                {
                    reportDokument.Summen.GesamtNettoBetrag = Helpers.RoundTo2Decimal(reportDokument.Summen.GesamtNettoBetrag);
                    reportDokument.Summen.GesamtMwStBetrag = Helpers.RoundTo2Decimal(reportDokument.Summen.GesamtNettoBetrag * reportDokument.Summen.GesamtMwStProzent);
                    reportDokument.Summen.GesamtBruttoBetrag = reportDokument.Summen.GesamtNettoBetrag + reportDokument.Summen.GesamtMwStBetrag;
                }
            }

            // With two or three rates, one line per rate is filled, ordered by rate ascending.
            // With more than three rates none of these lines are filled, and the overall totals
            // keep their values from above.
            if (mwStDictionary.Count == 2)
            {
                reportDokument.Summen.GesamtMwSt1Betrag = abschlagMwSt[0].Value.Betrag;
                reportDokument.Summen.GesamtMwSt1Summe = abschlagMwSt[0].Value.Summe;
                reportDokument.Summen.GesamtMwSt1Prozent = abschlagMwSt[0].Key;

                reportDokument.Summen.GesamtMwSt2Betrag = abschlagMwSt[1].Value.Betrag;
                reportDokument.Summen.GesamtMwSt2Summe = abschlagMwSt[1].Value.Summe;
                reportDokument.Summen.GesamtMwSt2Prozent = abschlagMwSt[1].Key;

            }

            if (mwStDictionary.Count == 3)
            {
                reportDokument.Summen.GesamtMwSt1Betrag = abschlagMwSt[0].Value.Betrag;
                reportDokument.Summen.GesamtMwSt1Summe = abschlagMwSt[0].Value.Summe;
                reportDokument.Summen.GesamtMwSt1Prozent = abschlagMwSt[0].Key;

                reportDokument.Summen.GesamtMwSt2Betrag = abschlagMwSt[1].Value.Betrag;
                reportDokument.Summen.GesamtMwSt2Summe = abschlagMwSt[1].Value.Summe;
                reportDokument.Summen.GesamtMwSt2Prozent = abschlagMwSt[1].Key;

                reportDokument.Summen.GesamtMwSt3Betrag = abschlagMwSt[2].Value.Betrag;
                reportDokument.Summen.GesamtMwSt3Summe = abschlagMwSt[2].Value.Summe;
                reportDokument.Summen.GesamtMwSt3Prozent = abschlagMwSt[2].Key;

            }

            // Applied last and only to the gross total, so net and VAT are not adjusted to match
            // the rounded gross.
            if (EinstellungCache.RappenRundung)
            {
                reportDokument.Summen.GesamtBruttoBetrag = Helpers.RappenRundung(reportDokument.Summen.GesamtBruttoBetrag ?? 0);
            }

            // Offener Zahlbetrag
            reportDokument.Summen.OffenBetrag = OffenerBetrag;
            // Uses the entity's stored Offen and GesamtPreisBrutto, not the report sums, so it
            // reflects the last CalcZahlungen run.
            reportDokument.Dokument.HatZahlungen = OffenerBetrag != null;

            //Zahlungen verarbeiten
            if (pGenerateZahlungen)
            {
                reportDokument.Zahlungen = GetZahlungenViewItems(pIsAttchedToDB);
            }

            // For types 8, 9 and 10 the reminder block is filled with bank details and amounts
            // from the settings. When no open amount is known, the full gross total is used as the
            // amount due.
            if (this.Typ == (int)DokumentTyp.Zahlungserinnerung || this.Typ == (int)DokumentTyp.ErsteMahnung || this.Typ == (int)DokumentTyp.LetzteMahnung)
            {
                reportDokument.Mahnung.IBAN = EinstellungCache.MandantIBAN;
                reportDokument.Mahnung.BIC = EinstellungCache.MandantBIC;
                reportDokument.Mahnung.GesamtSumme = reportDokument.Summen.GesamtBruttoBetrag;
                reportDokument.Mahnung.OffeneSumme = OffenerBetrag ?? reportDokument.Summen.GesamtBruttoBetrag;
                reportDokument.Mahnung.Rechnung = reportDokument.Dokument.Referenz;
                if (this.Typ == (int)DokumentTyp.Zahlungserinnerung)
                {
                    // Typ 8 takes its deadline, fee and interest from the
                    // MahnungZahlungserinnerung settings.
                    reportDokument.Mahnung.ZahlungszielTage = EinstellungCache.MahnungZahlungserinnerungFrist;
                    reportDokument.Mahnung.Mahnkosten = EinstellungCache.MahnungZahlungserinnerungGebühr;
                    reportDokument.Mahnung.MahnzinsenProzent = EinstellungCache.MahnungZahlungserinnerungZinsen;
                }
                else if (this.Typ == (int)DokumentTyp.ErsteMahnung)
                {
                    // Typ 9 takes its deadline from MahnungErsteMahnungFrist and its fee and
                    // interest from the same settings as Typ 8.
                    reportDokument.Mahnung.ZahlungszielTage = EinstellungCache.MahnungErsteMahnungFrist;
                    reportDokument.Mahnung.Mahnkosten = EinstellungCache.MahnungZahlungserinnerungGebühr;
                    reportDokument.Mahnung.MahnzinsenProzent = EinstellungCache.MahnungZahlungserinnerungZinsen;
                }
                else if (this.Typ == (int)DokumentTyp.LetzteMahnung)
                {
                    // Typ 10 sets only the deadline, and the fee and interest keep whatever
                    // ReportDokument started with.
                    reportDokument.Mahnung.ZahlungszielTage = EinstellungCache.MahnungLetzteMahnungFrist;
                }

                // Datum is required for these types, because Datum.Value throws
                // InvalidOperationException when it is null. A missing deadline counts as 0 days,
                // so the due date is then the document date.
                reportDokument.Mahnung.Zahlungsziel = Datum.Value.AddDays(reportDokument.Mahnung.ZahlungszielTage ?? 0);
                reportDokument.Mahnung.Stichtag = reportDokument.Mahnung.Zahlungsziel ?? Datum;

                // The stored RTF texts are passed through RtfHelpers.ReplaceRtf with the reminder
                // data, so they can show the computed reminder values. The entity's own text
                // fields stay unchanged.
                reportDokument.Kopftext = RtfHelpers.ReplaceRtf(Kopftext, reportDokument.Mahnung);
                reportDokument.Haupttext = RtfHelpers.ReplaceRtf(Haupttext, reportDokument.Mahnung);
                reportDokument.Extratext = RtfHelpers.ReplaceRtf(Extratext, reportDokument.Mahnung);
                reportDokument.Schlusstext = RtfHelpers.ReplaceRtf(Schlusstext, reportDokument.Mahnung);
            }
            else
            {
                // Types other than 8, 9 and 10 print their texts exactly as stored.
                reportDokument.Kopftext = Kopftext;
                reportDokument.Haupttext = Haupttext;
                reportDokument.Extratext = Extratext;
                reportDokument.Schlusstext = Schlusstext;
            }

            return reportDokument;
        }

        /// <summary>
        /// Joins the non-zero levels with dots. For example, (2,0,5) gives "2", (2,3,0) gives "2.3"
        /// and (2,3,4) gives "2.3.4". The article level appears only when a subcategory level is
        /// present.
        /// </summary>
        private static string MakeItemString(int categoryIndex, int subCategoryIndex, int articleIndex)
        {
            string result;
            string subIndex;
            string artIndex;

            result = categoryIndex.ToString();
            subIndex = string.Empty;
            artIndex = string.Empty;

            if (subCategoryIndex > 0)
            {
                subIndex = "." + subCategoryIndex;

                if (articleIndex > 0)
                {
                    artIndex = "." + articleIndex;
                }
            }
            return result + subIndex + artIndex;
        }

        /// <summary>
        /// Accumulator for one VAT rate: Betrag is the VAT amount and Summe the net base.
        /// </summary>
        private class MwStCounter
        {
            public decimal Betrag { get; set; }
            public decimal Summe { get; set; }
        }

        /// <summary>
        /// Adds one row's VAT and net amounts to the bucket for its rate, creating the bucket on
        /// first use. Null amounts count as 0.
        /// </summary>
        private static void AddPos(Dictionary<decimal?, MwStCounter> mwstDictionary, decimal? mwStProzent, decimal? gesamtMwStBetrag, decimal? gesamtNettoBetrag)
        {
            // A null rate, which a row without a price gets, is left out of the breakdown
            // entirely.
            if (mwStProzent == null)
            {
                return;
            }
            if (mwstDictionary.ContainsKey(mwStProzent))
            {
                mwstDictionary[mwStProzent].Betrag += gesamtMwStBetrag ?? 0;
                mwstDictionary[mwStProzent].Summe += gesamtNettoBetrag ?? 0;
            }
            else
            {
                mwstDictionary.Add(mwStProzent, new MwStCounter { Betrag = gesamtMwStBetrag ?? 0, Summe = gesamtNettoBetrag ?? 0 });
            }
        }

        /// <summary>
        /// Not mapped to the entity model, because it has no EDM attribute. It stays null until
        /// CalcUStItemList has run.
        /// </summary>
        public List<UStItem> UStItemList { get; set; }

        /// <summary>
        /// Builds a per-VAT-rate list of net sum and VAT amount, sorted by rate. Attached, it
        /// groups the navigation collection as it stands, without RenewPreise. Detached, it uses
        /// the positions of this document from EinstellungCache.PositonenListe.
        /// </summary>
        public void CalcUStItemList(bool pIsAttchedToDB = false)
        {
            var result = new List<UStItem>();
            IEnumerable<IGrouping<decimal?, Position>> gruppe;
            if (pIsAttchedToDB)
            {
                gruppe = Positionen.GroupBy(x => x.Ustprozent);
            }
            else
            {
                IEnumerable<Position> pos = EinstellungCache.PositonenListe.Where(x => x.DokumentID == ID);
                // RenewPreise is called inside the key selector and its return value supplies the
                // rate. Because GroupBy is deferred, the recalculation runs only when the foreach
                // enumerates the groups.
                gruppe = pos.GroupBy(x => x.RenewPreise().Ustprozent);
            }

            foreach (var item in gruppe)
            {
                UStItem uStItem = new UStItem();
                // A group with a null rate keeps the default Prozent of its UStItem.
                if (item.Key != null)
                {
                    uStItem.Prozent = item.Key.Value;
                }
                // Enumerable.Sum over nullable decimals skips null values, so positions without
                // totals add nothing.
                uStItem.Summe = item.Sum(x => x.NettoGesamt) ?? 0;
                uStItem.Betrag = item.Sum(x => x.UstGesamt) ?? 0;
                result.Add(uStItem);
            }
            // Sorting by Prozent gives a stable rate order no matter which order the groups were
            // found in.
            UStItemList = result.OrderBy(x => x.Prozent).ToList();
        }
    }
}
