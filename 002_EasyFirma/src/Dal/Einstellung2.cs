/*
 * Entity class for one name/value setting, in the style of the other model classes. EinstellungCache
 * keeps every setting that has no column of its own in the Einstellung row here, one row a name,
 * with the value as text.
 */
#pragma warning disable 1591
#pragma warning disable 1573

namespace EasyFirma.Dal
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    #region Einstellung2

    [Serializable]
    [EdmEntityTypeAttribute(NamespaceName="Dal", Name="Einstellung2")]
    [DataContract(IsReference=true)]
    public class Einstellung2 : EntityObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new Einstellung2 object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        public static Einstellung2 CreateEinstellung2(global::System.Guid id)
        {
            return new Einstellung2() { ID = id };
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
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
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

        private string _Value;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                ReportPropertyChanging("Value");
                _Value = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Value");
            }
        }

        private Nullable<int> _SortOrder;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<global::System.Int32> SortOrder
        {
            get
            {
                return _SortOrder;
            }
            set
            {
                ReportPropertyChanging("SortOrder");
                _SortOrder = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SortOrder");
            }
        }

        #endregion
    }
    #endregion
}
#pragma warning restore 1591
#pragma warning restore 1573
