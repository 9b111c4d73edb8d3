using System;

namespace EasyFirma.Dal {
    #region Entities
    
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Dal", Name="Einstellung")]
    [global::System.Serializable()]
    public class Einstellung : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new Einstellung object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        public static Einstellung CreateEinstellung(global::System.Guid id)
        {
            Einstellung einstellung = new Einstellung();
            einstellung.ID = id;
            return einstellung;
        }

        #endregion
        #region Primitive Properties
        
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid ID
        {
            get
            {
                return _ID;
            }
            set
            {
                if (_ID != value)
                {
                    this.ReportPropertyChanging("ID");
                    _ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ID");
                }
            }
        }
        private global::System.Guid _ID;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<decimal> Mwst1
        {
            get
            {
                return _Mwst1;
            }
            set
            {
                this.ReportPropertyChanging("Mwst1");
                _Mwst1 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Mwst1");
            }
        }
        private Nullable<decimal> _Mwst1;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<decimal> Mwst2
        {
            get
            {
                return _Mwst2;
            }
            set
            {
                this.ReportPropertyChanging("Mwst2");
                _Mwst2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Mwst2");
            }
        }
        private Nullable<decimal> _Mwst2;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<decimal> Mwst3
        {
            get
            {
                return _Mwst3;
            }
            set
            {
                this.ReportPropertyChanging("Mwst3");
                _Mwst3 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Mwst3");
            }
        }
        private Nullable<decimal> _Mwst3;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string KundenFeld1
        {
            get
            {
                return _KundenFeld1;
            }
            set
            {
                this.ReportPropertyChanging("KundenFeld1");
                _KundenFeld1 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("KundenFeld1");
            }
        }
        private string _KundenFeld1;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string KundenFeld2
        {
            get
            {
                return _KundenFeld2;
            }
            set
            {
                this.ReportPropertyChanging("KundenFeld2");
                _KundenFeld2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("KundenFeld2");
            }
        }
        private string _KundenFeld2;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string KundenFeld3
        {
            get
            {
                return _KundenFeld3;
            }
            set
            {
                this.ReportPropertyChanging("KundenFeld3");
                _KundenFeld3 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("KundenFeld3");
            }
        }
        private string _KundenFeld3;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string KundenFeld4
        {
            get
            {
                return _KundenFeld4;
            }
            set
            {
                this.ReportPropertyChanging("KundenFeld4");
                _KundenFeld4 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("KundenFeld4");
            }
        }
        private string _KundenFeld4;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string KundenFeld5
        {
            get
            {
                return _KundenFeld5;
            }
            set
            {
                this.ReportPropertyChanging("KundenFeld5");
                _KundenFeld5 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("KundenFeld5");
            }
        }
        private string _KundenFeld5;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProdukteFeld1
        {
            get
            {
                return _ProdukteFeld1;
            }
            set
            {
                this.ReportPropertyChanging("ProdukteFeld1");
                _ProdukteFeld1 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ProdukteFeld1");
            }
        }
        private string _ProdukteFeld1;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProdukteFeld2
        {
            get
            {
                return _ProdukteFeld2;
            }
            set
            {
                this.ReportPropertyChanging("ProdukteFeld2");
                _ProdukteFeld2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ProdukteFeld2");
            }
        }
        private string _ProdukteFeld2;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProdukteFeld3
        {
            get
            {
                return _ProdukteFeld3;
            }
            set
            {
                this.ReportPropertyChanging("ProdukteFeld3");
                _ProdukteFeld3 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ProdukteFeld3");
            }
        }
        private string _ProdukteFeld3;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProdukteFeld4
        {
            get
            {
                return _ProdukteFeld4;
            }
            set
            {
                this.ReportPropertyChanging("ProdukteFeld4");
                _ProdukteFeld4 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ProdukteFeld4");
            }
        }
        private string _ProdukteFeld4;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProdukteFeld5
        {
            get
            {
                return _ProdukteFeld5;
            }
            set
            {
                this.ReportPropertyChanging("ProdukteFeld5");
                _ProdukteFeld5 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ProdukteFeld5");
            }
        }
        private string _ProdukteFeld5;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Kopfzeile
        {
            get
            {
                return _Kopfzeile;
            }
            set
            {
                this.ReportPropertyChanging("Kopfzeile");
                _Kopfzeile = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Kopfzeile");
            }
        }
        private string _Kopfzeile;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Fusszeile
        {
            get
            {
                return _Fusszeile;
            }
            set
            {
                this.ReportPropertyChanging("Fusszeile");
                _Fusszeile = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Fusszeile");
            }
        }
        private string _Fusszeile;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Logo
        {
            get
            {
                return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(_Logo);
            }
            set
            {
                this.ReportPropertyChanging("Logo");
                _Logo = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Logo");
            }
        }
        private byte[] _Logo;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Absender
        {
            get
            {
                return _Absender;
            }
            set
            {
                this.ReportPropertyChanging("Absender");
                _Absender = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Absender");
            }
        }
        private string _Absender;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Waehrung
        {
            get
            {
                return _Waehrung;
            }
            set
            {
                this.ReportPropertyChanging("Waehrung");
                _Waehrung = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Waehrung");
            }
        }
        private string _Waehrung;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> Nachkommastellen
        {
            get
            {
                return _Nachkommastellen;
            }
            set
            {
                this.ReportPropertyChanging("Nachkommastellen");
                _Nachkommastellen = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Nachkommastellen");
            }
        }
        private Nullable<int> _Nachkommastellen;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> VerrechneMwst
        {
            get
            {
                return _VerrechneMwst;
            }
            set
            {
                this.ReportPropertyChanging("VerrechneMwst");
                _VerrechneMwst = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("VerrechneMwst");
            }
        }
        private Nullable<bool> _VerrechneMwst;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> PreiseSindBrutto
        {
            get
            {
                return _PreiseSindBrutto;
            }
            set
            {
                this.ReportPropertyChanging("PreiseSindBrutto");
                _PreiseSindBrutto = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PreiseSindBrutto");
            }
        }
        private Nullable<bool> _PreiseSindBrutto;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Angebottext
        {
            get
            {
                return _Angebottext;
            }
            set
            {
                this.ReportPropertyChanging("Angebottext");
                _Angebottext = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Angebottext");
            }
        }
        private string _Angebottext;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Rechnungtext
        {
            get
            {
                return _Rechnungtext;
            }
            set
            {
                this.ReportPropertyChanging("Rechnungtext");
                _Rechnungtext = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Rechnungtext");
            }
        }
        private string _Rechnungtext;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Auftragtext
        {
            get
            {
                return _Auftragtext;
            }
            set
            {
                this.ReportPropertyChanging("Auftragtext");
                _Auftragtext = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Auftragtext");
            }
        }
        private string _Auftragtext;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Lieferscheintext
        {
            get
            {
                return _Lieferscheintext;
            }
            set
            {
                this.ReportPropertyChanging("Lieferscheintext");
                _Lieferscheintext = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Lieferscheintext");
            }
        }
        private string _Lieferscheintext;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Gutschrifttext
        {
            get
            {
                return _Gutschrifttext;
            }
            set
            {
                this.ReportPropertyChanging("Gutschrifttext");
                _Gutschrifttext = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Gutschrifttext");
            }
        }
        private string _Gutschrifttext;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> Angebotnummer
        {
            get
            {
                return _Angebotnummer;
            }
            set
            {
                this.ReportPropertyChanging("Angebotnummer");
                _Angebotnummer = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Angebotnummer");
            }
        }
        private Nullable<int> _Angebotnummer;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> Rechnungnummer
        {
            get
            {
                return _Rechnungnummer;
            }
            set
            {
                this.ReportPropertyChanging("Rechnungnummer");
                _Rechnungnummer = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Rechnungnummer");
            }
        }
        private Nullable<int> _Rechnungnummer;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> Auftragnummer
        {
            get
            {
                return _Auftragnummer;
            }
            set
            {
                this.ReportPropertyChanging("Auftragnummer");
                _Auftragnummer = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Auftragnummer");
            }
        }
        private Nullable<int> _Auftragnummer;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> Lieferscheinnummer
        {
            get
            {
                return _Lieferscheinnummer;
            }
            set
            {
                this.ReportPropertyChanging("Lieferscheinnummer");
                _Lieferscheinnummer = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Lieferscheinnummer");
            }
        }
        private Nullable<int> _Lieferscheinnummer;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> Gutschriftnummer
        {
            get
            {
                return _Gutschriftnummer;
            }
            set
            {
                this.ReportPropertyChanging("Gutschriftnummer");
                _Gutschriftnummer = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Gutschriftnummer");
            }
        }
        private Nullable<int> _Gutschriftnummer;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> StandardMwst
        {
            get
            {
                return _StandardMwst;
            }
            set
            {
                this.ReportPropertyChanging("StandardMwst");
                _StandardMwst = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("StandardMwst");
            }
        }
        private Nullable<int> _StandardMwst;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Kundentext
        {
            get
            {
                return _Kundentext;
            }
            set
            {
                this.ReportPropertyChanging("Kundentext");
                _Kundentext = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Kundentext");
            }
        }
        private string _Kundentext;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> Kundennummer
        {
            get
            {
                return _Kundennummer;
            }
            set
            {
                this.ReportPropertyChanging("Kundennummer");
                _Kundennummer = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Kundennummer");
            }
        }
        private Nullable<int> _Kundennummer;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Produkttext
        {
            get
            {
                return _Produkttext;
            }
            set
            {
                this.ReportPropertyChanging("Produkttext");
                _Produkttext = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Produkttext");
            }
        }
        private string _Produkttext;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> Produktnummer
        {
            get
            {
                return _Produktnummer;
            }
            set
            {
                this.ReportPropertyChanging("Produktnummer");
                _Produktnummer = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Produktnummer");
            }
        }
        private Nullable<int> _Produktnummer;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AngebotVorlagePfad
        {
            get
            {
                return _AngebotVorlagePfad;
            }
            set
            {
                this.ReportPropertyChanging("AngebotVorlagePfad");
                _AngebotVorlagePfad = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("AngebotVorlagePfad");
            }
        }
        private string _AngebotVorlagePfad;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string RechnungVorlagePfad
        {
            get
            {
                return _RechnungVorlagePfad;
            }
            set
            {
                this.ReportPropertyChanging("RechnungVorlagePfad");
                _RechnungVorlagePfad = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("RechnungVorlagePfad");
            }
        }
        private string _RechnungVorlagePfad;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AuftragVorlagePfad
        {
            get
            {
                return _AuftragVorlagePfad;
            }
            set
            {
                this.ReportPropertyChanging("AuftragVorlagePfad");
                _AuftragVorlagePfad = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("AuftragVorlagePfad");
            }
        }
        private string _AuftragVorlagePfad;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LieferscheinVorlagePfad
        {
            get
            {
                return _LieferscheinVorlagePfad;
            }
            set
            {
                this.ReportPropertyChanging("LieferscheinVorlagePfad");
                _LieferscheinVorlagePfad = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("LieferscheinVorlagePfad");
            }
        }
        private string _LieferscheinVorlagePfad;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string GutschriftVorlagePfad
        {
            get
            {
                return _GutschriftVorlagePfad;
            }
            set
            {
                this.ReportPropertyChanging("GutschriftVorlagePfad");
                _GutschriftVorlagePfad = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("GutschriftVorlagePfad");
            }
        }
        private string _GutschriftVorlagePfad;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string KundenVorlagePfad
        {
            get
            {
                return _KundenVorlagePfad;
            }
            set
            {
                this.ReportPropertyChanging("KundenVorlagePfad");
                _KundenVorlagePfad = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("KundenVorlagePfad");
            }
        }
        private string _KundenVorlagePfad;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProduktVorlagePfad
        {
            get
            {
                return _ProduktVorlagePfad;
            }
            set
            {
                this.ReportPropertyChanging("ProduktVorlagePfad");
                _ProduktVorlagePfad = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ProduktVorlagePfad");
            }
        }
        private string _ProduktVorlagePfad;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DokumenteFeld1
        {
            get
            {
                return _DokumenteFeld1;
            }
            set
            {
                this.ReportPropertyChanging("DokumenteFeld1");
                _DokumenteFeld1 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("DokumenteFeld1");
            }
        }
        private string _DokumenteFeld1;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DokumenteFeld2
        {
            get
            {
                return _DokumenteFeld2;
            }
            set
            {
                this.ReportPropertyChanging("DokumenteFeld2");
                _DokumenteFeld2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("DokumenteFeld2");
            }
        }
        private string _DokumenteFeld2;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DokumenteFeld3
        {
            get
            {
                return _DokumenteFeld3;
            }
            set
            {
                this.ReportPropertyChanging("DokumenteFeld3");
                _DokumenteFeld3 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("DokumenteFeld3");
            }
        }
        private string _DokumenteFeld3;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DokumenteFeld4
        {
            get
            {
                return _DokumenteFeld4;
            }
            set
            {
                this.ReportPropertyChanging("DokumenteFeld4");
                _DokumenteFeld4 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("DokumenteFeld4");
            }
        }
        private string _DokumenteFeld4;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DokumenteFeld5
        {
            get
            {
                return _DokumenteFeld5;
            }
            set
            {
                this.ReportPropertyChanging("DokumenteFeld5");
                _DokumenteFeld5 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("DokumenteFeld5");
            }
        }
        private string _DokumenteFeld5;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DokumentZahl1
        {
            get
            {
                return _DokumentZahl1;
            }
            set
            {
                this.ReportPropertyChanging("DokumentZahl1");
                _DokumentZahl1 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("DokumentZahl1");
            }
        }
        private string _DokumentZahl1;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DokumentZahl2
        {
            get
            {
                return _DokumentZahl2;
            }
            set
            {
                this.ReportPropertyChanging("DokumentZahl2");
                _DokumentZahl2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("DokumentZahl2");
            }
        }
        private string _DokumentZahl2;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DokumentZahl3
        {
            get
            {
                return _DokumentZahl3;
            }
            set
            {
                this.ReportPropertyChanging("DokumentZahl3");
                _DokumentZahl3 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("DokumentZahl3");
            }
        }
        private string _DokumentZahl3;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DokumentZahl4
        {
            get
            {
                return _DokumentZahl4;
            }
            set
            {
                this.ReportPropertyChanging("DokumentZahl4");
                _DokumentZahl4 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("DokumentZahl4");
            }
        }
        private string _DokumentZahl4;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DokumentZahl5
        {
            get
            {
                return _DokumentZahl5;
            }
            set
            {
                this.ReportPropertyChanging("DokumentZahl5");
                _DokumentZahl5 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("DokumentZahl5");
            }
        }
        private string _DokumentZahl5;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string KundeZahl1
        {
            get
            {
                return _KundeZahl1;
            }
            set
            {
                this.ReportPropertyChanging("KundeZahl1");
                _KundeZahl1 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("KundeZahl1");
            }
        }
        private string _KundeZahl1;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string KundeZahl2
        {
            get
            {
                return _KundeZahl2;
            }
            set
            {
                this.ReportPropertyChanging("KundeZahl2");
                _KundeZahl2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("KundeZahl2");
            }
        }
        private string _KundeZahl2;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string KundeZahl3
        {
            get
            {
                return _KundeZahl3;
            }
            set
            {
                this.ReportPropertyChanging("KundeZahl3");
                _KundeZahl3 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("KundeZahl3");
            }
        }
        private string _KundeZahl3;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string KundeZahl4
        {
            get
            {
                return _KundeZahl4;
            }
            set
            {
                this.ReportPropertyChanging("KundeZahl4");
                _KundeZahl4 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("KundeZahl4");
            }
        }
        private string _KundeZahl4;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string KundeZahl5
        {
            get
            {
                return _KundeZahl5;
            }
            set
            {
                this.ReportPropertyChanging("KundeZahl5");
                _KundeZahl5 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("KundeZahl5");
            }
        }
        private string _KundeZahl5;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProduktZahl1
        {
            get
            {
                return _ProduktZahl1;
            }
            set
            {
                this.ReportPropertyChanging("ProduktZahl1");
                _ProduktZahl1 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ProduktZahl1");
            }
        }
        private string _ProduktZahl1;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProduktZahl2
        {
            get
            {
                return _ProduktZahl2;
            }
            set
            {
                this.ReportPropertyChanging("ProduktZahl2");
                _ProduktZahl2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ProduktZahl2");
            }
        }
        private string _ProduktZahl2;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProduktZahl3
        {
            get
            {
                return _ProduktZahl3;
            }
            set
            {
                this.ReportPropertyChanging("ProduktZahl3");
                _ProduktZahl3 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ProduktZahl3");
            }
        }
        private string _ProduktZahl3;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProduktZahl4
        {
            get
            {
                return _ProduktZahl4;
            }
            set
            {
                this.ReportPropertyChanging("ProduktZahl4");
                _ProduktZahl4 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ProduktZahl4");
            }
        }
        private string _ProduktZahl4;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProduktZahl5
        {
            get
            {
                return _ProduktZahl5;
            }
            set
            {
                this.ReportPropertyChanging("ProduktZahl5");
                _ProduktZahl5 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ProduktZahl5");
            }
        }
        private string _ProduktZahl5;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> StartedFirstTime
        {
            get
            {
                return _StartedFirstTime;
            }
            set
            {
                this.ReportPropertyChanging("StartedFirstTime");
                _StartedFirstTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("StartedFirstTime");
            }
        }
        private Nullable<bool> _StartedFirstTime;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> CopyBetreff
        {
            get
            {
                return _CopyBetreff;
            }
            set
            {
                this.ReportPropertyChanging("CopyBetreff");
                _CopyBetreff = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CopyBetreff");
            }
        }
        private Nullable<bool> _CopyBetreff;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> CopyTexte
        {
            get
            {
                return _CopyTexte;
            }
            set
            {
                this.ReportPropertyChanging("CopyTexte");
                _CopyTexte = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CopyTexte");
            }
        }
        private Nullable<bool> _CopyTexte;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> NotShowCopyWindow
        {
            get
            {
                return _NotShowCopyWindow;
            }
            set
            {
                this.ReportPropertyChanging("NotShowCopyWindow");
                _NotShowCopyWindow = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("NotShowCopyWindow");
            }
        }
        private Nullable<bool> _NotShowCopyWindow;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> CopyZusammenfassen
        {
            get
            {
                return _CopyZusammenfassen;
            }
            set
            {
                this.ReportPropertyChanging("CopyZusammenfassen");
                _CopyZusammenfassen = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CopyZusammenfassen");
            }
        }
        private Nullable<bool> _CopyZusammenfassen;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> MailPersoenlicheAnrede
        {
            get
            {
                return _MailPersoenlicheAnrede;
            }
            set
            {
                this.ReportPropertyChanging("MailPersoenlicheAnrede");
                _MailPersoenlicheAnrede = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("MailPersoenlicheAnrede");
            }
        }
        private Nullable<bool> _MailPersoenlicheAnrede;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FontName
        {
            get
            {
                return _FontName;
            }
            set
            {
                this.ReportPropertyChanging("FontName");
                _FontName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("FontName");
            }
        }
        private string _FontName;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AnredeMann
        {
            get
            {
                return _AnredeMann;
            }
            set
            {
                this.ReportPropertyChanging("AnredeMann");
                _AnredeMann = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("AnredeMann");
            }
        }
        private string _AnredeMann;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AnredeFrau
        {
            get
            {
                return _AnredeFrau;
            }
            set
            {
                this.ReportPropertyChanging("AnredeFrau");
                _AnredeFrau = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("AnredeFrau");
            }
        }
        private string _AnredeFrau;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AnredeDefault
        {
            get
            {
                return _AnredeDefault;
            }
            set
            {
                this.ReportPropertyChanging("AnredeDefault");
                _AnredeDefault = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("AnredeDefault");
            }
        }
        private string _AnredeDefault;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> FontSize
        {
            get
            {
                return _FontSize;
            }
            set
            {
                this.ReportPropertyChanging("FontSize");
                _FontSize = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("FontSize");
            }
        }
        private Nullable<int> _FontSize;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> UsesLagerDefault
        {
            get
            {
                return _UsesLagerDefault;
            }
            set
            {
                this.ReportPropertyChanging("UsesLagerDefault");
                _UsesLagerDefault = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("UsesLagerDefault");
            }
        }
        private Nullable<bool> _UsesLagerDefault;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<decimal> BestandDefault
        {
            get
            {
                return _BestandDefault;
            }
            set
            {
                this.ReportPropertyChanging("BestandDefault");
                _BestandDefault = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("BestandDefault");
            }
        }
        private Nullable<decimal> _BestandDefault;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<decimal> MaximalbestandDefault
        {
            get
            {
                return _MaximalbestandDefault;
            }
            set
            {
                this.ReportPropertyChanging("MaximalbestandDefault");
                _MaximalbestandDefault = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("MaximalbestandDefault");
            }
        }
        private Nullable<decimal> _MaximalbestandDefault;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<decimal> MinimalbestandDefault
        {
            get
            {
                return _MinimalbestandDefault;
            }
            set
            {
                this.ReportPropertyChanging("MinimalbestandDefault");
                _MinimalbestandDefault = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("MinimalbestandDefault");
            }
        }
        private Nullable<decimal> _MinimalbestandDefault;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> LagerAngebot
        {
            get
            {
                return _LagerAngebot;
            }
            set
            {
                this.ReportPropertyChanging("LagerAngebot");
                _LagerAngebot = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LagerAngebot");
            }
        }
        private Nullable<bool> _LagerAngebot;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> LagerRechnung
        {
            get
            {
                return _LagerRechnung;
            }
            set
            {
                this.ReportPropertyChanging("LagerRechnung");
                _LagerRechnung = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LagerRechnung");
            }
        }
        private Nullable<bool> _LagerRechnung;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> LagerAuftrag
        {
            get
            {
                return _LagerAuftrag;
            }
            set
            {
                this.ReportPropertyChanging("LagerAuftrag");
                _LagerAuftrag = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LagerAuftrag");
            }
        }
        private Nullable<bool> _LagerAuftrag;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> LagerGutschrift
        {
            get
            {
                return _LagerGutschrift;
            }
            set
            {
                this.ReportPropertyChanging("LagerGutschrift");
                _LagerGutschrift = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LagerGutschrift");
            }
        }
        private Nullable<bool> _LagerGutschrift;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> LagerLieferschein
        {
            get
            {
                return _LagerLieferschein;
            }
            set
            {
                this.ReportPropertyChanging("LagerLieferschein");
                _LagerLieferschein = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LagerLieferschein");
            }
        }
        private Nullable<bool> _LagerLieferschein;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> MengeNachkommastellen
        {
            get
            {
                return _MengeNachkommastellen;
            }
            set
            {
                this.ReportPropertyChanging("MengeNachkommastellen");
                _MengeNachkommastellen = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("MengeNachkommastellen");
            }
        }
        private Nullable<int> _MengeNachkommastellen;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> ShowStatistikBruttoPreise
        {
            get
            {
                return _ShowStatistikBruttoPreise;
            }
            set
            {
                this.ReportPropertyChanging("ShowStatistikBruttoPreise");
                _ShowStatistikBruttoPreise = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ShowStatistikBruttoPreise");
            }
        }
        private Nullable<bool> _ShowStatistikBruttoPreise;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Kultur
        {
            get
            {
                return _Kultur;
            }
            set
            {
                this.ReportPropertyChanging("Kultur");
                _Kultur = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Kultur");
            }
        }
        private string _Kultur;
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LandRichtigAdr
        {
            get
            {
                return _LandRichtigAdr;
            }
            set
            {
                this.ReportPropertyChanging("LandRichtigAdr");
                _LandRichtigAdr = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("LandRichtigAdr");
            }
        }
        private string _LandRichtigAdr;

        #endregion


        public string PreisMask
        {
            get { return string.Format("n{0}", Nachkommastellen); }
        }

        public string MengeMask
        {
            get { return string.Format("n{0}", MengeNachkommastellen); }
        }
    }

    #endregion
    
}
