/*
 * Holds the program's settings and reference data in static fields that the whole application
 * shares. On first access, or whenever Refresh runs, it loads one settings row and the list of
 * name/value settings rows. The same load fills the lists of Produkt, Kunde, Dokument, Position,
 * Wiederholung, DokText and Buchung entities. Typed properties read either the settings row or a
 * name/value entry, and a queued edit takes precedence over the loaded value. Setters only queue
 * edits; Save writes them and then reloads everything. The Get methods turn entity lists into
 * sorted, de-duplicated string lists for input fields, most of them led by one empty entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace EasyFirma.Konfig
{
    public static class EinstellungCache
    {
        /// <summary>
        /// The single settings row in use. It stays null until the first load. Every getter that
        /// reads it calls Refresh() while it is still null, so the first such access loads all
        /// caches from the database.
        /// </summary>
        private static EasyFirma.Dal.Einstellung _einstellungsCache;

        /// <summary>
        /// Selects what LoadCaches reloads. No values, or any list that contains All, reloads
        /// everything and raises the company property notifications. Each other value reloads only
        /// its own list, and Einstellungen reloads both settings tables.
        /// </summary>
        internal enum CacheToRefresh
        {
            All,
            Einstellungen,
            Produkte,
            Kunden,
            Dokumente,
            Positionen,
            Wiederholungen,
            DokumentenTexte,
            Buchungen
        }
        /// <summary>
        /// There is no instance, so the sender is null and subscribers tell properties apart only
        /// by the name string. Nothing is raised while no handler is attached.
        /// </summary>
        private static void NotifyStaticPropertyChanged(string pPropertyName)
        {
            if (StaticPropertyChanged != null)
            {
                StaticPropertyChanged(null, new PropertyChangedEventArgs(pPropertyName));
            }
        }

        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged;

        /// <summary>
        /// All name/value settings rows as last loaded; null until the first load. GetValue looks
        /// here only after checking queued edits. SetValue changes its entries in place, so an
        /// edited value already shows here before Save.
        /// </summary>
        private static EasyFirma.Dal.Einstellung2[] _einstellung2Cache = null;

        /// <summary>
        /// Settings edits waiting for Save. An entry with ID Guid.Empty is new and is inserted with
        /// a fresh Guid; any other entry is a loaded row that Save attaches as modified. The list
        /// object is never replaced, only cleared after a successful SaveChanges.
        /// </summary>
        private static readonly List<EasyFirma.Dal.Einstellung2> _einstellung2CacheChange = new List<EasyFirma.Dal.Einstellung2>();
        private static List<EasyFirma.Dal.Dokument> _dokumenteListe = new List<EasyFirma.Dal.Dokument>();
        /// <summary>
        /// LoadCaches replaces these entity lists wholesale rather than refilling them, so a caller
        /// that kept an earlier list reference still sees the old contents after a refresh.
        /// </summary>
        internal static List<EasyFirma.Dal.Dokument> DokumentenListe { get { return _dokumenteListe; } }

        private static List<EasyFirma.Dal.Position> _positonenListe = new List<EasyFirma.Dal.Position>();
        internal static List<EasyFirma.Dal.Position> PositonenListe { get { return _positonenListe; } }

        private static List<EasyFirma.Dal.Produkt> _produktListe = new List<EasyFirma.Dal.Produkt>();
        internal static List<EasyFirma.Dal.Produkt> ProduktListe { get { return _produktListe; } }

        private static List<EasyFirma.Dal.Kunde> _kundenListe = new List<EasyFirma.Dal.Kunde>();
        /// <summary>
        /// Unlike the other entity lists, the customer list can also be swapped from outside. The
        /// next LoadCaches call that covers customers overwrites whatever was set here.
        /// </summary>
        internal static List<EasyFirma.Dal.Kunde> KundenListe
        {
            get { return _kundenListe; }
            set { _kundenListe = value; }
        }

        private static List<EasyFirma.Dal.Wiederholung> _wiederholungenListe = new List<EasyFirma.Dal.Wiederholung>();

        internal static List<EasyFirma.Dal.Wiederholung> WiederholungenListe
        {
            get { return _wiederholungenListe; }
        }

        private static List<EasyFirma.Dal.DokText> _dokTextListe = new List<EasyFirma.Dal.DokText>();

        internal static List<EasyFirma.Dal.DokText> DokumentenTextListe
        {
            get { return _dokTextListe; }
        }

        private static List<EasyFirma.Dal.Buchung> _buchungenListe = new List<EasyFirma.Dal.Buchung>();

        internal static List<EasyFirma.Dal.Buchung> BuchungenListe
        {
            get { return _buchungenListe; }
        }

        /// <summary>
        /// Lookup lists for input fields. The Get overloads that take arguments rebuild or extend
        /// them, and the parameterless overloads return the current list unchanged. A list
        /// therefore stays empty until a building overload has run, unless it is seeded here.
        /// </summary>
        private static List<string> _gruppenCache = new List<string>();
        private static List<string> _andredenCache = new List<string>();
        /// <summary>
        /// GetAnreden always merges these two entries in, so they appear even when no customer or
        /// document uses them.
        /// </summary>
        private static List<string> _anredenStandard = new List<string> { "Frau", "Herr" };
        private static List<string> _titelCache = new List<string>();
        private static List<string> _plzCache = new List<string>();
        private static List<string> _ortCache = new List<string>();
        private static List<string> _landCache = new List<string>();
        private static List<string> _sachbearbeiterCache = new List<string>();
        private static List<string> _einheitenCache = new List<string>();
        private static List<string> _kategorienCache = new List<string>();
        /// <summary>
        /// Seeded with a blank and three fixed labels. GetZuAbSchlagProzent and RefreshCaches only
        /// union new values into it, so the seeded labels are kept alongside whatever documents
        /// add.
        /// </summary>
        private static List<string> _zuAbSchlagProzentCache = new List<string> { string.Empty, "Rabatt", "Abschlag", "Zuschlag" };
        private static List<string> _zuAbSchlagBetragCache = new List<string> { string.Empty, "Rabatt", "Abschlag", "Zuschlag" };
        private static List<string> _dokumentfeld1Cache = new List<string>();
        private static List<string> _dokumentfeld2Cache = new List<string>();
        private static List<string> _dokumentfeld3Cache = new List<string>();
        private static List<string> _dokumentfeld4Cache = new List<string>();
        private static List<string> _dokumentfeld5Cache = new List<string>();
        private static List<string> _dokumentKundenfeld1Cache = new List<string>();
        private static List<string> _dokumentKundenfeld2Cache = new List<string>();
        private static List<string> _dokumentKundenfeld3Cache = new List<string>();
        private static List<string> _dokumentKundenfeld4Cache = new List<string>();
        private static List<string> _dokumentKundenfeld5Cache = new List<string>();
        private static List<string> _produkt1Cache = new List<string>();
        private static List<string> _produkt2Cache = new List<string>();
        private static List<string> _produkt3Cache = new List<string>();
        private static List<string> _produkt4Cache = new List<string>();
        private static List<string> _produkt5Cache = new List<string>();
        private static List<string> _kunde1Cache = new List<string>();
        private static List<string> _kunde2Cache = new List<string>();
        private static List<string> _kunde3Cache = new List<string>();
        private static List<string> _kunde4Cache = new List<string>();
        private static List<string> _kunde5Cache = new List<string>();
        private static List<string> _positionenProduktCacheFeld1 = new List<string>();
        private static List<string> _positionenProduktCacheFeld2 = new List<string>();
        private static List<string> _positionenProduktCacheFeld3 = new List<string>();
        private static List<string> _positionenProduktCacheFeld4 = new List<string>();
        private static List<string> _positionenProduktCacheFeld5 = new List<string>();
        /// <summary>
        /// Seeded with two accounts for use before any expenses are listed. The GetAusgabenKonto
        /// overload that takes items replaces the whole list with the accounts found in those
        /// items.
        /// </summary>
        private static List<string> _kontoCache = new List<string> { "Kassa", "Bank" };
        private static List<string> _kategorieCache = new List<string>();
        private static List<string> _kategorieEinnahmenCache = new List<string>();
        private static List<string> _texteCache = new List<string>();
        private static List<string> _ausgabenBelegCache = new List<string>();

        /// <summary>
        /// Der eingeloggte Mandant
        /// </summary>
        public static EasyFirma.Dal.Einstellung Aktuelle
        {
            // Loads every cache on first use. If the database has no settings row yet, LoadCaches
            // creates and saves a default one through InitEinstellungen, so a row exists after the
            // load.
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache;
            }
        }

        /// <summary>
        /// Refresh cache
        /// </summary>
        internal static void Refresh(EasyFirma.Dal.DalContainer pDal, params CacheToRefresh[] pChachesToRefresh)
        {
            // Without a context this falls through to the overload that opens its own. Otherwise
            // the caller's context is used and stays owned by the caller; Save relies on this to
            // reload through the context it just saved with.
            if (pDal == null)
            {
                Refresh(pChachesToRefresh);
                return;
            }
            LoadCaches(pDal, pChachesToRefresh);
        }

        /// <summary>
        /// Opens a context only for the duration of the load and disposes it afterwards. Calling it
        /// with no arguments reloads every cache.
        /// </summary>
        internal static void Refresh(params CacheToRefresh[] pChachesToRefresh)
        {
            Common.Dbg("Start Refresh");
            using (var dal = new EasyFirma.Dal.DalContainer())
            {
                LoadCaches(dal, pChachesToRefresh);
            }
            Common.Dbg("End Refresh");
        }

        private static void LoadCaches(EasyFirma.Dal.DalContainer pDal, CacheToRefresh[] pChachesToRefresh)
        {
            // An empty array, or one containing All anywhere, takes the full path. For example,
            // Refresh(CacheToRefresh.Kunden, CacheToRefresh.All) reloads everything, and Kunden
            // gets no separate handling.
            if (pChachesToRefresh.Count() == 0 || pChachesToRefresh.Contains(CacheToRefresh.All))
            {
                _einstellung2Cache = pDal.Einstellungen2.ToArray();
                _einstellungsCache = pDal.Einstellungen.FirstOrDefault();
                // A database without a settings row gets a default row created and saved here.
                // Later getters can then read _einstellungsCache after their lazy-load check.
                if (_einstellungsCache == null)
                {
                    InitEinstellungen(pDal);
                }
                _produktListe = pDal.Produkte.ToList();
                _kundenListe = pDal.Kunden.ToList();
                _dokumenteListe = pDal.Dokumente.ToList();
                _positonenListe = pDal.Positionen.ToList();
                _wiederholungenListe = pDal.Wiederholungen.ToList();
                _dokTextListe = pDal.DokTexte.ToList();
                _buchungenListe = pDal.Buchungen.ToList();

                // After a full reload, bound views are told that the company properties may have
                // changed. Each string must match a static property name below, because
                // subscribers identify the property only by this text.
                NotifyStaticPropertyChanged("MandantName");

                NotifyStaticPropertyChanged("MandantName");

                NotifyStaticPropertyChanged("MandantUid");

                NotifyStaticPropertyChanged("MandantName");

                NotifyStaticPropertyChanged("MandantAnschrift");

                NotifyStaticPropertyChanged("MandantPostfach");

                NotifyStaticPropertyChanged("MandantOrt");

                NotifyStaticPropertyChanged("MandantPlz");

                NotifyStaticPropertyChanged("MandantLand");

                NotifyStaticPropertyChanged("MandantTelefon");

                NotifyStaticPropertyChanged("MandantEmail");

                NotifyStaticPropertyChanged("MandantKontakt");

                NotifyStaticPropertyChanged("MandantKontoInhaber");

                NotifyStaticPropertyChanged("MandantIBAN");

                NotifyStaticPropertyChanged("MandantBIC");

                NotifyStaticPropertyChanged("MandantLieferantennummer");

                NotifyStaticPropertyChanged("MandantERBUsername");

                NotifyStaticPropertyChanged("MandantERBPassword");

                NotifyStaticPropertyChanged("MandantERBOutputPath");

                NotifyStaticPropertyChanged("MandantERBAskForOutputPath");

                NotifyStaticPropertyChanged("MandantERBUseTestflag");

                NotifyStaticPropertyChanged("MandantKuerzel");

                Common.Dbg("End Refresh");
            }
            else
            {
                // Values are handled in array order. A repeated value simply reloads the same list
                // again, and nothing here raises notifications.
                foreach (CacheToRefresh t in pChachesToRefresh)
                {
                    switch (t)
                    {
                        // Reloads both settings tables. Unlike the full path it raises no
                        // notifications, so views bound to company properties keep their old
                        // values until something else notifies them.
                        case CacheToRefresh.Einstellungen:
                            _einstellung2Cache = pDal.Einstellungen2.ToArray();
                            _einstellungsCache = pDal.Einstellungen.FirstOrDefault();
                            if (_einstellungsCache == null)
                            {
                                InitEinstellungen(pDal);
                            }
                            break;
                        case CacheToRefresh.Produkte:
                            _produktListe = pDal.Produkte.ToList();
                            break;
                        case CacheToRefresh.Kunden:
                            _kundenListe = pDal.Kunden.ToList();
                            break;
                        case CacheToRefresh.Dokumente:
                            _dokumenteListe = pDal.Dokumente.ToList();
                            break;
                        case CacheToRefresh.Positionen:
                            _positonenListe = pDal.Positionen.ToList();
                            break;
                        case CacheToRefresh.Wiederholungen:
                            _wiederholungenListe = pDal.Wiederholungen.ToList();
                            break;
                        case CacheToRefresh.DokumentenTexte:
                            _dokTextListe = pDal.DokTexte.ToList();
                            break;
                        case CacheToRefresh.Buchungen:
                            _buchungenListe = pDal.Buchungen.ToList();
                            break;
                        // All never reaches this switch because it routes the call to the full
                        // path. A value cast from outside the enum ends here and throws
                        // ArgumentOutOfRangeException.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the default settings row. Rates are stored as fractions, so 0.07 shows as 7
        /// percent. StandardMwst 2 preselects the third rate, two decimal places are used, and
        /// every number counter starts at 1. After SaveChanges the row is read back from the
        /// context, so the cache holds the instance the context returned.
        /// </summary>
        private static void InitEinstellungen(EasyFirma.Dal.DalContainer dal)
        {
            _einstellungsCache = EasyFirma.Dal.Einstellung.CreateEinstellung(Guid.NewGuid());
            _einstellungsCache.Mwst1 = 0;
            _einstellungsCache.Mwst2 = (decimal)0.07;
            _einstellungsCache.Mwst3 = (decimal)0.19;
            // This is an index, not a percentage. StandardMwst uses it to pick a position in
            // GetMwst, which with these defaults is the 0.19 rate.
            _einstellungsCache.StandardMwst = 2;
            _einstellungsCache.Waehrung = "€";
            _einstellungsCache.Kultur = "de-DE";
            _einstellungsCache.Nachkommastellen = 2;
            _einstellungsCache.VerrechneMwst = true;
            _einstellungsCache.Angebotnummer = 1;
            _einstellungsCache.Rechnungnummer = 1;
            _einstellungsCache.Auftragnummer = 1;
            _einstellungsCache.Lieferscheinnummer = 1;
            _einstellungsCache.Gutschriftnummer = 1;
            _einstellungsCache.Kundennummer = 1;
            _einstellungsCache.Produktnummer = 1;
            dal.Einstellungen.AddObject(_einstellungsCache);
            dal.SaveChanges();
            _einstellungsCache = dal.Einstellungen.FirstOrDefault();
        }

        /// <summary>
        /// Writes all queued name/value edits in one SaveChanges, clears the queue and then reloads
        /// every cache through the same context. Only Einstellung2 rows are written by this loop.
        /// If SaveChanges throws, the queue is never cleared and the edits remain pending for the
        /// next Save.
        /// </summary>
        public static void Save()
        {
            using (var dal = new EasyFirma.Dal.DalContainer())
            {
                foreach (EasyFirma.Dal.Einstellung2 e2 in _einstellung2CacheChange)
                {
                    // Loaded rows are attached and marked Modified, so their current values are
                    // written without being re-read from the database first.
                    if (e2.ID != Guid.Empty)
                    {
                        dal.Attach(e2);
                        dal.ObjectStateManager.ChangeObjectState(e2, EntityState.Modified);
                    }
                    else
                    {
                        // New rows get a freshly generated key. Only the name, value and sort
                        // order are copied; the queued placeholder object itself is never added to
                        // the context.
                        EasyFirma.Dal.Einstellung2 newone = Dal.Einstellung2.CreateEinstellung2(Guid.NewGuid());
                        newone.Name = e2.Name;
                        newone.Value = e2.Value;
                        newone.SortOrder = e2.SortOrder;
                        dal.Einstellungen2.AddObject(newone);
                    }
                }
                dal.SaveChanges();
                _einstellung2CacheChange.Clear();

                // No cache types are passed, so this is the full reload. It puts the newly
                // inserted rows into _einstellung2Cache and raises the company property
                // notifications.
                Refresh(dal);
            }
        }

        public static string PreisMask
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                // Returned as stored, so a row with no mask gives null to the caller.
                return _einstellungsCache.PreisMask;
            }
        }

        public static string MengeMask
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.MengeMask;
            }
        }

        public static int MengeNachkommastellen
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                // GetValueOrDefault supplies 2 when the column is null, so a row without this
                // value behaves as two decimal places for quantities; Nachkommastellen below does
                // the same for prices.
                return _einstellungsCache.MengeNachkommastellen.GetValueOrDefault(2);
            }
        }

        public static int Nachkommastellen
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.Nachkommastellen.GetValueOrDefault(2);
            }
        }

        /// <summary>
        /// Nullable flags throughout read as false when the column is null, unless a different
        /// default is passed to GetValueOrDefault.
        /// </summary>
        public static bool ShowStatistikBruttoPreise
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.ShowStatistikBruttoPreise.GetValueOrDefault(false);
            }
        }

        public static string BruttoNettoText
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                // The caption follows the same flag as PreiseSindBrutto, so a null flag is
                // labelled net, matching how prices are treated.
                if (_einstellungsCache.PreiseSindBrutto.GetValueOrDefault(false))
                {
                    return "Preis (Brutto)";
                }
                else
                {
                    return "Preis (Netto)";
                }
            }
        }

        public static bool PreiseSindBrutto
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.PreiseSindBrutto.GetValueOrDefault(false);
            }
        }

        /// <summary>
        /// Looks up the preselected rate by index in GetMwst; with the defaults (index 2) this
        /// gives 0.19. Index 3 exists only when GetMwst appends its extra 0% entry, and a larger
        /// index makes the list indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public static decimal StandardMwst
        {
            get
            {
                return GetMwst[StandardMwstIndex].Prozent;
            }
        }

        public static int StandardMwstIndex
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                // A null column means index 0, the first stored rate.
                return _einstellungsCache.StandardMwst.GetValueOrDefault(0);
            }
        }

        /// <summary>
        /// Builds a new list on every read, so changes made to the returned list never reach the
        /// settings row.
        /// </summary>
        public static List<MwSt> GetMwst
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }

                List<MwSt> mwstList = new List<MwSt>
                {
                    new MwSt
                    {
                        // The name uses the current culture's "p" percent format, and a ",00%"
                        // suffix is shortened to "%", so a rate formatted as "7,00%" shows as
                        // "7%". A null rate formats as an empty name, and its Prozent counts as 0.
                        Name = string.Format("{0:p}", _einstellungsCache.Mwst1).Replace(",00%", "%"),
                        Prozent = _einstellungsCache.Mwst1.GetValueOrDefault(0)
                    },
                    new MwSt
                    {
                        Name = string.Format("{0:p}", _einstellungsCache.Mwst2).Replace(",00%", "%"),
                        Prozent = _einstellungsCache.Mwst2.GetValueOrDefault(0)
                    },
                    new MwSt
                    {
                        Name = string.Format("{0:p}", _einstellungsCache.Mwst3).Replace(",00%", "%"),
                        Prozent = _einstellungsCache.Mwst3.GetValueOrDefault(0)
                    }
                };
                // Makes sure a zero rate can always be chosen. With the defaults 0, 0.07 and 0.19
                // the first entry is already 0, so the list keeps three items. With 0.05, 0.07 and
                // 0.19 a fourth "0%" entry is appended at index 3.
                if (mwstList.Count(x => x.Prozent == 0) == 0)
                {
                    mwstList.Add(new MwSt
                    {
                        Name = "0%",
                        Prozent = 0
                    });
                }

                return mwstList;
            }
        }

        public static bool CopyBetreff
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.CopyBetreff.GetValueOrDefault(false);
            }
        }

        public static bool CopyTexte
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.CopyTexte.GetValueOrDefault(false);
            }
        }

        public static bool NotShowCopyWindow
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.NotShowCopyWindow.GetValueOrDefault(false);
            }
        }

        public static bool CopyZusammenfassen
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.CopyZusammenfassen.GetValueOrDefault(false);
            }
        }

        public static bool MailPersoenlicheAnrede
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.MailPersoenlicheAnrede.GetValueOrDefault(false);
            }
        }

        public static string FontName
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                // Returned as stored, so an unset font name is null; FontSize below falls back to
                // 10 instead.
                return _einstellungsCache.FontName;
            }
        }

        public static int FontSize
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.FontSize.GetValueOrDefault(10);
            }
        }

        public static string AnredeMann
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.AnredeMann;
            }
        }

        public static string AnredeFrau
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.AnredeFrau;
            }
        }

        public static string AnredeDefault
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.AnredeDefault;
            }
        }

        public static decimal? BestandDefault
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                // Stock defaults are passed through as nullable values, so an unset default stays
                // null rather than becoming 0.
                return _einstellungsCache.BestandDefault;
            }
        }

        public static bool UsesLagerDefault
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.UsesLagerDefault.GetValueOrDefault(false);
            }
        }

        public static decimal? MaximalbestandDefault
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.MaximalbestandDefault;
            }
        }

        public static decimal? MinimalbestandDefault
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.MinimalbestandDefault;
            }
        }

        public static bool LagerAngebot
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.LagerAngebot.GetValueOrDefault(false);
            }
        }

        public static bool LagerRechnung
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.LagerRechnung.GetValueOrDefault(false);
            }
        }

        public static bool LagerAuftrag
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.LagerAuftrag.GetValueOrDefault(false);
            }
        }

        public static bool LagerGutschrift
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.LagerGutschrift.GetValueOrDefault(false);
            }
        }

        public static bool LagerLieferschein
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.LagerLieferschein.GetValueOrDefault(false);
            }
        }

        public static bool StartedFirstTime
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                // A null flag counts as false, the same as a row that was never marked.
                return _einstellungsCache.StartedFirstTime.GetValueOrDefault(false);
            }
        }

        public static string Kultur
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                // InitEinstellungen sets this to "de-DE" for new rows; for other rows it is
                // whatever the column holds, possibly null.
                return _einstellungsCache.Kultur;
            }
        }

        public static string LandRichtAdr
        {
            get
            {
                if (_einstellungsCache == null)
                {
                    Refresh();
                }
                return _einstellungsCache.LandRichtigAdr;
            }
        }

        public static List<string> GetGruppen()
        {
            return _gruppenCache;
        }

        /// <summary>
        /// Rebuilds the group list from scratch from the given customers, so groups no one uses any
        /// more drop out. The list is required, because Select throws ArgumentNullException on
        /// null. The result is the same shared list that the parameterless overload returns.
        /// </summary>
        public static List<string> GetGruppen(List<EasyFirma.Dal.Kunde> kundenListe)
        {
            var gruppen = kundenListe.Select(x => x.Gruppe.CleanUp());
            _gruppenCache = gruppen.Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_gruppenCache);
            return _gruppenCache;
        }

        /// <summary>
        /// Unlike GetGruppen, the salutation list only grows. Document salutations are optional and
        /// are skipped when null. Customer salutations are required, because the query throws on
        /// null. Both are merged with the cached values and the two standard entries.
        /// </summary>
        public static List<string> GetAnreden(IEnumerable<EasyFirma.Dal.Kunde> pKunden, IEnumerable<EasyFirma.Dal.Dokument> pDokumente)
        {
            IEnumerable<string> anreden = new List<string>();

            if (pDokumente != null)
            {
                anreden = from minidok in pDokumente
                          select minidok.Anrede.CleanUp();
            }

            IEnumerable<string> kundenAnreden = from kunden in pKunden
                                                select kunden.Anrede.CleanUp();

            IEnumerable<string> gesamt = anreden.Union(kundenAnreden).Distinct();

            // Both unions keep the values cached earlier. The sorting done here is repeated by the
            // normalizing call after CleanUp, and that call also puts the single blank at the
            // front.
            _andredenCache = _andredenCache.Union(gesamt).OrderBy(x => x).ToList();
            _andredenCache = _andredenCache.Union(_anredenStandard).OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_andredenCache);
            return _andredenCache;
        }
        public static List<string> GetAnreden()
        {
            return _andredenCache;
        }
        /// <summary>
        /// Uses the same accumulating merge as GetAnreden but adds no standard entries, so the list
        /// holds only the leading blank until some title has been recorded.
        /// </summary>
        public static List<string> GetTitel(IEnumerable<EasyFirma.Dal.Kunde> pKunden, IEnumerable<EasyFirma.Dal.Dokument> pDokumente)
        {
            IEnumerable<string> titel = new List<string>();

            if (pDokumente != null)
            {
                titel = from minidok in pDokumente
                        select minidok.Titel.CleanUp();
            }

            IEnumerable<string> kundenTitel = from kunden in pKunden
                                              select kunden.Titel.CleanUp();

            IEnumerable<string> gesamt = titel.Union(kundenTitel).Distinct();

            _titelCache = _titelCache.Union(gesamt).OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_titelCache);
            return _titelCache;
        }
        public static List<string> GetTitel()
        {
            return _titelCache;
        }
        /// <summary>
        /// Collects both the address and the delivery postal codes, from documents and customers
        /// alike. A customer whose two codes differ therefore contributes two entries, and a code
        /// used by several customers appears once.
        /// </summary>
        public static List<string> GetPlz(IEnumerable<EasyFirma.Dal.Kunde> pKunden, IEnumerable<EasyFirma.Dal.Dokument> pDokumente)
        {
            IEnumerable<string> plz = new List<string>();

            if (pDokumente != null)
            {
                plz = (from minidok in pDokumente
                       select minidok.AdrPlz.CleanUp()).Union(
                          from minidok in pDokumente
                          select minidok.LiefPlz.CleanUp());
            }

            IEnumerable<string> kundenPlz = (from kunden in pKunden
                                             select kunden.AdrPlz.CleanUp()).Union(
                                                 from kunden in pKunden
                                                 select kunden.LiefPlz.CleanUp());

            // Union already yields each code once; Distinct adds nothing to that but leaves the
            // result unchanged.
            IEnumerable<string> gesamt = kundenPlz.Union(plz).Distinct();

            _plzCache = _plzCache.Union(gesamt).OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_plzCache);

            return _plzCache;
        }
        public static List<string> GetPlz()
        {
            return _plzCache;
        }
        /// <summary>
        /// Uses the same merge of address and delivery values as GetPlz, applied to towns. The list
        /// keeps every earlier entry.
        /// </summary>
        public static List<string> GetOrt(IEnumerable<EasyFirma.Dal.Kunde> pKunden, IEnumerable<EasyFirma.Dal.Dokument> pDokumente)
        {

            IEnumerable<string> ort = new List<string>();
            if (pDokumente != null)
            {
                ort = (from minidok in pDokumente
                       select minidok.AdrOrt.CleanUp()).Union(
                          from minidok in pDokumente
                          select minidok.LiefOrt.CleanUp());
            }

            IEnumerable<string> kundenOrt = (from kunden in pKunden
                                             select kunden.AdrOrt.CleanUp()).Union(
                                                 from kunden in pKunden
                                                 select kunden.LiefOrt.CleanUp());

            IEnumerable<string> gesamt = kundenOrt.Union(ort).Distinct();

            _ortCache = _ortCache.Union(gesamt).OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_ortCache);
            return _ortCache;
        }

        public static List<string> GetOrt()
        {
            return _ortCache;
        }

        /// <summary>
        /// Uses the same merge of address and delivery values as GetPlz, applied to countries. The
        /// list keeps every earlier entry.
        /// </summary>
        public static List<string> GetLand(IEnumerable<EasyFirma.Dal.Kunde> pKunden, IEnumerable<EasyFirma.Dal.Dokument> pDokumente)
        {
            IEnumerable<string> land = new List<string>();
            if (pDokumente != null)
            {
                land = (from minidok in pDokumente
                        select minidok.AdrLand.CleanUp()).Union(from minidok in pDokumente
                                                                select minidok.LiefLand.CleanUp());
            }


            IEnumerable<string> kundenLand = (from kunden in pKunden
                                              select kunden.AdrLand.CleanUp()).Union(
                                                  from kunden in pKunden
                                                  select kunden.LiefLand.CleanUp());

            IEnumerable<string> gesamt = kundenLand.Union(land).Distinct();

            _landCache = _landCache.Union(gesamt).OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_landCache);
            return _landCache;
        }
        public static List<string> GetLand()
        {
            return _landCache;
        }

        /// <summary>
        /// Documents are required here because the query has no null check. Their processors are
        /// merged into the existing list, which only grows.
        /// </summary>
        public static List<string> GetSachbearbeiter(IEnumerable<EasyFirma.Dal.Dokument> pDokumente)
        {
            IEnumerable<string> sachbearbeiter = from minidok in pDokumente
                                                 select minidok.Sachbearbeiter.CleanUp();

            IEnumerable<string> gesamt = sachbearbeiter.Distinct();

            _sachbearbeiterCache = _sachbearbeiterCache.Union(gesamt).OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_sachbearbeiterCache);
            return _sachbearbeiterCache;
        }
        public static List<string> GetSachbearbeiter()
        {
            return _sachbearbeiterCache;
        }
        public static List<string> GetEinheiten()
        {
            return _einheitenCache;
        }
        /// <summary>
        /// Replaces the unit list with the products' units. When positions are given, the
        /// one-argument overload then merges their units in and normalizes, and the list is
        /// normalized once more before it is returned.
        /// </summary>
        public static List<string> GetEinheiten(IEnumerable<EasyFirma.Dal.Produkt> pProdukte, List<EasyFirma.Dal.Position> pPositonenListe)
        {
            _einheitenCache = (from produkt in pProdukte
                               select produkt.Einheit.CleanUp()).Distinct().OrderBy(x => x).ToList();
            if (pPositonenListe != null)
            {
                GetEinheiten(pPositonenListe);
            }
            RemoveNullAndInsertStringEmpty(_einheitenCache);
            return _einheitenCache;
        }

        /// <summary>
        /// Adds position units to whatever the list already holds, without dropping anything.
        /// Product units appear only if the two-argument overload has built the list first.
        /// </summary>
        public static List<string> GetEinheiten(List<EasyFirma.Dal.Position> pPositonenListe)
        {
            var einheiten = _einheitenCache.Union(pPositonenListe.Select(x => x.Einheit.CleanUp()));
            _einheitenCache = einheiten.Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_einheitenCache);
            return _einheitenCache;
        }

        /// <summary>
        /// Normalizes a lookup list in place. Every entry goes through CleanUp, duplicates are
        /// dropped and the rest sorted; then null or blank entries are removed and one empty string
        /// is put at index 0. Because the list is changed in place, references handed out earlier
        /// see the new contents. Example: ["b", "", "a", "a"] with CleanUp leaving these letters
        /// alone becomes ["", "a", "b"]. Running it again gives the same result, because the old
        /// blank is removed before the new one is inserted.
        /// </summary>
        private static void RemoveNullAndInsertStringEmpty(List<string> pList)
        {
            // ToList materializes the cleaned copy before Clear runs. Without this step the query
            // would still be reading from the list while it is being emptied.
            List<string> clone = pList.Select(x => x.CleanUp()).Distinct().OrderBy(x => x).ToList();
            pList.Clear();
            clone.ForEach(pList.Add);
            pList.RemoveAll(string.IsNullOrWhiteSpace);
            pList.Insert(0, string.Empty);
        }

        /// <summary>
        /// Drops null and whitespace entries but runs no CleanUp, does no sorting and adds no
        /// leading blank. The expense lists use this, so their fields offer no empty choice.
        /// </summary>
        private static void RemoveNull(List<string> pList)
        {
            pList.RemoveAll(string.IsNullOrWhiteSpace);
        }

        /// <summary>
        /// Public entry point for callers that build their own list. The list passed in is changed
        /// in place and also returned.
        /// </summary>
        public static List<string> RemoveNullAndInsertStringEmptyList(this List<string> pList)
        {
            RemoveNullAndInsertStringEmpty(pList);
            return pList;
        }

        /// <summary>
        /// Replaces the category list with the products' categories alone. The overloads with
        /// positions merge into the list instead of replacing it.
        /// </summary>
        public static List<string> GetKategorien(IEnumerable<EasyFirma.Dal.Produkt> pProdukte)
        {
            _kategorienCache = (from produkt in pProdukte
                                select produkt.Kategorie.CleanUp()).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_kategorienCache);
            return _kategorienCache;
        }
        public static List<string> GetKategorien()
        {
            return _kategorienCache;
        }

        public static List<string> GetKategorien(List<EasyFirma.Dal.Position> pPositonenListe)
        {
            // Adds position categories to the current list. Categories from products stay in the
            // list only if an earlier call put them there.
            var kategorien = _kategorienCache.Union(pPositonenListe.Select(x => x.Kategorie.CleanUp()));
            _kategorienCache = kategorien.Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_kategorienCache);
            return _kategorienCache;
        }

        /// <summary>
        /// Returns the shared list typed as IEnumerable. It merges the existing categories with
        /// those of the products and of the positions, so nothing cached earlier is lost.
        /// </summary>
        public static IEnumerable GetKategorien(List<EasyFirma.Dal.Produkt> pProdukte, List<EasyFirma.Dal.Position> pPositions)
        {
            _kategorienCache = _kategorienCache.Union(from produkt in pProdukte
                                                      select produkt.Kategorie.CleanUp()).Union(
                from position in pPositions
                select position.Kategorie.CleanUp()).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_kategorienCache);
            return _kategorienCache;
        }

        /// <summary>
        /// A null document set skips the merge but still normalizes. The seeded labels then come
        /// back with a single blank at the front.
        /// </summary>
        public static List<string> GetZuAbSchlagProzent(IEnumerable<EasyFirma.Dal.Dokument> pDokuments)
        {
            if (pDokuments != null)
            {
                _zuAbSchlagProzentCache = _zuAbSchlagProzentCache.Union(from dokument in pDokuments
                                                                        select dokument.ZuAbSchlagText1.CleanUp()).Distinct().OrderBy(x => x).ToList();
            }
            RemoveNullAndInsertStringEmpty(_zuAbSchlagProzentCache);
            return _zuAbSchlagProzentCache;
        }

        public static List<string> GetZuAbSchlagBetrag(IEnumerable<EasyFirma.Dal.Dokument> pDokuments)
        {
            if (pDokuments != null)
            {
                _zuAbSchlagBetragCache = _zuAbSchlagBetragCache.Union(from dokument in pDokuments
                                                                      select dokument.ZuAbSchlagText2.CleanUp()).Distinct().OrderBy(x => x).ToList();
            }
            RemoveNullAndInsertStringEmpty(_zuAbSchlagBetragCache);
            return _zuAbSchlagBetragCache;
        }


        /// <summary>
        /// GetFeld1 to GetFeld5 each have three overloads, picked at compile time by the element
        /// type. Documents, products and customers each fill a separate cache. This overload
        /// replaces the document list; CleanUp only applies later, inside the normalizing call.
        /// </summary>
        public static List<string> GetFeld1(IEnumerable<EasyFirma.Dal.Dokument> pDokumente)
        {
            _dokumentfeld1Cache = (from dokument in pDokumente
                                   select dokument.Feld1).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_dokumentfeld1Cache);
            return _dokumentfeld1Cache;
        }
        public static List<string> GetFeld2(IEnumerable<EasyFirma.Dal.Dokument> pDokumente)
        {
            _dokumentfeld2Cache = (from dokument in pDokumente
                                   select dokument.Feld2).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_dokumentfeld2Cache);
            return _dokumentfeld2Cache;
        }
        public static List<string> GetFeld3(IEnumerable<EasyFirma.Dal.Dokument> pDokumente)
        {
            _dokumentfeld3Cache = (from dokument in pDokumente
                                   select dokument.Feld3).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_dokumentfeld3Cache);
            return _dokumentfeld3Cache;
        }
        public static List<string> GetFeld4(IEnumerable<EasyFirma.Dal.Dokument> pDokumente)
        {
            _dokumentfeld4Cache = (from dokument in pDokumente
                                   select dokument.Feld4).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_dokumentfeld4Cache);
            return _dokumentfeld4Cache;
        }
        public static List<string> GetFeld5(IEnumerable<EasyFirma.Dal.Dokument> pDokumente)
        {
            _dokumentfeld5Cache = (from dokument in pDokumente
                                   select dokument.Feld5).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_dokumentfeld5Cache);
            return _dokumentfeld5Cache;
        }

        /// <summary>
        /// When customers are given, their Feld1 values are merged into the current list. When
        /// documents are given, the list is built from the documents' KundeFeld1 values plus
        /// _kunde1Cache. GetFeld1 over customers fills that cache, so that call has to run first
        /// for its values to be included.
        /// </summary>
        public static List<string> GetKundenFeld1(IEnumerable<EasyFirma.Dal.Dokument> pDokumente, List<EasyFirma.Dal.Kunde> pKundenListe)
        {
            if (pKundenListe != null)
            {
                _dokumentKundenfeld1Cache = (from kunde in pKundenListe
                                             select kunde.Feld1).Union(_dokumentKundenfeld1Cache).ToList();
            }

            if (pDokumente != null)
            {
                _dokumentKundenfeld1Cache = (from dokument in pDokumente
                                             select dokument.KundeFeld1).Union(_kunde1Cache).Distinct().OrderBy(x => x).ToList();
            }
            RemoveNullAndInsertStringEmpty(_dokumentKundenfeld1Cache);

            return _dokumentKundenfeld1Cache;
        }
        /// <summary>
        /// Follows the same pattern as GetKundenFeld1 for the second field, drawing on
        /// _kunde2Cache.
        /// </summary>
        public static List<string> GetKundenFeld2(IEnumerable<EasyFirma.Dal.Dokument> pDokumente, List<EasyFirma.Dal.Kunde> pKundenListe)
        {
            if (pKundenListe != null)
            {
                _dokumentKundenfeld2Cache = (from kunde in pKundenListe
                                             select kunde.Feld2).Union(_dokumentKundenfeld2Cache).ToList();
            }
            if (pDokumente != null)
            {
                _dokumentKundenfeld2Cache = (from dokument in pDokumente
                                             select dokument.KundeFeld2).Union(_kunde2Cache).Distinct().OrderBy(x => x).ToList();
            }
            RemoveNullAndInsertStringEmpty(_dokumentKundenfeld2Cache);
            return _dokumentKundenfeld2Cache;
        }

        public static List<string> GetKundenFeld3(IEnumerable<EasyFirma.Dal.Dokument> pDokumente, List<EasyFirma.Dal.Kunde> pKundenListe)
        {
            if (pKundenListe != null)
            {
                _dokumentKundenfeld3Cache = (from kunde in pKundenListe
                                             select kunde.Feld3).Union(_dokumentKundenfeld3Cache).ToList();
            }
            if (pDokumente != null)
            {
                _dokumentKundenfeld3Cache = (from dokument in pDokumente
                                             select dokument.KundeFeld3).Union(_kunde3Cache).Distinct().OrderBy(x => x).ToList();
            }
            RemoveNullAndInsertStringEmpty(_dokumentKundenfeld3Cache);
            return _dokumentKundenfeld3Cache;
        }
        public static List<string> GetKundenFeld4(IEnumerable<EasyFirma.Dal.Dokument> pDokumente, List<EasyFirma.Dal.Kunde> pKundenListe)
        {
            if (pKundenListe != null)
            {
                _dokumentKundenfeld4Cache = (from kunde in pKundenListe
                                             select kunde.Feld4).Union(_dokumentKundenfeld4Cache).ToList();
            }
            if (pDokumente != null)
            {
                _dokumentKundenfeld4Cache = (from dokument in pDokumente
                                             select dokument.KundeFeld4).Union(_kunde4Cache).Distinct().OrderBy(x => x).ToList();
            }
            RemoveNullAndInsertStringEmpty(_dokumentKundenfeld4Cache);
            return _dokumentKundenfeld4Cache;
        }
        public static List<string> GetKundenFeld5(IEnumerable<EasyFirma.Dal.Dokument> pDokumente, List<EasyFirma.Dal.Kunde> pKundenListe)
        {
            if (pKundenListe != null)
            {
                _dokumentKundenfeld5Cache = (from kunde in pKundenListe
                                             select kunde.Feld5).Union(_dokumentKundenfeld5Cache).ToList();
            }
            if (pDokumente != null)
            {
                _dokumentKundenfeld5Cache = (from dokument in pDokumente
                                             select dokument.KundeFeld5).Union(_kunde5Cache).Distinct().OrderBy(x => x).ToList();
            }
            RemoveNullAndInsertStringEmpty(_dokumentKundenfeld5Cache);
            return _dokumentKundenfeld5Cache;
        }



        /// <summary>
        /// Product variant. It replaces the product list for Feld1, while GetFeld1Positionen keeps
        /// a separate combined list of product and position values.
        /// </summary>
        public static List<string> GetFeld1(IEnumerable<EasyFirma.Dal.Produkt> pProdukte)
        {
            _produkt1Cache = (from produkt in pProdukte
                              select produkt.Feld1).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_produkt1Cache);
            return _produkt1Cache;
        }
        public static List<string> GetFeld2(IEnumerable<EasyFirma.Dal.Produkt> pProdukte)
        {

            _produkt2Cache = (from produkt in pProdukte
                              select produkt.Feld2).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_produkt2Cache);
            return _produkt2Cache;
        }
        public static List<string> GetFeld3(IEnumerable<EasyFirma.Dal.Produkt> pProdukte)
        {

            _produkt3Cache = (from produkt in pProdukte
                              select produkt.Feld3).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_produkt3Cache);
            return _produkt3Cache;
        }
        public static List<string> GetFeld4(IEnumerable<EasyFirma.Dal.Produkt> pProdukte)
        {

            _produkt4Cache = (from produkt in pProdukte
                              select produkt.Feld4).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_produkt4Cache);
            return _produkt4Cache;
        }

        public static List<string> GetFeld5(IEnumerable<EasyFirma.Dal.Produkt> pProdukte)
        {
            _produkt5Cache = (from produkt in pProdukte
                              select produkt.Feld5).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_produkt5Cache);
            return _produkt5Cache;
        }


        /// <summary>
        /// Customer variant. GetKundenFeld1() returns the list built here, and GetKundenFeld1 with
        /// documents merges it in.
        /// </summary>
        public static List<string> GetFeld1(IEnumerable<EasyFirma.Dal.Kunde> pkunde)
        {
            _kunde1Cache = (from kunde in pkunde
                            select kunde.Feld1).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_kunde1Cache);
            return _kunde1Cache;
        }
        /// <summary>
        /// Returns the customer-only list built by GetFeld1 over customers, not the list built by
        /// the two-argument overload.
        /// </summary>
        public static List<string> GetKundenFeld1()
        {
            return _kunde1Cache;
        }

        public static List<string> GetFeld2(IEnumerable<EasyFirma.Dal.Kunde> pkunde)
        {
            _kunde2Cache = (from kunde in pkunde
                            select kunde.Feld2).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_kunde2Cache);
            return _kunde2Cache;
        }

        public static List<string> GetKundenFeld2()
        {
            return _kunde2Cache;
        }

        public static List<string> GetFeld3(IEnumerable<EasyFirma.Dal.Kunde> pkunde)
        {
            _kunde3Cache = (from kunde in pkunde
                            select kunde.Feld3).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_kunde3Cache);
            return _kunde3Cache;
        }

        public static List<string> GetKundenFeld3()
        {
            return _kunde3Cache;
        }

        public static List<string> GetFeld4(IEnumerable<EasyFirma.Dal.Kunde> pkunde)
        {
            _kunde4Cache = (from kunde in pkunde
                            select kunde.Feld4).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_kunde4Cache);
            return _kunde4Cache;
        }

        public static List<string> GetKundenFeld4()
        {
            return _kunde4Cache;
        }

        public static List<string> GetFeld5(IEnumerable<EasyFirma.Dal.Kunde> pkunde)
        {
            _kunde5Cache = (from kunde in pkunde
                            select kunde.Feld5).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_kunde5Cache);
            return _kunde5Cache;
        }

        public static List<string> GetKundenFeld5()
        {
            return _kunde5Cache;
        }

        /// <summary>
        /// Rebuilds the combined list from product and position Feld1 values. Both arguments are
        /// required, since neither query checks for null. The other four Positionen methods follow
        /// the same pattern for their fields.
        /// </summary>
        public static List<string> GetFeld1Positionen(IEnumerable<EasyFirma.Dal.Produkt> pProdukte, List<EasyFirma.Dal.Position> pPositonenListe)
        {
            _positionenProduktCacheFeld1 = (from produkt in pProdukte
                                            select produkt.Feld1).Union(
                from position in pPositonenListe
                select position.Feld1).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_positionenProduktCacheFeld1);
            return _positionenProduktCacheFeld1;
        }
        public static List<string> GetFeld2Positionen(IEnumerable<EasyFirma.Dal.Produkt> pProdukte, List<EasyFirma.Dal.Position> pPositonenListe)
        {
            _positionenProduktCacheFeld2 = (from produkt in pProdukte
                                            select produkt.Feld2).Union(
                from position in pPositonenListe
                select position.Feld2).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_positionenProduktCacheFeld2);
            return _positionenProduktCacheFeld2;
        }
        public static List<string> GetFeld3Positionen(IEnumerable<EasyFirma.Dal.Produkt> pProdukte, List<EasyFirma.Dal.Position> pPositonenListe)
        {
            _positionenProduktCacheFeld3 = (from produkt in pProdukte
                                            select produkt.Feld3).Union(
                from position in pPositonenListe
                select position.Feld3).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_positionenProduktCacheFeld3);
            return _positionenProduktCacheFeld3;
        }
        public static List<string> GetFeld4Positionen(IEnumerable<EasyFirma.Dal.Produkt> pProdukte, List<EasyFirma.Dal.Position> pPositonenListe)
        {
            _positionenProduktCacheFeld4 = (from produkt in pProdukte
                                            select produkt.Feld4).Union(
                from position in pPositonenListe
                select position.Feld4).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_positionenProduktCacheFeld4);
            return _positionenProduktCacheFeld4;
        }
        public static List<string> GetFeld5Positionen(IEnumerable<EasyFirma.Dal.Produkt> pProdukte, List<EasyFirma.Dal.Position> pPositonenListe)
        {
            _positionenProduktCacheFeld5 = (from produkt in pProdukte
                                            select produkt.Feld5).Union(
                from position in pPositonenListe
                select position.Feld5).Distinct().OrderBy(x => x).ToList();
            RemoveNullAndInsertStringEmpty(_positionenProduktCacheFeld5);
            return _positionenProduktCacheFeld5;
        }


        /// <summary>
        /// Adds a single document's values to the lookup lists without rescanning all documents.
        /// Each list is merged with the new values, null or empty ones are filtered out, and the
        /// list is normalized at the end. For example, a document with AdrOrt "A" and a null
        /// LiefOrt adds only "A" to the town list.
        /// </summary>
        internal static void RefreshCaches(EasyFirma.Dal.Dokument pDokument)
        {
            List<string> anreden = new List<string> { pDokument.Anrede };
            // This filter also removes the blank that an earlier normalize put at index 0; the
            // normalizing calls at the end put exactly one back.
            _andredenCache = _andredenCache.Union(anreden).Distinct().Where(x => !string.IsNullOrEmpty(x)).OrderBy(x => x).ToList();

            List<string> titel = new List<string> { pDokument.Titel };
            _titelCache = _titelCache.Union(titel).Distinct().Where(x => !string.IsNullOrEmpty(x)).OrderBy(x => x).ToList();

            List<string> plz = new List<string> { pDokument.AdrPlz, pDokument.LiefPlz };
            _plzCache = _plzCache.Union(plz).Distinct().Where(x => !string.IsNullOrEmpty(x)).OrderBy(x => x).ToList();

            List<string> ort = new List<string> { pDokument.AdrOrt, pDokument.LiefOrt };
            _ortCache = _ortCache.Union(ort).Distinct().Where(x => !string.IsNullOrEmpty(x)).OrderBy(x => x).ToList();

            List<string> land = new List<string> { pDokument.AdrLand, pDokument.LiefLand };
            _landCache = _landCache.Union(land).Distinct().Where(x => !string.IsNullOrEmpty(x)).OrderBy(x => x).ToList();

            List<string> sachbearbeiter = new List<string> { pDokument.Sachbearbeiter, pDokument.Sachbearbeiter };
            _sachbearbeiterCache = _sachbearbeiterCache.Union(sachbearbeiter).Distinct().Where(x => !string.IsNullOrEmpty(x)).OrderBy(x => x).ToList();

            List<string> zuAbSchlagTexte1 = new List<string> { pDokument.ZuAbSchlagText1 };
            // These two lists are merged without the empty filter. The normalizing calls at the
            // end remove null and blank entries anyway.
            _zuAbSchlagProzentCache = _zuAbSchlagProzentCache.Union(zuAbSchlagTexte1).Distinct().OrderBy(x => x).ToList();

            List<string> zuAbSchlagTexte2 = new List<string> { pDokument.ZuAbSchlagText2 };
            _zuAbSchlagBetragCache = _zuAbSchlagBetragCache.Union(zuAbSchlagTexte2).Distinct().OrderBy(x => x).ToList();

            // Normalizing runs after every merge is done, so each list ends with exactly one blank
            // at index 0.
            RemoveNullAndInsertStringEmpty(_andredenCache);
            RemoveNullAndInsertStringEmpty(_titelCache);
            RemoveNullAndInsertStringEmpty(_plzCache);
            RemoveNullAndInsertStringEmpty(_ortCache);
            RemoveNullAndInsertStringEmpty(_landCache);
            RemoveNullAndInsertStringEmpty(_sachbearbeiterCache);
            RemoveNullAndInsertStringEmpty(_zuAbSchlagProzentCache);
            RemoveNullAndInsertStringEmpty(_zuAbSchlagBetragCache);
        }


        /// <summary>
        /// Returns every DokumentTyp name in the order Enum.GetNames gives them, with the Internal
        /// name removed so it never appears as a choice.
        /// </summary>
        public static IEnumerable<string> GetDokumentTypen()
        {
            List<string> dokTypen = Enum.GetNames(typeof(DokumentTyp)).ToList();
            dokTypen.Remove(DokumentTyp.Internal.ToString());
            return dokTypen;
        }

        public static IEnumerable<string> GetWiederholungIntervalTypen()
        {
            return Enum.GetNames(typeof(WiederholungIntervalTyp)).ToList();
        }

        /// <summary>
        /// Produces the strings "1" to "31". The loop stops before max, so "32" is never added.
        /// </summary>
        public static List<string> GetInterval()
        {
            List<string> interval = new List<string>();
            const int min = 1;
            const int max = 32;
            for (int i = min; i < max; i++)
            {
                interval.Add(i.ToString());
            }
            return interval;
        }

        /// <summary>
        /// Reads the current number for a document type from the settings row, going through
        /// Aktuelle so the row is loaded first if needed. Internal always yields 0, and any type
        /// not listed here yields null, which callers have to handle.
        /// </summary>
        public static int? GetAktuelleNummer(DokumentTyp typ)
        {
            switch (typ)
            {
                case DokumentTyp.Angebot:
                    return Aktuelle.Angebotnummer;
                case DokumentTyp.Rechnung:
                    return Aktuelle.Rechnungnummer;
                case DokumentTyp.Auftragsbestätigung:
                    return Aktuelle.Auftragnummer;
                case DokumentTyp.Lieferschein:
                    return Aktuelle.Lieferscheinnummer;
                case DokumentTyp.Gutschrift:
                    return Aktuelle.Gutschriftnummer;
                case DokumentTyp.Internal:
                    return 0;
            }
            return null;
        }

        /// <summary>
        /// Uses the same mapping as GetAktuelleNummer for the number text. Internal gets the bare
        /// placeholder "{0}", so formatting it with a number gives just that number; 5 becomes "5".
        /// </summary>
        public static string GetAktuelleNummerText(DokumentTyp typ)
        {
            switch (typ)
            {
                case DokumentTyp.Angebot:
                    return Aktuelle.Angebottext;
                case DokumentTyp.Rechnung:
                    return Aktuelle.Rechnungtext;
                case DokumentTyp.Auftragsbestätigung:
                    return Aktuelle.Auftragtext;
                case DokumentTyp.Lieferschein:
                    return Aktuelle.Lieferscheintext;
                case DokumentTyp.Gutschrift:
                    return Aktuelle.Gutschrifttext;
                case DokumentTyp.Internal:
                    return "{0}";
            }
            return null;
        }

        /// <summary>
        /// Parses a name/value entry as an int. A stored empty string gives null. A missing, null
        /// or whitespace value gives pDefaultValue. Unparseable text is reported through
        /// Common.HandleException and also gives pDefaultValue. Example with default 14: missing
        /// gives 14, "30" gives 30, "abc" gives 14.
        /// </summary>
        private static int? GetValueInt(string pKey, int? pDefaultValue = null)
        {
            try
            {
                string resul = GetValue(pKey);
                if (resul == string.Empty)
                {
                    return null;
                }

                if (!string.IsNullOrWhiteSpace(resul))
                {
                    // Convert.ToInt32 parses with the current culture and throws OverflowException
                    // for values beyond the int range. The catch below turns that into the default
                    // as well.
                    return Convert.ToInt32(resul);
                }
                else
                {
                    return pDefaultValue;
                }
            }
            catch (Exception e)
            {
                Common.HandleException(e);
                return pDefaultValue;
            }
        }

        /// <summary>
        /// Stores the number as text through ToNullString. It becomes a queued edit like any other
        /// SetValue call, and nothing is written until Save.
        /// </summary>
        private static void SetValueInt(int? pValue, string pKey)
        {
            SetValue(pValue.ToNullString(), pKey);
        }

        /// <summary>
        /// Decimal counterpart of GetValueInt, with the same rules for empty, missing and
        /// unparseable values. Convert.ToDecimal reads the text with the current culture, so the
        /// decimal separator has to suit the culture in effect when the value is read.
        /// </summary>
        private static decimal? GetValueD(string pKey, decimal? pDefaultValue = null)
        {
            try
            {
                string resul = GetValue(pKey);
                if (resul == string.Empty)
                {
                    return null;
                }

                if (!string.IsNullOrWhiteSpace(resul))
                {
                    return Convert.ToDecimal(resul);
                }
                else
                {
                    return pDefaultValue;
                }
            }
            catch (Exception e)
            {
                Common.HandleException(e);
                return pDefaultValue;
            }
        }

        private static void SetValueD(decimal? pValue, string pKey)
        {
            SetValue(pValue.ToNullString(), pKey);
        }

        /// <summary>
        /// Central lookup. A queued edit wins over the loaded row, so a value that has been set but
        /// not saved is already returned. If nothing has been loaded yet, a full Refresh runs
        /// first. A missing name, or any exception, returns pDefaultValue, whereas an existing row
        /// whose value is null returns that null rather than the default.
        /// </summary>
        private static string GetValue(string pName, string pDefaultValue = null)
        {
            try
            {
                EasyFirma.Dal.Einstellung2 einstell2 = _einstellung2CacheChange.Where(x => x.Name == pName).FirstOrDefault();
                if (einstell2 != null)
                {
                    return einstell2.Value;
                }

                if (_einstellung2Cache == null)
                {
                    Refresh();
                }

                // FirstOrDefault takes the first row with that name, so if names repeat, the first
                // one in load order is used.
                einstell2 = _einstellung2Cache.Where(x => x.Name == pName).FirstOrDefault();
                if (einstell2 != null)
                {
                    return einstell2.Value;
                }

                return pDefaultValue;
            }
            catch (Exception e)
            {
                Common.HandleException(e);
                return pDefaultValue;
            }
        }

        /// <summary>
        /// Queues an edit without touching the database. It reuses a queued entry first, then a
        /// loaded row, which is changed in place. Only when neither exists is a placeholder with ID
        /// Guid.Empty created, which Save later inserts as a new row. SortOrder is set to 1 on
        /// every write.
        /// </summary>
        private static void SetValue(string pValue, string pKey)
        {
            if (_einstellung2Cache == null)
            {
                Refresh();
            }
            EasyFirma.Dal.Einstellung2 einstell2 =
                _einstellung2CacheChange.Where(x => x.Name == pKey).FirstOrDefault() ??
                _einstellung2Cache.Where(x => x.Name == pKey).FirstOrDefault();
            if (einstell2 == null)
            {
                einstell2 = new Dal.Einstellung2 { ID = Guid.Empty };
                _einstellung2CacheChange.Add(einstell2);
            }
            einstell2.Name = pKey;
            einstell2.Value = pValue;
            einstell2.SortOrder = 1;
            // The new placeholder was already queued above, so this adds only loaded rows, and
            // each row at most once, however often it is set.
            if (!_einstellung2CacheChange.Contains(einstell2))
            {
                _einstellung2CacheChange.Add(einstell2);
            }
        }

        /// <summary>
        /// Plain text settings with no default return null while unset.
        /// </summary>
        public static string LizenzName
        {
            get
            {
                return GetValue("LizenzName");
            }

            set
            {
                SetValue(value, "LizenzName");
            }
        }

        public static string BmdKonto
        {
            get
            {
                return GetValue("BmdKonto");
            }
            set
            {
                SetValue(value, "BmdKonto");
            }
        }

        public static string BmdGkto
        {
            get
            {
                return GetValue("BmdGkto");
            }
            set
            {
                SetValue(value, "BmdGkto");
            }
        }

        /// <summary>
        /// Defaults to an empty string instead of null, so an unset value reads as empty text.
        /// </summary>
        public static string VorlagenVerzeichnisPfad
        {
            get
            {
                return GetValue("VorlagenVerzeichnisPfad", string.Empty);
            }
            set
            {
                SetValue(value, "VorlagenVerzeichnisPfad");
            }
        }
        /// <summary>
        /// Boolean settings are stored as "True" or "False" through bool.ToString.
        /// Convert.ToBoolean accepts these in any letter case and turns a missing value (null) into
        /// false. Any other text throws FormatException, which this getter does not catch.
        /// </summary>
        public static bool MailPersoenlicheAnredeMahnung
        {
            get
            {
                return Convert.ToBoolean(GetValue("MailPersoenlicheAnredeMahnung"));
            }
            set
            {
                SetValue(value.ToString(), "MailPersoenlicheAnredeMahnung");
            }
        }

        public static bool RappenRundung
        {
            get
            {
                // Passing false.ToString() as the default gives the same result for a missing
                // entry as a null would. Only the properties that pass true.ToString() default to
                // on.
                return Convert.ToBoolean(GetValue("RappenRundung", false.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "RappenRundung");
            }
        }

        public static string VorlagenFilter
        {
            get
            {
                // The default holds two file patterns separated by a semicolon.
                return GetValue("VorlagenFilter", "*Vorlage*.repx;ReportsDokumente*.repx");
            }
            set
            {
                SetValue(value, "VorlagenFilter");
            }
        }

        public static bool CurrSymbolLeft
        {
            get
            {
                return Convert.ToBoolean(GetValue("CurrSymbolLeft"));
            }
            set
            {
                SetValue(value.ToString(), "CurrSymbolLeft");
            }
        }

        public static string SchlussrechnungName
        {
            get
            {
                return GetValue("SchlussrechnungName");
            }
            set
            {
                SetValue(value, "SchlussrechnungName");
            }
        }

        public static string SammeldokumentBetreff
        {
            get
            {
                return GetValue("SammeldokumentBetreff");
            }
            set
            {
                SetValue(value, "SammeldokumentBetreff");
            }
        }

        public static string ZahlungDefaultKonto
        {
            get
            {
                // The default is the same text as the first entry of the default
                // KontenplanZahlungsmittel setting.
                return GetValue("ZahlungDefaultKonto", "Kassa (2700)");
            }
            set
            {
                SetValue(value, "ZahlungDefaultKonto");
            }
        }

        public static string ZahlungDefaultBetreff
        {
            get
            {
                return GetValue("ZahlungDefaultBetreff", "Eingang");
            }
            set
            {
                SetValue(value, "ZahlungDefaultBetreff");
            }
        }

        public static string ProvisonProzent
        {
            get
            {
                return GetValue("ProvisonProzent");
            }
            set
            {
                SetValue(value, "ProvisonProzent");
            }
        }

        /// <summary>
        /// Unlike the Convert.ToBoolean properties, these compare against the exact lowercase text
        /// "true" that the setter writes. A missing value, or any other spelling such as "True",
        /// reads as false.
        /// </summary>
        public static bool SammelRechnungAufErledigt
        {
            get
            {
                return GetValue("SammelRechnungAufErledigt") == "true";
            }
            set
            {
                if (value)
                {
                    SetValue("true", "SammelRechnungAufErledigt");
                }
                else
                {
                    SetValue("false", "SammelRechnungAufErledigt");
                }
            }
        }

        public static bool CopyReferenz
        {
            get
            {
                return GetValue("CopyReferenz") == "true";
            }
            set
            {
                if (value)
                {
                    SetValue("true", "CopyReferenz");
                }
                else
                {
                    SetValue("false", "CopyReferenz");
                }
            }
        }

        public static bool LeereBestellung
        {
            get
            {
                return GetValue("LeereBestellung") == "true";
            }
            set
            {
                if (value)
                {
                    SetValue("true", "LeereBestellung");
                }
                else
                {
                    SetValue("false", "LeereBestellung");
                }
            }
        }

        public static bool OverwriteOldVorlagen
        {
            get
            {
                return GetValue("OverwriteOldVorlagen") == "true";
            }
            set
            {
                if (value)
                {
                    SetValue("true", "OverwriteOldVorlagen");
                }
                else
                {
                    SetValue("false", "OverwriteOldVorlagen");
                }
            }
        }

        public static bool AutoUpdates
        {
            get
            {
                return Convert.ToBoolean(GetValue("AutoUpdates", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "AutoUpdates");
            }
        }

        /// <summary>
        /// Converts the nullable result with Convert.ToInt32(object), which turns null into 0. A
        /// missing entry gives the default 1, a stored empty value gives null and therefore 0, and
        /// "12" gives 12. GetValueInt already handles parse failures, so the catch here only guards
        /// this conversion.
        /// </summary>
        public static int VertragsNummer
        {
            get
            {
                try
                {
                    int? resul = GetValueInt("VertragsNummer", 1);
                    return Convert.ToInt32(resul);
                }
                catch (Exception e)
                {
                    Common.HandleException(e);
                    return 0;
                }
            }
            set
            {
                SetValueInt(value, "VertragsNummer");
            }
        }

        public static string VertragsNameVorlage
        {
            get
            {
                // The default name template contains a {0} placeholder for the number.
                return GetValue("VertragsNameVorlage", "Ve-{0}/2014");
            }
            set
            {
                SetValue(value, "VertragsNameVorlage");
            }
        }

        public static string LeistungszeitraumFormat
        {
            get
            {
                // The default template joins two placeholders, {0} and {1}, with a space; the
                // description variant below uses only {0}.
                return GetValue("LeistungszeitraumFormat", "{0} {1}");
            }
            set
            {
                SetValue(value, "LeistungszeitraumFormat");
            }
        }

        public static string LeistungszeitraumFormatBeschreibung
        {
            get
            {
                return GetValue("LeistungszeitraumFormatBeschreibung", "{0}");
            }
            set
            {
                SetValue(value, "LeistungszeitraumFormatBeschreibung");
            }
        }

        public static string BestellungNameVorlage
        {
            get
            {
                return GetValue("BestellungNameVorlage", "Be-{0}/2014");
            }
            set
            {
                SetValue(value, "BestellungNameVorlage");
            }
        }

        /// <summary>
        /// Uses the same conversion as VertragsNummer: missing gives 1, a stored empty value gives
        /// 0.
        /// </summary>
        public static int BestellungNummer
        {
            get
            {
                try
                {
                    int? resul = GetValueInt("BestellungNummer", 1);
                    return Convert.ToInt32(resul);
                }
                catch (Exception e)
                {
                    Common.HandleException(e);
                    return 0;
                }
            }
            set
            {
                SetValueInt(value, "BestellungNummer");
            }
        }

        public static string BestellungVorlagePfad
        {
            get
            {
                // The stored key is "BestellungVorlage", not the property name, so code that reads
                // the entry by name must use that key.
                return GetValue("BestellungVorlage", "StandardVorlage-Bestellung.repx");
            }
            set
            {
                SetValue(value, "BestellungVorlage");
            }
        }

        public static string MahnungNameVorlage
        {
            get
            {
                return GetValue("MahnungNameVorlage", "Ma-{0}/2014");
            }
            set
            {
                SetValue(value, "MahnungNameVorlage");
            }
        }

        public static int MahnungNummer
        {
            get
            {
                try
                {
                    int? resul = GetValueInt("MahnungNummer", 1);
                    return Convert.ToInt32(resul);
                }
                catch (Exception e)
                {
                    Common.HandleException(e);
                    return 0;
                }
            }
            set
            {
                SetValueInt(value, "MahnungNummer");
            }
        }

        public static string MahnungVorlagePfad
        {
            get
            {
                return GetValue("MahnungVorlage", "StandardVorlage-Mahnung.repx");
            }
            set
            {
                SetValue(value, "MahnungVorlage");
            }
        }
        public static string MahnungZahlungserinnerungBez
        {
            get
            {
                return GetValue("MahnungZahlungserinnerungBez", "Zahlungserinnerung");
            }
            set
            {
                SetValue(value, "MahnungZahlungserinnerungBez");
            }
        }
        public static string MahnungErsteMahnungBez
        {
            get
            {
                return GetValue("MahnungErsteMahnungBez", "Erste Mahnung");
            }
            set
            {
                SetValue(value, "MahnungErsteMahnungBez");
            }
        }
        public static string MahnungLetzteMahnungBez
        {
            get
            {
                return GetValue("MahnungLetzteMahnungBez", "Letzte Mahnung");
            }
            set
            {
                SetValue(value, "MahnungLetzteMahnungBez");
            }
        }

        /// <summary>
        /// Returns the int? directly, so a stored empty value stays null here instead of becoming 0
        /// as in the number properties. A missing entry gives 14.
        /// </summary>
        public static int? MahnungZahlungserinnerungFrist
        {
            get
            {
                return GetValueInt("MahnungZahlungserinnerungFrist", 14);
            }
            set
            {
                SetValueInt(value, "MahnungZahlungserinnerungFrist");
            }
        }

        public static int? MahnungErsteMahnungFrist
        {
            get
            {
                return GetValueInt("MahnungErsteMahnungFrist", 14);
            }
            set
            {
                SetValueInt(value, "MahnungErsteMahnungFrist");
            }
        }

        public static int? MahnungLetzteMahnungFrist
        {
            get
            {
                return GetValueInt("MahnungLetzteMahnungFrist", 14);
            }
            set
            {
                SetValueInt(value, "MahnungLetzteMahnungFrist");
            }
        }


        public static decimal? MahnungZahlungserinnerungZinsen
        {
            get
            {
                // No default is passed, so a missing value for this level is null. The other two
                // levels default to 0.06.
                return GetValueD("MahnungZahlungserinnerungZinsen");
            }
            set
            {
                SetValueD(value, "MahnungZahlungserinnerungZinsen");
            }
        }
        public static decimal? MahnungErsteMahnungZinsen
        {
            get
            {
                return GetValueD("MahnungErsteMahnungZinsen", (decimal)0.06);
            }
            set
            {
                SetValueD(value, "MahnungErsteMahnungZinsen");
            }
        }
        public static decimal? MahnungLetzteMahnungZinsen
        {
            get
            {
                return GetValueD("MahnungLetzteMahnungZinsen", (decimal)0.06);
            }
            set
            {
                SetValueD(value, "MahnungLetzteMahnungZinsen");
            }
        }

        public static decimal? MahnungZahlungserinnerungGebühr
        {
            get
            {
                // A missing value for this level is null, while the first and last levels default
                // to 45 and 85.
                return GetValueD("MahnungZahlungserinnerungGebühr");
            }
            set
            {
                SetValueD(value, "MahnungZahlungserinnerungGebühr");
            }
        }
        public static decimal? MahnungErsteMahnungGebühr
        {
            get
            {
                return GetValueD("MahnungErsteMahnungGebühr", 45);
            }
            set
            {
                SetValueD(value, "MahnungErsteMahnungGebühr");
            }
        }
        public static decimal? MahnungLetzteMahnungGebühr
        {
            get
            {
                return GetValueD("MahnungLetzteMahnungGebühr", 85);
            }
            set
            {
                SetValueD(value, "MahnungLetzteMahnungGebühr");
            }
        }

        public static string MahnungMahnkostenBezeichnung
        {
            get
            {
                return GetValue("MahnungMahnkostenBezeichnung", "Mahnkosten");
            }
            set
            {
                SetValue(value, "MahnungMahnkostenBezeichnung");
            }
        }

        public static string MahnungVerzugszinsenBezeichnung
        {
            get
            {
                return GetValue("MahnungVerzugszinsenBezeichnung", "Verzugszinsen");
            }
            set
            {
                SetValue(value, "MahnungVerzugszinsenBezeichnung");
            }
        }

        public static bool MahnungOpenMahnungWindow
        {
            get
            {
                // Defaults to true while unset, unlike most boolean settings here.
                return Convert.ToBoolean(GetValue("MahnungOpenMahnungWindow", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "MahnungOpenMahnungWindow");
            }
        }

        public static string UStBefreiungText
        {
            get
            {
                return GetValue("UStBefreiungText", "Umsatzsteuerbefreiung gem. §6 UStG.");
            }
            set
            {
                SetValue(value, "UStBefreiungText");
            }
        }

        public static string LeistungsdatumText
        {
            get
            {
                return GetValue("LeistungsdatumText", "Rechnungsdatum = Leistungsdatum.");
            }
            set
            {
                SetValue(value, "LeistungsdatumText");
            }
        }



        /// <summary>
        /// Mandanten-Specific attributes
        /// </summary>

        public static string MandantUid
        {
            // The company properties read name/value entries with built-in sample defaults. Their
            // setters queue the edit and immediately raise StaticPropertyChanged, so bound views
            // show the new value even before Save persists it.
            get
            {
                return GetValue("MandantUid", "00000000");
            }
            set
            {
                SetValue(value, "MandantUid");
                NotifyStaticPropertyChanged("MandantUid");
            }
        }

        public static string MandantName
        {
            get
            {
                return GetValue("MandantName", "Mustermann GmbH.");
            }
            set
            {
                SetValue(value, "MandantName");
                NotifyStaticPropertyChanged("MandantName");
            }
        }

        public static string MandantAnschrift
        {
            get
            {
                return GetValue("MandantAnschrift", "Hauptstraße 123");
            }
            set
            {
                SetValue(value, "MandantAnschrift");
                NotifyStaticPropertyChanged("MandantAnschrift");
            }
        }

        public static string MandantPostfach
        {
            get
            {
                return GetValue("MandantPostfach", "");
            }
            set
            {
                SetValue(value, "MandantPostfach");
                NotifyStaticPropertyChanged("MandantPostfach");
            }
        }

        public static string MandantOrt
        {
            get
            {
                return GetValue("MandantOrt", "Berlin");
            }
            set
            {
                SetValue(value, "MandantOrt");
                NotifyStaticPropertyChanged("MandantOrt");
            }
        }

        public static string MandantPlz
        {
            get
            {
                return GetValue("MandantPlz", "10115");
            }
            set
            {
                SetValue(value, "MandantPlz");
                NotifyStaticPropertyChanged("MandantPlz");
            }
        }

        public static string MandantLand
        {
            get
            {
                return GetValue("MandantLand", "Deutschland");
            }
            set
            {
                SetValue(value, "MandantLand");
                NotifyStaticPropertyChanged("MandantLand");
            }
        }

        public static string MandantTelefon
        {
            get
            {
                return GetValue("MandantTelefon", "+49 1234 456789");
            }
            set
            {
                SetValue(value, "MandantTelefon");
                NotifyStaticPropertyChanged("MandantTelefon");
            }
        }

        public static string MandantEmail
        {
            get
            {
                return GetValue("MandantEmail", "office@mustermann.example");
            }
            set
            {
                SetValue(value, "MandantEmail");
                NotifyStaticPropertyChanged("MandantEmail");
            }
        }

        public static string MandantKontakt
        {
            get
            {
                return GetValue("MandantKontakt", "Max Mustermann");
            }
            set
            {
                SetValue(value, "MandantKontakt");
                NotifyStaticPropertyChanged("MandantKontakt");
            }
        }

        public static string MandantKontoInhaber
        {
            get
            {
                return GetValue("MandantKontoInhaber", "Mustermann");
            }
            set
            {
                SetValue(value, "MandantKontoInhaber");
                NotifyStaticPropertyChanged("MandantKontoInhaber");
            }
        }

        public static string MandantIBAN
        {
            get
            {
                return GetValue("MandantIBAN", "DE491700000122001632");
            }
            set
            {
                SetValue(value, "MandantIBAN");
                NotifyStaticPropertyChanged("MandantIBAN");
            }
        }

        public static string MandantBIC
        {
            get
            {
                return GetValue("MandantBIC", "BFKKDE2K");
            }
            set
            {
                SetValue(value, "MandantBIC");
                NotifyStaticPropertyChanged("MandantBIC");
            }
        }

        public static string MandantLieferantennummer
        {
            get
            {
                return GetValue("MandantLieferantennummer", "");
            }
            set
            {
                SetValue(value, "MandantLieferantennummer");
                NotifyStaticPropertyChanged("MandantLieferantennummer");
            }
        }

        public static string MandantERBUsername
        {
            get
            {
                return GetValue("MandantERBUsername", "username");
            }
            set
            {
                SetValue(value, "MandantERBUsername");
                NotifyStaticPropertyChanged("MandantERBUsername");
            }
        }

        public static string MandantERBPassword
        {
            get
            {
                return GetValue("MandantERBPassword", "password123");
            }
            set
            {
                SetValue(value, "MandantERBPassword");
                NotifyStaticPropertyChanged("MandantERBPassword");
            }
        }

        public static string MandantERBOutputPath
        {
            get
            {
                return GetValue("MandantERBOutputPath", "");
            }
            set
            {
                SetValue(value, "MandantERBOutputPath");
                NotifyStaticPropertyChanged("MandantERBOutputPath");
            }
        }

        public static bool MandantERBAskForOutputPath
        {
            get
            {
                // Boolean company flags default to false and use the same Convert.ToBoolean rules
                // as the other boolean settings.
                return Convert.ToBoolean(GetValue("MandantERBAskForOutputPath", false.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "MandantERBAskForOutputPath");
                NotifyStaticPropertyChanged("MandantERBAskForOutputPath");
            }
        }

        public static bool MandantERBUseTestflag
        {
            get
            {
                return Convert.ToBoolean(GetValue("MandantERBUseTestflag", false.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "MandantERBUseTestflag");
                NotifyStaticPropertyChanged("MandantERBUseTestflag");
            }
        }

        public static string MandantKuerzel
        {
            get
            {
                return GetValue("MandantKuerzel", "Mustermann");
            }
            set
            {
                SetValue(value, "MandantKuerzel");
                NotifyStaticPropertyChanged("MandantKuerzel");
            }
        }

        public static string MandanERBWebserviceEndpoint
        {
            get
            {
                return GetValue("MandanERBWebserviceEndpoint", "MandanERBWebserviceEndpoint");
            }
            set
            {
                SetValue(value, "MandanERBWebserviceEndpoint");
                NotifyStaticPropertyChanged("MandanERBWebserviceEndpoint");
            }
        }

        public static bool UseMandantNameInSaveFileName
        {
            get
            {
                return Convert.ToBoolean(GetValue("UseMandantNameInSaveFileName", false.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "UseMandantNameInSaveFileName");
                NotifyStaticPropertyChanged("UseMandantNameInSaveFileName");
            }
        }

        /// <summary>
        /// Returns the seeded accounts until the overload that takes items replaces them.
        /// </summary>
        internal static List<string> GetAusgabenKonto()
        {
            return _kontoCache;
        }

        /// <summary>
        /// Replaces the account list with the distinct accounts of the given expense items, then
        /// removes null or blank ones. No CleanUp runs and no blank entry is added, so accounts
        /// that differ only in surrounding spaces stay separate. With no items the list ends up
        /// empty and the seeded accounts are gone.
        /// </summary>
        internal static List<string> GetAusgabenKonto(IEnumerable<UserControls.ViewItems.AusgabenViewItem> pAusgabenViewItems)
        {
            IEnumerable<string> konten =
                from buchung in pAusgabenViewItems
                select buchung.Konto;
            _kontoCache = konten.Distinct().OrderBy(x => x).ToList();
            RemoveNull(_kontoCache);
            return _kontoCache;
        }

        internal static List<string> GetAusgabenKategorie()
        {
            return _kategorieCache;
        }

        /// <summary>
        /// Replaces the category list with the distinct categories of all given expense items,
        /// whatever their type.
        /// </summary>
        internal static List<string> GetAusgabenKategorie(IEnumerable<UserControls.ViewItems.AusgabenViewItem> pAusgabenViewItems)
        {
            var kat =
                from buchung in pAusgabenViewItems
                select buchung.Kategorie;
            _kategorieCache = kat.Distinct().OrderBy(x => x).ToList();
            RemoveNull(_kategorieCache);
            return _kategorieCache;
        }

        internal static List<string> GetAusgabenKategorieEinnahme()
        {
            return _kategorieEinnahmenCache;
        }

        /// <summary>
        /// Only items whose Typ is BuchungTyp.Einnahme contribute. The entries of
        /// KontenplanZahlungsmittelList are added as well, so payment accounts are offered even
        /// when there are no income items.
        /// </summary>
        internal static List<string> GetAusgabenKategorieEinnahme(IEnumerable<UserControls.ViewItems.AusgabenViewItem> pAusgabenViewItems)
        {
            var kat =
                from buchung in pAusgabenViewItems.Where(x => x.Typ == BuchungTyp.Einnahme)
                select buchung.Kategorie;
            _kategorieEinnahmenCache = kat.Distinct().Union(Konfig.EinstellungCache.KontenplanZahlungsmittelList).OrderBy(x => x).ToList();
            RemoveNull(_kategorieEinnahmenCache);
            return _kategorieEinnahmenCache;
        }

        internal static List<string> GetTexte()
        {
            return _texteCache;
        }

        /// <summary>
        /// Fills the list that GetTexte returns, so GetTexte stays empty until this has run.
        /// </summary>
        internal static List<string> GetAusgabenText(IEnumerable<UserControls.ViewItems.AusgabenViewItem> pAusgabenViewItems)
        {
            var texte =
                from buchung in pAusgabenViewItems
                select buchung.Text;
            _texteCache = texte.Distinct().OrderBy(x => x).ToList();
            RemoveNull(_texteCache);
            return _texteCache;
        }

        /// <summary>
        /// Returns the shared list typed as IEnumerable, rebuilt from the given items' receipts on
        /// every call.
        /// </summary>
        internal static IEnumerable GetAusgabenBeleg(List<UserControls.ViewItems.AusgabenViewItem> pAusgabenViewItems)
        {
            var result =
                from buchung in pAusgabenViewItems
                select buchung.Beleg;
            _ausgabenBelegCache = result.Distinct().OrderBy(x => x).ToList();
            RemoveNull(_ausgabenBelegCache);
            return _ausgabenBelegCache;
        }

        #region Ausgaben_Einstellungen

        /// <summary>
        /// Uses the same conversion as VertragsNummer: missing gives 1, a stored empty value gives
        /// 0.
        /// </summary>
        public static int AusgabenNummer
        {
            get
            {
                try
                {
                    int? resul = GetValueInt("AusgabenNummer", 1);
                    return Convert.ToInt32(resul);
                }
                catch (Exception e)
                {
                    Common.HandleException(e);
                    return 0;
                }
            }
            set
            {
                SetValueInt(value, "AusgabenNummer");
            }
        }

        public static bool AusgabenPreiseSindNetto
        {
            get
            {
                // No default is passed, so an unset value reads as false.
                return Convert.ToBoolean(GetValue("AusgabenPreiseSindNetto"));
            }
            set
            {
                SetValue(value.ToString(), "AusgabenPreiseSindNetto");
            }
        }

        public static bool UseKontenplan
        {
            get
            {
                // Defaults to true while unset.
                return Convert.ToBoolean(GetValue("UseKontenplan", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "UseKontenplan");
            }
        }

        /// <summary>
        /// The chart-of-accounts settings each keep their entries in one text value, separated by
        /// semicolons. The List and Str properties compute their result from the current text on
        /// every read, so an edit made through the setter shows up there at once, even before Save.
        /// </summary>
        public static string KontenplanAusgaben
        {
            get
            {

                return GetValue("KontenplanAusgaben", "Wareneinkauf  (5000);Hilfsstoffverbrauch (5300);Verpackungsmaterial (5450);Fremdleistungen (5700);sonstige Gebühren u. Abgaben (7180);Instandhaltung (7200);Software Wartung (7206);Reinigung durch Dritte (7210);Reinigungsmaterial (7215);Heizung, Gas, Energie (Betriebskosten Büro) (7235);Transporte durch Dritte (7300);LKW / Kleinbus Betriebstoffverbrauch (7322);PKW Betriebstoffverbrauch (7323);sonstiger Aufwand LKW / Kleinbus (7334);sonstiger Aufwand PKW (7335);Reisespesen (7340);Telefon und Mobiltelefon (7380);Internet (7381);Postgebühren (7390);Mietaufwand (7400);Leasingaufwand (7440);Lizenzgebühren (7480);Aufwand für beigestelltes Personal (7500);Provisionen an Dritte (7540);Büromaterial und Drucksorten (7600);Fachliteratur und Zeitungen (7630);Werbung (7650);Dekorationsmaterial (7653);Kundenbewirtungen (7660);Spenden (7690);Strafen (7695);Sachversicherungen (Haftpflicht, Rechtsschutz etc) (7700);Lebensversicherungen (7710);Unfallversicherungen (7720);Steuerberatungsaufwand (7740);Rechts- u. Beratungsaufwand (7750);Aus- und Weiterbildung (7770);gesetzliche Pflichtbeiträge (SVA) (7780);Mitgliedsbeiträge & Kammer (7785);Spesen des Geldverkehrs (7790);sonstige betriebl. Aufwendungen (7840)");
            }
            set
            {
                SetValue(value, "KontenplanAusgaben");
            }
        }

        public static List<string> KontenplanAusgabenList
        {
            get
            {
                // Nothing is cached: each read calls Helpers.FillWithValuesFromText again on the
                // current text.
                return Helpers.FillWithValuesFromText(KontenplanAusgaben);
            }
        }

        public static string KontenplanAusgabenStr
        {
            get
            {
                return Helpers.FillWithValuesFromTextStr(KontenplanAusgaben);
            }
        }

        public static string KontenplanAnfangBuchungen
        {

            get
            {
                // The default is a single entry, so the derived list holds one item until more are
                // added with semicolons.
                return GetValue("KontenplanAnfangBuchungen", "EB Eröffnungsbilanz (9800)");
            }
            set
            {
                SetValue(value, "KontenplanAnfangBuchungen");
            }
        }

        public static List<string> KontenplanAnfangBuchungenList
        {
            get
            {
                return Helpers.FillWithValuesFromText(KontenplanAnfangBuchungen);
            }
        }

        public static string KontenplanAnfangBuchungenStr
        {
            get
            {
                return Helpers.FillWithValuesFromTextStr(KontenplanAnfangBuchungen);
            }
        }

        public static string KontenplanZahlungsmittel
        {
            get
            {
                return GetValue("KontenplanZahlungsmittel", "Kassa (2700);Bank (2800);sonst. Verbindlichkeiten (3500)");
            }
            set
            {
                SetValue(value, "KontenplanZahlungsmittel");
            }
        }

        public static List<string> KontenplanZahlungsmittelList
        {
            get
            {
                return Helpers.FillWithValuesFromText(KontenplanZahlungsmittel);
            }
        }

        public static string KontenplanZahlungsmittelStr
        {
            get
            {
                return Helpers.FillWithValuesFromTextStr(KontenplanZahlungsmittel);
            }
        }

        public static string KontenplanGutschrift
        {
            get
            {
                // No List or Str property is derived from this setting here, so readers get the
                // raw text.
                return GetValue("KontenplanGutschrift", "Gutschriften (4835)");
            }
            set
            {
                SetValue(value, "KontenplanGutschrift");
            }
        }

        public static string KontenplanVerbindlichkeitGutschrift
        {
            get
            {
                return GetValue("KontenplanVerbindlichkeitGutschrift", "Verbindlichkeiten aus Gutschriften (3701)");
            }
            set
            {
                SetValue(value, "KontenplanVerbindlichkeitGutschrift");
            }
        }

        public static string KontenplanErtragskonto
        {
            get
            {
                // The default lists three revenue entries separated by semicolons, matching the
                // three default VAT rates that InitEinstellungen sets.
                return GetValue("KontenplanErtragskonto", "Umsatzerlöse 0% (4040);Umsatzerlöse 7% (4001);Umsatzerlöse 19% (4000)");
            }
            set
            {
                SetValue(value, "KontenplanErtragskonto");
            }
        }

        public static string KontenplanErtragskontoStr
        {
            get
            {
                return Helpers.FillWithValuesFromTextStr(KontenplanErtragskonto);
            }
        }

        public static List<string> KontenplanErtragskontoList
        {
            get
            {
                return Helpers.FillWithValuesFromText(KontenplanErtragskonto);
            }
        }

        public static string KontenplanSonstigeErtragskonto
        {
            get
            {
                return GetValue("KontenplanSonstigeErtragskonto", "Bankzinsen (8650);sonstige Erlöse (8600)");
            }
            set
            {
                SetValue(value, "KontenplanSonstigeErtragskonto");
            }
        }

        public static List<string> KontenplanSonstigeErtragskontoList
        {
            get
            {
                return Helpers.FillWithValuesFromText(KontenplanSonstigeErtragskonto);
            }
        }

        public static string KontenplanSonstigeErtragskontoStr
        {
            get
            {
                return Helpers.FillWithValuesFromTextStr(KontenplanSonstigeErtragskonto);
            }
        }

        public static string KontenplanOffeneForderung
        {
            get
            {
                return GetValue("KontenplanOffeneForderung", "Lieferforderungen (2000)");
            }
            set
            {
                SetValue(value, "KontenplanOffeneForderung");
            }
        }
        public static bool ShowOffeneForderung
        {
            get
            {
                // No default is passed, so an unset value reads as false.
                return Convert.ToBoolean(GetValue("ShowOffeneForderung"));
            }
            set
            {
                SetValue(value.ToString(), "ShowOffeneForderung");
            }
        }

        public static string KontenplanPrivat
        {
            get
            {
                return GetValue("KontenplanPrivat", "Privat (9600)");
            }
            set
            {
                SetValue(value, "KontenplanPrivat");
            }
        }

        public static List<string> KontenplanPrivatList
        {
            get
            {
                return Helpers.FillWithValuesFromText(KontenplanPrivat);
            }
        }

        public static string KontenplanPrivatStr
        {
            get
            {
                return Helpers.FillWithValuesFromTextStr(KontenplanPrivat);
            }
        }

        public static string KontenplanGebühr
        {
            get
            {
                return GetValue("KontenplanGebühr", "Gebühren (7790)");
            }
            set
            {
                SetValue(value, "KontenplanGebühr");
            }
        }

        public static string KontenplanVorsteuer
        {
            get
            {
                return GetValue("KontenplanVorsteuer", "Vorsteuer (2500)");
            }
            set
            {
                SetValue(value, "KontenplanVorsteuer");
            }
        }

        public static string KontenplanUmsatzsteuer
        {
            get
            {
                return GetValue("KontenplanUmsatzsteuer", "Umsatzsteuer 19% (3500);Umsatzsteuer 7% (3501);Umsatzsteuer 0% (3502)");
            }
            set
            {
                SetValue(value, "KontenplanUmsatzsteuer");
            }
        }

        public static List<string> KontenplanUmsatzsteuerList
        {
            get
            {
                return Helpers.FillWithValuesFromText(KontenplanUmsatzsteuer);
            }
        }

        public static string KontenplanUmsatzsteuerStr
        {
            get
            {
                return Helpers.FillWithValuesFromTextStr(KontenplanUmsatzsteuer);
            }
        }

        public static string EinnahmeBetreff
        {
            get
            {
                // The default holds two subjects separated by a semicolon. Unlike the Kontenplan
                // settings, no list property is derived from it here.
                return GetValue("EinnahmeBetreff", "Zahlung;Eingang");
            }
            set
            {
                SetValue(value, "EinnahmeBetreff");
            }
        }

        #endregion

        /// <summary>
        /// The visibility switches default to true while unset. Like the company properties, they
        /// notify on change, so views bound to them react before Save.
        /// </summary>
        public static bool ShowAngebote
        {
            get
            {
                return Convert.ToBoolean(GetValue("ShowAngebote", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "ShowAngebote");
                NotifyStaticPropertyChanged("ShowAngebote");
            }
        }
        public static bool ShowRechnungen
        {
            get
            {
                return Convert.ToBoolean(GetValue("ShowRechnungen", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "ShowRechnungen");
                NotifyStaticPropertyChanged("ShowRechnungen");
            }
        }
        public static bool ShowKunden
        {
            get
            {
                return Convert.ToBoolean(GetValue("ShowKunden", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "ShowKunden");
                NotifyStaticPropertyChanged("ShowKunden");
            }
        }
        public static bool ShowProdukte
        {
            get
            {
                return Convert.ToBoolean(GetValue("ShowProdukte", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "ShowProdukte");
                NotifyStaticPropertyChanged("ShowProdukte");
            }
        }

        public static bool ShowUmsatz
        {
            get
            {
                return Convert.ToBoolean(GetValue("ShowUmsatz", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "ShowUmsatz");
                NotifyStaticPropertyChanged("ShowUmsatz");
            }
        }
        public static bool ShowReports
        {
            get
            {
                return Convert.ToBoolean(GetValue("ShowReports", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "ShowReports");
                NotifyStaticPropertyChanged("ShowReports");
            }
        }

        public static bool ShowAuftragsbest
        {
            get
            {
                return Convert.ToBoolean(GetValue("ShowAuftragsbest", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "ShowAuftragsbest");
                NotifyStaticPropertyChanged("ShowAuftragsbest");
            }
        }
        public static bool ShowLieferscheine
        {
            get
            {
                return Convert.ToBoolean(GetValue("ShowLieferscheine", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "ShowLieferscheine");
                NotifyStaticPropertyChanged("ShowLieferscheine");
            }
        }
        public static bool ShowGutschriften
        {
            get
            {
                return Convert.ToBoolean(GetValue("ShowGutschriften", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "ShowGutschriften");
                NotifyStaticPropertyChanged("ShowGutschriften");
            }
        }
        public static bool ShowVertrage
        {
            get
            {
                return Convert.ToBoolean(GetValue("ShowVertrage", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "ShowVertrage");
                NotifyStaticPropertyChanged("ShowVertrage");
            }
        }
        public static bool ShowBestellungen
        {
            get
            {
                return Convert.ToBoolean(GetValue("ShowBestellungen", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "ShowBestellungen");
                NotifyStaticPropertyChanged("ShowBestellungen");
            }
        }
        public static bool ShowMahnungen
        {
            get
            {
                return Convert.ToBoolean(GetValue("ShowMahnungen", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "ShowMahnungen");
                NotifyStaticPropertyChanged("ShowMahnungen");
            }
        }
        public static bool ShowAusgaben
        {
            get
            {
                return Convert.ToBoolean(GetValue("ShowAusgaben", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "ShowAusgaben");
                NotifyStaticPropertyChanged("ShowAusgaben");
            }
        }
        public static bool ShowDauerrechnungen
        {
            get
            {
                return Convert.ToBoolean(GetValue("ShowDauerrechnungen", true.ToString()));
            }
            set
            {
                SetValue(value.ToString(), "ShowDauerrechnungen");
                NotifyStaticPropertyChanged("ShowDauerrechnungen");
            }
        }
    }
}
