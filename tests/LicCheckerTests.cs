/*
 * Runs the LicChecker program's Main by reflection and checks the usage report it writes to
 * standard error. The report reads "FreshL" while the registry licence is saved with no code and
 * "Loaded" once a code is stored. The action is the first argument, or "not set" when there is
 * none. The line ends with the user's domain, name and OS version. The registry licence is saved
 * empty again at the end, so later runs start fresh.
 */
using System;
using System.IO;
using System.Reflection;
using LogicNP.CryptoLicensing;
using Xunit;

namespace EasyFirma.Tests
{
    // Shares standard error with the other tests that capture it, so they never run at the same time.
    [Collection("Standardfehler")]
    public class LicCheckerTests
    {
        private static CryptoLicense RegistryLicense(string code)
        {
            return new CryptoLicense { ValidationKey = "<validation-key>", StorageMode = LicenseStorageMode.ToRegistry, LicenseCode = code };
        }

        private static string RunMain(params string[] args)
        {
            // Main is static and non-public, so it is looked up with those binding flags in the
            // assembly loaded by name.
            var main = Assembly.Load("LicChecker").GetType("LicChecker.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            var error = Console.Error;
            var captured = new StringWriter();
            Console.SetError(captured);
            try
            {
                // The exit code is asserted inside the try, so standard error is restored even
                // when Main fails or returns non-zero.
                Assert.Equal(0, (int)main.Invoke(null, new object[] { args }));
            }
            finally
            {
                Console.SetError(error);
            }
            return captured.ToString();
        }

        [Fact]
        public void ReportsFreshOrLoadedLicenceWithActionAndUserData()
        {
            RegistryLicense(null).Save();
            try
            {
                string user = Environment.UserDomainName + " - " + Environment.UserName + ";" + Environment.OSVersion;

                Assert.Equal("UsageReport FreshL-start: FreshL-start=start;" + user, RunMain("start").Trim());
                Assert.Equal("UsageReport FreshL-not set: FreshL-not set=" + user, RunMain().Trim());

                RegistryLicense("STORED-CODE").Save();
                // Only the first argument is reported; the second, "ignored", does not appear in
                // the line.
                Assert.Equal("UsageReport Loaded-start: Loaded-start=start;" + user, RunMain("start", "ignored").Trim());
            }
            finally
            {
                RegistryLicense(null).Save();
            }
        }
    }
}
