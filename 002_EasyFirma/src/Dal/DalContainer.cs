/*
 * Entity Framework object context for the office program's data. Each instance opens a connection,
 * either named in the configuration, given as a connection string or supplied as an existing
 * EntityConnection, then turns on lazy loading and calls an optional partial hook. Nine typed
 * ObjectSet properties give query and insert access to the entity sets by their model names; each
 * is created on first read and cached in a private field. The AddTo methods insert through
 * AddObject with the set name spelled out. All sets share this one context, so entities read or
 * added through any of them are tracked together and written by a single SaveChanges call.
 */
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Data.EntityClient;
using System.Xml.Serialization;

[assembly: EdmSchemaAttribute()]
namespace EasyFirma.Dal
{
    #region Contexts
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public partial class DalContainer : ObjectContext
    {
        #region Constructors
    
        /// <summary>
        /// Initializes a new DalContainer object using the connection string found in the 'DalContainer' section of the application configuration file.
        /// </summary>
        public DalContainer() : 
                base("name=DalContainer", "DalContainer")
        {
            // The "name=DalContainer" form makes the base class look up the connection string of
            // that name in the application configuration, so a missing entry makes this
            // constructor throw. Lazy loading is switched on so that navigation properties such as
            // Buchung.Dokument load their target on first read while the entity is attached.
            this.ContextOptions.LazyLoadingEnabled = true;
            // Called last, after the options are set, so a partial implementation sees the
            // finished settings and may still change them; without an implementation the call does
            // nothing.
            OnContextCreated();
        }
    
        /// <summary>
        /// Initialize a new DalContainer object.
        /// </summary>
        public DalContainer(string connectionString) : 
                base(connectionString, "DalContainer")
        {
            // The string goes straight to the base class, so it may be a full entity connection
            // string or a "name=" reference. "DalContainer" is the default container name against
            // which unqualified set names such as "Kunden" are resolved.
            this.ContextOptions.LazyLoadingEnabled = true;
            OnContextCreated();
        }
    
        /// <summary>
        /// Initialize a new DalContainer object.
        /// </summary>
        public DalContainer(EntityConnection connection) : 
                base(connection, "DalContainer")
        {
            // Lets callers pass in an EntityConnection they already built; the same lazy-loading
            // setting is applied, so all three constructors yield contexts that behave alike.
            this.ContextOptions.LazyLoadingEnabled = true;
            OnContextCreated();
        }
        #endregion
    
        /// <summary>
        /// Optional extension point of this partial class; each constructor calls it exactly once,
        /// after setting options.
        /// </summary>
        partial void OnContextCreated();
    
        #region ObjectSet Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Dokument> Dokumente
        {
            get
            {
                // The set is created only on first read and then reused, so every read on the same
                // context returns the same ObjectSet instance.
                if ((_Dokumente == null))
                {
                    // The string must match the entity set name in the model exactly; a
                    // misspelling shows up only as an exception on the first read of this
                    // property.
                    _Dokumente = base.CreateObjectSet<Dokument>("Dokumente");
                }
                return _Dokumente;
            }
        }
        /// <summary>
        /// Cache for Dokumente; null until the property is first read.
        /// </summary>
        private ObjectSet<Dokument> _Dokumente;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Kunde> Kunden
        {
            get
            {
                if ((_Kunden == null))
                {
                    _Kunden = base.CreateObjectSet<Kunde>("Kunden");
                }
                return _Kunden;
            }
        }
        private ObjectSet<Kunde> _Kunden;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Position> Positionen
        {
            get
            {
                if ((_Positionen == null))
                {
                    _Positionen = base.CreateObjectSet<Position>("Positionen");
                }
                return _Positionen;
            }
        }
        private ObjectSet<Position> _Positionen;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Produkt> Produkte
        {
            get
            {
                if ((_Produkte == null))
                {
                    _Produkte = base.CreateObjectSet<Produkt>("Produkte");
                }
                return _Produkte;
            }
        }
        private ObjectSet<Produkt> _Produkte;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<DokText> DokTexte
        {
            get
            {
                if ((_DokTexte == null))
                {
                    _DokTexte = base.CreateObjectSet<DokText>("DokTexte");
                }
                return _DokTexte;
            }
        }
        private ObjectSet<DokText> _DokTexte;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Einstellung> Einstellungen
        {
            get
            {
                if ((_Einstellungen == null))
                {
                    _Einstellungen = base.CreateObjectSet<Einstellung>("Einstellungen");
                }
                return _Einstellungen;
            }
        }
        private ObjectSet<Einstellung> _Einstellungen;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Wiederholung> Wiederholungen
        {
            get
            {
                if ((_Wiederholungen == null))
                {
                    _Wiederholungen = base.CreateObjectSet<Wiederholung>("Wiederholungen");
                }
                return _Wiederholungen;
            }
        }
        private ObjectSet<Wiederholung> _Wiederholungen;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Einstellung2> Einstellungen2
        {
            get
            {
                if ((_Einstellungen2 == null))
                {
                    // The set name carries the digit, just as the property does, and must stay in
                    // step with the model's set name.
                    _Einstellungen2 = base.CreateObjectSet<Einstellung2>("Einstellungen2");
                }
                return _Einstellungen2;
            }
        }
        private ObjectSet<Einstellung2> _Einstellungen2;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Buchung> Buchungen
        {
            get
            {
                if ((_Buchungen == null))
                {
                    _Buchungen = base.CreateObjectSet<Buchung>("Buchungen");
                }
                return _Buchungen;
            }
        }
        private ObjectSet<Buchung> _Buchungen;
        #endregion
        #region AddTo Methods
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Dokumente EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDokumente(Dokument dokument)
        {
            // AddObject puts the entity into the Added state under the named set, and nothing
            // reaches the database until SaveChanges. Entities that the added Dokument already
            // references and that the context does not yet track are added along with it, because
            // Entity Framework adds the whole reachable graph.
            base.AddObject("Dokumente", dokument);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Kunden EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToKunden(Kunde kunde)
        {
            base.AddObject("Kunden", kunde);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Positionen EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToPositionen(Position position)
        {
            base.AddObject("Positionen", position);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Produkte EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToProdukte(Produkt produkt)
        {
            base.AddObject("Produkte", produkt);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the DokTexte EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDokTexte(DokText dokText)
        {
            base.AddObject("DokTexte", dokText);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Einstellungen EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToEinstellungen(Einstellung einstellung)
        {
            base.AddObject("Einstellungen", einstellung);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Wiederholungen EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToWiederholungen(Wiederholung wiederholung)
        {
            base.AddObject("Wiederholungen", wiederholung);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Einstellungen2 EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToEinstellungen2(Einstellung2 einstellung2)
        {
            base.AddObject("Einstellungen2", einstellung2);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Buchungen EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToBuchungen(Buchung buchung)
        {
            // A Buchung whose Dokument is set to an untracked Dokument brings that Dokument into
            // the context in the Added state as well.
            base.AddObject("Buchungen", buchung);
        }
        #endregion
    }

    #endregion
}
