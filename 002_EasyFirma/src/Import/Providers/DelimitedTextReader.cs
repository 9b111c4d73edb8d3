/*
 * Reads a delimited text file into a DataTable of string columns, with one row per line. Column
 * names come from the first line unless the caller supplies them. Every data line must split into
 * exactly as many fields as there are columns, or reading stops with a DataException that quotes
 * the header and the offending line.
 */
namespace EasyFirma.Import.Providers
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Text;

    public class DelimitedTextReader
    {
        public static DataTable ReadFile(string filename, string delimiter)
        {
            // Passing null makes the other overload take the column names from the file's first
            // line.
            return ReadFile(filename, delimiter, null);
        }

        public static DataTable ReadFile(
            string filename, string delimiter, string[] columnNames)
        {
            var dt = new DataTable();
            dt.Locale = CultureInfo.CurrentCulture;

            if (!File.Exists(filename))
            {
                throw new FileNotFoundException("Datei nicht gerfunden.", filename);
            }

            string theline;

            // Decodes with the system's ANSI code page (Encoding.Default) unless the file starts
            // with a byte order mark.
            using (var reader = new StreamReader(filename, Encoding.Default))
            {
                // Stays empty when the caller supplies the names, so the error message then shows
                // a blank header.
                var headerText = string.Empty;

                if (columnNames == null)
                {
                    theline = reader.ReadLine();
                    if (String.IsNullOrEmpty(theline))
                    {
                        throw new IOException("Die Kopfzeile konnte nicht gelesen werden.");
                    }

                    // Empty names are dropped here, so a header "A;;B" yields two columns, and a
                    // data line "1;2;3" then fails the count check below.
                    columnNames = theline.Split(new [] { delimiter }, StringSplitOptions.RemoveEmptyEntries);
                    headerText = theline;
                }

                foreach (var columnName in columnNames)
                {
                    dt.Columns.Add(columnName);
                }

                while ((theline = reader.ReadLine()) != null)
                {
                    // Data lines keep their empty fields, so "1;;x" gives three fields. A blank
                    // line gives one empty field and fails unless the table has exactly one
                    // column.
                    var fields = theline.Split(new[] { delimiter }, StringSplitOptions.None);
                    if (fields.Length != columnNames.Length)
                    {
                        var ErrorMessage = String.Format("Die Datenzeile hat {0} Spalten, aber es sind {1} Spalten in der " +
                                                    "Kopfzeile der Tabelle definiert." + Environment.NewLine, fields.Length, columnNames.Length);
                        var bigErrorMessage = ErrorMessage + ("Kopfzeile: " + headerText + Environment.NewLine);
                        bigErrorMessage += "Datenzeile: " + theline + Environment.NewLine;
                        throw new DataException(bigErrorMessage);
                    }

                    dt.Rows.Add(fields);
                }
            }

            return dt;
        }
    }
}
