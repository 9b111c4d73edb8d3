/*
 * Runs the first-run setup window. On load it preselects a country from the thread culture and
 * enables only that country's rate, currency and culture fields. On Weiter it can restore sample
 * data, adjusts template paths and cached chart-of-accounts lists on the stored settings row, and
 * saves them. SetCulture then applies the culture, VAT rates and price mode. RbLandChecked,
 * KleinunternehmerClick and SetEnableAll share the enabled state of the rbDe/rbAt/rbSw/rbAn
 * fields, and IsReady holds RbLandChecked back until loading has run. CloseWhenExit must be set
 * before the window loads, because it decides whether Weiter or Zurück opens a follow-up window.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Globalization;
using System.Threading;
using EasyFirma.Dal;
using EasyFirma.Konfig;

namespace EasyFirma.LicenceForms
{
    /// <summary>
    /// Interaktionslogik für KonfigPage.xaml
    /// </summary>
    public partial class KonfigPage
    {
        /// <summary>
        /// Stays false until PageLoaded runs, so RbLandChecked ignores any Checked events raised
        /// before then.
        /// </summary>
        internal bool IsReady;

        /// <summary>
        /// When true, the sample-data choice is hidden and forced off, and neither Weiter nor
        /// Zurück opens another window; the dialog just closes.
        /// </summary>
        internal bool CloseWhenExit { get; set; }

        internal KonfigPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Picks the initial country, sets up the enabled fields and the currency position; any
        /// failure is only passed to Common.HandleException and the window stays usable.
        /// </summary>
        private void PageLoaded(object sender, RoutedEventArgs e)
        {
            // In the designer the controls and caches are not available, so nothing is initialised
            // there.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            try
            {
                // Must come before the radio buttons are checked, otherwise the Checked handler
                // raised by them would return without enabling anything.
                IsReady = true;

                //culture from system
                var systemCulture = Thread.CurrentThread.CurrentCulture;
                // A thread culture of "de-AT" selects Austria and "de-CH" selects Switzerland; any
                // other culture, including non-German ones, falls back to Germany, so rbAndere is
                // never preselected.
                if (systemCulture.Name.StartsWith("de-AT")) rbAustria.IsChecked = true;
                else if (systemCulture.Name.StartsWith("de-CH")) rbSchweiz.IsChecked = true;
                else rbDeutschland.IsChecked = true;
                // Runs the enable pass directly, whether or not a Checked event has already done
                // it.
                RbLandChecked(sender, e);

                // Without a sample-data choice, BtnWeiterClick never extracts the sample backup.
                if (CloseWhenExit)
                {
                    rbOhneBeispieldaten.IsChecked = true;
                    sbBeispieldaten.Visibility = Visibility.Hidden;
                }

                // Both buttons are set so that exactly one matches the cached left/right currency
                // position.
                rbCurrLeft.IsChecked = EinstellungCache.CurrSymbolLeft;
                rbCurrRight.IsChecked = !EinstellungCache.CurrSymbolLeft;
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        /// <summary>
        /// Applies the whole setup in order: sample data, settings row, settings cache, usage log,
        /// culture and rates, then window switch. An exception at any step is logged and leaves the
        /// window open, though earlier steps stay done.
        /// </summary>
        private void BtnWeiterClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cleared in finally, so the wait cursor is removed even when a step throws.
                Mouse.OverrideCursor = Cursors.Wait;

                // The sample backup is extracted before the data context is opened, so the
                // settings row read below comes from the restored data.
                if (rbBeispieldaten.IsChecked == true)
                {
                    ZipHelper.ExtractZipFromBackup("Sicherung Mustermann.zip");
                }

                using (var dal = new DalContainer())
                {
                    // Only the first settings row is used; if there is none, templates and chart
                    // of accounts are left alone, but SaveChanges and the cache save still run.
                    var einstellung = dal.Einstellungen.Select(x => x).ToList().FirstOrDefault();
                    if (einstellung != null)
                    {
                        // A true flag means setup has already completed once, so a backup is made
                        // before the settings are changed again.
                        if (einstellung.StartedFirstTime == true)
                        {
                            ZipHelper.MakeBackup(true);
                        }
                        einstellung.StartedFirstTime = true;
                        // Switzerland points all four document templates at the Swiss template and
                        // turns on Rappen rounding plus the Swiss VAT-exemption text in the cache.
                        if (rbSchweiz.IsChecked == true)
                        {
                            einstellung.AngebotVorlagePfad = "StandardVorlage-Schweiz.repx";
                            einstellung.RechnungVorlagePfad = "StandardVorlage-Schweiz.repx";
                            einstellung.AuftragVorlagePfad = "StandardVorlage-Schweiz.repx";
                            einstellung.GutschriftVorlagePfad = "StandardVorlage-Schweiz.repx";
                            EinstellungCache.UStBefreiungText = "Umsatzsteuerbefreiung gem. Art. 23 Zollgesetz.";
                            EinstellungCache.RappenRundung = true;
                        }
                        else
                        {
                            // For every other country, "-Schweiz" is removed from the paths, e.g.
                            // "StandardVorlage-Schweiz.repx" becomes "StandardVorlage.repx", so a
                            // rerun after choosing Switzerland falls back to the standard
                            // template.
                            einstellung.AngebotVorlagePfad = einstellung.AngebotVorlagePfad.Replace("-Schweiz", "");
                            einstellung.RechnungVorlagePfad = einstellung.RechnungVorlagePfad.Replace("-Schweiz", "");
                            einstellung.AuftragVorlagePfad = einstellung.AuftragVorlagePfad.Replace("-Schweiz", "");
                            einstellung.GutschriftVorlagePfad = einstellung.GutschriftVorlagePfad.Replace("-Schweiz", "");
                            //Schweizer Vorlage löschen
                            try
                            {
                                // If deleting the unused Swiss template fails, the error is only
                                // logged and setup continues.
                                var schweizPfad = "StandardVorlage-Schweiz.repx".GetVorlagenPath();
                                System.IO.File.Delete(schweizPfad);
                            }
                            catch (Exception ex)
                            {
                                //not important
                                Common.HandleException(ex);
                            }
                        }

                        // Each entry of the chart-of-accounts archive is one list whose lines are
                        // joined with ";", so the text "8400" newline "8300" is cached as
                        // "8400;8300"; entries missing from the archive leave the cached value
                        // unchanged.
                        if (rbDeutschland.IsChecked==true)
                        {
                            var pfadKontenplan = "".GetImportBeispielPath() + "Kontenplan-Deutschland.zip";
                            // The archive is read as a dictionary from entry file name to its text
                            // content, and the keys below must match those names exactly.
                            var dictPlan = ZipHelper.ExtractZip(pfadKontenplan);
                            if (dictPlan.ContainsKey("Ertrag.txt"))
                                EinstellungCache.KontenplanErtragskonto = dictPlan["Ertrag.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("ErtragSonstige.txt"))
                                EinstellungCache.KontenplanSonstigeErtragskonto = dictPlan["ErtragSonstige.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Zahlungsmittel.txt"))
                                EinstellungCache.KontenplanZahlungsmittel = dictPlan["Zahlungsmittel.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Privatkonten.txt"))
                                EinstellungCache.KontenplanPrivat = dictPlan["Privatkonten.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Gutschrift.txt"))
                                EinstellungCache.KontenplanGutschrift = dictPlan["Gutschrift.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Gebühren.txt"))
                                EinstellungCache.KontenplanGebühr = dictPlan["Gebühren.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("VerbindlichkeitenGutschrift.txt"))
                                EinstellungCache.KontenplanVerbindlichkeitGutschrift = dictPlan["VerbindlichkeitenGutschrift.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Buchungen.txt"))
                                EinstellungCache.KontenplanAnfangBuchungen = dictPlan["Buchungen.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Forderungen.txt"))
                                EinstellungCache.KontenplanOffeneForderung = dictPlan["Forderungen.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Umsatzssteuer.txt"))
                                EinstellungCache.KontenplanUmsatzsteuer = dictPlan["Umsatzssteuer.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Vorsteuer.txt"))
                                EinstellungCache.KontenplanVorsteuer = dictPlan["Vorsteuer.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Ausgaben.txt"))
                                EinstellungCache.KontenplanAusgaben = dictPlan["Ausgaben.txt"].Replace(Environment.NewLine, ";");
                        }
                        else
                        {
                            // This branch is taken for Austria, Switzerland and Andere alike, so
                            // all three get the Austrian chart of accounts.
                            var pfadKontenplan = "".GetImportBeispielPath() + "Kontenplan-Österreich.zip";
                            var dictPlan = ZipHelper.ExtractZip(pfadKontenplan);
                            if (dictPlan.ContainsKey("Ertrag.txt"))
                                EinstellungCache.KontenplanErtragskonto = dictPlan["Ertrag.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("ErtragSonstige.txt"))
                                EinstellungCache.KontenplanSonstigeErtragskonto = dictPlan["ErtragSonstige.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Zahlungsmittel.txt"))
                                EinstellungCache.KontenplanZahlungsmittel = dictPlan["Zahlungsmittel.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Privatkonten.txt"))
                                EinstellungCache.KontenplanPrivat = dictPlan["Privatkonten.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Gutschrift.txt"))
                                EinstellungCache.KontenplanGutschrift = dictPlan["Gutschrift.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Gebühren.txt"))
                                EinstellungCache.KontenplanGebühr = dictPlan["Gebühren.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("VerbindlichkeitenGutschrift.txt"))
                                EinstellungCache.KontenplanVerbindlichkeitGutschrift = dictPlan["VerbindlichkeitenGutschrift.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Buchungen.txt"))
                                EinstellungCache.KontenplanAnfangBuchungen = dictPlan["Buchungen.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Forderungen.txt"))
                                EinstellungCache.KontenplanOffeneForderung = dictPlan["Forderungen.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Umsatzssteuer.txt"))
                                EinstellungCache.KontenplanUmsatzsteuer = dictPlan["Umsatzssteuer.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Vorsteuer.txt"))
                                EinstellungCache.KontenplanVorsteuer = dictPlan["Vorsteuer.txt"].Replace(Environment.NewLine, ";");
                            if (dictPlan.ContainsKey("Ausgaben.txt"))
                                EinstellungCache.KontenplanAusgaben = dictPlan["Ausgaben.txt"].Replace(Environment.NewLine, ";");
                        }
                    }
                    // The changed paths and the first-run flag reach the database only here,
                    // before the culture is applied.
                    dal.SaveChanges();
                }
                // Persists the chart-of-accounts lists and Swiss options that were written to the
                // cache above.
                EinstellungCache.Save();

                // The log line combines domain, user name, OS version, culture name and 32/64
                // bitness, and is sent synchronously before the culture changes.
                var info = Environment.UserDomainName + " - " + Environment.UserName + " -";
                info += Environment.OSVersion + " - " + Thread.CurrentThread.CurrentCulture.Name + " - " + (Environment.Is64BitOperatingSystem ? "64" : "32");
                UsageReporter.LogSync("Konfig " + info);

                // Runs after the settings are saved; if it throws, the window stays open while
                // those saved settings remain.
                SetCulture();

                // The window is hidden first so it disappears before the next window shows, then
                // closed once that window exists.
                Hide();
                if (!CloseWhenExit)
                {
                    var newWin = new Konfig2Page();
                    newWin.Show();
                }
                Close();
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
        /// Closes this window and, unless CloseWhenExit is set, opens StartPage instead; nothing
        /// chosen on this page is saved.
        /// </summary>
        private void BtnBackClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var win = Window.GetWindow(this);
                if (win != null) win.Hide();

                if (!CloseWhenExit)
                {
                    var startPage = new StartPage();
                    startPage.Show();
                }

                if (win != null) win.Close();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        /// <summary>
        /// A checked box forces net prices and rate choice rbSt0, then locks the rate and price
        /// buttons. Clearing it unlocks the rate buttons again but leaves the price choice as it
        /// was.
        /// </summary>
        private void KleinunternehmerClick(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            try
            {
                if (chkKleinunternehmer.IsChecked == true)
                {
                    rbPreiseNetto.IsChecked = true;

                    rbSt0.IsChecked = true;
                    rbSt0.IsEnabled = false;
                    rbSt1.IsEnabled = false;
                    rbSt2.IsEnabled = false;
                }
                else
                {
                    rbSt0.IsEnabled = true;
                    rbSt1.IsEnabled = true;
                    rbSt2.IsEnabled = true;
                }
                // Both price buttons follow the checkbox, so with the box checked the net choice
                // made above cannot be changed.
                rbPreiseBrutto.IsEnabled = !(chkKleinunternehmer.IsChecked == true);
                rbPreiseNetto.IsEnabled = !(chkKleinunternehmer.IsChecked == true);
                // Re-runs the country pass so the first rate field of Germany or Austria is zeroed
                // and locked, or unlocked again.
                RbLandChecked(sender, e);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        /// <summary>
        /// Disables every country field, then enables only the row of the checked country; nothing
        /// stays enabled if no country is checked.
        /// </summary>
        private void RbLandChecked(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            try
            {
                // Returns early for Checked events raised before PageLoaded, when the window is
                // not yet set up.
                if (!IsReady) return;
                // Starting from all disabled ensures a switch of country leaves no other row
                // editable.
                SetEnableAll(false);
                if (rbDeutschland.IsChecked == true)
                {
                    rbDe3.IsEnabled = true;
                    rbDe4.IsEnabled = true;
                    // For small businesses in Germany the first rate is set to 0 and kept
                    // disabled, while rbDe1 and rbDe2 also stay disabled; currency and culture
                    // stay editable.
                    if (chkKleinunternehmer.IsChecked == true) rbDe0.EditValue = 0m;
                    else
                    {
                        rbDe0.IsEnabled = true;
                        rbDe1.IsEnabled = true;
                        rbDe2.IsEnabled = true;
                    }
                }
                else if (rbAustria.IsChecked == true)
                {
                    rbAt3.IsEnabled = true;
                    rbAt4.IsEnabled = true;
                    if (chkKleinunternehmer.IsChecked == true) rbAt0.EditValue = 0m;
                    else
                    {
                        rbAt0.IsEnabled = true;
                        rbAt1.IsEnabled = true;
                        rbAt2.IsEnabled = true;
                    }
                }
                else if (rbSchweiz.IsChecked == true)
                {
                    // Switzerland and Andere ignore the small-business box and keep all five
                    // fields editable.
                    rbSw3.IsEnabled = true;
                    rbSw4.IsEnabled = true;
                    rbSw0.IsEnabled = true;
                    rbSw1.IsEnabled = true;
                    rbSw2.IsEnabled = true;
                }
                else if (rbAndere.IsChecked == true)
                {
                    rbAn3.IsEnabled = true;
                    rbAn4.IsEnabled = true;
                    rbAn0.IsEnabled = true;
                    rbAn1.IsEnabled = true;
                    rbAn2.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        /// <summary>
        /// Reads currency, culture name and three rates from the checked country's row. It applies
        /// the culture with that currency symbol, converts the database with the rates and price
        /// mode, then stores the currency position.
        /// </summary>
        private void SetCulture()
        {
            // These defaults are used only when no country button is checked.
            var curr = "€";
            var cultureName = "de-DE";
            decimal vstOld = 0;
            decimal vstMitte = (decimal)0.07;
            decimal vstNew = (decimal)0.19;

            if (rbDeutschland.IsChecked == true)
            {
                curr = rbDe3.Text;
                cultureName = rbDe4.Text;
                // A null from GetDecimalFromPercent falls back to the country default, e.g. an
                // empty rbDe1 gives 0.07 and an empty rbDe2 gives 0.19.
                vstOld = rbDe0.DisplayText.GetDecimalFromPercent() ?? 0;
                vstMitte = rbDe1.DisplayText.GetDecimalFromPercent() ?? (decimal)0.07;
                vstNew = rbDe2.DisplayText.GetDecimalFromPercent() ?? (decimal)0.19;
            }
            else if (rbAustria.IsChecked == true)
            {
                curr = rbAt3.Text;
                cultureName = rbAt4.Text;
                vstOld = rbAt0.DisplayText.GetDecimalFromPercent() ?? (decimal)0.0;
                vstMitte = rbAt1.DisplayText.GetDecimalFromPercent() ?? (decimal)0.10;
                vstNew = rbAt2.DisplayText.GetDecimalFromPercent() ?? (decimal)0.20;
            }
            else if (rbSchweiz.IsChecked == true)
            {
                curr = rbSw3.Text;
                cultureName = rbSw4.Text;
                vstOld = rbSw0.DisplayText.GetDecimalFromPercent() ?? (decimal)0.025;
                vstMitte = rbSw1.DisplayText.GetDecimalFromPercent() ?? (decimal)0.038;
                vstNew = rbSw2.DisplayText.GetDecimalFromPercent() ?? (decimal)0.08;
            }
            else if (rbAndere.IsChecked == true)
            {
                curr = rbAn3.Text;
                cultureName = rbAn4.Text;
                vstOld = rbAn0.DisplayText.GetDecimalFromPercent() ?? (decimal)0.0;
                vstMitte = rbAn1.DisplayText.GetDecimalFromPercent() ?? (decimal)0.05;
                vstNew = rbAn2.DisplayText.GetDecimalFromPercent() ?? (decimal)0.10;
            }
            try
            {
                // Both the culture name and the currency symbol come from editable text fields, so
                // an unknown culture name makes CultureInfo throw here.
                Helpers.SetCulture(new CultureInfo(cultureName) { NumberFormat = { CurrencySymbol = curr } });
            }
            catch (Exception ex)
            {
                // The failure is wrapped with a message naming culture and currency, logged, shown
                // and rethrown, so the database upgrade below never runs with an unusable culture.
                var message = string.Format("Die Kultur {0} oder die Währung {1} werden nicht unterstützt.", cultureName, curr);
                var exp = new Exception(message, ex);
                Common.HandleException(exp);
                Common.ShowExcpeptionMessageBox(exp);
                throw exp;
            }
            // Maps the checked rate button to 0, 1 or 2; with none checked the index stays 0.
            var standardMwstIndex = (int)MwstIndices.Steuersatz0;
            if (rbSt0.IsChecked == true) standardMwstIndex = (int)MwstIndices.Steuersatz0;
            else if (rbSt1.IsChecked == true) standardMwstIndex = (int)MwstIndices.Steuersatz1;
            else if (rbSt2.IsChecked == true) standardMwstIndex = (int)MwstIndices.Steuersatz2;
            // The three rates, the chosen index, gross or net prices, currency and culture name
            // are handed over together for the database conversion.
            DbHelpers.UpgradeDBFromBackup(vstOld, vstMitte, vstNew,
                standardMwstIndex, (rbPreiseBrutto.IsChecked == true), curr, cultureName);

            // Saved after the conversion, then RefreshCulture is called so the new currency
            // position and culture take effect together.
            EinstellungCache.CurrSymbolLeft = rbCurrLeft.IsChecked == true;
            EinstellungCache.Save();
            Helpers.RefreshCulture();
            EasyFirma.Properties.Settings.Default.ShowStatistikBruttoPreise = rbPreiseBrutto.IsChecked == true;
        }

        /// <summary>
        /// Sets the enabled state of all twenty country fields at once; RbLandChecked calls it with
        /// false before enabling one row.
        /// </summary>
        private void SetEnableAll(bool pIsEnabled)
        {
            rbDe0.IsEnabled = pIsEnabled;
            rbDe1.IsEnabled = pIsEnabled;
            rbDe2.IsEnabled = pIsEnabled;
            rbDe3.IsEnabled = pIsEnabled;
            rbDe4.IsEnabled = pIsEnabled;
            rbAt0.IsEnabled = pIsEnabled;
            rbAt1.IsEnabled = pIsEnabled;
            rbAt2.IsEnabled = pIsEnabled;
            rbAt3.IsEnabled = pIsEnabled;
            rbAt4.IsEnabled = pIsEnabled;
            rbSw0.IsEnabled = pIsEnabled;
            rbSw1.IsEnabled = pIsEnabled;
            rbSw2.IsEnabled = pIsEnabled;
            rbSw3.IsEnabled = pIsEnabled;
            rbSw4.IsEnabled = pIsEnabled;
            rbAn0.IsEnabled = pIsEnabled;
            rbAn1.IsEnabled = pIsEnabled;
            rbAn2.IsEnabled = pIsEnabled;
            rbAn3.IsEnabled = pIsEnabled;
            rbAn4.IsEnabled = pIsEnabled;
        }
    }
}
