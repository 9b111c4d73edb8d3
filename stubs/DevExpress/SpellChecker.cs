/*
 * STAND-IN for the DevExpress spell checker (DevExpress.Xpf.SpellChecker, DevExpress.XtraSpellChecker):
 * the checker holds its mode, culture and dictionaries and has no spelling engine of its own. A
 * check of an editor hands it to WPF's spell checking, which marks misspelled words as the user
 * types and offers suggestions in the editor's context menu: in the checker's language, with each
 * custom dictionary whose file exists (a word a line, which WPF reads). The OpenOffice dictionaries
 * are not read, and a check of a plain string, which has no editor to mark, does nothing.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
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
            CheckAsYouType(editor);
        }

        public void Check(RichEdit.RichEditControl editor)
        {
            CheckAsYouType(editor);
        }

        private void CheckAsYouType(TextBoxBase editor)
        {
            if (Culture != null)
            {
                editor.Language = XmlLanguage.GetLanguage(Culture.IetfLanguageTag);
            }
            var customDictionaries = SpellCheck.GetCustomDictionaries(editor);
            foreach (var dictionary in Dictionaries.OfType<SpellCheckerCustomDictionary>().Where(x => File.Exists(x.DictionaryPath)))
            {
                var uri = new Uri(Path.GetFullPath(dictionary.DictionaryPath));
                if (!customDictionaries.Contains(uri))
                {
                    customDictionaries.Add(uri);
                }
            }
            SpellCheck.SetIsEnabled(editor, true);
        }
    }
}
