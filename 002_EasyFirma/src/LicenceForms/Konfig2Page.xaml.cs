/*
 * Runs the second setup window, where the company's details and logo are configured. The company
 * fields are bound both ways to the cached settings (EinstellungCache.Mandant...). On load it
 * shows the logo from the cached settings. The image buttons replace or clear that logo and save
 * it through the cache; adding also writes it to the first settings row in the database. "Weiter"
 * saves the cache and the application settings, can build RTF header, sender line and footer from
 * the cached company data into that row, saves the cache again and moves on. "Zurück" returns to
 * KonfigPage. SinglePageMode and CloseWhenExit decide whether a next window opens or this one only
 * closes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DevExpress.XtraRichEdit.API.Native;
using EasyFirma.Konfig;
using Microsoft.Win32;
using EasyFirma.Dal;
using System.Linq;
using EasyFirma.Properties;

namespace EasyFirma.LicenceForms
{
    public partial class Konfig2Page : Window
    {
        /// <summary>
        /// Defaults to false, so the window takes part in the step-by-step setup flow unless a
        /// caller sets it.
        /// </summary>
        public static readonly DependencyProperty SinglePageModeProperty =
            DependencyProperty.Register("SinglePageMode", typeof (bool), typeof (Konfig2Page),
                                        new PropertyMetadata(false));

        public bool SinglePageMode
        {
            get { return (bool) GetValue(SinglePageModeProperty); }
            set { SetValue(SinglePageModeProperty, value); }
        }
        
        /// <summary>
        /// Set to true in PageLoaded before the logo is read, so it stays true even if loading the
        /// logo throws.
        /// </summary>
        internal bool IsReady = false;

        /// <summary>
        /// When true, both navigation buttons close the window without opening the next or previous
        /// window; it has no effect in SinglePageMode.
        /// </summary>
        internal bool CloseWhenExit { get; set; }

        /// <summary>
        /// A call written as new Konfig2Page() binds to this overload, not to the one with the
        /// optional parameter, because C# prefers the candidate that needs no default arguments.
        /// </summary>
        internal Konfig2Page()
        {
            InitializeComponent();

            SinglePageMode = false;
        }

        internal Konfig2Page(bool pSinglePageMode = false)
        {
            InitializeComponent();

            SinglePageMode = pSinglePageMode;
        }

        /// <summary>
        /// Skipped in the designer; at run time it fills the image from the logo bytes held in the
        /// cached settings, and any error goes to Common.HandleException.
        /// </summary>
        private void PageLoaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            try
            {

                IsReady = true;

                bildImage.Source = Common.BitmapImageFromBuffer(EinstellungCache.Aktuelle.Logo);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        /// <summary>
        /// The cache is saved before the header is built and again afterwards, with the database
        /// save in between; keep this order when adding steps here.
        /// </summary>
        private void BtnWeiterClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // A wait cursor is shown for the whole save, and the finally block always clears
                // it, even when an exception is handled.
                Mouse.OverrideCursor = Cursors.Wait;

                // im cache speichern
                EinstellungCache.Save();

                // settings speichern
                Settings.Default.Save();

                // The checkbox is a nullable bool, so only a ticked box builds header and footer;
                // unticked or indeterminate skips the database entirely.
                if (chkKopfzeile.IsChecked == true)
                {
                    using (var dal = new DalContainer())
                    {
                        // Loads every settings row and keeps the first; with no row nothing is
                        // written, but SaveChanges below still runs.
                        var einstellung = dal.Einstellungen.Select(x => x).ToList().FirstOrDefault();
                        if (einstellung != null)
                        {
                            // With Name "A GmbH", Anschrift "Weg 1", PLZ "1010", Ort "Wien" and
                            // Land "AT", the first three header lines are "A GmbH", "Weg 1" and
                            // "1010 Wien, AT"; phone and e-mail follow on their own lines.
                            var strKopf = EinstellungCache.MandantName + Environment.NewLine + EinstellungCache.MandantAnschrift + Environment.NewLine
                              + EinstellungCache.MandantPlz + " " + EinstellungCache.MandantOrt + ", " + EinstellungCache.MandantLand;

                            strKopf += Environment.NewLine + "Tel.:" + EinstellungCache.MandantTelefon;
                            strKopf += Environment.NewLine + EinstellungCache.MandantEmail;

                            var rtfKopf = RtfHelpers.RtfText(strKopf, ParagraphAlignment.Left, EinstellungCache.FontName, EinstellungCache.FontSize);
                            einstellung.Kopfzeile = rtfKopf;

                            // Single-line sender line, for example "Abs.: A GmbH | Weg 1 | 1010
                            // Wien", which omits country, phone and e-mail.
                            var strAbs = "Abs.: " + EinstellungCache.MandantName
                                + " | " + EinstellungCache.MandantAnschrift
                                + " | " + EinstellungCache.MandantPlz + " " + EinstellungCache.MandantOrt;

                            // The sender line uses a fixed size of 8, independent of the
                            // configured font size.
                            var rtfAbs = RtfHelpers.RtfText(strAbs, ParagraphAlignment.Left, EinstellungCache.FontName, 8);
                            einstellung.Absender = rtfAbs;

                            // The footer packs the address into one line after the name, then adds
                            // a line with phone and e-mail and a line with UID, IBAN and BIC.
                            var strFuss = EinstellungCache.MandantName + Environment.NewLine + EinstellungCache.MandantAnschrift + " "
                                + EinstellungCache.MandantPlz + " " + EinstellungCache.MandantOrt + " " + EinstellungCache.MandantLand;

                            strFuss = strFuss + Environment.NewLine + "Tel.:" + EinstellungCache.MandantTelefon + " "
                                                + EinstellungCache.MandantEmail;
                            strFuss = strFuss + Environment.NewLine + "UID: " + EinstellungCache.MandantUid
                                                + " IBAN: " + EinstellungCache.MandantIBAN
                                                + " BIC: " + EinstellungCache.MandantBIC;


                            // Centred and two points smaller than the configured size, so a
                            // FontSize of 10 gives a footer in size 8.
                            var rtfFuss = RtfHelpers.RtfText(strFuss, ParagraphAlignment.Center, EinstellungCache.FontName, EinstellungCache.FontSize - 2);
                            einstellung.Fusszeile = rtfFuss;
                        }
                        dal.SaveChanges();
                    }
                }

                // nochmals im cache speichern
                EinstellungCache.Save();

                // In SinglePageMode the window is only closed. Otherwise it is hidden first,
                // MainWindow opens unless CloseWhenExit is set, and then it closes.
                var parentWindow = GetWindow(this);
                if (!SinglePageMode)
                {
                    if (parentWindow != null)
                        parentWindow.Hide();

                    if (!CloseWhenExit)
                    {
                        var main = new MainWindow();
                        main.Show();
                    }
                }

                if (parentWindow != null)
                    parentWindow.Close();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Mirrors the navigation of "Weiter" but opens KonfigPage instead of MainWindow and saves
        /// nothing.
        /// </summary>
        private void BtnBackClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var parentWindow = GetWindow(this);
                if (!SinglePageMode)
                {
                    if (parentWindow != null)
                        parentWindow.Hide();

                    if (!CloseWhenExit)
                    {
                        var main = new KonfigPage();
                        main.Show();
                    }
                }

                if (parentWindow != null)
                    parentWindow.Close();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        /// <summary>
        /// The previous override cursor is stored and put back in finally, so a wait cursor set by
        /// a caller survives this handler.
        /// </summary>
        private void BtnAddBildClick(object sender, RoutedEventArgs e)
        {
            var oldcursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var dlg = new OpenFileDialog
                {
                    Title = "Bitte wählen Sie ein Bild.",
                    Filter = "Bilder |*.jpg;*.jpeg;*.bmp;*.png;| Alle Dateien|*.*"
                };

                // ShowDialog returns a nullable bool, so only an explicit OK continues; cancel or
                // closing the dialog changes nothing.
                if (dlg.ShowDialog() == true)
                {
                    // If no image can be made from the file, the old image stays in place, and its
                    // bytes are what gets written below.
                    var img = Helpers.MakeImageFromUri(dlg.FileName);
                    if (img != null)
                        bildImage.Source = img;

                    using (var dal = new DalContainer())
                    {
                        var einstellung = dal.Einstellungen.Select(x => x).ToList().FirstOrDefault();

                        // The logo bytes come from the image shown in the control, not from the
                        // chosen file, and only the first settings row receives them.
                        if (einstellung != null)
                            einstellung.Logo = Common.BufferFromImage(bildImage.Source as BitmapImage);
                        dal.SaveChanges();
                    }
                    EinstellungCache.Save();
                }
            }
            catch (Exception ex)
            {
                // Errors here are both passed to HandleException and shown to the user in a
                // message box.
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = oldcursor;
            }
        }

        /// <summary>
        /// Clears the shown image and sets the cached logo from the now empty image; unlike adding,
        /// only the cache is saved and no database row is touched here.
        /// </summary>
        private void BtnDeleteBildClick(object sender, RoutedEventArgs e)
        {
            var oldcursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                bildImage.Source = null;

                EinstellungCache.Aktuelle.Logo = Common.BufferFromImage(bildImage.Source as BitmapImage);

                EinstellungCache.Save();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = oldcursor;
            }
        }
    }
}
