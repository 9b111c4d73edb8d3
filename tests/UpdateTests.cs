/*
 * The newest version as the Update menu and the automatic check read it (VersionHelper.
 * GetInternetVersion, from the address in the setting UpdateVersionUrl, here a file), and as
 * ShowUpdateWindow compares it with the program's and shows it with three parts. The message box
 * itself cannot open under Mono.
 */
using System;
using System.IO;
using EasyFirma.Konfig;
using EasyFirma.Properties;
using Xunit;

namespace EasyFirma.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void TwoPartVersionIsNewerAndShowsWithThreePartsAndNoAddressGivesNone()
        {
            var url = Settings.Default.UpdateVersionUrl;
            var datei = Path.GetTempFileName();
            try
            {
                File.WriteAllText(datei, "2.15\r\n");
                Settings.Default.UpdateVersionUrl = new Uri(datei).AbsoluteUri;
                var version = VersionHelper.GetInternetVersion();
                Assert.True(version > VersionHelper.GetAssemblyVersion());
                Assert.Equal("2.15.0", version.ToString(3));

                Settings.Default.UpdateVersionUrl = string.Empty;
                Assert.Null(VersionHelper.GetInternetVersion());
            }
            finally
            {
                Settings.Default.UpdateVersionUrl = url;
                File.Delete(datei);
            }
        }
    }
}
