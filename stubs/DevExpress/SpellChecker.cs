/*
 * STAND-IN for the DevExpress spell checker (DevExpress.Xpf.SpellChecker, DevExpress.XtraSpellChecker):
 * the checker holds its mode, culture and dictionaries; it has no spelling engine, so a check
 * finds nothing and shows nothing.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using DevExpress.XtraSpellChecker;

namespace DevExpress.XtraSpellChecker
{
    public enum SpellCheckMode
    {
        OnDemand,
        AsYouType
    }

    public abstract class SpellCheckerDictionaryBase
    {
        public CultureInfo Culture { get; set; }
    }

    public class SpellCheckerOpenOfficeDictionary : SpellCheckerDictionaryBase
    {
        /// <summary>Takes the word list and affix rules; the stand-in has no engine to read them.</summary>
        public void LoadFromStream(Stream dictionaryStream, Stream grammarStream, Stream alphabetStream)
        {
        }
    }

    public class SpellCheckerCustomDictionary : SpellCheckerDictionaryBase
    {
        public string DictionaryPath { get; set; }
    }
}

namespace DevExpress.Xpf.SpellChecker
{
    public class SpellChecker
    {
        public SpellChecker()
        {
            Dictionaries = new Collection<SpellCheckerDictionaryBase>();
        }

        public SpellCheckMode SpellCheckMode { get; set; }

        public CultureInfo Culture { get; set; }

        public Collection<SpellCheckerDictionaryBase> Dictionaries { get; }

        public void Check(string text)
        {
        }

        public void Check(Editors.TextEdit editor)
        {
        }

        public void Check(RichEdit.RichEditControl editor)
        {
        }
    }
}
