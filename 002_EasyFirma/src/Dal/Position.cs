/*
 * Defines the entity for one line item of a billing document as an Entity Framework entity object.
 * It stores the editable values: quantity, unit prices, VAT rate, discount rate, texts and free
 * fields. It also holds line totals that exist only in memory. Every stored property setter
 * reports the change to Entity Framework, so an attached object context tracks edits. RenewPreise
 * is the calculation entry point. It first settles the net unit price, then derives the per-unit
 * discount and VAT, multiplies them by the quantity, and rounds the totals. The totals are rounded
 * from whichever side, net or gross, the price was entered on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using EasyFirma.Konfig;

namespace EasyFirma.Dal
{
    /// <summary>
    /// Mapped to the "Position" entity type of the "Dal" model namespace, with DataContract
    /// references preserved so shared objects serialize once. The debugger line shows the computed
    /// totals, which read as null until RenewPreise has run.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    [DebuggerDisplay("{Index} {Name} {BruttoGesamt} {UstGesamt} {NettoGesamt}")]
    [EdmEntityType(NamespaceName = "Dal", Name = "Position")]
    public class Position : EntityObject
    {
        private Guid _ID;
        private string _Name;
        private decimal? _Menge;
        private decimal? _Netto;
        /// <summary>
        /// VAT rate as a fraction, not a whole percentage: RenewPreise uses it as (1 + Ustprozent),
        /// so 0.19 gives a factor of 1.19.
        /// </summary>
        private decimal? _Ustprozent;
        /// <summary>
        /// Per-unit VAT after discount. It is stored, but RenewPreise overwrites it on every run.
        /// </summary>
        private decimal? _Ustbetrag;
        private decimal? _Brutto;
        private string _Beschreibung;
        /// <summary>
        /// Per-unit discount amount, derived by RenewPreise from _Netto and _Rabattprozent.
        /// </summary>
        private decimal? _Rabatt;
        /// <summary>
        /// Discount rate as a fraction, multiplied directly with the net unit price, so 0.1 takes
        /// 10 off a net price of 100.
        /// </summary>
        private decimal? _Rabattprozent;
        private int _Index;
        private string _Kategorie;
        private string _Subkategorie;
        private Guid _DokumentID;
        private Guid? _ProduktID;
        private string _Einheit;
        private string _PositionIndex;
        private bool? _IstExtraPosition;
        /// <summary>
        /// Selects which unit price is the entered one; null is handled exactly like false, so the
        /// net price leads.
        /// </summary>
        private bool? _IstPreisBrutto;
        private string _Feld1;
        private string _Feld2;
        private string _Feld3;
        private string _Feld4;
        private string _Feld5;
        private decimal? _Zahl1;
        private decimal? _Zahl2;
        private decimal? _Zahl3;
        private decimal? _Zahl4;
        private decimal? _Zahl5;
        private decimal? _Fee;
        private string _Aufmass;
        private string _Anhang;
        private string _RtfText;

        /// <summary>
        /// Builds a new item with only the key and the two non-nullable values set. Assigning
        /// through the properties means the usual change reports fire; everything else starts as
        /// null or default.
        /// </summary>
        public static Position CreatePosition(Guid id, int index, Guid dokumentID)
        {
            return new Position { ID = id, Index = index, DokumentID = dokumentID };
        }

        /// <summary>
        /// Entity key. Unlike the other setters, this one compares first, so assigning the current
        /// value raises no change report.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public Guid ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if (this._ID != value)
                {
                    this.ReportPropertyChanging("ID");
                    this._ID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// Passing true to SetValidValue accepts null, matching IsNullable = true; every string
        /// property below follows the same pattern.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                this._Name = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Quantity; RenewPreise treats null as 1, so an item without a quantity counts once.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? Menge
        {
            get
            {
                return this._Menge;
            }
            set
            {
                this.ReportPropertyChanging("Menge");
                this._Menge = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Menge");
            }
        }

        /// <summary>
        /// Net unit price before discount. In gross mode RenewPreise overwrites it from Brutto.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? Netto
        {
            get
            {
                return this._Netto;
            }
            set
            {
                this.ReportPropertyChanging("Netto");
                this._Netto = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Netto");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? Ustprozent
        {
            get
            {
                return this._Ustprozent;
            }
            set
            {
                this.ReportPropertyChanging("Ustprozent");
                this._Ustprozent = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Ustprozent");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? Ustbetrag
        {
            get
            {
                return this._Ustbetrag;
            }
            set
            {
                this.ReportPropertyChanging("Ustbetrag");
                this._Ustbetrag = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Ustbetrag");
            }
        }

        /// <summary>
        /// Gross unit price before discount. In net mode RenewPreise overwrites it from Netto, so
        /// only the leading price survives a recalculation.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? Brutto
        {
            get
            {
                return this._Brutto;
            }
            set
            {
                this.ReportPropertyChanging("Brutto");
                this._Brutto = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Brutto");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Beschreibung
        {
            get
            {
                return this._Beschreibung;
            }
            set
            {
                this.ReportPropertyChanging("Beschreibung");
                this._Beschreibung = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Beschreibung");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? Rabatt
        {
            get
            {
                return this._Rabatt;
            }
            set
            {
                this.ReportPropertyChanging("Rabatt");
                this._Rabatt = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Rabatt");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? Rabattprozent
        {
            get
            {
                return this._Rabattprozent;
            }
            set
            {
                this.ReportPropertyChanging("Rabattprozent");
                this._Rabattprozent = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Rabattprozent");
            }
        }

        /// <summary>
        /// Required ordering number; as a plain int it defaults to 0 when not set.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int Index
        {
            get
            {
                return this._Index;
            }
            set
            {
                this.ReportPropertyChanging("Index");
                this._Index = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Index");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Kategorie
        {
            get
            {
                return this._Kategorie;
            }
            set
            {
                this.ReportPropertyChanging("Kategorie");
                this._Kategorie = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Kategorie");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Subkategorie
        {
            get
            {
                return this._Subkategorie;
            }
            set
            {
                this.ReportPropertyChanging("Subkategorie");
                this._Subkategorie = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Subkategorie");
            }
        }

        /// <summary>
        /// Required document identifier, set by CreatePosition alongside the key.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public Guid DokumentID
        {
            get
            {
                return this._DokumentID;
            }
            set
            {
                this.ReportPropertyChanging("DokumentID");
                this._DokumentID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DokumentID");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Guid? ProduktID
        {
            get
            {
                return this._ProduktID;
            }
            set
            {
                this.ReportPropertyChanging("ProduktID");
                this._ProduktID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ProduktID");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Einheit
        {
            get
            {
                return this._Einheit;
            }
            set
            {
                this.ReportPropertyChanging("Einheit");
                this._Einheit = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Einheit");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string PositionIndex
        {
            get
            {
                return this._PositionIndex;
            }
            set
            {
                this.ReportPropertyChanging("PositionIndex");
                this._PositionIndex = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("PositionIndex");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public bool? IstExtraPosition
        {
            get
            {
                return this._IstExtraPosition;
            }
            set
            {
                this.ReportPropertyChanging("IstExtraPosition");
                this._IstExtraPosition = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IstExtraPosition");
            }
        }

        /// <summary>
        /// Read by Preis and by both branches of RenewPreise; changing it without recalculating
        /// leaves the stored totals based on the other side.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public bool? IstPreisBrutto
        {
            get
            {
                return this._IstPreisBrutto;
            }
            set
            {
                this.ReportPropertyChanging("IstPreisBrutto");
                this._IstPreisBrutto = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IstPreisBrutto");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Feld1
        {
            get
            {
                return this._Feld1;
            }
            set
            {
                this.ReportPropertyChanging("Feld1");
                this._Feld1 = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Feld1");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Feld2
        {
            get
            {
                return this._Feld2;
            }
            set
            {
                this.ReportPropertyChanging("Feld2");
                this._Feld2 = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Feld2");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Feld3
        {
            get
            {
                return this._Feld3;
            }
            set
            {
                this.ReportPropertyChanging("Feld3");
                this._Feld3 = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Feld3");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Feld4
        {
            get
            {
                return this._Feld4;
            }
            set
            {
                this.ReportPropertyChanging("Feld4");
                this._Feld4 = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Feld4");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Feld5
        {
            get
            {
                return this._Feld5;
            }
            set
            {
                this.ReportPropertyChanging("Feld5");
                this._Feld5 = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Feld5");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? Zahl1
        {
            get
            {
                return this._Zahl1;
            }
            set
            {
                this.ReportPropertyChanging("Zahl1");
                this._Zahl1 = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Zahl1");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? Zahl2
        {
            get
            {
                return this._Zahl2;
            }
            set
            {
                this.ReportPropertyChanging("Zahl2");
                this._Zahl2 = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Zahl2");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? Zahl3
        {
            get
            {
                return this._Zahl3;
            }
            set
            {
                this.ReportPropertyChanging("Zahl3");
                this._Zahl3 = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Zahl3");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? Zahl4
        {
            get
            {
                return this._Zahl4;
            }
            set
            {
                this.ReportPropertyChanging("Zahl4");
                this._Zahl4 = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Zahl4");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? Zahl5
        {
            get
            {
                return this._Zahl5;
            }
            set
            {
                this.ReportPropertyChanging("Zahl5");
                this._Zahl5 = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Zahl5");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? Fee
        {
            get
            {
                return this._Fee;
            }
            set
            {
                this.ReportPropertyChanging("Fee");
                this._Fee = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Fee");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Aufmass
        {
            get
            {
                return this._Aufmass;
            }
            set
            {
                this.ReportPropertyChanging("Aufmass");
                this._Aufmass = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Aufmass");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Anhang
        {
            get
            {
                return this._Anhang;
            }
            set
            {
                this.ReportPropertyChanging("Anhang");
                this._Anhang = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Anhang");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string RtfText
        {
            get
            {
                return this._RtfText;
            }
            set
            {
                this.ReportPropertyChanging("RtfText");
                this._RtfText = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("RtfText");
            }
        }

        /// <summary>
        /// Resolves the related document through the FK_DokumentPositionen relationship. Value is
        /// null when no document is related or it has not been loaded.
        /// </summary>
        [EdmRelationshipNavigationProperty("Dal", "FK_DokumentPositionen", "Dokumente")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public Dokument Dokumente
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dokument>("Dal.FK_DokumentPositionen", "Dokumente").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dokument>("Dal.FK_DokumentPositionen", "Dokumente").Value = value;
            }
        }

        /// <summary>
        /// Direct access to the relationship reference, for example for loading it explicitly. The
        /// setter ignores null, so the existing reference is kept instead of being cleared.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Dokument> DokumenteReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dokument>("Dal.FK_DokumentPositionen", "Dokumente");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Dokument>("Dal.FK_DokumentPositionen", "Dokumente", value);
                }
            }
        }

        /// <summary>
        /// Resolves the related product through FK_PositionProdukt. This works the same way as
        /// Dokumente, and Value is null when no product is linked or loaded.
        /// </summary>
        [EdmRelationshipNavigationProperty("Dal", "FK_PositionProdukt", "Produkte")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public Produkt Produkte
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Produkt>("Dal.FK_PositionProdukt", "Produkte").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Produkt>("Dal.FK_PositionProdukt", "Produkte").Value = value;
            }
        }

        /// <summary>
        /// Like DokumenteReference: a null assignment is ignored and the current reference stays.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Produkt> ProdukteReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Produkt>("Dal.FK_PositionProdukt", "Produkte");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Produkt>("Dal.FK_PositionProdukt", "Produkte", value);
                }
            }
        }

        /// <summary>
        /// The four totals carry neither EdmScalarProperty nor DataMember. The model therefore does
        /// not store them, the data contract does not include them, and setting them reports no
        /// change. They stay null until RenewPreise fills them.
        /// </summary>
        public decimal? NettoGesamt { get; set; }
        public decimal? BruttoGesamt { get; set; }
        public decimal? UstGesamt { get; set; }
        public decimal? RabattGesamt { get; set; }

        /// <summary>
        /// Total price of the line, always the gross total, regardless of whether the price was
        /// entered net or gross.
        /// </summary>
        public decimal? GesamtPreis
        {
            get
            {
                return this.BruttoGesamt;
            }
        }

        /// <summary>
        /// Returns the unit price as it was entered, before discount: Brutto when IstPreisBrutto is
        /// true, otherwise Netto, which also covers null.
        /// </summary>
        public decimal? Preis
        {
            get
            {
                if (IstPreisBrutto.GetValueOrDefault(false))
                    //brutto
                    return Brutto;
                else
                    //netto
                    return Netto;
            }
        }


        /// <summary>
        /// Recalculates all derived values in place and returns the same instance so calls can be
        /// chained. Example in net mode: Netto 100, Ustprozent 0.19, Rabattprozent 0.1, Menge 3
        /// gives Brutto 119, Rabatt 10, Ustbetrag 17.1, RabattGesamt 30, UstGesamt 51.3,
        /// NettoGesamt 270 and BruttoGesamt 321.3. If the leading price is null, lifted decimal
        /// arithmetic carries null through every derived amount. Netto, Brutto, Rabatt and
        /// Ustbetrag are assigned through their setters, so a recalculation shows up as changes in
        /// the object context.
        /// </summary>
        public Position RenewPreise()
        {
            //neu rechnen -- beginn immer von netto
            if (this.IstPreisBrutto.GetValueOrDefault(false))
                //rueckrechnung auf netto
                this.Netto = this.Brutto / (1 + this.Ustprozent.GetValueOrDefault(0));
            else
                this.Brutto = this.Netto * (1 + this.Ustprozent.GetValueOrDefault(0));
            // Everything from here starts from Netto, which is why the branch above must settle it
            // first. The discount is taken per unit, from the undiscounted net price.
            this.Rabatt = this.Netto * this.Rabattprozent.GetValueOrDefault(0);
            // VAT is charged on the discounted net price: (100 - 10) * 0.19 = 17.1 per unit.
            this.Ustbetrag = (this.Netto - this.Rabatt) * this.Ustprozent.GetValueOrDefault(0);
            // Each per-unit amount is scaled by the quantity, with a missing quantity counting as
            // 1.
            this.RabattGesamt = this.Rabatt * this.Menge.GetValueOrDefault(1);
            this.UstGesamt = this.Ustbetrag * this.Menge.GetValueOrDefault(1);
            // The net total is the discounted unit price times the quantity, (100 - 10) * 3 = 270.
            this.NettoGesamt = (this.Netto - this.Rabatt) * this.Menge.GetValueOrDefault(1);
            // Unrounded gross total: 270 + 51.3 = 321.3.
            this.BruttoGesamt = this.NettoGesamt + this.UstGesamt;

            //runden
            this.RabattGesamt = Helpers.RoundTo2Decimal(this.RabattGesamt.GetValueOrDefault(0));
            // Rounding follows the side the price was entered on. That side's total is rounded
            // directly, and the other total is derived from it, so net plus VAT matches gross
            // exactly. UstGesamt is then set to the difference of the two rounded totals.
            if (this.IstPreisBrutto.GetValueOrDefault(false))
            {
                // Gross example: Brutto 10, Ustprozent 0.19, Menge 3 gives Netto 10 / 1.19 ≈
                // 8.4034. That yields UstGesamt ≈ 4.7899 and an unrounded BruttoGesamt close to
                // 30, which rounds to 30.00. A null gross total becomes 0 here.
                this.BruttoGesamt = Helpers.RoundTo2Decimal(this.BruttoGesamt.GetValueOrDefault(0));
                // Net total follows from the rounded gross total: 30.00 - 4.7899… rounds to 25.21,
                // so a gross-entered price keeps its exact gross sum.
                this.NettoGesamt = (this.BruttoGesamt - this.UstGesamt).RoundTo2Decimal();
            }
            else
            {
                // Net entry: the net total is rounded first, with null becoming 0, so the entered
                // net price determines the total.
                this.NettoGesamt = Helpers.RoundTo2Decimal(this.NettoGesamt.GetValueOrDefault(0));
                // The gross total is rebuilt from the rounded net total plus the unrounded VAT and
                // then rounded; in the example 270 + 51.3 gives 321.30.
                this.BruttoGesamt = (this.NettoGesamt + this.UstGesamt).RoundTo2Decimal();
            }
            this.UstGesamt = this.BruttoGesamt - this.NettoGesamt;
            // The same instance is returned, which allows calls like
            // item.RenewPreise().GesamtPreis.
            return this;
        }
    }
}
