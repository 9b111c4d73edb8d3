/*
 * Runs the application startup: shows a splash screen, loads the CryptoLicense from isolated
 * storage or saves a trial code, reports usage, exits when the assembly's link time lies in the
 * future, then picks a window by licence state. Both window paths prepare the database on a
 * background task, then create the window in a continuation on the UI thread, which closes the
 * shared static splash once the window first renders. Any startup failure closes the splash and
 * ends in ShowExceptionMesseageAndExit with exit code 10. Two event handlers pass unhandled
 * exceptions from any thread to HandleException.
 */
#region

using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using EasyFirma.Konfig;
using EasyFirma.LicenceForms;

#endregion

namespace EasyFirma {
    using CustomSplashScreen;
    using LogicNP.CryptoLicensing;

    /// <summary>
    ///     Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {
        /// <summary>
        /// Static so that StartUpMainWindow, StartUpStartPage and the error paths all close the
        /// same splash instance.
        /// </summary>
        private static EasyFirma.CustomSplashScreen.SolmeRelSplashScreen _solmeRelSplashScreen = new EasyFirma.CustomSplashScreen.SolmeRelSplashScreen() {
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen,
        };

        /// <summary>
        ///     Initializes a new instance of the App class.
        /// </summary>
        public App() {
            // Subscribing in the constructor, before Startup fires, covers exceptions thrown on
            // other threads from the start; UI-thread exceptions go to the Dispatcher handler
            // wired in App.xaml.
            try {
                //Handle non UI Exceptions 
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            } catch (Exception ex) {
                ex.HandleException(true, true);
            }
        }

        /// <summary>
        ///     Startet die Applikation
        /// </summary>
        /// <param name="sender">Absender</param>
        /// <param name="e">Eventargs</param>
        private void ApplicationStartup(object sender, StartupEventArgs e) {
            // Setup Globalization, must be before MainWindow is created so that all controls are initialized with the correct culture
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag)));

            try {
                _solmeRelSplashScreen.Show();

                //reporting
                string vUsagesReporting = System.Environment.UserDomainName + " - " + System.Environment.UserName + ";";
                // Builds one semicolon-separated line, e.g. "DOMAIN - user;Microsoft Windows NT
                // 6.1.7601 Service Pack 1;de-AT", which is appended to every usage report below.
                vUsagesReporting += System.Environment.OSVersion + ";" + System.Threading.Thread.CurrentThread.CurrentCulture.Name;

                // open license
                CryptoLicense vCryptoLicense = new CryptoLicense {
                    ValidationKey = "YOUR_VALIDATION_KEY",
                    StorageMode = LicenseStorageMode.IsolatedStorage,
                    LicenseServiceURL = "http://lizenz.example/service.asmx",
                };
                UsageReporter.Init(vCryptoLicense);

                // Load returns false when isolated storage holds no usable licence, e.g. on first
                // run; the trial code is then set and saved there.
                if (!vCryptoLicense.Load())  {
                    //Set Trial License
                    vCryptoLicense.LicenseCode = "YOUR_TRIAL_LICENSE_CODE";
                    vCryptoLicense.Save();
                }

                // A status other than Licensed is logged, reported and shown, but startup goes on;
                // the status also decides which window opens below.
                if (vCryptoLicense.Status != LicenseStatus.Licensed) {
                    var vStatusException = vCryptoLicense.GetStatusException(vCryptoLicense.Status);
                    var vLicenseStatusText = vStatusException.ToNullString();
                    var vLicenseErrorMessage = "Fehler beim Start von EasyFirma.";
                    vLicenseErrorMessage += "\n\n Lizenz nicht gültig Status:" + vCryptoLicense.Status + "\nGrund: " + vLicenseStatusText;
                    vLicenseErrorMessage += "\n\nBitte informieren Sie unseren Support unter +43 660 1234567 (Ortstarif Österreich), von diesem Problem.";
                    Common.WriteToLogfile(vLicenseErrorMessage, string.Empty);
                    UsageReporter.LogSync(vLicenseStatusText + " : " + vUsagesReporting);
                    MessageBox.Show(vLicenseErrorMessage);
                }

                // testing 
                DateTime vTimestampDateTime = RetrieveLinkerTimestamp();
                // If the link time is later than the local clock, the build is treated as damaged:
                // the report is sent before the process ends with code -17, and no window is
                // opened.
                if (vTimestampDateTime > DateTime.Now) {
                    UsageReporter.LogSync("Code D: " + vUsagesReporting);
                    string vFailureMessage = "Fehler beim Start von EasyFirma.";
                    vFailureMessage += "\n\n: Assembly beschädigt: x86 32 Bit Failure";
                    vFailureMessage += "\n\nBitte informieren Sie unseren Support unter +43 660 1234567 (Ortstarif Österreich), von diesem Problem.";
                    Common.WriteToLogfile(vFailureMessage, string.Empty);
                    MessageBox.Show(vFailureMessage);
                    Environment.Exit(-17);
                }

                // Version und Feature laden
                VersionCache.CheckFeatures(vCryptoLicense);

                // full version wird geflaggt
                if (VersionCache.VersionCode == EasyFirma.Konfig.VersionCodes.Ulitmate) {
                    UsageReporter.LogAsync("Licence Check - " + vUsagesReporting);
                }

                // Evaluation is checked first, so a valid trial licence also opens the StartPage;
                // only a non-evaluation Licensed status reaches MainWindow, and every other status
                // falls back to StartPage.
                if (vCryptoLicense.IsEvaluationLicense()) {
                    StartUpStartPage();
                }  else if (vCryptoLicense.Status == LicenseStatus.Licensed)  {
                    StartUpMainWindow();
                } else {
                    StartUpStartPage();
                }
                // Disposed only after CheckFeatures and the routing have used the licence; both
                // window methods return as soon as their task starts, so nothing afterwards
                // touches it.
                vCryptoLicense.Dispose();
            } catch (Exception vEx) {
                // Any exception from the steps above lands here, including an out-of-range header
                // offset in RetrieveLinkerTimestamp; the splash is closed before the blocking
                // message box appears.
                vEx.HandleException(true, false);
                var vErrorMessage = "Fehler beim Start von EasyFirma.";
                vErrorMessage += "\n\n Es kam zum Fehler: " + vEx.Message;
                vErrorMessage += "\n\nBitte informieren Sie unseren Support unter +43 660 1234567 (Ortstarif Österreich), von diesem Problem";
                _solmeRelSplashScreen.Close();
                // The startup text is wrapped in a new Exception so that
                // ShowExceptionMesseageAndExit prints it after the database path, then exits with
                // code 10.
                ShowExceptionMesseageAndExit(new Exception(vErrorMessage));
            }
        }

        /// <summary>
        /// Startet die Applikation mit der MainWindow
        /// </summary>
        private void StartUpMainWindow() {
            // Created unstarted and started at the end, so InitDB runs on the thread pool while
            // the UI thread keeps the splash responsive.
            var vDbInitThread = new Task(InitDB);
            // FromCurrentSynchronizationContext captures the WPF dispatcher because this runs on
            // the UI thread, so the window is created on the thread that must own it; without a
            // synchronization context this call would throw.
            vDbInitThread.ContinueWith(
                t => {
                    // Reading t.Exception also marks a faulted task's exception as observed, so it
                    // is not rethrown when the task is finalized.
                    if (t.Exception == null) {
                        Helpers.RefreshCulture();                              
                        var vMainWindow = new MainWindow();
                        // The splash stays up until the window has drawn its first frame.
                        vMainWindow.ContentRendered += (pSender, pArgs) => { _solmeRelSplashScreen.Close(); };
                        // Assigned explicitly because WPF makes the first Window created, here the
                        // splash, the MainWindow by default.
                        MainWindow = vMainWindow;                    
                        vMainWindow.Show();
                    } else {
                        _solmeRelSplashScreen.Close();
                        Common.WriteToLogfile(t.Exception.ToNullString(), string.Empty);
                        // t.Exception is an AggregateException wrapping whatever InitDB threw.
                        ShowExceptionMesseageAndExit(t.Exception.GetBaseException());
                    }
                }, 
                TaskScheduler.FromCurrentSynchronizationContext());           
            vDbInitThread.Start();
        }

        /// <summary>
        /// Start die Applikation mit der StartPage
        /// </summary>
        private void StartUpStartPage() {
            // Same flow as StartUpMainWindow but opens StartPage; a change to the init or error
            // handling has to be made in both methods.
            var vDbInitThread = new Task(InitDB);
            vDbInitThread.ContinueWith(
                t => {
                    if (t.Exception == null) {
                        Helpers.RefreshCulture();                   
                        var vStartPage = new StartPage();
                        vStartPage.ContentRendered += (pSender, pArgs) => { _solmeRelSplashScreen.Close(); };
                        MainWindow = vStartPage;
                        vStartPage.Show();
                    } else {
                        _solmeRelSplashScreen.Close();
                        Common.WriteToLogfile(t.Exception.ToNullString(), string.Empty);
                        ShowExceptionMesseageAndExit(t.Exception.GetBaseException());
                    }
                },
                TaskScheduler.FromCurrentSynchronizationContext());
            vDbInitThread.Start();
        }

        /// <summary>
        /// Bereitet die Datenbank vor
        /// </summary>
        private static void InitDB() {   
            // The database is updated before the settings cache is refreshed; an exception from
            // either faults the task, which the continuation turns into the exit path.
            DbHelpers.UpdateDB(false);
            EinstellungCache.Refresh();
        }

        /// <summary>
        /// Zeigt ein Meldung an beim Start
        /// </summary>
        /// <param name="pException"></param>
        private static void ShowExceptionMesseageAndExit(Exception pException) {
            // Always names the database path, even when the failure came from the licence checks
            // or other startup steps routed here from ApplicationStartup.
            var vMessage = "Beim Zugriff auf die Datenbank: " + DbHelpers.GetAbsoluteConnectionStringPath();
            if (pException != null) {
                vMessage += "\n\n kam es zur Fehlermeldung: " + pException.Message;
            }
            vMessage += "\n\nBitte überprüfen Sie die Datenbank oder kontaktieren kostenlos unseren Support unter +43 660 1234567 (Ortstarif Österreich).";
            MessageBox.Show(vMessage);
            // Environment.Exit ends the process at once with code 10, so no window opens and no
            // further startup code runs.
            Environment.Exit(10);
        }
 
        /// <summary>
        /// Retrieves the linker timestamp.
        /// </summary>
        /// <returns>DateTime of the linker timestamp</returns>
        private DateTime RetrieveLinkerTimestamp() {
            // Only the first 2048 bytes of the calling assembly's file are read; the PE header
            // must lie within them.
            string filePath = Assembly.GetCallingAssembly().Location;
            byte[] b = new byte[2048];
            Stream s = null;

            try {
                s = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                s.Read(b, 0, 2048);
            } finally {
                if (s != null) {
                    s.Close();
                }
            }

            // Offset 60 (0x3C) of the DOS header holds the file offset of the PE signature; 8
            // bytes past it, after the 4-byte signature, 2-byte Machine and 2-byte section count,
            // lies the COFF TimeDateStamp. Example: the value 128 at offset 60 reads the stamp
            // from bytes 136 to 139; an offset pointing past the buffer makes ToInt32 throw.
            int i = BitConverter.ToInt32(b, 60);
            int secondsSince1970 = BitConverter.ToInt32(b, i + 8);
            // The stamp counts seconds since the Unix epoch in UTC, e.g. 86,400 gives exactly one
            // day after it.
            DateTime linkTimeUtc = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(secondsSince1970);
            // Only the whole-hour part of the local offset is added, e.g. UTC+1 adds one hour and
            // UTC+5:30 adds five, so the value is compared with DateTime.Now in local time.
            linkTimeUtc = linkTimeUtc.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(linkTimeUtc).Hours);
            return linkTimeUtc;
        }

        /// <summary>
        /// Behandelt nicht UI  unbehandelten Fehlern (CurrentDomain)
        /// </summary>
        /// <param name="sender">Absender</param>
        /// <param name="e">Argumente</param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
            // ExceptionObject need not be an Exception, hence the null check; the empty catch
            // keeps a failure in the logging from throwing again out of this handler.
            try {
                var vEx = e.ExceptionObject as Exception;
                if (vEx != null)
                    vEx.HandleException(false, true);
            } catch {
            }
        }

        /// <summary>
        /// Behandelt unbehandelten Fehlern (DispatcherUnhandledException)
        /// </summary>
        /// <param name="sender">Absender</param>
        /// <param name="e">Argumente</param>
        private void ApplicationDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
            // e.Handled is left false, so after HandleException runs WPF still treats the
            // exception as unhandled.
            try {
                if (e.Exception != null) {
                    e.Exception.HandleException(false, true);
                }
            } catch {
            }
        }
    }
}
