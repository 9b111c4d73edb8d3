/*
 * Entity class for one product of the catalogue, in the style of the other model classes: a Guid
 * key, the registration date, number, texts, prices, VAT rate, stock values and five free text and
 * number fields, each setter reporting its change to Entity Framework. Prices are stored net and the
 * VAT rate as a fraction (0.19). A product links to the positions that use it and, many to many, to
 * its suppliers (Kunde). The helper members below the model ones are not stored: the list price in
 * the configured gross/net mode, the gross price, the display name, a sort index, and filling a new
 * product from a document position.
 */
#pragma warning disable 1591
#pragma warning disable 1573

namespace EasyFirma.Dal
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using EasyFirma.Konfig;

    #region Produkt

    /// <summary>
    /// Maps the class to the entity type Produkt of the Dal model. IsReference=true makes the data
    /// contract serializer write each object once and refer back to it afterwards, so a graph of
    /// products and positions that reaches the same object twice is not written twice.
    /// DebuggerDisplay only shapes how the debugger shows an instance: Nummer 12 and Name
    /// "Schraube" appear as "12 Schraube".
    /// </summary>
    [Serializable]
    [EdmEntityTypeAttribute(NamespaceName="Dal", Name="Produkt")]
    [DataContract(IsReference=true)]
    [DebuggerDisplay("{Nummer} {Name}")]
    public class Produkt : EntityObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new Produkt object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        /// <param name="registerdatum">Initial value of the Registerdatum property.</param>
        public static Produkt CreateProdukt(global::System.Guid id, global::System.DateTime registerdatum)
        {
            // Sets only the two properties that cannot be null, the key and the registration date,
            // so everything else starts null. The caller supplies the Guid, because nothing here
            // generates one.
            return new Produkt() { ID = id, Registerdatum = registerdatum };
        }

        #endregion

        #region Primitive Properties

        /// <summary>
        /// Backing field of the entity key. Entity Framework identifies a tracked product by this
        /// value, so two products in one context must not share it.
        /// </summary>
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
                // Unlike every other setter in this class, the key setter returns early when the
                // value is the same, so reassigning the current key reports nothing. Entity
                // Framework refuses a different value on a product that a context tracks, because
                // the key of an attached entity cannot change.
                if (_ID != value)
                {
                    // The order matters in every setter. ReportPropertyChanging lets the change
                    // tracker note the old value before the field is overwritten.
                    // ReportPropertyChanged then marks the property as modified and raises
                    // PropertyChanged for bound views.
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// The product number is nullable, and nothing in this class checks that it is unique or
        /// positive.
        /// </summary>
        private Nullable<int> _Nummer;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Int32> Nummer
        {
            get
            {
                return _Nummer;
            }
            set
            {
                // This setter has no equality check, like all the non-key setters below it, so it
                // reports a change even when the same number is assigned again.
                ReportPropertyChanging("Nummer");
                _Nummer = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Nummer");
            }
        }

        private string _Name;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                // The second argument, true, tells SetValidValue that the property is nullable, so
                // null is accepted. With false, a null string would throw a ConstraintException.
                // The text is stored as given, with no trimming or length check.
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Free-text article number, separate from the numeric Nummer. As far as this class is
        /// concerned, two products may carry the same text.
        /// </summary>
        private string _Artikelnummer;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Artikelnummer
        {
            get
            {
                return _Artikelnummer;
            }
            set
            {
                ReportPropertyChanging("Artikelnummer");
                _Artikelnummer = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Artikelnummer");
            }
        }

        /// <summary>
        /// Kategorie is free text, so grouping by category depends on exact spelling.
        /// OverwriteFromPos copies it from a position.
        /// </summary>
        private string _Kategorie;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Kategorie
        {
            get
            {
                return _Kategorie;
            }
            set
            {
                ReportPropertyChanging("Kategorie");
                _Kategorie = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Kategorie");
            }
        }

        /// <summary>
        /// Einheit is free text as well, for example "Stk" or "kg", and OverwriteFromPos also takes
        /// it from the position.
        /// </summary>
        private string _Einheit;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Einheit
        {
            get
            {
                return _Einheit;
            }
            set
            {
                ReportPropertyChanging("Einheit");
                _Einheit = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Einheit");
            }
        }

        /// <summary>
        /// The barcode is kept as text, so leading zeros survive: "00123" stays as it is instead of
        /// becoming 123.
        /// </summary>
        private string _Barcode;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Barcode
        {
            get
            {
                return _Barcode;
            }
            set
            {
                ReportPropertyChanging("Barcode");
                _Barcode = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Barcode");
            }
        }

        /// <summary>
        /// OverwriteFromPos copies Beschreibung from a position but does not touch Kommentar below,
        /// so a product's comment is never replaced that way.
        /// </summary>
        private string _Beschreibung;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Beschreibung
        {
            get
            {
                return _Beschreibung;
            }
            set
            {
                ReportPropertyChanging("Beschreibung");
                _Beschreibung = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Beschreibung");
            }
        }

        private string _Kommentar;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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

        /// <summary>
        /// The net price is the stored base of all price output. Bruttopreis multiplies it, and
        /// Preis returns it directly in net mode.
        /// </summary>
        private Nullable<decimal> _Nettopreis;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Decimal> Nettopreis
        {
            get
            {
                return _Nettopreis;
            }
            set
            {
                ReportPropertyChanging("Nettopreis");
                _Nettopreis = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Nettopreis");
            }
        }

        /// <summary>
        /// The purchase price, like the limit and discount fields below, is a plain nullable
        /// decimal with no check against Nettopreis or against each other, so a minimum above the
        /// maximum is accepted here.
        /// </summary>
        private Nullable<decimal> _Einkaufspreis;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Decimal> Einkaufspreis
        {
            get
            {
                return _Einkaufspreis;
            }
            set
            {
                ReportPropertyChanging("Einkaufspreis");
                _Einkaufspreis = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Einkaufspreis");
            }
        }

        private Nullable<decimal> _Minimalpreis;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Decimal> Minimalpreis
        {
            get
            {
                return _Minimalpreis;
            }
            set
            {
                ReportPropertyChanging("Minimalpreis");
                _Minimalpreis = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Minimalpreis");
            }
        }

        private Nullable<decimal> _Maximalpreis;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Decimal> Maximalpreis
        {
            get
            {
                return _Maximalpreis;
            }
            set
            {
                ReportPropertyChanging("Maximalpreis");
                _Maximalpreis = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Maximalpreis");
            }
        }

        /// <summary>
        /// Maximalerrabatt is stored without a unit or range check, and this class does not fix
        /// whether it is a fraction like Ust or an amount.
        /// </summary>
        private Nullable<decimal> _Maximalerrabatt;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Decimal> Maximalerrabatt
        {
            get
            {
                return _Maximalerrabatt;
            }
            set
            {
                ReportPropertyChanging("Maximalerrabatt");
                _Maximalerrabatt = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Maximalerrabatt");
            }
        }

        /// <summary>
        /// Bruttopreis reads this value as the factor 1 + Ust. A value of 0.19 gives 1.19, while 19
        /// would give 20 and a gross price twenty times the net.
        /// </summary>
        private Nullable<decimal> _Ust;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Decimal> Ust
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

        /// <summary>
        /// Lager and Verfügbar are nullable flags, so each has three states: true, false, and null
        /// for not set. Code that reads them must decide how null counts.
        /// </summary>
        private Nullable<bool> _Lager;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Boolean> Lager
        {
            get
            {
                return _Lager;
            }
            set
            {
                ReportPropertyChanging("Lager");
                _Lager = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Lager");
            }
        }

        /// <summary>
        /// Stock and its bounds are decimals, so fractional quantities such as 2.5 units are
        /// possible. Nothing here keeps Bestand between Minimalbestand and Maximalbestand.
        /// </summary>
        private Nullable<decimal> _Bestand;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Decimal> Bestand
        {
            get
            {
                return _Bestand;
            }
            set
            {
                ReportPropertyChanging("Bestand");
                _Bestand = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Bestand");
            }
        }

        private Nullable<decimal> _Minimalbestand;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Decimal> Minimalbestand
        {
            get
            {
                return _Minimalbestand;
            }
            set
            {
                ReportPropertyChanging("Minimalbestand");
                _Minimalbestand = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Minimalbestand");
            }
        }

        private Nullable<decimal> _Maximalbestand;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Decimal> Maximalbestand
        {
            get
            {
                return _Maximalbestand;
            }
            set
            {
                ReportPropertyChanging("Maximalbestand");
                _Maximalbestand = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Maximalbestand");
            }
        }

        private Nullable<bool> _Verfügbar;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Boolean> Verfügbar
        {
            get
            {
                return _Verfügbar;
            }
            set
            {
                ReportPropertyChanging("Verfügbar");
                _Verfügbar = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Verfügbar");
            }
        }

        /// <summary>
        /// The picture is held as raw bytes on the entity, so it is a scalar column loaded together
        /// with the rest of the product.
        /// </summary>
        private byte[] _Bild;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public byte[] Bild
        {
            get
            {
                // The getter returns the stored array itself. Changing its bytes in place raises
                // no ReportPropertyChanged and is not reported as a change, whereas assigning an
                // array through the setter is.
                return _Bild;
            }
            set
            {
                ReportPropertyChanging("Bild");
                _Bild = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Bild");
            }
        }

        /// <summary>
        /// Registerdatum is the only non-nullable property besides the key. A product created with
        /// new instead of the factory keeps default(DateTime) here until it is set.
        /// </summary>
        private global::System.DateTime _Registerdatum;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public global::System.DateTime Registerdatum
        {
            get
            {
                return _Registerdatum;
            }
            set
            {
                ReportPropertyChanging("Registerdatum");
                _Registerdatum = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Registerdatum");
            }
        }

        /// <summary>
        /// Feld1 to Feld5 and Zahl1 to Zahl5 have no fixed meaning in this class. OverwriteFromPos
        /// copies each of them one to one from the position's field of the same name.
        /// </summary>
        private string _Feld1;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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

        /// <summary>
        /// The free number fields are nullable decimals, so an empty field and zero stay distinct.
        /// </summary>
        private Nullable<decimal> _Zahl1;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Decimal> Zahl1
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Decimal> Zahl2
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Decimal> Zahl3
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Decimal> Zahl4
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Decimal> Zahl5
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

        #endregion

        #region Navigation Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationPropertyAttribute("Dal", "FK_PositionProdukt", "Positionen")]
        public EntityCollection<Position> Positionen
        {
            get
            {
                // The navigation properties hold no field of their own. Each get asks the
                // RelationshipManager for the role "Positionen" in association
                // "Dal.FK_PositionProdukt", and these strings must match the assembly attribute
                // exactly. Whether the collection holds positions depends on whether they were
                // loaded with the product.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<EasyFirma.Dal.Position>("Dal.FK_PositionProdukt", "Positionen");
            }
            set
            {
                // The setter only initializes the collection, as the data contract serializer does
                // when it rebuilds a product. A null value is ignored, so assigning null never
                // clears the positions.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<EasyFirma.Dal.Position>("Dal.FK_PositionProdukt", "Positionen", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationPropertyAttribute("Dal", "ProduktKunde", "Kunde")]
        public EntityCollection<Kunde> Lieferanten
        {
            get
            {
                // The property is named Lieferanten, but the role it asks for is "Kunde" in the
                // many-to-many association ProduktKunde. The role string, not the property name,
                // has to match the assembly attribute.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<EasyFirma.Dal.Kunde>("Dal.ProduktKunde", "Kunde");
            }
            set
            {
                // As with Positionen, only a non-null collection is taken, and only to initialize
                // it. Suppliers are added or removed on the collection the getter returns.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<EasyFirma.Dal.Kunde>("Dal.ProduktKunde", "Kunde", value);
                }
            }
        }

        #endregion

        #region Helper Properties

        /// <summary>
        /// SortId carries none of the Edm or DataMember attributes. Entity Framework therefore does
        /// not store it, and the data contract serializer, which writes only marked members, leaves
        /// it out. It is 0 on every product until code sets it.
        /// </summary>
        public int SortId { get; set; }

        /// <summary>
        /// Gross price: the net price with the product's VAT rate added, rounded to cents, so 100 at
        /// 0.19 gives 119 and a gross price of 100 entered (stored as net 84.0336) gives 100 again;
        /// null while no net price is set, and a missing rate counts as 0.
        /// </summary>
        public decimal? Bruttopreis => (Nettopreis * (1 + Ust.GetValueOrDefault(0))).RoundTo2Decimal();

        /// <summary>
        /// The list price as the program shows and enters prices: gross when the settings say
        /// prices are gross, otherwise net.
        /// </summary>
        public decimal? Preis => EinstellungCache.PreiseSindBrutto ? Bruttopreis : Nettopreis;

        /// <summary>
        /// Bezeichnung is a read-only alias of Name with no change notification of its own. Setters
        /// report only "Name", so a view bound to Bezeichnung is not told when the name changes.
        /// </summary>
        public string Bezeichnung => Name;

        /// <summary>
        /// Fills the product from a document position, as when a position is saved as a new product:
        /// name, texts, unit, category, net price, VAT rate and the free fields. A null position
        /// changes nothing.
        /// </summary>
        public void OverwriteFromPos(Position pPosition)
        {
            if (pPosition == null)
            {
                return;
            }
            // Each assignment runs through its setter, so on a tracked product every copied
            // property is reported as changed. Null values on the position overwrite any values
            // the product had before.
            Name = pPosition.Name;
            Beschreibung = pPosition.Beschreibung;
            Einheit = pPosition.Einheit;
            Kategorie = pPosition.Kategorie;
            // The position's Netto goes into Nettopreis without conversion, so in gross mode Preis
            // shows it with Ust added.
            Nettopreis = pPosition.Netto;
            Ust = pPosition.Ustprozent;
            Feld1 = pPosition.Feld1;
            Feld2 = pPosition.Feld2;
            Feld3 = pPosition.Feld3;
            Feld4 = pPosition.Feld4;
            Feld5 = pPosition.Feld5;
            Zahl1 = pPosition.Zahl1;
            Zahl2 = pPosition.Zahl2;
            Zahl3 = pPosition.Zahl3;
            Zahl4 = pPosition.Zahl4;
            // The key, Nummer, Registerdatum, Artikelnummer, Barcode, Kommentar, the purchase,
            // limit and discount prices, the stock values, the flags, the picture and the
            // suppliers are all left as they were.
            Zahl5 = pPosition.Zahl5;
        }

        #endregion
    }
    #endregion
}
#pragma warning restore 1591
#pragma warning restore 1573
