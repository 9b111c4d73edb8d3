#pragma warning disable 1591
#pragma warning disable 1573

namespace EasyFirma.Dal
{
    using System;
    using System.Collections.Generic;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Diagnostics;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using EasyFirma.Konfig;

    #region Kunde

    [Serializable]
    [EdmEntityTypeAttribute(NamespaceName="Dal", Name="Kunde")]
    [DataContract(IsReference=true)]
    [DebuggerDisplay("{Nummer} {Bezeichnung}")]
    public class Kunde : EntityObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new Kunde object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        /// <param name="registerdatum">Initial value of the Registerdatum property.</param>
        public static Kunde CreateKunde(global::System.Guid id, global::System.DateTime registerdatum)
        {
            return new Kunde() { ID = id, Registerdatum = registerdatum };
        }

        #endregion

        #region Primitive Properties

        private Guid _ID;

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
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }

        private string _Typ;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Typ
        {
            get
            {
                return _Typ;
            }
            set
            {
                ReportPropertyChanging("Typ");
                _Typ = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Typ");
            }
        }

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
                ReportPropertyChanging("Nummer");
                _Nummer = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Nummer");
            }
        }

        private string _Anrede;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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

        private string _Email;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Email
        {
            get
            {
                return _Email;
            }
            set
            {
                ReportPropertyChanging("Email");
                _Email = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Email");
            }
        }

        private string _Email2;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Email2
        {
            get
            {
                return _Email2;
            }
            set
            {
                ReportPropertyChanging("Email2");
                _Email2 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Email2");
            }
        }

        private string _Homepage;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Homepage
        {
            get
            {
                return _Homepage;
            }
            set
            {
                ReportPropertyChanging("Homepage");
                _Homepage = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Homepage");
            }
        }

        private string _Telefon;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Telefon
        {
            get
            {
                return _Telefon;
            }
            set
            {
                ReportPropertyChanging("Telefon");
                _Telefon = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Telefon");
            }
        }

        private string _Mobil;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Mobil
        {
            get
            {
                return _Mobil;
            }
            set
            {
                ReportPropertyChanging("Mobil");
                _Mobil = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Mobil");
            }
        }

        private string _Fax;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Fax
        {
            get
            {
                return _Fax;
            }
            set
            {
                ReportPropertyChanging("Fax");
                _Fax = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Fax");
            }
        }

        private string _Uid;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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

        private Nullable<decimal> _MwstProzent;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Decimal> MwstProzent
        {
            get
            {
                return _MwstProzent;
            }
            set
            {
                ReportPropertyChanging("MwstProzent");
                _MwstProzent = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MwstProzent");
            }
        }

        private Nullable<decimal> _RabattProzent;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Decimal> RabattProzent
        {
            get
            {
                return _RabattProzent;
            }
            set
            {
                ReportPropertyChanging("RabattProzent");
                _RabattProzent = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RabattProzent");
            }
        }

        private Nullable<bool> _VerrechneMwst;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Boolean> VerrechneMwst
        {
            get
            {
                return _VerrechneMwst;
            }
            set
            {
                ReportPropertyChanging("VerrechneMwst");
                _VerrechneMwst = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("VerrechneMwst");
            }
        }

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
        
        private string _Ansprechpartner;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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

     
        private string _AdrStrasse;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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

        private string _LiefStrasse;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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

        private string _Zahlungsbedingungen;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Zahlungsbedingungen
        {
            get
            {
                return _Zahlungsbedingungen;
            }
            set
            {
                ReportPropertyChanging("Zahlungsbedingungen");
                _Zahlungsbedingungen = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Zahlungsbedingungen");
            }
        }

        
        private string _Lieferbedingungen;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Lieferbedingungen
        {
            get
            {
                return _Lieferbedingungen;
            }
            set
            {
                ReportPropertyChanging("Lieferbedingungen");
                _Lieferbedingungen = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Lieferbedingungen");
            }
        }

        private string _Firma;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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

        private Nullable<bool> _LiefIstAdr;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Boolean> LiefIstAdr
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
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
            }
        }

        private string _Gruppe;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Gruppe
        {
            get
            {
                return _Gruppe;
            }
            set
            {
                ReportPropertyChanging("Gruppe");
                _Gruppe = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Gruppe");
            }
        }

        private string _Steuernummer;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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

        private string _Abteilung;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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

        private Nullable<decimal> _Zahl1;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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

        private string _Zahlungsziel;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Zahlungsziel
        {
            get
            {
                return _Zahlungsziel;
            }
            set
            {
                ReportPropertyChanging("Zahlungsziel");
                _Zahlungsziel = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Zahlungsziel");
            }
        }

        private string _Iban;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Iban
        {
            get
            {
                return _Iban;
            }
            set
            {
                ReportPropertyChanging("Iban");
                _Iban = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Iban");
            }
        }

        private string _Bic;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Bic
        {
            get
            {
                return _Bic;
            }
            set
            {
                ReportPropertyChanging("Bic");
                _Bic = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Bic");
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
        [EdmRelationshipNavigationPropertyAttribute("Dal", "FK_KundeDokument", "Dokumente")]
        public EntityCollection<Dokument> Dokumente
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<EasyFirma.Dal.Dokument>("Dal.FK_KundeDokument", "Dokumente");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<EasyFirma.Dal.Dokument>("Dal.FK_KundeDokument", "Dokumente", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationPropertyAttribute("Dal", "ProduktKunde", "Produkt")]
        public EntityCollection<Produkt> Produkte
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<EasyFirma.Dal.Produkt>("Dal.ProduktKunde", "Produkt");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<EasyFirma.Dal.Produkt>("Dal.ProduktKunde", "Produkt", value);
                }
            }
        }

        #endregion

        #region Helper Properties

        public int SortId { get; set; }

        public string Bezeichnung => ("" + Typ) == Enum.GetName(typeof(KundenTyp), KundenTyp.Firma) ||
                                     ("" + Typ) == Enum.GetName(typeof(KundenTyp), KundenTyp.FirmaLieferant)
                                             ? Firma
                                             : AnredeTitleName;

        public string AdresseGesamt => Helpers.FormatAdresse(AdrStrasse,AdrPlz,AdrOrt,AdrPostfach,AdrLand).CleanUp();

        public string LiefAdresseGesamt => Helpers.FormatAdresse(LiefStrasse, LiefPlz, LiefOrt, LiefPostfach, LiefLand).CleanUp();
        
        public string AnredeTitleName => Helpers.FormatAnredeTitelName(Anrede, Vorname, Nachname, Titel).CleanUp();
        public string TitleName => Helpers.FormatTitelName(Vorname, Nachname, Titel).CleanUp();

        public bool IstLieferant => ("" + Typ).Contains(Enum.GetName(typeof(KundenTyp), KundenTyp.FirmaLieferant)) ||
                                    ("" + Typ).Contains(Enum.GetName(typeof(KundenTyp), KundenTyp.PrivatLieferant));

        public bool? KeineUSt => VerrechneMwst == null ? (bool?)null : !VerrechneMwst.GetValueOrDefault();

        #endregion
    }
    #endregion
}
#pragma warning restore 1591
#pragma warning restore 1573
