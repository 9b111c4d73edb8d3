/*
 * Entity class for one booking row. It holds a Guid key plus nullable integers, decimal amounts,
 * account and voucher texts, two dates, five free text fields, five free decimal fields and a
 * comment. Every scalar setter runs the same sequence: partial Changing hook, change-tracking
 * notice, value check, second notice, partial Changed hook. That way an attached context and any
 * PropertyChanged listener see each assignment. Only the key setter skips equal values; all others
 * report even when nothing changes. A Buchung links to at most one Dokument through the
 * Dal.Zahlungen relationship.
 */
namespace EasyFirma.Dal
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityType(NamespaceName="Dal", Name="Buchung")]
    public partial class Buchung : EntityObject
    {
        /// <summary>
        /// Create a new Buchung object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        public static Buchung CreateBuchung(global::System.Guid id)
        {
            // The factory sets only the key, and every other column starts null, which the model
            // allows because all of them are nullable. The new object stays detached until it is
            // added to a context, for example through DalContainer.AddToBuchungen.
            Buchung buchung = new Buchung();
            // Assigned through the setter rather than the field, so any OnIDChanging or
            // OnIDChanged implementation also runs at creation.
            buchung.ID = id;
            return buchung;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Guid ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // Only the key setter compares first, so re-assigning the current ID sends no
                // notice. Entity Framework rejects a real key change on an entity it tracks in any
                // state other than Added.
                if (_ID != value)
                {
                    // Hooks run around the notices: OnIDChanging still sees the old _ID and
                    // receives the new value as its argument.
                    OnIDChanging(value);
                    // ReportPropertyChanging must come before the field is written so the state
                    // manager can capture the original value. The paired ReportPropertyChanged
                    // after the write records the change and raises PropertyChanged.
                    ReportPropertyChanging("ID");
                    // For a Guid, SetValidValue passes the value through unchanged.
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                    OnIDChanged();
                }
            }
        }
        /// <summary>
        /// Backing field of the key; it is the only column of this entity that cannot be null.
        /// </summary>
        private global::System.Guid _ID;
        partial void OnIDChanging(global::System.Guid value);
        partial void OnIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Int32> Typ
        {
            get
            {
                return _Typ;
            }
            set
            {
                // No equality check here, so assigning the same Typ again still runs both hooks
                // and both notices.
                OnTypChanging(value);
                ReportPropertyChanging("Typ");
                // SetValidValue on a nullable int passes both null and numbers through, matching
                // IsNullable=true on the column.
                _Typ = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Typ");
                OnTypChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _Typ;
        partial void OnTypChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnTypChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Int32> Nummer
        {
            get
            {
                return _Nummer;
            }
            set
            {
                OnNummerChanging(value);
                ReportPropertyChanging("Nummer");
                // Like Typ, Nummer is optional, and null is kept as null rather than turned into
                // 0.
                _Nummer = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Nummer");
                OnNummerChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _Nummer;
        partial void OnNummerChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnNummerChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> Ust
        {
            get
            {
                return _Ust;
            }
            set
            {
                OnUstChanging(value);
                ReportPropertyChanging("Ust");
                // The decimal is stored as given, with no rounding or range check in the setter,
                // so 19.995 stays 19.995 on the object.
                _Ust = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Ust");
                OnUstChanged();
            }
        }
        private global::System.Nullable<global::System.Decimal> _Ust;
        partial void OnUstChanging(global::System.Nullable<global::System.Decimal> value);
        partial void OnUstChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> Netto
        {
            get
            {
                return _Netto;
            }
            set
            {
                OnNettoChanging(value);
                ReportPropertyChanging("Netto");
                // Netto is likewise unconstrained; nothing in this class computes it from Ust or
                // checks it against Ust.
                _Netto = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Netto");
                OnNettoChanged();
            }
        }
        private global::System.Nullable<global::System.Decimal> _Netto;
        partial void OnNettoChanging(global::System.Nullable<global::System.Decimal> value);
        partial void OnNettoChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String Text
        {
            get
            {
                return _Text;
            }
            set
            {
                OnTextChanging(value);
                ReportPropertyChanging("Text");
                // The true argument marks Text as nullable, so SetValidValue lets null through;
                // with false it would throw a ConstraintException on null. The string is not
                // trimmed.
                _Text = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Text");
                OnTextChanged();
            }
        }
        private global::System.String _Text;
        partial void OnTextChanging(global::System.String value);
        partial void OnTextChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String Konto
        {
            get
            {
                return _Konto;
            }
            set
            {
                OnKontoChanging(value);
                ReportPropertyChanging("Konto");
                _Konto = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Konto");
                OnKontoChanged();
            }
        }
        private global::System.String _Konto;
        partial void OnKontoChanging(global::System.String value);
        partial void OnKontoChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String GKonto
        {
            get
            {
                return _GKonto;
            }
            set
            {
                OnGKontoChanging(value);
                ReportPropertyChanging("GKonto");
                // Konto and GKonto are independent strings, and no format or length check happens
                // in their setters.
                _GKonto = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("GKonto");
                OnGKontoChanged();
            }
        }
        private global::System.String _GKonto;
        partial void OnGKontoChanging(global::System.String value);
        partial void OnGKontoChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.DateTime> Datum
        {
            get
            {
                return _Datum;
            }
            set
            {
                OnDatumChanging(value);
                ReportPropertyChanging("Datum");
                // SetValidValue passes DateTime values through as given, including their Kind;
                // only nullability is declared.
                _Datum = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Datum");
                OnDatumChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _Datum;
        partial void OnDatumChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnDatumChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String Beleg
        {
            get
            {
                return _Beleg;
            }
            set
            {
                OnBelegChanging(value);
                ReportPropertyChanging("Beleg");
                // Beleg goes through the same nullable-string path as the other texts and is
                // otherwise stored unchanged.
                _Beleg = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Beleg");
                OnBelegChanged();
            }
        }
        private global::System.String _Beleg;
        partial void OnBelegChanging(global::System.String value);
        partial void OnBelegChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String Feld1
        {
            get
            {
                return _Feld1;
            }
            set
            {
                OnFeld1Changing(value);
                ReportPropertyChanging("Feld1");
                // Feld1 to Feld5 follow the same nullable-string pattern with no extra rules of
                // their own.
                _Feld1 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Feld1");
                OnFeld1Changed();
            }
        }
        private global::System.String _Feld1;
        partial void OnFeld1Changing(global::System.String value);
        partial void OnFeld1Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String Feld2
        {
            get
            {
                return _Feld2;
            }
            set
            {
                OnFeld2Changing(value);
                ReportPropertyChanging("Feld2");
                _Feld2 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Feld2");
                OnFeld2Changed();
            }
        }
        private global::System.String _Feld2;
        partial void OnFeld2Changing(global::System.String value);
        partial void OnFeld2Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String Feld3
        {
            get
            {
                return _Feld3;
            }
            set
            {
                OnFeld3Changing(value);
                ReportPropertyChanging("Feld3");
                _Feld3 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Feld3");
                OnFeld3Changed();
            }
        }
        private global::System.String _Feld3;
        partial void OnFeld3Changing(global::System.String value);
        partial void OnFeld3Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String Feld4
        {
            get
            {
                return _Feld4;
            }
            set
            {
                OnFeld4Changing(value);
                ReportPropertyChanging("Feld4");
                _Feld4 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Feld4");
                OnFeld4Changed();
            }
        }
        private global::System.String _Feld4;
        partial void OnFeld4Changing(global::System.String value);
        partial void OnFeld4Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String Feld5
        {
            get
            {
                return _Feld5;
            }
            set
            {
                OnFeld5Changing(value);
                ReportPropertyChanging("Feld5");
                _Feld5 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Feld5");
                OnFeld5Changed();
            }
        }
        private global::System.String _Feld5;
        partial void OnFeld5Changing(global::System.String value);
        partial void OnFeld5Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> Zahl1
        {
            get
            {
                return _Zahl1;
            }
            set
            {
                OnZahl1Changing(value);
                ReportPropertyChanging("Zahl1");
                // Zahl1 to Zahl5 are optional decimals with the same unguarded setter as Netto.
                _Zahl1 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Zahl1");
                OnZahl1Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _Zahl1;
        partial void OnZahl1Changing(global::System.Nullable<global::System.Decimal> value);
        partial void OnZahl1Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> Zahl2
        {
            get
            {
                return _Zahl2;
            }
            set
            {
                OnZahl2Changing(value);
                ReportPropertyChanging("Zahl2");
                _Zahl2 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Zahl2");
                OnZahl2Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _Zahl2;
        partial void OnZahl2Changing(global::System.Nullable<global::System.Decimal> value);
        partial void OnZahl2Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> Zahl3
        {
            get
            {
                return _Zahl3;
            }
            set
            {
                OnZahl3Changing(value);
                ReportPropertyChanging("Zahl3");
                _Zahl3 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Zahl3");
                OnZahl3Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _Zahl3;
        partial void OnZahl3Changing(global::System.Nullable<global::System.Decimal> value);
        partial void OnZahl3Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> Zahl4
        {
            get
            {
                return _Zahl4;
            }
            set
            {
                OnZahl4Changing(value);
                ReportPropertyChanging("Zahl4");
                _Zahl4 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Zahl4");
                OnZahl4Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _Zahl4;
        partial void OnZahl4Changing(global::System.Nullable<global::System.Decimal> value);
        partial void OnZahl4Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> Zahl5
        {
            get
            {
                return _Zahl5;
            }
            set
            {
                OnZahl5Changing(value);
                ReportPropertyChanging("Zahl5");
                _Zahl5 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Zahl5");
                OnZahl5Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _Zahl5;
        partial void OnZahl5Changing(global::System.Nullable<global::System.Decimal> value);
        partial void OnZahl5Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String Kommentar
        {
            get
            {
                return _Kommentar;
            }
            set
            {
                OnKommentarChanging(value);
                ReportPropertyChanging("Kommentar");
                // Kommentar accepts any string or null; the setter checks no length.
                _Kommentar = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Kommentar");
                OnKommentarChanged();
            }
        }
        private global::System.String _Kommentar;
        partial void OnKommentarChanging(global::System.String value);
        partial void OnKommentarChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.DateTime> BelegDatum
        {
            get
            {
                return _BelegDatum;
            }
            set
            {
                OnBelegDatumChanging(value);
                ReportPropertyChanging("BelegDatum");
                // BelegDatum is set independently of Datum, and the class does not relate the two
                // dates.
                _BelegDatum = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BelegDatum");
                OnBelegDatumChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _BelegDatum;
        partial void OnBelegDatumChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnBelegDatumChanged();

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("Dal", "Zahlungen", "Dokument")]
        public Dokument Dokument
        {
            // XmlIgnore and SoapIgnore keep the XML and SOAP serializers from following into the
            // Dokument. DataMember keeps it in data-contract serialization, where the class-level
            // IsReference=true writes a shared object once and refers to it afterwards, so cyclic
            // graphs can serialize.
            get
            {
                // With lazy loading on, as DalContainer sets it, reading Value on an attached
                // Buchung loads the related Dokument on first access. A detached Buchung whose
                // reference was never loaded returns null. "Dal.Zahlungen" and "Dokument" must
                // match the relationship and role names in the model.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dokument>("Dal.Zahlungen", "Dokument").Value;
            }
            // Assigning a Dokument links this Buchung to it through the relationship manager, and
            // assigning null removes the link. If one side is attached to a context and the other
            // is not, Entity Framework adds the other to the same context.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dokument>("Dal.Zahlungen", "Dokument").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [Browsable(false)]
        [DataMember()]
        public EntityReference<Dokument> DokumentReference
        {
            get
            {
                // Returns the relationship end itself rather than the Dokument, so callers can use
                // Load, IsLoaded or EntityKey without loading the whole Dokument.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dokument>("Dal.Zahlungen", "Dokument");
            }
            set
            {
                // A null assignment is ignored, so this setter cannot clear the link; clearing
                // goes through Dokument = null instead. A non-null reference, such as one restored
                // by the data-contract serializer, is taken over by InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Dokument>("Dal.Zahlungen", "Dokument", value);
                }
            }
        }

        #endregion
    }
}
