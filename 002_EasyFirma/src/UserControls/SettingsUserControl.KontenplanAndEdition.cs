/*
 * Moves chart-of-accounts texts between the twelve account text edits and files, and turns the
 * edition check boxes into feature flags in EinstellungCache. Import reads either a zip, whose
 * entries are matched by name to the text edits, or one file into one text edit. Export writes the
 * same twelve entry names to a zip, or one text edit to a single file, so an exported zip can be
 * imported again. The import paths share _ofdImportKonten, and OpenFile must run before its
 * ShowDialog. The edition handlers keep Ultimate checked only together with Premium and act only
 * when their sender holds keyboard focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Editors;

namespace EasyFirma.UserControls {
    
    
    /// <summary>
    /// SettingsUserControl
    /// </summary>
    public partial class SettingsUserControl : System.Windows.Controls.UserControl {
        
        /// <summary>
        /// Asks for a zip and fills each text edit whose entry name appears in the dictionary that
        /// ExtractZip returns. An entry that is absent leaves its text edit as it was, and any
        /// other entry is ignored. A cancelled dialog changes nothing. The names must match the
        /// keys written by ExportGesamtKontenplanToZip, including the spellings "Umsatzssteuer.txt"
        /// and "Gebühren.txt".
        /// </summary>
        private void FillWithValuesFromZip()
        {
            // OpenFile creates _ofdImportKonten on first use, so ShowDialog on the next line
            // depends on this call.
            OpenFile();
            // ShowDialog returns a nullable bool, and GetValueOrDefault(false) treats a null
            // result the same as Cancel.
            if (_ofdImportKonten.ShowDialog().GetValueOrDefault(false))
            {
                // Datei zuweisen
                string kontenPlanDatei = _ofdImportKonten.FileName;

                // passende Files aus dem zip entpacken
                var dicErgebnisDerErzeugungDerXmlDateien = Konfig.ZipHelper.ExtractZip(kontenPlanDatei);

                // Dann den vorhanden Einträgen mit Text füllen
                if (dicErgebnisDerErzeugungDerXmlDateien.ContainsKey("Ertrag.txt"))
                {
                    tbKontenplanErtrag.Text = dicErgebnisDerErzeugungDerXmlDateien["Ertrag.txt"];
                }

                if (dicErgebnisDerErzeugungDerXmlDateien.ContainsKey("ErtragSonstige.txt"))
                {
                    tbKontenplanSonstigerErtrag.Text = dicErgebnisDerErzeugungDerXmlDateien["ErtragSonstige.txt"];
                }

                if (dicErgebnisDerErzeugungDerXmlDateien.ContainsKey("Zahlungsmittel.txt"))
                {
                    tbKontenplaZahlungsmittel.Text = dicErgebnisDerErzeugungDerXmlDateien["Zahlungsmittel.txt"];
                }

                if (dicErgebnisDerErzeugungDerXmlDateien.ContainsKey("Privatkonten.txt"))
                {
                    tbKontenplanPrivat.Text = dicErgebnisDerErzeugungDerXmlDateien["Privatkonten.txt"];
                }

                if (dicErgebnisDerErzeugungDerXmlDateien.ContainsKey("Gutschrift.txt"))
                {
                    tbKontenplanGutschriften.Text = dicErgebnisDerErzeugungDerXmlDateien["Gutschrift.txt"];
                }

                if (dicErgebnisDerErzeugungDerXmlDateien.ContainsKey("Gebühren.txt"))
                {
                    tbKontenplanGebühren.Text = dicErgebnisDerErzeugungDerXmlDateien["Gebühren.txt"];
                }

                if (dicErgebnisDerErzeugungDerXmlDateien.ContainsKey("VerbindlichkeitenGutschrift.txt"))
                {
                    tbKontenplanVerbindlichkeitenGutschrift.Text = dicErgebnisDerErzeugungDerXmlDateien["VerbindlichkeitenGutschrift.txt"];
                }


                if (dicErgebnisDerErzeugungDerXmlDateien.ContainsKey("Buchungen.txt"))
                {
                    tbKontenplanBuchungen.Text = dicErgebnisDerErzeugungDerXmlDateien["Buchungen.txt"];
                }

                if (dicErgebnisDerErzeugungDerXmlDateien.ContainsKey("Forderungen.txt"))
                {
                    tbKontenplanOffeneForderung.Text = dicErgebnisDerErzeugungDerXmlDateien["Forderungen.txt"];
                }

                if (dicErgebnisDerErzeugungDerXmlDateien.ContainsKey("Umsatzssteuer.txt"))
                {
                    tbKontenplanUmsatzsteuer.Text = dicErgebnisDerErzeugungDerXmlDateien["Umsatzssteuer.txt"];
                }

                if (dicErgebnisDerErzeugungDerXmlDateien.ContainsKey("Vorsteuer.txt"))
                {
                    tbKontenplanVorsteuer.Text = dicErgebnisDerErzeugungDerXmlDateien["Vorsteuer.txt"];
                }

                if (dicErgebnisDerErzeugungDerXmlDateien.ContainsKey("Ausgaben.txt"))
                {
                    tbKontenplanAusgaben.Text = dicErgebnisDerErzeugungDerXmlDateien["Ausgaben.txt"];
                }
            }
        }
        
        /// <summary>
        /// The first call creates the dialog in the import sample folder with a zip filter. Each
        /// later call keeps that dialog but sets its start folder and file name to empty strings,
        /// so it no longer starts in the sample folder.
        /// </summary>
        private void OpenFile()
        {
            if (_ofdImportKonten == null)
            {
                _ofdImportKonten = new Microsoft.Win32.OpenFileDialog
                                 {
                                     InitialDirectory = Konfig.Extensions.GetImportBeispielPath(string.Empty),
                                     Title = "Bitte wählen Sie eine Kontenplandatei.",
                                     Filter = "*.zip|*.zip|Alle Dateien|*.*"
                                 };
            }
            else
            {
                _ofdImportKonten.InitialDirectory = string.Empty;
                _ofdImportKonten.FileName = string.Empty;
            }
        }
        
        /// <summary>
        /// Uses the same dialog as the zip import, so *.zip is the first filter and a text file is
        /// reached through "Alle Dateien". On OK, the whole content returned by ReadFromFile
        /// replaces the text of pTextEdit. Cancel leaves it unchanged.
        /// </summary>
        private void FillTextEditWithValuesFromSingleFile(DevExpress.Xpf.Editors.TextEdit pTextEdit)
        {
            OpenFile();
            if (_ofdImportKonten.ShowDialog().GetValueOrDefault(false))
            {
                // Datei zuweisen
                string kontenPlanDatei = _ofdImportKonten.FileName;

                // Datei einlesen
                pTextEdit.Text = Konfig.Helpers.ReadFromFile(kontenPlanDatei);
            }
        }
        
        /// <summary>
        /// Builds a new dialog on every call, starting on the desktop with a *.txt filter. On OK,
        /// the editor's text is written with File.WriteAllText, which replaces an existing file at
        /// that path. Cancel writes nothing.
        /// </summary>
        private void ExportTextEditToSingleFile(DevExpress.Xpf.Editors.TextEdit pTextEdit)
        {
            var sfd = new Microsoft.Win32.SaveFileDialog
                      {
                          InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                          Title = "Bitte wählen Sie eine Kontenplandatei.",
                          Filter = "*.txt|*.txt|Alle Dateien|*.*"
                      };
            if (sfd.ShowDialog().GetValueOrDefault(false))
            {
                // Datei schreiben, wie FillTextEditWithValuesFromSingleFile sie liest
                System.IO.File.WriteAllText(sfd.FileName, pTextEdit.Text);
            }
        }
        
        /// <summary>
        /// The first call creates _sfdExportKonten on the desktop, proposing
        /// "Kontenplan-EasyFirma.zip". Later calls reuse it with the start folder and file name set
        /// to empty strings, so the proposal is not shown again. On OK, all twelve texts go to
        /// AddDictionaryToZip in a single call.
        /// </summary>
        private void ExportGesamtKontenplanToZip()
        {
            // Initial Directory setzen
            if (_sfdExportKonten == null)
            {
                _sfdExportKonten = new Microsoft.Win32.SaveFileDialog
                                 {
                                     InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                                     Title = "Bitte wählen Sie eine Kontenplandatei.",
                                     FileName = "Kontenplan-EasyFirma.zip",
                                     Filter = "*.zip |*.zip|Alle Dateien|*.*"
                                 };
            }
            else
            {
                _sfdExportKonten.InitialDirectory = string.Empty;
                _sfdExportKonten.FileName = string.Empty;
            }

            if (_sfdExportKonten.ShowDialog().GetValueOrDefault(false))
            {
                // Datei zuweisen
                var pfadZumZip = _sfdExportKonten.FileName;
                // The keys are the entry names that FillWithValuesFromZip looks up. The collection
                // initializer throws on a duplicate key, so each name may appear only once.
                var xmlDateien = new Dictionary<string, string>
                                 {
                                     {"Ertrag.txt", tbKontenplanErtrag.Text},
                                     {"ErtragSonstige.txt", tbKontenplanSonstigerErtrag.Text},
                                     {"Zahlungsmittel.txt", tbKontenplaZahlungsmittel.Text},
                                     {"Privatkonten.txt", tbKontenplanPrivat.Text},
                                     {"Gutschrift.txt", tbKontenplanGutschriften.Text},
                                     {"Gebühren.txt", tbKontenplanGebühren.Text},
                                     {"VerbindlichkeitenGutschrift.txt", tbKontenplanVerbindlichkeitenGutschrift.Text},
                                     {"Buchungen.txt", tbKontenplanBuchungen.Text},
                                     {"Forderungen.txt", tbKontenplanOffeneForderung.Text},
                                     {"Umsatzssteuer.txt", tbKontenplanUmsatzsteuer.Text},
                                     {"Vorsteuer.txt", tbKontenplanVorsteuer.Text},
                                     {"Ausgaben.txt", tbKontenplanAusgaben.Text}
                                 };

                // alle Kontenplandateien exportieren
                Konfig.ZipHelper.AddDictionaryToZip(pfadZumZip, xmlDateien);
            }
        }
        
        /// <summary>
        /// Wird aufgerufen, wenn eine Version gewählt wurde
        /// </summary>
        private void chkEasyFirmaStandard_EditValueChanged(object pSender, DevExpress.Xpf.Editors.EditValueChangedEventArgs pE)
        {
            try
            {
                // A change raised while focus is outside the sender stops here. That includes a
                // change caused by the IsChecked assignments in SetPremium or in the Ultimate
                // handler, if those raise this event. A sender that is not a UIElement carries on.
                var test = pSender as UIElement;
                if (test != null && !test.IsKeyboardFocusWithin)
                {
                    return;
                }

                // Here the wait cursor is set after the focus check, while the Premium and
                // Ultimate handlers set it before. The finally block resets it to null in every
                // case.
                Mouse.OverrideCursor = Cursors.Wait;
                // SetPremium reads the Premium box, not this one, so the flags follow the current
                // Premium state.
                SetPremium();
            }
            catch (Exception ex)
            {
                // The exception is passed to HandleException and is then also shown to the user in
                // a message box.
                Konfig.Common.HandleException(ex, true, true);
                Konfig.Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }
        
        /// <summary>
        /// Wird aufgerufen, wenn eine Version gewählt wurde
        /// </summary>
        private void chkEasyFirmaPremium_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var test = sender as UIElement;
                if (test != null && !test.IsKeyboardFocusWithin)
                {
                    return;
                }

                SetPremium();
            }
            catch (Exception ex)
            {
                Konfig.Common.HandleException(ex, true, true);
                Konfig.Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }
        
        /// <summary>
        /// Setzt die Einstellungen beim Premium Check
        /// </summary>
        private void SetPremium()
        {
            // Premium checked sets the three premium flags and leaves the Ultimate flags as they
            // are. Premium unchecked clears all eight flags and unchecks Ultimate, which keeps
            // Ultimate from staying checked without Premium.
            if (chkEasyFirmaPremium.IsChecked.GetValueOrDefault())
            {
                Konfig.EinstellungCache.ShowAuftragsbest = true;
                Konfig.EinstellungCache.ShowGutschriften = true;
                Konfig.EinstellungCache.ShowLieferscheine = true;
            }
            else
            {
                Konfig.EinstellungCache.ShowAuftragsbest = false;
                Konfig.EinstellungCache.ShowGutschriften = false;
                Konfig.EinstellungCache.ShowLieferscheine = false;
                chkEasyFirmaUltimate.IsChecked = false;

                Konfig.EinstellungCache.ShowBestellungen = false;
                Konfig.EinstellungCache.ShowMahnungen = false;
                Konfig.EinstellungCache.ShowVertrage = false;
                Konfig.EinstellungCache.ShowAusgaben = false;
                Konfig.EinstellungCache.ShowDauerrechnungen = false;
            }
        }
        
        /// <summary>
        /// Wird aufgerufen, wenn eine Version gewählt wurde
        /// </summary>
        private void chkEasyFirmaUltimate_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var test = sender as UIElement;
                if (test != null && !test.IsKeyboardFocusWithin)
                {
                    return;
                }

                // Checking Ultimate also checks Premium, so the later SetPremium call takes its
                // true branch. Example: Ultimate checked sets five flags here and SetPremium sets
                // three, so all eight are true.
                if (chkEasyFirmaUltimate.IsChecked.GetValueOrDefault())
                {
                    chkEasyFirmaPremium.IsChecked = true;
                    Konfig.EinstellungCache.ShowBestellungen = true;
                    Konfig.EinstellungCache.ShowMahnungen = true;
                    Konfig.EinstellungCache.ShowVertrage = true;
                    Konfig.EinstellungCache.ShowAusgaben = true;
                    Konfig.EinstellungCache.ShowDauerrechnungen = true;
                }
                else
                {
                    // Unchecking Ultimate clears only its five flags. Premium stays checked, so
                    // SetPremium then sets the three premium flags to true again.
                    Konfig.EinstellungCache.ShowBestellungen = false;
                    Konfig.EinstellungCache.ShowMahnungen = false;
                    Konfig.EinstellungCache.ShowVertrage = false;
                    Konfig.EinstellungCache.ShowAusgaben = false;
                    Konfig.EinstellungCache.ShowDauerrechnungen = false;
                }

                // This runs after Premium has been set. If Premium were still unchecked at this
                // point, SetPremium would take its else branch, clear the five flags just set and
                // uncheck Ultimate again.
                SetPremium();
            }
            catch (Exception ex)
            {
                Konfig.Common.HandleException(ex, true, true);
                Konfig.Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }
        
        /// <summary>
        /// Event wird geworfen, wenn ein Lizenzschlüssel eingegeben wurde
        /// </summary>
        private void EnterLicenceControl_OnLicenceValidated(object pSender, PropertyChangedEventArgs pE)
        {
            // A validated licence rebuilds the control through InitControl. The sender and event
            // arguments are not used.
            InitControl();
        }
    }
}
