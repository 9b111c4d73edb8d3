/*
 * Licence entry used by the licence entry window (EnterLicencePage) and the settings screen. The
 * typed or pasted code is set on a CryptoLicense configured as App's start loads the licence
 * (isolated storage), so the next start checks the code that was entered here. Only a Licensed
 * status, the one App's start accepts, saves the code, reads the edition into VersionCache and
 * raises LicenceValidated; any other status shows the reason from GetStatusException and stores
 * nothing. "Zurück" returns to the licence start window; the settings screen disables it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using EasyFirma.Konfig;
using EasyFirma.LicenceForms;
using LogicNP.CryptoLicensing;

namespace EasyFirma.SubControls
{
    /// <summary>
    /// Interaction logic for EnterLicenceControl.xaml
    /// </summary>
    public partial class EnterLicenceControl : UserControl
    {
        /// <summary>
        /// Event wird geworfen, wenn ein gültiger Lizenzschlüssel eingegeben und gespeichert wurde
        /// </summary>
        public event PropertyChangedEventHandler LicenceValidated;

        public EnterLicenceControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Der Zurück-Button führt zur StartPage; wo diese nicht der Vorgänger ist (Einstellungen),
        /// wird er abgeschaltet.
        /// </summary>
        public void DisableBackButton()
        {
            btnBack.IsEnabled = false;
        }

        private void BtnCheckLicenceClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // Configured as in App.ApplicationStartup, whose Load reads the saved code.
                using (CryptoLicense license = new CryptoLicense
                {
                    ValidationKey = "YOUR_VALIDATION_KEY",
                    StorageMode = LicenseStorageMode.IsolatedStorage,
                    LicenseServiceURL = "http://lizenz.example/service.asmx",
                })
                {
                    license.LicenseCode = tbLicenceCode.Text.Trim();

                    if (license.Status != LicenseStatus.Licensed)
                    {
                        Exception statusException = license.GetStatusException(license.Status);
                        tbMessage.Text = "Lizenz nicht gültig.\nGrund: " + (statusException == null ? string.Empty : statusException.Message);
                        return;
                    }

                    license.Save();
                    // The hosts read the edition from VersionCache (the settings' InitControl, the
                    // main window's menus), which App's start filled from the previous licence.
                    VersionCache.CheckFeatures(license);
                }

                tbMessage.Text = "Die Lizenz wurde gespeichert.";
                if (LicenceValidated != null)
                {
                    LicenceValidated(this, new PropertyChangedEventArgs("LicenseCode"));
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private void BtnBackClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same switch as StartPage's: the next window is shown before this one closes.
                Window window = Window.GetWindow(this);
                window?.Hide();
                StartPage startPage = new StartPage();
                startPage.Show();
                window?.Close();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }
    }
}
