/*
 * Code for licence-based feature switches, usage reports, spell checking, RTF handling, a CSV
 * export and focus handling, most of it built on static state shared across the process.
 * VersionCache.CheckFeatures turns a CryptoLicense into a tier and a set of flags. Its Visibility
 * and bool properties and UsageReporter read those values later, so CheckFeatures has to run
 * before they mean anything. UsageReporter also needs Init with a licence before any report is
 * sent. The RTF helpers each create a throwaway RichEditControl to convert, build or fill RTF, and
 * the spell checker is built lazily on first use.
 */
namespace EasyFirma.Forms
{
    using System;

    /// <summary>
    /// Plain data row for one payment: a running number, an optional date and amount, account and
    /// text, plus the id of the booking it belongs to; it has no behavior of its own.
    /// </summary>
    public class ZahlungViewItem
    {
        public int Nummer { get; set; }

        public DateTime? Datum { get; set; }

        public string Konto { get; set; }

        public string Text { get; set; }

        public decimal? Betrag { get; set; }

        public Guid BuchungId { get; set; }
    }
}
namespace EasyFirma.Konfig
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using EasyFirma.UserControls.ViewItems;

    /// <summary>
    /// Writes a list of documents to a semicolon-separated file: one header line, then one line per
    /// document.
    /// </summary>
    internal class DatevRechnungsausgangsbuch
    {
        /// <summary>
        /// Header row written verbatim as the first line of every export.
        /// </summary>
        private const string HeaderLine = "\"Währung\";\"VorzBetrag\";\"RechNr\";\"Belegdatum\";\"InterneRechNr\";\"KundeName\";\"KundeOrt\";\"KundeKonto\";\"BU\";\"Konto\";\"Kontobezeichnung\";\"Ware/Leistung\";\"Fällig_am\";\"gezahlt_am\";\"UStSatz\";\"USt-IdNr.Kunde\";\"Kunden-Nr.\";\"KOST1\";\"KOST2\";\"KOSTmenge\";\"Kurs\";\"Skonto\";\"Nachricht\";\"Skto_Fällig_am\";\"BankKonto\";\"BankBlz\";\"Bankname\"";

        /// <summary>
        /// The writer is opened with append set to false, so an existing pFilename is overwritten.
        /// An empty pDokumente still produces a file holding only the header. Encoding.Default
        /// writes in the system's ANSI code page, which is how the umlauts in the header end up in
        /// the file.
        /// </summary>
        internal static void WriteToFile(string pFilename, List<DokumentViewItem> pDokumente)
        {
            using (var sw = new System.IO.StreamWriter(pFilename, false, Encoding.Default))
            {
                sw.WriteLine(HeaderLine);

                foreach (var dokument in pDokumente)
                {
                    // The fourteen fields fill the header columns from Währung to gezahlt_am in
                    // order. AdresseGesamt goes under KundeOrt, Betreff under Ware/Leistung,
                    // Nextmahnung under Fällig_am and Zahldatum under gezahlt_am. String.Format
                    // uses the current culture, so under a German culture a gross total of 1234.5
                    // prints as 1234,50 and dates use the culture's short date pattern. The null
                    // arguments and any unset nullable values print as empty text, which leaves
                    // empty columns between the semicolons.
                    var line = String.Format("EUR;{0:f2};{1};{2:d};{3};{4};{5};{6};{7};{8};{9};{10};{11:d};{12:d}", dokument.GesamtPreisBrutto, dokument.Nummer, dokument.Datum, null, Quote(dokument.KundenBezeichnung), Quote(dokument.AdresseGesamt), null, null, null, null, Quote(dokument.Betreff), dokument.Nextmahnung, dokument.Zahldatum);
                    sw.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// Wraps a text value that holds a semicolon, a quote or a line break in double quotes and
        /// doubles any quotes inside it; other values are written as they are.
        /// </summary>
        private static string Quote(object pValue)
        {
            var text = Convert.ToString(pValue);
            if (text.IndexOfAny(new[] { ';', '"', '\r', '\n' }) < 0)
                return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }
}
namespace EasyFirma.Konfig
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using DevExpress.Xpf.SpellChecker;
    using DevExpress.XtraRichEdit;
    using DevExpress.XtraRichEdit.API.Native;
    using DevExpress.XtraSpellChecker;

    public static class RtfHelpers
    {
        /// <summary>
        /// Builds a one-paragraph RTF string from plain text with a fresh RichEditControl that is
        /// never shown. BeginUpdate and EndUpdate bracket the changes so they are applied as one
        /// batch before RtfText is read.
        /// </summary>
        internal static string RtfText(string pText, ParagraphAlignment pAragraphAlignment, string pFontName, int pFontSize)
        {
            // Create Rtf Text
            var richEditControl1 = new RichEditControl();
            richEditControl1.BeginUpdate();

            var doc = richEditControl1.Document;
            var pos = doc.CreatePosition(0);
            // A new document has one section with one empty paragraph, so index 0 is the paragraph
            // the text will land in.
            var setParagrpah = doc.Sections[0].Paragraphs[0];

            setParagrpah.Alignment = pAragraphAlignment;
            // Font name and size are set through the paragraph's Style rather than on a character
            // range, so they are in place before the text is inserted.
            setParagrpah.Style.FontName = pFontName;
            setParagrpah.Style.FontSize = pFontSize;

            doc.InsertText(pos, pText);

            richEditControl1.EndUpdate();

            var rtfText = richEditControl1.RtfText;
            richEditControl1.Dispose();
            return rtfText;
        }

        /// <summary>
        /// Erhalt den text aus einem RTF ohne dabei weiterhin das RTF zu benötigen
        /// 
        /// Der Text ist meistens zusammen geklebt
        /// Leider ist das ab hier wohl nicht mehr zu ändern
        /// </summary>
        internal static string GetPlainTextFromRtf(this string pRtfText)
        {
            // Loads the RTF into a throwaway control and returns its Text property, so all
            // formatting is dropped and only the characters remain.
            var richEditControl1 = new RichEditControl();
            richEditControl1.BeginUpdate();
            var doc = richEditControl1.Document;
            var pos = doc.CreatePosition(0);
            doc.InsertRtfText(pos, pRtfText);
            richEditControl1.EndUpdate();

            var plainText = richEditControl1.Text;
            richEditControl1.Dispose();
            return plainText;
        }

        /// <summary>
        /// Fills [Key] placeholders in an RTF template with property values of the passed objects.
        /// Each object's public properties are read by reflection and formatted with
        /// ToFormatString, and the property names become keys. For example, an object with a
        /// property Anrede whose formatted value is Herr turns [Anrede] into Herr. Placeholders
        /// with no matching property stay as they are.
        /// </summary>
        internal static string ReplaceRtf(string pRtf, params object[] pObjectList)
        {
            // Erhalt eine Liste von Klassen mit Key, Wert Paaren
            List<Dictionary<string, NameValue>> classList = new List<Dictionary<string, NameValue>>();

            // All objects are merged into one dictionary below, and that ToDictionary throws
            // ArgumentException when two objects share a property name, so the passed objects must
            // not overlap in their property names. Passing no objects gives an empty dictionary,
            // nothing is replaced and pRtf comes back unchanged.
            foreach (var obj in pObjectList)
            {
                var properties = obj.GetType().GetProperties();
                // Every public property is collected, including ones the template never uses.
                var dic = properties.Select(propertyInfo => new NameValue { Name = propertyInfo.Name, Value = propertyInfo.GetValue(obj, null).ToFormatString() }).ToDictionary(x => x.Name);

                classList.Add(dic);
            }

            // Alle Klassen fügen wir in ein einzelnes Dictionary hinzu
            var dict = classList.SelectMany(x => x).ToDictionary(pair => pair.Key, pPair => pPair.Value.Value);

            // Erstellen ein TempRichEditControl mit demn Text 
            var tempRichEditControl = new RichEditControl();
            tempRichEditControl.BeginUpdate();
            // Clears the whole range of the new document so the inserted RTF is its only content.
            tempRichEditControl.Document.Delete(tempRichEditControl.Document.Range);
            var pos = tempRichEditControl.Document.CreatePosition(0);
            tempRichEditControl.Document.InsertRtfText(pos, pRtf);

            // Matches a bracketed run of word characters such as [Kundenname], and also the empty
            // pair []. Spaces or punctuation inside the brackets prevent a match.
            var regEx = new Regex(@"\[\w*\]");

            // Suchen alle [XXX]Text
            var searchResult = tempRichEditControl.Document.StartSearch(regEx, tempRichEditControl.Document.Range);

            var hasFoundAnything = false;

            List<string> foundList = new List<string>();

            // Durchsuchen alle Treffer
            while (searchResult.FindNext())
            {
                // Stripping both brackets turns [Kundenname] into the key Kundenname. The lookup
                // is case-sensitive because dict uses the default string comparer.
                var matchKey = searchResult.Match.ToNullString().Replace("[", "").Replace("]", "");

                foundList.Add(matchKey);

                // Wenn wir ein Key Paar haben -> ersetzen
                if (dict.ContainsKey(matchKey))
                {
                    // Replaces only the text of the current match and then continues the search
                    // after it.
                    searchResult.Replace(dict[matchKey]);
                    hasFoundAnything = true;
                }
            }

            // TempControl  schließen
            tempRichEditControl.EndUpdate();

            // When nothing was replaced, the original string is returned untouched, so the caller
            // never gets a re-serialized copy of an unchanged template.
            if (hasFoundAnything)
            {
                var rtfText = tempRichEditControl.RtfText;
                tempRichEditControl.Dispose();
                return rtfText;
            }

            tempRichEditControl.Dispose();
            return pRtf;
        }

        /// <summary>
        /// Carries a property's name and its formatted value while the per-object dictionaries are
        /// built.
        /// </summary>
        internal class NameValue
        {
            public string Name { get; set; }

            public string Value { get; set; }
        }
    }
}
namespace EasyFirma.Konfig
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Controls;

    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.RichEdit;
    using DevExpress.Xpf.SpellChecker;
    using DevExpress.XtraSpellChecker;

    /// <summary>
    /// Keeps one spell checker for the whole process, created on first use and shared by all Check
    /// overloads.
    /// </summary>
    internal class RechtschreibChecker
    {
        /// <summary>
        /// Stays null until Init runs or the setter assigns a checker; the getter and every Check
        /// overload test it and call Init when needed.
        /// </summary>
        private static DevExpress.Xpf.SpellChecker.SpellChecker _spellchecker;

        /// <summary>
        /// Initialisiert den Spellchecker erst beim ersten Zugriff und gibt diesen zurück
        /// </summary>
        public static DevExpress.Xpf.SpellChecker.SpellChecker Spellchecker
        {
            get
            {
                if (_spellchecker == null)
                {
                    Init();
                }

                return _spellchecker;
            }

            // Assigning a checker replaces the lazily created one; assigning null makes the next
            // access build a fresh one through Init.
            set
            {
                _spellchecker = value;
            }
        }

        /// <summary>
        /// Init Spellcher mit Kultur und Benutzerwörterbuch
        /// </summary>
        private static void Init()
        {
            // Builds the checker in as-you-type mode. It then adds the dictionaries for the three
            // German cultures in order, then the user dictionary, and finally sets the checker's
            // culture.
            _spellchecker = new DevExpress.Xpf.SpellChecker.SpellChecker
            {
                SpellCheckMode = SpellCheckMode.AsYouType//  default is OnDemand
            };

            AddDictionaries("de-AT");
            AddDictionaries("de-DE");
            AddDictionaries("de-CH");

            // The user dictionary takes the current thread culture and its path from
            // Extensions.GetDictionariesPath.
            var customDictionary = new SpellCheckerCustomDictionary
            {
                Culture = Thread.CurrentThread.CurrentCulture,
                DictionaryPath = Extensions.GetDictionariesPath("Benutzerwörterbuch.dic")
            };
            _spellchecker.Dictionaries.Add(customDictionary);

            // The checker's culture follows the current thread, so which of the added dictionaries
            // applies depends on the culture the program runs under.
            _spellchecker.Culture = Thread.CurrentThread.CurrentCulture;
        }

        /// <summary>
        /// Integriert zwei Sprachdateien in den SpellChecker 
        /// </summary>
        /// <param name="pCultureString">"de-AT", "de-DE", "de-CH"</param>
        private static void AddDictionaries(string pCultureString)
        {
            // Each call adds one dictionary object, loaded from a word list stream and an affix
            // stream together.
            var spellCheckerOpenOfficeDictionary1 = SpellCheckerOpenOfficeDictionary(pCultureString);

            _spellchecker.Dictionaries.Add(spellCheckerOpenOfficeDictionary1);
        }

        private static SpellCheckerOpenOfficeDictionary SpellCheckerOpenOfficeDictionary(string pCultureString)
        {
            // Reads the .dic word list and the .aff affix rules from resources embedded in the
            // running assembly; both streams go into a single dictionary.
            var dicStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("EasyFirma.Dictionaries.de-AT.dic");
            var affStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(String.Format("EasyFirma.Dictionaries.de-AT.aff"));
            
            SpellCheckerOpenOfficeDictionary spellCheckerOpenOfficeDictionary1 = new SpellCheckerOpenOfficeDictionary();
            spellCheckerOpenOfficeDictionary1.LoadFromStream(dicStream, affStream, null);

            // new CultureInfo throws CultureNotFoundException for a name the system does not know;
            // only the three German names are passed in here.
            var culture = new CultureInfo(pCultureString);
            spellCheckerOpenOfficeDictionary1.Culture = culture;

            return spellCheckerOpenOfficeDictionary1;
        }


        /// <summary>
        /// Checkt einen String 
        /// </summary>
        internal static void Check(string pText)
        {
            // Initializes on demand, so a check can be the first use of the checker; the text is
            // then handed to the DevExpress checker.
            if (_spellchecker == null)
            {
                Init();
            }

            if (_spellchecker != null)
            {
                _spellchecker.Check(pText);
            }
        }

        /// <summary>
        /// Checkt ein TextEdit
        /// </summary>
        public static void Check(TextEdit pRtfProdukt)
        {
            if (_spellchecker == null)
            {
                Init();
            }

            if (_spellchecker != null)
            {
                _spellchecker.Check(pRtfProdukt);
            }
        }

        /// <summary>
        /// Same on-demand initialization as the other overloads, for a rich edit control.
        /// </summary>
        public static void Check(RichEditControl pRtfControl)
        {
            if (_spellchecker == null)
            {
                Init();
            }

            if (_spellchecker != null)
            {
                _spellchecker.Check(pRtfControl);
            }
        }
    }
}
namespace EasyFirma.Konfig
{
    using System.Windows;
    using DevExpress.Xpf.Core.Native;

    /// <summary>
    /// Attached property naming a descendant that receives keyboard focus once the element it is
    /// set on has loaded, e.g. FocusElement set to txtName on a view.
    /// </summary>
    public static class TabFocusManager
    {
        public static readonly DependencyProperty FocusElementProperty = DependencyProperty.RegisterAttached("FocusElement", typeof(string), typeof(TabFocusManager), new PropertyMetadata(null, OnFocusElementChanged));

        public static string GetFocusElement(DependencyObject pObj)
        {
            return (string)pObj.GetValue(FocusElementProperty);
        }

        public static void SetFocusElement(DependencyObject pObj, string pValue)
        {
            pObj.SetValue(FocusElementProperty, pValue);
        }

        private static void OnFocusElementChanged(object pSender, DependencyPropertyChangedEventArgs pE)
        {
            var frameworkElement = (FrameworkElement)pSender;
            // Removing before adding keeps at most one Loaded subscription per element, however
            // often the value changes. Setting the value back to null leaves the handler removed.
            // The cast throws InvalidCastException if the property is set on something that is not
            // a FrameworkElement.
            frameworkElement.Loaded -= el_Loaded;
            if (pE.NewValue != null)
            {
                frameworkElement.Loaded += el_Loaded;
            }
        }

        /// <summary>
        /// Runs every time the element raises Loaded, so focus is set again each time it enters a
        /// visual tree. If no element with that name is found, nothing happens.
        /// </summary>
        private static void el_Loaded(object pSender, RoutedEventArgs pE)
        {
            var frameworkElement = (FrameworkElement)pSender;
            var focusElement = LayoutHelper.FindElementByName(frameworkElement, GetFocusElement(frameworkElement));
            if (focusElement != null)
            {
                focusElement.Focus();
            }
        }
    }
}
namespace EasyFirma.Konfig
{
    using System;
    using System.ComponentModel;
    using System.Windows;

    using LogicNP.CryptoLicensing;

    /// <summary>
    /// Sends usage and error reports through a CryptoLicensing UsageReport tied to the licence
    /// passed to Init.
    /// </summary>
    public class UsageReporter
    {
        /// <summary>
        /// Null until Init. While it is null, GetUsageReporter returns null and every send returns
        /// false or does nothing.
        /// </summary>
        private static CryptoLicense _license = null;

        /// <summary>
        /// One worker shared by all LogAsync calls, so only one asynchronous report runs at a time.
        /// </summary>
        private static BackgroundWorker worker = new BackgroundWorker { WorkerSupportsCancellation = true };

        /// <summary>
        /// Runs on the worker's thread; exceptions are logged here so they never reach the worker's
        /// completion.
        /// </summary>
        private static void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                SendToService(e.Argument);
            }
            catch (Exception ex)
            {
                Common.LogException(ex);
            }
        }

        /// <summary>
        /// pName becomes the recorded feature name through ToNullString. The result is whatever the
        /// report's SendToService returns, and any exception turns into a logged false.
        /// </summary>
        private static bool SendToService(object pName)
        {
            try
            {
                var usageReporter = GetUsageReporter();

                if (usageReporter != null)
                {
                    UsageReportFeature sendUsageReportFeature = usageReporter.RecordFeature(pName.ToNullString());
                    InitFeature(sendUsageReportFeature, usageReporter);

                    return usageReporter.SendToService();
                }

                return false;
            }
            catch (Exception ex)
            {
                Common.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Attaches context to the feature as custom data: domain and user name, OS version with
        /// bitness, current UTC time, product tier and assembly version. Reads VersionCache, so
        /// CheckFeatures should have run first; otherwise VersionCode still holds the enum's
        /// default value.
        /// </summary>
        private static void InitFeature(UsageReportFeature pFeature, UsageReport pUsageReport)
        {
            pFeature.CustomData["UserDomainName-UserName"] = Environment.UserDomainName + "-" + Environment.UserName;
            pFeature.CustomData["OS"] = Environment.OSVersion + "-" + (Environment.Is64BitOperatingSystem ? "64" : "32");
            pFeature.CustomData["UtcNow"] = DateTime.UtcNow;
            // For the Demo tier the remaining usage days are appended, giving e.g. Demo 12; other
            // tiers send only the enum name, such as Premium.
            if (VersionCache.VersionCode == VersionCodes.Demo)
            {
                pFeature.CustomData["ProduktVersion"] = Enum.GetName(typeof(VersionCodes), VersionCache.VersionCode) + " " + pUsageReport.AssociatedLicense.RemainingUsageDays;
            }
            else
            {
                pFeature.CustomData["ProduktVersion"] = Enum.GetName(typeof(VersionCodes), VersionCache.VersionCode);
            }

            var assemblyInfo = VersionHelper.GetAssemblyVersion();
            pFeature.CustomData["AssemblyVersion"] = assemblyInfo.MakeVersionString();
        }

        /// <summary>
        /// Creates a new UsageReport for every send, bound to the stored licence.
        /// </summary>
        private static UsageReport GetUsageReporter()
        {
            try
            {
                if (_license != null)
                {
                    var usageReporter = new UsageReport
                                            {
                                                AssociatedLicense = _license
                                            };

                    return usageReporter;
                }

                return null;
            }
            catch (Exception ex)
            {
                Common.HandleException(new Exception("Fehler beim Init des UsageReporter.", ex), false, true);
                return null;
            }
        }


        public static void Init(CryptoLicense pCryptoLicense)
        {
            try
            {
                _license = pCryptoLicense;
                // Each call adds WorkerDoWork to DoWork again, so after two calls one asynchronous
                // log sends two reports. Until Init runs, DoWork has no handler and RunWorkerAsync
                // sends nothing.
                worker.DoWork += WorkerDoWork;
            }
            catch (Exception ex)
            {
                Common.LogException(ex);
            }
        }

        /// <summary>
        /// Sendet eine Benutzung an den UsageReportingService synchron
        /// </summary>
        public static bool LogSync(string pMessage)
        {
            // Blocks the caller until sending finishes. It returns false when no licence is set,
            // the service call fails or an exception occurs.
            try
            {
                return SendToService(pMessage);
            }
            catch (Exception ex)
            {
                Common.LogException(new Exception("Fehler bei LogSync.", ex));
                return false;
            }
        }

        /// <summary>
        /// Sendet eine Benutzung an den UsageReportingService asynchron
        /// </summary>
        public static void LogAsync(string pMessage)
        {
            try
            {
                if (worker != null)
                {
                    // A message logged while the worker is still busy with the previous one is
                    // dropped, not queued.
                    if (!worker.IsBusy)
                    {
                        worker.RunWorkerAsync(pMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.LogException(new Exception("Fehler bei LogAsync.", ex));
            }
        }

        /// <summary>
        /// Records a feature named pFeatureName and stores the exception text in its custom data
        /// under that same name, then sends synchronously. The send result is ignored and failures
        /// are only logged.
        /// </summary>
        public static void HandleException(Exception pException, string pFeatureName)
        {
            try
            {
                var usageReporter = GetUsageReporter();
                if (usageReporter != null)
                {
                    var sendUsageReportFeature = usageReporter.RecordFeature(pFeatureName);
                    InitFeature(sendUsageReportFeature, usageReporter);
                    sendUsageReportFeature.CustomData[pFeatureName] = pException.ToNullString();
                    usageReporter.SendToService();
                }
            }
            catch (Exception ex)
            {
                Common.LogException(new Exception("Fehler bei HandleException.", ex));
            }
        }
    }
}
namespace EasyFirma.Konfig
{
    using System;
    using System.Windows;

    using EasyFirma.Konfig;

    using LogicNP.CryptoLicensing;

    /// <summary>
    /// Static holder of the licence tier and feature switches, filled by CheckFeatures and read by
    /// views through the bool and Visibility properties.
    /// </summary>
    internal class VersionCache
    {
        internal static int RemainingDay { get; private set; }

        internal static VersionCodes VersionCode { get; set; }

        internal static bool UsesBestellungen { get; set; }

        /// <summary>
        /// The Visibility properties return Collapsed to hide a feature and Visible to show it, so
        /// views can bind to them directly.
        /// </summary>
        internal static Visibility UsesBestellungenVisibility
        {
            get
            {
                if (UsesBestellungen)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Derived from the Visibility switch, so the bool and the Visibility always agree.
        /// </summary>
        internal static bool UsesLieferanten
        {
            get
            {
                return UsesLieferantenVisibility == Visibility.Visible;
            }
        }

        /// <summary>
        /// Hidden only for Basic and Standard; Demo, Premium, Ulitmate and any other value show it.
        /// </summary>
        internal static Visibility UsesLieferantenVisibility
        {
            get
            {
                switch (VersionCode)
                {
                    case VersionCodes.Demo:
                        return Visibility.Visible;
                    case VersionCodes.Basic:
                    case VersionCodes.Standard:
                        return Visibility.Collapsed;
                    case VersionCodes.Premium:
                        return Visibility.Visible;
                    case VersionCodes.Ulitmate:
                        return Visibility.Visible;
                    // An unlisted value falls here and shows the feature.
                    default:
                        return Visibility.Visible;
                }
            }
        }

        internal static bool UsesLager
        {
            get
            {
                return UsesLagerVisibility == Visibility.Visible;
            }
        }

        /// <summary>
        /// Same tier rule as UsesLieferantenVisibility: collapsed only for Basic and Standard.
        /// </summary>
        internal static Visibility UsesLagerVisibility
        {
            get
            {
                switch (VersionCode)
                {
                    case VersionCodes.Demo:
                        return Visibility.Visible;
                    case VersionCodes.Basic:
                    case VersionCodes.Standard:
                        return Visibility.Collapsed;
                    case VersionCodes.Premium:
                        return Visibility.Visible;
                    case VersionCodes.Ulitmate:
                        return Visibility.Visible;
                    default:
                        return Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Same tier rule again: collapsed only for Basic and Standard.
        /// </summary>
        internal static Visibility UsesFelderVisibility
        {
            get
            {
                switch (VersionCode)
                {
                    case VersionCodes.Demo:
                        return Visibility.Visible;
                    case VersionCodes.Basic:
                    case VersionCodes.Standard:
                        return Visibility.Collapsed;
                    case VersionCodes.Premium:
                        return Visibility.Visible;
                    case VersionCodes.Ulitmate:
                        return Visibility.Visible;
                    default:
                        return Visibility.Visible;
                }
            }
        }

        internal static bool UsesFelder
        {
            get
            {
                return UsesFelderVisibility == Visibility.Visible;
            }
        }

        internal static bool HasErbBund { get; set; }

        internal static Visibility ErbBundVisibility
        {
            get
            {
                if (HasErbBund)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Set only on the evaluation path of CheckFeatures and never reset there. Outside
        /// evaluation it keeps its previous value, false by default.
        /// </summary>
        internal static bool HasZahlungen { get; set; }

        internal static bool HasCsvImport { get; set; }

        /// <summary>
        /// UsesBestellungen, HasCsvImport and HasErbBund are reset first, so a later call with
        /// another licence does not keep those flags from an earlier one.
        /// </summary>
        internal static void CheckFeatures(CryptoLicense license)
        {
            RemainingDay = license.RemainingUsageDays;

            UsesBestellungen = false;
            HasCsvImport = false;
            HasErbBund = false;

            // An evaluation licence gets the Demo tier with UsesBestellungen, HasZahlungen and
            // HasErbBund on; HasCsvImport stays off.
            if (license.IsEvaluationLicense())
            {
                VersionCode = VersionCodes.Demo;
                UsesBestellungen = true;
                HasZahlungen = true;
                HasErbBund = true;
            }
            else
            {
                VersionCode = VersionCodes.Standard;
                // Standard is kept when none of the checked features is present. The first match
                // wins in the order Premium, Ultimate, UltimatePlus, Basic, so a licence carrying
                // both Premium and Basic ends up as Premium. Ultimate and UltimatePlus both map to
                // Ulitmate, and UltimatePlus also turns on HasCsvImport.
                if (license.IsFeaturePresent(EasyFirmaLicenseFeatures.Premium, false))
                {
                    VersionCode = VersionCodes.Premium;
                }
                else if (license.IsFeaturePresent(EasyFirmaLicenseFeatures.Ultimate, false))
                {
                    VersionCode = VersionCodes.Ulitmate;
                    UsesBestellungen = true;
                }
                else if (license.IsFeaturePresent(EasyFirmaLicenseFeatures.UltimatePlus, false))
                {
                    VersionCode = VersionCodes.Ulitmate;
                    HasCsvImport = true;
                    UsesBestellungen = true;
                }
                else if (license.IsFeaturePresent(EasyFirmaLicenseFeatures.Basic, false))
                {
                    VersionCode = VersionCodes.Basic;
                }

                // ErbBund is checked separately from the tier, so any paid tier can carry it.
                if (license.IsFeaturePresent(EasyFirmaLicenseFeatures.ErbBund, false))
                {
                    HasErbBund = true;
                }
                else
                {
                    HasErbBund = false;
                }
            }
        }
    }
}
namespace EasyFirma.Konfig
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;

    /// <summary>
    /// Repräsentiert eine stark typisierte Liste von Objekten, auf die über einen Index zugegriffen werden kann. Sie bietet Methoden zum Suchen, Sortieren und Bearbeiten von Listen.
    /// Löst beim Refresh den Event CollectionChanged aus um z.B. ListCollectionView auf die aktuelle Liste zu mappen
    /// </summary>
    public class SolmeRelList<T> : List<T>, INotifyCollectionChanged
    {
        /// <summary>
        /// Raises CollectionChanged only from Refresh. Add, Remove and the other inherited List
        /// members change the contents without notifying, so subscribers see bulk reloads only.
        /// </summary>
        public SolmeRelList()
        {
        }

        /// <summary>
        /// Copies the items of pSource in order; a null pSource throws when it is enumerated.
        /// </summary>
        public SolmeRelList(IEnumerable<T> pSource)
        {
            foreach (var t in pSource)
            {
                Add(t);
            }
        }

        /// <summary>
        /// Replaces the whole contents, then raises a single Reset event, so a bound view re-reads
        /// the list once rather than once per item. Clear runs before pNewSource is enumerated, so
        /// passing the list itself, or a lazy query over it, leaves the list empty.
        /// </summary>
        public void Refresh(IEnumerable<T> pNewSource)
        {
            this.Clear();
            foreach (var t in pNewSource)
            {
                Add(t);
            }

            CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Starts with an empty delegate, so Refresh can raise the event without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged = delegate { };
    }
}
