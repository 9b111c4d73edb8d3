/*
 * Loads the license stored in the registry and sends one usage report to the license service. The
 * report records a single feature whose name marks whether the load succeeded, plus the action
 * label; the user's domain, name and OS version go in that feature's custom data. Any exception
 * ends the process with exit code 2.
 */
using System;
using LogicNP.CryptoLicensing;

namespace LicChecker {
    class Program {
        static int Main(string[] args) {
            try
            {
                CryptoLicense OwnLicense = new CryptoLicense() { ValidationKey = "<validation-key>", StorageMode = LicenseStorageMode.ToRegistry, LicenseServiceURL = "http://licenses.example/service.asmx" };
                string adddata = String.Empty;
                string action = "not set";
                if (args.Length > 0)
                {
                    // Only the first argument is used. For args {"start"}, adddata becomes
                    // "start;DOMAIN - user;" followed by the OS version text.
                    action = args[0];
                    adddata += action + ";";
                }
                adddata += Environment.UserDomainName + " - " + Environment.UserName + ";";
                adddata += Environment.OSVersion;

                if (OwnLicense.Load())
                {

                    UsageReport report = new UsageReport() { AssociatedLicense = OwnLicense };

                    // The feature name is also its custom-data key, for example "Loaded-start".
                    string mfeat = "Loaded-" + action;
                    UsageReportFeature rfeat = report.RecordFeature(mfeat);
                    rfeat.CustomData[mfeat] = adddata;
                    report.SendToService();
                }
                else
                {
                    // This report is not tied to a license, because loading failed.
                    UsageReport report = new UsageReport();

                    string mfeat = "FreshL-" + action;
                    UsageReportFeature rfeat = report.RecordFeature(mfeat);
                    rfeat.CustomData[mfeat] = adddata;
                    report.SendToService();
                }
                return 0;
            }
            catch
            {
                // The process ends here, so the return below never runs.
                Environment.Exit(2);
                return 2;
            }

        }
    }
}
