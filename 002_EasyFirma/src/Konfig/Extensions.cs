/*
 * Extension methods used throughout the program: ToNullString (empty text for null, optionally
 * formatted), Abs/ToAbsolute of an optional amount, CleanUp for
 * texts put together from optional parts, the month, year and week of an optional date, DeepCopy of
 * a serializable object graph (entities keep their keys), and the paths of the program's folders
 * beside the executable: the templates (Vorlagen, or the folder set in the settings), the
 * database scripts (Database) and the spell-check dictionaries (Dictionaries), and the user's own
 * settings files (in the local application data). ToFormatString gives a value as it is printed
 * into a text, MakePathName a name usable as a file name.
 * SetPropertyWert writes an imported value into the property of that name, GetImportBeispielPath
 * gives the folder of the import samples (ImportBeispiele).
 * GetWorkPath gives a file in the program's work folder (a PDF to be mailed), ReplaceText fills the
 * [Name] placeholders of a plain text (an e-mail text) with the property values of objects.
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
        /// The value formatted in the current culture ("n2", "d", "p1", "0000"), an empty text
        /// for null.
        /// </summary>
        public static string ToNullString(this object pValue, string pFormat)
        {
            var formattable = pValue as IFormattable;
            return formattable == null ? pValue.ToNullString() : formattable.ToString(pFormat, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The amount without its sign; null stays null. ToAbsolute is the same under the name the
        /// charts use.
        /// </summary>
        public static decimal? Abs(this decimal? pValue)
        {
            return pValue == null ? (decimal?)null : Math.Abs(pValue.Value);
        }

        public static decimal? ToAbsolute(this decimal? pValue)
        {
            return pValue.Abs();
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

        public static int? ToNullMonth(this DateTime? pDate)
        {
            return pDate == null ? (int?)null : pDate.Value.Month;
        }

        public static int? ToNullYear(this DateTime? pDate)
        {
            return pDate == null ? (int?)null : pDate.Value.Year;
        }

        /// <summary>
        /// The year as text ("2014"), null for no date.
        /// </summary>
        public static string ToNullYearString(this DateTime? pDate)
        {
            return pDate == null ? null : pDate.Value.Year.ToString(CultureInfo.InvariantCulture);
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
        /// Sets the property pPropertyName of pObject to an imported value, converted to the
        /// property's type: a number as the current culture writes it ("1.234,50"), other values
        /// as Convert reads them ("True", "42", "31.12.2020"); an empty cell gives null for a
        /// number, flag or date. A value that does not fit, or a name the type does not have,
        /// throws; with pIgnoreErrors the property keeps its value instead.
        /// </summary>
        public static void SetPropertyWert(this object pObject, string pPropertyName, object pWert, bool pIgnoreErrors)
        {
            try
            {
                var property = pObject.GetType().GetProperty(pPropertyName);
                if (property == null)
                {
                    throw new MissingMemberException(pObject.GetType().Name, pPropertyName);
                }
                var typ = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                var text = pWert as string;
                object wert;
                if (typ == typeof(string) || pWert == null || pWert == DBNull.Value)
                {
                    wert = pWert == DBNull.Value ? null : pWert?.ToString();
                }
                else if (text != null && text.Trim().Length == 0)
                {
                    wert = null;
                }
                else if (typ == typeof(decimal))
                {
                    wert = Common.GetDecimal(pWert) ?? throw new FormatException();
                }
                else
                {
                    wert = Convert.ChangeType(text != null ? text.Trim() : pWert, typ, CultureInfo.CurrentCulture);
                }
                property.SetValue(pObject, wert, null);
            }
            catch (Exception ex)
            {
                if (!pIgnoreErrors)
                {
                    throw new Exception(string.Format("Der Wert \"{0}\" passt nicht in das Feld {1}.", pWert, pPropertyName), ex);
                }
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
        /// The templates folder itself, ending in a separator.
        /// </summary>
        public static string GetVorlagenPath()
        {
            return GetVorlagenPath(string.Empty);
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
        /// The path of a sample file for the import wizard (such as "Kunden.csv") in the
        /// ImportBeispiele folder beside the program. "" gives the folder itself, ending in a
        /// separator.
        /// </summary>
        public static string GetImportBeispielPath(this string pFileName)
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ImportBeispiele") + Path.DirectorySeparatorChar + pFileName;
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

        /// <summary>
        /// The path of a file the program makes for a moment, such as a report exported to PDF to
        /// be attached to an e-mail, in the program's folder of the user's temporary files, which
        /// is made when missing.
        /// </summary>
        public static string GetWorkPath(this string pFileName)
        {
            var folder = Path.Combine(Path.GetTempPath(), "EasyFirma");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, pFileName);
        }

        /// <summary>
        /// The text with each placeholder [Name] replaced by the value of the property Name of the
        /// first passed object that has one, as ToFormatString prints it: with a Kunde whose
        /// Nachname is Maier, "Sehr geehrte Frau [Nachname]" gives "Sehr geehrte Frau Maier".
        /// Placeholders that no object has, and null objects, are left as they are.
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
    }
}
