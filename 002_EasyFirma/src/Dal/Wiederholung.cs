/*
 * Entity class for one repeat schedule of a document (also the billing schedule of a contract), in
 * the style of the other model classes. It holds whether the schedule is active, the subject and
 * customer group of the copies, the start, the end (a date or a count, chosen by Typ), the interval
 * (Interval times IntervalTyp, stored as the WiederholungIntervalTyp name) and how far copies have
 * been made (LetzteBisDatum, LetzteBisAnzahl). Each schedule belongs to the Dokument it copies.
 */
#pragma warning disable 1591
#pragma warning disable 1573

namespace EasyFirma.Dal
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    #region Wiederholung

    /// <summary>
    /// Maps the class to the entity type Wiederholung of the Dal model. IsReference=true lets the
    /// data contract serializer write a schedule and its document once each, even when a graph
    /// reaches the same object twice.
    /// </summary>
    [Serializable]
    [EdmEntityTypeAttribute(NamespaceName="Dal", Name="Wiederholung")]
    [DataContract(IsReference=true)]
    public class Wiederholung : EntityObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new Wiederholung object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        /// <param name="istAktiv">Initial value of the IstAktiv property.</param>
        public static Wiederholung CreateWiederholung(global::System.Guid id, global::System.Boolean istAktiv)
        {
            // The factory fills only the key and IstAktiv, the two non-nullable properties. A new
            // schedule has no type, start, end or interval until these are set, and no Dokument
            // until one is assigned.
            return new Wiederholung() { ID = id, IstAktiv = istAktiv };
        }

        #endregion

        #region Primitive Properties

        private global::System.Guid _ID;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember]
        public global::System.Guid ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // Only the key setter skips an unchanged value. Entity Framework refuses a
                // different key on a schedule that a context tracks.
                if (_ID != value)
                {
                    // Every setter reports Changing before the store and Changed after it. The
                    // tracker records the old value first and then marks the property as modified.
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }

        private global::System.Boolean _IstAktiv;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public global::System.Boolean IstAktiv
        {
            get
            {
                return _IstAktiv;
            }
            set
            {
                // IstAktiv cannot be null, so a schedule is always either on or off. All the other
                // setters in this class accept null.
                ReportPropertyChanging("IstAktiv");
                _IstAktiv = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IstAktiv");
            }
        }

        private string _Betreff;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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

        private string _KundenGruppe;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string KundenGruppe
        {
            get
            {
                return _KundenGruppe;
            }
            set
            {
                ReportPropertyChanging("KundenGruppe");
                _KundenGruppe = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("KundenGruppe");
            }
        }

        /// <summary>
        /// Typ is stored without any check on its value. Setting it does not clear BisDatum or
        /// BisAnzahl, so both ends can be filled at once, and readers must go by Typ to know which
        /// one counts.
        /// </summary>
        private Nullable<int> _Typ;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Int32> Typ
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

        /// <summary>
        /// Von, BisDatum and LetzteBisDatum are nullable DateTime values with no ordering check, so
        /// an end before the start is accepted here.
        /// </summary>
        private Nullable<DateTime> _Von;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.DateTime> Von
        {
            get
            {
                return _Von;
            }
            set
            {
                ReportPropertyChanging("Von");
                _Von = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Von");
            }
        }

        private Nullable<DateTime> _BisDatum;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.DateTime> BisDatum
        {
            get
            {
                return _BisDatum;
            }
            set
            {
                ReportPropertyChanging("BisDatum");
                _BisDatum = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BisDatum");
            }
        }

        /// <summary>
        /// BisAnzahl and LetzteBisAnzahl are counts held as nullable int. Nothing here keeps
        /// LetzteBisAnzahl at or below BisAnzahl.
        /// </summary>
        private Nullable<int> _BisAnzahl;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Int32> BisAnzahl
        {
            get
            {
                return _BisAnzahl;
            }
            set
            {
                ReportPropertyChanging("BisAnzahl");
                _BisAnzahl = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BisAnzahl");
            }
        }

        /// <summary>
        /// Interval accepts any int, including 0 and negative numbers, as well as null.
        /// </summary>
        private Nullable<int> _Interval;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Int32> Interval
        {
            get
            {
                return _Interval;
            }
            set
            {
                ReportPropertyChanging("Interval");
                _Interval = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Interval");
            }
        }

        private string _IntervalTyp;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string IntervalTyp
        {
            get
            {
                return _IntervalTyp;
            }
            set
            {
                // IntervalTyp holds the enum member's name as text, and the setter does not check
                // it. Renaming a WiederholungIntervalTyp member leaves saved rows holding a name
                // that no longer matches any member.
                ReportPropertyChanging("IntervalTyp");
                _IntervalTyp = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("IntervalTyp");
            }
        }

        private Nullable<DateTime> _LetzteBisDatum;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.DateTime> LetzteBisDatum
        {
            get
            {
                return _LetzteBisDatum;
            }
            set
            {
                // The two progress fields change only when callers assign them. Nothing in this
                // class advances them.
                ReportPropertyChanging("LetzteBisDatum");
                _LetzteBisDatum = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LetzteBisDatum");
            }
        }

        private Nullable<int> _LetzteBisAnzahl;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Int32> LetzteBisAnzahl
        {
            get
            {
                return _LetzteBisAnzahl;
            }
            set
            {
                ReportPropertyChanging("LetzteBisAnzahl");
                _LetzteBisAnzahl = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LetzteBisAnzahl");
            }
        }

        #endregion

        #region Navigation Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationPropertyAttribute("Dal", "WiederholungDokument", "Dokument")]
        public Dokument Dokument
        {
            get
            {
                // The getter reads the Value of the reference to the "Dokument" role of
                // WiederholungDokument. It is null when no document is related, and also when the
                // reference of a tracked schedule has not been loaded, so null alone does not
                // prove the schedule has no document.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<EasyFirma.Dal.Dokument>("Dal.WiederholungDokument", "Dokument").Value;
            }
            // The document end is ZeroOrOne, so assigning a document replaces the one related
            // before. Assigning null removes the relation.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<EasyFirma.Dal.Dokument>("Dal.WiederholungDokument", "Dokument").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember]
        public EntityReference<Dokument> DokumentReference
        {
            get
            {
                // DokumentReference exposes the same reference object: Load fetches the document,
                // and IsLoaded tells whether that has happened. Browsable(false) keeps it out of
                // property grids.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<EasyFirma.Dal.Dokument>("Dal.WiederholungDokument", "Dokument");
            }
            set
            {
                // A null value is ignored, and a non-null reference is used only to initialize the
                // relation, as during deserialization. To change the document, set Dokument or the
                // reference's Value.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<EasyFirma.Dal.Dokument>("Dal.WiederholungDokument", "Dokument", value);
                }
            }
        }

        #endregion
    }
    #endregion
}
#pragma warning restore 1591
#pragma warning restore 1573
