/*
 * Start window that reads the stored licence when it is loaded and decides how the app continues.
 * PageLoaded loads the licence from the registry. A valid full licence goes straight to the main
 * window; otherwise the two radio buttons are prepared, and HandleDemo sets the trial text and the
 * default choice. BtnWeiterClick then reads those buttons to open the configuration window, the
 * main window or the licence entry window. Each switch hides this window, shows the next one and
 * only then closes this one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using EasyFirma.Konfig;
using LogicNP.CryptoLicensing;

namespace EasyFirma.LicenceForms
{
    /// <summary>
    /// Interaction logic for StartPage.xaml
    /// </summary>
    public partial class StartPage
    {
        public StartPage()
        {
            InitializeComponent();
        }

        private void PageLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The licence is read from the registry, and Load returns false when no licence
                // can be loaded from there.
                CryptoLicense license = new CryptoLicense
                {
                                       ValidationKey =
                                               "YOUR_CRYPTOLICENSING_VALIDATION_KEY",
                        StorageMode = LicenseStorageMode.ToRegistry
                };
                            
                bool loadlicence = license.Load();

                // With no loaded licence the demo option is disabled, so Weiter always leads to
                // the licence entry window.
                if (loadlicence==false)
                {
                    rbDemo.IsEnabled = false;
              
                }
                else 
                {

                    if (license.Status == LicenseStatus.Valid)
                    {
                        // A valid evaluation licence keeps the start window open with the trial
                        // choice, while a valid full licence skips the choice entirely.
                        if (license.IsEvaluationLicense())
                        {
                            HandleDemo(license);
                        }
                        else
                        {
                            //licencefile is ok     
                            StartMainApp(Window.GetWindow(this));
                            return;
                        }
                    }
                    else
                    {
                        // Any status other than Valid disables the demo and preselects the full
                        // version.
                        rbDemo.IsEnabled = false;
                        rbVollversion.IsChecked = true;
                    }
                   
                }
                license.Dispose();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        /// <summary>
        /// Example: 30 remaining days leaves the demo enabled and preselected. 10 days keeps the
        /// demo enabled but preselects the full version. 0 or fewer days disables the demo and
        /// preselects the full version.
        /// </summary>
        private void HandleDemo(CryptoLicense license)
        {
            tbMessage.Text = string.Format("Diese Demolizenz ist noch {0} Tage gültig. ",license.RemainingUsageDays);

            if (license.RemainingUsageDays <= 0)
            {
                rbDemo.IsEnabled = false;
            }

            //"Voll" default setzen wenn weniger als 25 tage noch offen sind
            if (license.RemainingUsageDays <= 25)
            {
                rbDemo.IsChecked = false;
                rbVollversion.IsChecked = true;
            }
            else //kann die Demoversion genutzt werden?
            {
                //Demoversion default setzen
                rbDemo.IsChecked = true;
                rbVollversion.IsChecked = false;
            }
        }

        private void BtnAbbrechenClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Environment.Exit then ends the whole process with exit code 0, regardless of any
                // other open windows.
                Window.GetWindow(this)?.Close();

                //App beenden
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        private void BtnWeiterClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // Both conditions are needed, so a demo button that is checked but disabled still
                // leads to licence entry.
                if (rbDemo.IsChecked.GetValueOrDefault(false) && rbDemo.IsEnabled)
                {
                    // When StartedFirstTime is false, the configuration window opens instead of
                    // the main window.
                    if (EinstellungCache.StartedFirstTime == false)
                    {
                        Window.GetWindow(this)?.Hide();
                        KonfigPage konfigpage = new KonfigPage();
                        konfigpage.Show();
                        Window.GetWindow(this)?.Close();
                    }
                    else
                    {
                        //öffne Main.
                        StartMainApp(Window.GetWindow(this));
                    }

                }
                else
                {
                    //Lizenzeingabe öffnen 
                    Window.GetWindow(this).Hide();
                    EnterLicencePage enterLicencePage = new EnterLicencePage();
                    enterLicencePage.Show();
                    Window.GetWindow(this).Close();
                }
               
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
            finally
            {
                // The finally block restores the normal cursor even when a window switch throws.
                Mouse.OverrideCursor = null;
            }
        }

        private void BtnPurchaseLicenceClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                
                System.Diagnostics.Process.Start("http://www.lizenz-shop.example/shop");
                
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

        /// <summary>
        /// Also called by the licence entry window once a licence is validated there.
        /// </summary>
        internal static void StartMainApp(Window pWindow)
        {
            try
            {
                // The database update runs before the main window is created. If it throws, the
                // exception is handled here and the start window stays open.
                DbHelpers.UpdateDB(true);
         
                var window = pWindow;

                // Showing the main window before closing this one keeps a window open throughout
                // the switch.
                window?.Hide();
                MainWindow main = new MainWindow();
                main.Show();
                window?.Close();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }

        }


    }
}
