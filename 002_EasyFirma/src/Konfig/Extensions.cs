/*
 * Extension methods used throughout the program: ToNullString (empty text for null), CleanUp for
 * texts put together from optional parts, the date or whole number in a value, ReplaceText for the
 * [Key] placeholders of a text, the month, year and week of an optional date, DeepCopy of
 * a serializable object graph (entities keep their keys), and the paths of the program's folders
 * beside the executable: the templates (Vorlagen, or the folder set in the settings), the
 * database scripts (Database) and the spell-check dictionaries (Dictionaries), and the user's own
 * settings files (in the local application data) and work files (in the temporary files).
 * ToFormatString gives a value as it is printed into a text, MakePathName a name usable as a file
 * name.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;

namespace EasyFirma.Konfig
{
    public static class Extensions
    {
        /// <summary>
        /// The object's text, an empty text for null.
        /// </summary>
        public static string ToNullString(this object pValue)
        {
            return pValue == null ? string.Empty : pValue.ToString();
        }

        /// <summary>
        /// Null for a text that is empty or only blanks, else the text itself; so that "??" can
        /// pass on to a fallback.
        /// </summary>
        public static string WhitespaceToNullString(this string pText)
        {
            return string.IsNullOrWhiteSpace(pText) ? null : pText;
        }

        /// <summary>
        /// A value as it is printed into a document text: amounts with two decimals ("1.234,50"),
        /// dates as short dates, an empty text for null; in the current culture.
        /// </summary>
        public static string ToFormatString(this object pValue)
        {
            if (pValue is decimal || pValue is double || pValue is float)
            {
                return string.Format("{0:n2}", pValue);
            }
            if (pValue is DateTime)
            {
                return string.Format("{0:d}", pValue);
            }
            return pValue.ToNullString();
        }

        /// <summary>
        /// The text with every character that a file name may not hold replaced by "_", trimmed;
        /// "Rechnung 12/2014" gives "Rechnung 12_2014".
        /// </summary>
        public static string MakePathName(this string pName)
        {
            var invalid = Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToArray();
            return new string(pName.ToNullString().Select(x => invalid.Contains(x) ? '_' : x).ToArray()).Trim();
        }

        /// <summary>
        /// Tidies a text put together from optional parts, such as "{0} {1}, {2} {3}" with some
        /// parts missing: runs of blanks become one, a blank before a comma and empty parentheses
        /// go, and each line loses the blanks, commas and semicolons (and a dash standing apart) at
        /// its ends. Lines left empty are dropped except for pLeerzeilen in a row. Null gives an
        /// empty text. Example: " B, 1234 , (42) " gives "B, 1234, (42)".
        /// </summary>
        public static string CleanUp(this string pText, int pLeerzeilen = 0)
        {
            if (pText == null)
            {
                return string.Empty;
            }
            var lines = pText.Replace("\r\n", "\n").Split('\n').Select(CleanUpLine).ToList();
            var result = new System.Collections.Generic.List<string>();
            int leer = 0;
            foreach (var line in lines)
            {
                if (line.Length == 0)
                {
                    leer++;
                    if (leer > pLeerzeilen || result.Count == 0)
                    {
                        continue;
                    }
                }
                else
                {
                    leer = 0;
                }
                result.Add(line);
            }
            while (result.Count > 0 && result[result.Count - 1].Length == 0)
            {
                result.RemoveAt(result.Count - 1);
            }
            return string.Join(Environment.NewLine, result);
        }

        private static string CleanUpLine(string pLine)
        {
            var line = Regex.Replace(pLine.Replace("()", string.Empty), @"\s+", " ").Replace(" ,", ",");
            string before;
            do
            {
                before = line;
                line = Regex.Replace(line, @"^[\s,;]+|[\s,;]+$|^-\s+|\s+-$", string.Empty);
            }
            while (line != before);
            return line;
        }

        /// <summary>
        /// The date in a value or in a text as the current culture writes it ("24.12.2014"); null
        /// for an empty or unreadable value.
        /// </summary>
        public static DateTime? GetDate(this object pValue)
        {
            if (pValue is DateTime)
            {
                return (DateTime)pValue;
            }
            DateTime result;
            if (DateTime.TryParse(pValue.ToNullString().Trim(), CultureInfo.CurrentCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// The whole number in a value or a text ("12", "12,0"); null for an empty or unreadable
        /// value.
        /// </summary>
        public static int? GetInteger(this object pValue)
        {
            var number = Common.GetDecimal(pValue);
            return number == null ? (int?)null : (int)number.Value;
        }

        /// <summary>
        /// The year of an optional date as text, an empty text for none.
        /// </summary>
        public static string ToNullYearString(this DateTime? pDate)
        {
            return pDate.ToNullYear().ToNullString();
        }

        /// <summary>
        /// Fills the [Key] placeholders of a plain text (an e-mail text) with the formatted values of
        /// the properties of that name of the passed objects, as RtfHelpers.ReplaceRtf does in an
        /// RTF text; the first object that has the property gives the value, missing objects are
        /// passed over and a placeholder without a property stays as it is.
        /// </summary>
        public static string ReplaceText(this string pText, params object[] pObjects)
        {
            if (pText == null)
            {
                return null;
            }
            return Regex.Replace(pText, @"\[(\w*)\]", match =>
            {
                foreach (var obj in pObjects.Where(x => x != null))
                {
                    var property = obj.GetType().GetProperty(match.Groups[1].Value);
                    if (property != null && property.GetIndexParameters().Length == 0)
                    {
                        return property.GetValue(obj, null).ToFormatString();
                    }
                }
                return match.Value;
            });
        }

        public static int? ToNullMonth(this DateTime? pDate)
        {
            return pDate == null ? (int?)null : pDate.Value.Month;
        }

        public static int? ToNullYear(this DateTime? pDate)
        {
            return pDate == null ? (int?)null : pDate.Value.Year;
        }

        /// <summary>
        /// The calendar week as counted in Germany and Austria (ISO: weeks start on Monday, week 1
        /// holds the first Thursday).
        /// </summary>
        public static int? ToNullWeek(this DateTime? pDate)
        {
            if (pDate == null)
            {
                return null;
            }
            return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(pDate.Value, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        /// <summary>
        /// A copy of the whole serializable graph; entities keep their key values, so the copy of a
        /// Dokument still finds its positions by ID, but it belongs to no context.
        /// </summary>
        public static T DeepCopy<T>(this T pObject)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, pObject);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// The path of a file in the templates folder: the folder set in the settings, else the
        /// Vorlagen folder beside the program. "" gives the folder itself, ending in a separator.
        /// </summary>
        public static string GetVorlagenPath(this string pFileName)
        {
            var folder = EinstellungCache.VorlagenVerzeichnisPfad;
            if (string.IsNullOrWhiteSpace(folder))
            {
                folder = Helpers.GetStandardVorlagenvereichnisPfad();
            }
            return folder.TrimEnd('\\', '/') + Path.DirectorySeparatorChar + pFileName;
        }

        /// <summary>
        /// The path of a database script (such as "Upgrade 2-14-1.sqlce") in the Database folder
        /// beside the program.
        /// </summary>
        public static string GetDatabasePath(this string pFileName)
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Database", pFileName);
        }

        /// <summary>
        /// The path of a spell-check dictionary (such as the user dictionary) in the Dictionaries
        /// folder beside the program.
        /// </summary>
        public static string GetDictionariesPath(this string pFileName)
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Dictionaries", pFileName);
        }

        /// <summary>
        /// The path of a work file (such as a PDF to be attached to an e-mail) in the program's
        /// folder of the user's temporary files, which is made when missing.
        /// </summary>
        public static string GetWorkPath(this string pFileName)
        {
            var folder = Path.Combine(Path.GetTempPath(), "EasyFirma");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, pFileName);
        }

        /// <summary>
        /// The path of a file of the user's own settings (such as a saved screen layout) in the
        /// program's folder of the user's local application data, which is made when missing.
        /// </summary>
        public static string GetSettingsPath(this string pFileName)
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EasyFirma");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, pFileName);
        }
    }
}
