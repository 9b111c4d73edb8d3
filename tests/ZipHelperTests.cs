/*
 * Texts written into a zip package and read back (ZipHelper.AddDictionaryToZip, ZipHelper.ExtractZip),
 * as the chart-of-accounts lists are saved from the settings and read on the first start. The
 * backup of the templates folder (MakeBackup, AddDirectoryToZip) names its parts with Windows path
 * separators, which Mono on Linux reads back as part of the file name, so it is not tested here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EasyFirma.Konfig;
using Xunit;

namespace EasyFirma.Tests
{
    public class ZipHelperTests
    {
        [Fact]
        public void TextsSavedInAZipReadBackByFileName()
        {
            var zip = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            try
            {
                ZipHelper.AddDictionaryToZip(zip, new Dictionary<string, string>
                {
                    { "Ertrag.txt", "Erlöse 20 % (4000)" + Environment.NewLine + "Erlöse 10 % (4010)" },
                    { "Ausgaben.txt", "Wareneinkauf (5000)" }
                });
                // Saving a text again replaces it.
                ZipHelper.AddDictionaryToZip(zip, new Dictionary<string, string> { { "Ausgaben.txt", "Büromaterial (7600)" } });

                var inhalt = ZipHelper.ExtractZip(zip);

                Assert.Equal(2, inhalt.Count);
                Assert.Equal("Erlöse 20 % (4000)" + Environment.NewLine + "Erlöse 10 % (4010)", inhalt["Ertrag.txt"]);
                Assert.Equal("Büromaterial (7600)", inhalt["Ausgaben.txt"]);
            }
            finally
            {
                File.Delete(zip);
            }
        }
    }
}
