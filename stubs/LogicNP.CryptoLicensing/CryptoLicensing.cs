/*
 * STAND-IN for the LogicNP CryptoLicensing library and its licence service, which no registry
 * serves. It holds no validation key and never validates a code: Load only tells whether a code is
 * stored (registry or isolated storage, as StorageMode says), Save stores one, Status is never
 * Licensed or Valid, no licence is an evaluation licence and no feature is present, so every
 * licence check of the program refuses. UsageReport.SendToService sends nothing over a network:
 * it writes each recorded feature with its custom data as one line to standard error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using Microsoft.Win32;

namespace LogicNP.CryptoLicensing
{
    public enum LicenseStorageMode
    {
        ToRegistry,
        IsolatedStorage
    }

    public enum LicenseStatus
    {
        /// <summary>The stand-in cannot validate a code, so every licence has this status.</summary>
        NotValidated,
        Valid,
        Licensed
    }

    public class CryptoLicense : IDisposable
    {
        private const string RegistryKeyName = @"Software\LogicNP.CryptoLicensing.StandIn";
        private const string StorageFileName = "CryptoLicensing.StandIn.lic";

        public string ValidationKey { get; set; }

        public LicenseStorageMode StorageMode { get; set; }

        public string LicenseServiceURL { get; set; }

        public string LicenseCode { get; set; }

        /// <summary>Never Licensed or Valid: the stand-in has no key to check a code with.</summary>
        public LicenseStatus Status
        {
            get { return LicenseStatus.NotValidated; }
        }

        public int RemainingUsageDays
        {
            get { return 0; }
        }

        /// <summary>Reads the stored code into LicenseCode; true when a code was stored.</summary>
        public bool Load()
        {
            string code = null;
            if (StorageMode == LicenseStorageMode.ToRegistry)
            {
                using (var key = Registry.CurrentUser.OpenSubKey(RegistryKeyName))
                {
                    code = key == null ? null : key.GetValue(ValidationKey ?? string.Empty) as string;
                }
            }
            else
            {
                using (var store = IsolatedStorageFile.GetUserStoreForAssembly())
                {
                    if (store.FileExists(StorageFileName))
                    {
                        using (var reader = new StreamReader(store.OpenFile(StorageFileName, FileMode.Open)))
                        {
                            code = reader.ReadToEnd();
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(code))
            {
                return false;
            }

            LicenseCode = code;
            return true;
        }

        /// <summary>Stores LicenseCode; an empty code removes the stored one.</summary>
        public void Save()
        {
            if (StorageMode == LicenseStorageMode.ToRegistry)
            {
                using (var key = Registry.CurrentUser.CreateSubKey(RegistryKeyName))
                {
                    if (string.IsNullOrEmpty(LicenseCode))
                    {
                        key.DeleteValue(ValidationKey ?? string.Empty, false);
                    }
                    else
                    {
                        key.SetValue(ValidationKey ?? string.Empty, LicenseCode);
                    }
                }
            }
            else
            {
                using (var store = IsolatedStorageFile.GetUserStoreForAssembly())
                {
                    if (string.IsNullOrEmpty(LicenseCode))
                    {
                        if (store.FileExists(StorageFileName))
                        {
                            store.DeleteFile(StorageFileName);
                        }
                    }
                    else
                    {
                        using (var writer = new StreamWriter(store.CreateFile(StorageFileName)))
                        {
                            writer.Write(LicenseCode);
                        }
                    }
                }
            }
        }

        public Exception GetStatusException(LicenseStatus status)
        {
            if (status == LicenseStatus.NotValidated)
            {
                return new Exception(string.IsNullOrEmpty(LicenseCode)
                    ? "Kein Lizenzcode vorhanden."
                    : "Der Lizenzcode kann nicht geprüft werden.");
            }

            return null;
        }

        public bool IsEvaluationLicense()
        {
            return false;
        }

        public bool IsFeaturePresent(int featureNumber, bool checkAll)
        {
            return false;
        }

        /// <summary>Releases nothing; the licence stays usable for later reports.</summary>
        public void Dispose()
        {
        }
    }

    public class UsageReportFeature
    {
        private readonly Dictionary<string, object> customData = new Dictionary<string, object>();

        internal UsageReportFeature(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }

        public IDictionary<string, object> CustomData
        {
            get { return customData; }
        }
    }

    public class UsageReport
    {
        private readonly List<UsageReportFeature> features = new List<UsageReportFeature>();

        public CryptoLicense AssociatedLicense { get; set; }

        public UsageReportFeature RecordFeature(string name)
        {
            var feature = new UsageReportFeature(name);
            features.Add(feature);
            return feature;
        }

        /// <summary>Writes one line a recorded feature to standard error instead of sending it.</summary>
        public bool SendToService()
        {
            foreach (var feature in features)
            {
                Console.Error.WriteLine("UsageReport " + feature.Name + ": " +
                    string.Join("; ", feature.CustomData.Select(pair => pair.Key + "=" + pair.Value)));
            }

            features.Clear();
            return true;
        }
    }
}
