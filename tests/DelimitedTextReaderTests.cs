/*
 * Reading a CSV file for the import (DelimitedTextReader).
 */
using System.Data;
using System.IO;
using EasyFirma.Import.Providers;
using Xunit;

namespace EasyFirma.Tests
{
    /// <summary>
    /// Does not touch EinstellungCache, so it needs no collection and may run in parallel.
    /// </summary>
    public class DelimitedTextReaderTests
    {
        /// <summary>
        /// Writes each argument as one line of a new temp file and returns its path; the caller
        /// deletes it.
        /// </summary>
        private static string WriteCsv(params string[] pLines)
        {
            var path = Path.GetTempFileName();
            File.WriteAllLines(path, pLines);
            return path;
        }

        [Fact]
        public void ReadsColumnsFromTheHeaderAndKeepsQuotesAndEmptyFields()
        {
            // A header and two data rows: one quoted field, one empty field between two
            // separators, and one quoted last field.
            var path = WriteCsv("Nummer;Firma;Ort", "1;\"Muster GmbH\";Wien", "2;;\"Graz\"");
            try
            {
                // The first line gives the column names; the separator is passed in, here ";".
                var table = DelimitedTextReader.ReadFile(path, ";");

                Assert.Equal(new[] { "Nummer", "Firma", "Ort" }, new[] { table.Columns[0].ColumnName, table.Columns[1].ColumnName, table.Columns[2].ColumnName });
                Assert.Equal(2, table.Rows.Count);
                // Quotes are not stripped; they stay part of the stored value.
                Assert.Equal("\"Muster GmbH\"", table.Rows[0]["Firma"]);
                // An empty field becomes an empty string in the row, not DBNull.
                Assert.Equal(string.Empty, table.Rows[1]["Firma"]);
                Assert.Equal("\"Graz\"", table.Rows[1]["Ort"]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AShortLineStopsReadingWithHeaderAndLineInTheMessage()
        {
            // The second data line has only two fields against three header columns.
            var path = WriteCsv("Nummer;Firma;Ort", "1;Muster;Wien", "2;Kurz");
            try
            {
                // A short line is not padded: reading stops with a DataException for the whole
                // file.
                var ex = Assert.Throws<DataException>(() => DelimitedTextReader.ReadFile(path, ";"));

                // The message gives both counts, the header line and the offending data line, so
                // the user can find the row.
                Assert.Contains("Die Datenzeile hat 2 Spalten, aber es sind 3 Spalten", ex.Message);
                Assert.Contains("Kopfzeile: Nummer;Firma;Ort", ex.Message);
                Assert.Contains("Datenzeile: 2;Kurz", ex.Message);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ALongLineWithBracesStopsReadingWithTheLineInTheMessage()
        {
            // Four fields against three columns, and the line contains braces.
            var path = WriteCsv("Nummer;Firma;Ort", "1;{Muster};Wien;x");
            try
            {
                var ex = Assert.Throws<DataException>(() => DelimitedTextReader.ReadFile(path, ";"));

                // The braces must pass through into the message unchanged, next to the field
                // counts.
                Assert.Contains("Die Datenzeile hat 4 Spalten, aber es sind 3 Spalten", ex.Message);
                Assert.Contains("Datenzeile: 1;{Muster};Wien;x", ex.Message);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
