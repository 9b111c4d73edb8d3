/*
 * The program's version and the check for a newer one. GetInternetVersion reads the newest
 * version, a plain text such as "2.14.1.0", from the address in the setting UpdateVersionUrl; with
 * no address set there is nothing to check and it gives null. ShowUpdateWindow tells the user in a
 * message box whether a newer version is out; the automatic check stays silent when there is none.
 */
using System;
using System.Net;
using System.Reflection;
using System.Windows;

namespace EasyFirma.Konfig
{
    public static class VersionHelper
    {
        public static Version GetAssemblyVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version;
        }

        public static Version GetInternetVersion()
        {
            var url = Properties.Settings.Default.UpdateVersionUrl;
            if (string.IsNullOrWhiteSpace(url))
            {
                return null;
            }
            using (var client = new WebClient())
            {
                // A missing build or revision counts as 0, so "2.15" shows as 2.15.0.
                var version = Version.Parse(client.DownloadString(url).Trim());
                return new Version(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
            }
        }

        /// <summary>
        /// pManual: asked for through the menu, so the version is read when none was passed and
        /// the user also hears when there is no newer version or none could be found.
        /// </summary>
        public static void ShowUpdateWindow(Window pOwner, Version pInternetVersion, bool pManual)
        {
            if (pManual && pInternetVersion == null)
            {
                pInternetVersion = GetInternetVersion();
            }
            string text;
            if (pInternetVersion != null && pInternetVersion > GetAssemblyVersion())
            {
                text = string.Format("Eine neue Version von EasyFirma ist verfügbar: {0} (installiert: {1}).", pInternetVersion.ToString(3), GetAssemblyVersion().ToString(3));
            }
            else if (!pManual)
            {
                return;
            }
            else if (pInternetVersion == null)
            {
                text = "Die neueste Version konnte nicht ermittelt werden.";
            }
            else
            {
                text = string.Format("EasyFirma ist auf dem neuesten Stand ({0}).", GetAssemblyVersion().ToString(3));
            }
            if (pOwner != null)
            {
                MessageBox.Show(pOwner, text, "Update", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show(text, "Update", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
    }
}
