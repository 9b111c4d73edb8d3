/*
 * Entity class for a stored document text, made of a Guid key, two required integer type codes,
 * the text itself, a display name and an optional Standard flag. The factory requires the key and
 * both type codes because their columns are declared non-nullable, while Text, Name and Standard
 * may stay null. Setters follow the same hook-and-notify sequence as the other entities, and only
 * the key setter skips equal values.
 */
namespace EasyFirma.Dal
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="Dal", Name="DokText")]
    public partial class DokText : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new DokText object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        /// <param name="dokumentTyp">Initial value of the DokumentTyp property.</param>
        /// <param name="textTyp">Initial value of the TextTyp property.</param>
        public static DokText CreateDokText(global::System.Guid id, global::System.Int32 dokumentTyp, global::System.Int32 textTyp)
        {
            // Int32 fields start at 0, so without these assignments both type columns would hold
            // 0; the factory makes callers supply them.
            DokText dokText = new DokText();
            dokText.ID = id;
            dokText.DokumentTyp = dokumentTyp;
            dokText.TextTyp = textTyp;
            return dokText;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Guid ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // An unchanged key produces no notices and no hook calls; every other setter here
                // reports on each assignment.
                if (_ID != value)
                {
                    OnIDChanging(value);
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                    OnIDChanged();
                }
            }
        }
        private global::System.Guid _ID;
        partial void OnIDChanging(global::System.Guid value);
        partial void OnIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 DokumentTyp
        {
            get
            {
                return _DokumentTyp;
            }
            set
            {
                // Neither type-code setter checks equality or range, so the same code assigned
                // again still raises notices, and any Int32, negative values included, is
                // accepted.
                OnDokumentTypChanging(value);
                ReportPropertyChanging("DokumentTyp");
                _DokumentTyp = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DokumentTyp");
                OnDokumentTypChanged();
            }
        }
        private global::System.Int32 _DokumentTyp;
        partial void OnDokumentTypChanging(global::System.Int32 value);
        partial void OnDokumentTypChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 TextTyp
        {
            get
            {
                return _TextTyp;
            }
            set
            {
                OnTextTypChanging(value);
                ReportPropertyChanging("TextTyp");
                _TextTyp = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TextTyp");
                OnTextTypChanged();
            }
        }
        private global::System.Int32 _TextTyp;
        partial void OnTextTypChanging(global::System.Int32 value);
        partial void OnTextTypChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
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
                // The true argument to SetValidValue allows null, and the string is stored without
                // trimming or length check.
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
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // Name is set independently of Text, and nothing in this class keeps it unique
                // among DokText rows.
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Boolean> Standard
        {
            get
            {
                return _Standard;
            }
            set
            {
                OnStandardChanging(value);
                ReportPropertyChanging("Standard");
                // Standard has three states: true, false and null. A test such as Standard == true
                // treats null the same as false.
                _Standard = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Standard");
                OnStandardChanged();
            }
        }
        private Nullable<global::System.Boolean> _Standard;
        partial void OnStandardChanging(Nullable<global::System.Boolean> value);
        partial void OnStandardChanged();

        #endregion
    }
}
