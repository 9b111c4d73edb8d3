/*
 * Handles the clicks and selection changes on the settings screen: reminder levels and their
 * templates, the per-document-type text blocks, chart-of-accounts import and export, and the
 * database and template folder. Every handler follows the same frame: set a wait cursor, do the
 * work, send any exception to Common.HandleException (most settings actions also show it in a
 * message box), and reset the cursor in finally. Two fields carry state between handlers:
 * currentDokumentTypMahnung for the reminder page and currentDokumentTyp for offers, invoices and
 * the other documents. Handlers set these before they reload or refresh the preview. The reminder
 * level values move between the shared edit fields and EinstellungCache, which is persisted with
 * Save.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Editors;
using EasyFirma.Konfig;
using EasyFirma.Reports;
using EasyFirma.Reports.DataSources;

namespace EasyFirma.UserControls
{
    public partial class SettingsUserControl
    {
        #region Mahnung

        /// <summary>
        /// Opens the report designer for the current reminder level with sample data, then reads
        /// the layout again so the preview shows the edits. Only the first entry of GetDokumente is
        /// used, so an empty sample list throws here; the exception reaches HandleException and the
        /// designer is never opened. The cursor is reset to null, not to any earlier override.
        /// </summary>
        private void MahnungEditClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var rechnungsList = TestDataGenerator.GetDokumente(currentDokumentTypMahnung);
                // GenerateReportDokument receives true and the cached product list; the one
                // resulting document is wrapped in the data source that is passed to the designer.
                var reportDokument = rechnungsList[0].GenerateReportDokument(true, EinstellungCache.ProduktListe);
                var ds = new ReportDokumentDataSource { reportDokument };

                ReportHelper.LoadReportDesigner(currentDokumentTypMahnung, ds);
                // The report is read again after LoadReportDesigner, and that read is what brings
                // designer changes into currentReportMahnung. The preview is reinitialised only
                // when Vorschau exists.
                currentReportMahnung = ReportHelper.ReadReport(currentDokumentTypMahnung);
                if (Vorschau != null)
                    Vorschau.InitReport(currentReportMahnung);

                RefeshReportMahnung();
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Imports a template for the current reminder level from the path in
        /// tbMahnungVorlagenPfad, saves settings with Save(false), and then swaps in the newly read
        /// report for the preview. Save runs before ReadReport, so the read sees the state after
        /// both the import and the save.
        /// </summary>
        private void MahnungImportClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                ImportVorlage(tbMahnungVorlagenPfad);
                Save(false);
                
                currentReportMahnung = ReportHelper.ReadReport(currentDokumentTypMahnung); // Reload im Report ist nicht möglich, daher der Umweg.
                if (Vorschau != null)
                    Vorschau.InitReport(currentReportMahnung);

                RefeshReportMahnung();
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Shows the stored name, deadline, interest and fee of the payment reminder level in the
        /// shared edit fields. These fields are filled before the focus check, so they change even
        /// when the rest of the handler returns early.
        /// </summary>
        private void RbZahlungserinnerung_OnClick(object sender, RoutedEventArgs e)
        {
            tbMahnungBezeichnung.EditValue = EinstellungCache.MahnungZahlungserinnerungBez;
            tbMahnungFrist.EditValue = EinstellungCache.MahnungZahlungserinnerungFrist;
            tbMahnungZinsen.EditValue = EinstellungCache.MahnungZahlungserinnerungZinsen;
            tbMahnungGebühr.EditValue = EinstellungCache.MahnungZahlungserinnerungGebühr;

            // The earlier override cursor is kept and restored in finally, so a wait cursor that
            // was already set survives this handler.
            var prev = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var element = sender as UIElement;
                // Only a sender that holds keyboard focus goes on to switch the level and rebuild
                // the page. A click from an unfocused radio button returns here, and finally still
                // restores the cursor. A sender that is not a UIElement skips the check and
                // carries on.
                if (element != null && !element.IsKeyboardFocusWithin)
                    return;

                // The level is assigned before DataBind(true) and Vorschau.Init; Init receives it
                // as its argument.
                currentDokumentTypMahnung = DokumentTyp.Zahlungserinnerung;

                DataBind(true);
                Vorschau.Init(currentDokumentTypMahnung);
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);

                // After HandleException, the same exception is also shown to the user in a message
                // box.
                Common.ShowExcpeptionMessageBox(exp);
            }
            finally
            {
                Mouse.OverrideCursor = prev;
            }
        }

        /// <summary>
        /// Same steps as the payment reminder handler, for the first reminder level. The cached
        /// values always fill the four fields, and only a focused sender switches
        /// currentDokumentTypMahnung and rebuilds the page and preview.
        /// </summary>
        private void RbErsteMahnung_OnClick(object sender, RoutedEventArgs e)
        {
            tbMahnungBezeichnung.EditValue = EinstellungCache.MahnungErsteMahnungBez;
            tbMahnungFrist.EditValue = EinstellungCache.MahnungErsteMahnungFrist;
            tbMahnungZinsen.EditValue = EinstellungCache.MahnungErsteMahnungZinsen;
            tbMahnungGebühr.EditValue = EinstellungCache.MahnungErsteMahnungGebühr;

            var prev = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var element = sender as UIElement;
                if (element != null && !element.IsKeyboardFocusWithin)
                    return;

                currentDokumentTypMahnung = DokumentTyp.ErsteMahnung;
                DataBind(true);
                Vorschau.Init(currentDokumentTypMahnung);
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);

                Common.ShowExcpeptionMessageBox(exp);
            }
            finally
            {
                Mouse.OverrideCursor = prev;
            }
        }

        /// <summary>
        /// Same steps for the last reminder level. Its cached name, deadline, interest and fee fill
        /// the shared fields, and a focused sender then makes LetzteMahnung the current level.
        /// </summary>
        private void RbLetzteMahnung_OnClick(object sender, RoutedEventArgs e)
        {
            tbMahnungBezeichnung.EditValue = EinstellungCache.MahnungLetzteMahnungBez;
            tbMahnungFrist.EditValue = EinstellungCache.MahnungLetzteMahnungFrist;
            tbMahnungZinsen.EditValue = EinstellungCache.MahnungLetzteMahnungZinsen;
            tbMahnungGebühr.EditValue = EinstellungCache.MahnungLetzteMahnungGebühr;

            var prev = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var element = sender as UIElement;
                if (element != null && !element.IsKeyboardFocusWithin)
                    return;

                currentDokumentTypMahnung = DokumentTyp.LetzteMahnung;
                DataBind(true);
                Vorschau.Init(currentDokumentTypMahnung);
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);

                Common.ShowExcpeptionMessageBox(exp);
            }
            finally
            {
                Mouse.OverrideCursor = prev;
            }
        }

        /// <summary>
        /// Saves the five reminder texts and the values of the reminder level whose radio button is
        /// checked, persists the settings cache and redraws the reminder preview.
        /// </summary>
        private void BtnSaveMahnungClick(object sender, RoutedEventArgs e)
        {
            var prev = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // Each text is stored for currentDokumentTypMahnung with false as the standard
                // flag. The email text comes from a plain text box as Text; the other four come
                // from rich text editors as RTF.
                SaveText(cbEMailMahnung, DokumentTextTyp.EMail, tbEMailNameMahnung, currentDokumentTypMahnung, false, tbEmailTextMahnung.Text);
                SaveText(cbSchlusstextMahnung, DokumentTextTyp.Schlusstext, tbSchlusstextNameMahnung, currentDokumentTypMahnung, false, rtfSchlusstextMahnung.RtfText);
                SaveText(cbExtratextMahnung, DokumentTextTyp.Extratext, tbExtratextNameMahnung, currentDokumentTypMahnung, false, rtfExtratextMahnung.RtfText);
                SaveText(cbHaupttextMahnung, DokumentTextTyp.Haupttext, tbHaupttextNameMahnung, currentDokumentTypMahnung, false, rtfHaupttextMahnung.RtfText);
                SaveText(cbKopftextMahnung, DokumentTextTyp.Kopftext, tbKopftextNameMahnung, currentDokumentTypMahnung, false, rtfKopftextMahnung.RtfText);

                // The checked radio button, not currentDokumentTypMahnung, decides which cached
                // level receives the field values. If none is checked, no level values change, but
                // the texts and the cache are still saved.
                if (rbZahlungserinnerung.IsChecked.GetValueOrDefault(false))
                {
                    EinstellungCache.MahnungZahlungserinnerungBez = tbMahnungBezeichnung.EditValue as string;
                    // The as-casts give null whenever EditValue holds some other type; the
                    // deadline, which the editor holds as text ("14"), is converted to 14.
                    EinstellungCache.MahnungZahlungserinnerungFrist = Common.GetInteger(tbMahnungFrist.EditValue);
                    EinstellungCache.MahnungZahlungserinnerungZinsen = tbMahnungZinsen.EditValue as decimal?;
                    EinstellungCache.MahnungZahlungserinnerungGebühr = tbMahnungGebühr.EditValue as decimal?;
                }
                else if (rbErsteMahnung.IsChecked.GetValueOrDefault(false))
                {
                    EinstellungCache.MahnungErsteMahnungBez = tbMahnungBezeichnung.EditValue as string;
                    EinstellungCache.MahnungErsteMahnungFrist = Common.GetInteger(tbMahnungFrist.EditValue);
                    EinstellungCache.MahnungErsteMahnungZinsen = tbMahnungZinsen.EditValue as decimal?;
                    EinstellungCache.MahnungErsteMahnungGebühr = tbMahnungGebühr.EditValue as decimal?;
                }
                else if (rbLetzteMahnung.IsChecked.GetValueOrDefault(false))
                {
                    EinstellungCache.MahnungLetzteMahnungBez = tbMahnungBezeichnung.EditValue as string;
                    EinstellungCache.MahnungLetzteMahnungFrist = Common.GetInteger(tbMahnungFrist.EditValue);
                    EinstellungCache.MahnungLetzteMahnungZinsen = tbMahnungZinsen.EditValue as decimal?;
                    EinstellungCache.MahnungLetzteMahnungGebühr = tbMahnungGebühr.EditValue as decimal?;
                }

                // The cache is written before Refresh is asked for the Einstellungen part, so the
                // refresh comes after the write. The preview is redrawn last.
                EinstellungCache.Save();
                EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Einstellungen);

                RefeshReportMahnung();
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);

                Common.ShowExcpeptionMessageBox(exp);
            }
            finally
            {
                Mouse.OverrideCursor = prev;
            }
        }

        /// <summary>
        /// Saves the current settings first, then acts on the selected chart type. Index 0 writes
        /// the whole chart to a zip. Indices 1 to 3 each pass one chart text edit (Zahlungsmittel,
        /// Buchungen, Ausgaben) to ExportTextEditToSingleFile. Any other index, such as
        /// -1 when nothing is selected, only saves.
        /// </summary>
        private void BtnExportKontenplanClick(object sender, RoutedEventArgs e)
        {
            var prev = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                Save(false);

                if (cbImportKontenplanTyp.SelectedIndex == 0)
                    ExportGesamtKontenplanToZip();

                if (cbImportKontenplanTyp.SelectedIndex == 1)
                    ExportTextEditToSingleFile(tbKontenplaZahlungsmittel);

                if (cbImportKontenplanTyp.SelectedIndex == 2)
                    ExportTextEditToSingleFile(tbKontenplanBuchungen);

                if (cbImportKontenplanTyp.SelectedIndex == 3)
                    ExportTextEditToSingleFile(tbKontenplanAusgaben);
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);

                Common.ShowExcpeptionMessageBox(exp);
            }
            finally
            {
                Mouse.OverrideCursor = prev;
            }
        }

        /// <summary>
        /// Uses the same index mapping as the export handler: 0 fills from a zip, and 1 to 3 fill
        /// one text edit from a single file. Here Save(false) runs last, so the imported values are
        /// persisted. If the import throws, the save is skipped.
        /// </summary>
        private void BtnImportKontenplanClick(object sender, RoutedEventArgs e)
        {
            var prev = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                if (cbImportKontenplanTyp.SelectedIndex == 0)
                    FillWithValuesFromZip();

                if (cbImportKontenplanTyp.SelectedIndex == 1)
                    FillTextEditWithValuesFromSingleFile(tbKontenplaZahlungsmittel);

                if (cbImportKontenplanTyp.SelectedIndex == 2)
                    FillTextEditWithValuesFromSingleFile(tbKontenplanBuchungen);

                if (cbImportKontenplanTyp.SelectedIndex == 3)
                    FillTextEditWithValuesFromSingleFile(tbKontenplanAusgaben);

                Save(false);
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);

                Common.ShowExcpeptionMessageBox(exp);
            }
            finally
            {
                Mouse.OverrideCursor = prev;
            }
        }

        #endregion

        /// <summary>
        /// Changing the database is offered only in SQL Compact mode. In SQL Server mode a message
        /// points to the config file and nothing changes. The wait cursor stays set while that
        /// message box is open.
        /// </summary>
        private void BtnSelectDbClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                if (DbHelpers.RunSqlCompact)
                {
                    SetConnectionStringforSqlCompact();
                }
                else
                {
                    var meldung = "Änderungen sind im SQL-Server Modus nicht möglich!";
                    meldung += "\n\nSie können den ConnectionString in der Datei EasyFirma.exe.config manuell ändern.";
                    MessageBox.Show(meldung, "Änderungen nicht möglich.", MessageBoxButton.OK);
                }
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);

                Common.ShowExcpeptionMessageBox(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Lets the user choose the template folder, with the dialog starting at the stored path. A
        /// cancelled dialog changes nothing.
        /// </summary>
        private void BtnSelectVorlagenVerzeichnisPfadClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var currentVorlagenVerzeichnisPfad = EinstellungCache.VorlagenVerzeichnisPfad;
                var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog{SelectedPath = currentVorlagenVerzeichnisPfad, Description = "Bitte wählen Sie den Pfad zum Vorlagenverzeichnis."};

                if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var newVorlagenVerzeichnisPfad = folderBrowserDialog.SelectedPath;

                    // Choosing the standard folder stores an empty string, the same value the
                    // clear handler writes. The comparison is an exact, case-sensitive string
                    // match, so a different casing or a trailing backslash keeps the chosen path
                    // stored as it is.
                    if (newVorlagenVerzeichnisPfad == Helpers.GetStandardVorlagenvereichnisPfad())
                        newVorlagenVerzeichnisPfad = String.Empty;

                    // Both the cache and the text box are set directly. Save then persists the
                    // cache, and DataBind rebinds the page.
                    EinstellungCache.VorlagenVerzeichnisPfad = newVorlagenVerzeichnisPfad;
                    tbVorlagenVerzeichnisPfad.Text = newVorlagenVerzeichnisPfad;

                    EinstellungCache.Save();
                    DataBind();
                }
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);

                Common.ShowExcpeptionMessageBox(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Sets the template folder setting to an empty string, persists it and rebinds the page,
        /// with no dialog and no confirmation.
        /// </summary>
        private void BtnClearVorlagenVerzeichnisPfadClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var newVorlagenVerzeichnisPfad = String.Empty;
                EinstellungCache.VorlagenVerzeichnisPfad = newVorlagenVerzeichnisPfad;

                tbVorlagenVerzeichnisPfad.Text = newVorlagenVerzeichnisPfad;

                EinstellungCache.Save();
                DataBind();
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);

                Common.ShowExcpeptionMessageBox(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        #region Rechnung, Bestellung, Angebot
        
        /// <summary>
        /// The six document-type handlers each set currentDokumentTyp and then call ReloadReport,
        /// which takes no argument, so the assignment has to come first. Their errors go only to
        /// HandleException, with no message box.
        /// </summary>
        private void RbAngebotChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                currentDokumentTyp = DokumentTyp.Angebot;
                ReloadReport();
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private void RbRechnungChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // The Dbg calls bracket the reload. The end marker is not written when
                // ReloadReport throws.
                Common.Dbg("Start RbRechnungChecked");

                currentDokumentTyp = DokumentTyp.Rechnung;
                ReloadReport();

                Common.Dbg("Ende  RbRechnungChecked");
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Selects the order confirmation type; the assignment again comes before the reload.
        /// </summary>
        private void RbAuftragChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                currentDokumentTyp = DokumentTyp.Auftragsbestätigung;
                ReloadReport();
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Selects the delivery note type and reloads the report in the same order.
        /// </summary>
        private void RbLieferscheinChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                currentDokumentTyp = DokumentTyp.Lieferschein;
                ReloadReport();
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Selects the credit note type and reloads the report in the same order.
        /// </summary>
        private void RbGutschriftChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                currentDokumentTyp = DokumentTyp.Gutschrift;
                ReloadReport();
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Selects the purchase order type and reloads the report in the same order.
        /// </summary>
        private void RbBestellungChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                currentDokumentTyp = DokumentTyp.Bestellung;
                ReloadReport();
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        #endregion

        #region Kopftext

        /// <summary>
        /// Creates a new header text for currentDokumentTyp with a default name and placeholder
        /// content. It then refreshes the preview with only the header text, passing null for the
        /// main text.
        /// </summary>
        private void KopftextNewClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                NewText(currentDokumentTyp, DokumentTextTyp.Kopftext, rtfKopftext, cbKopftext, "Neuer Kopftext", "Kopftext, Kopftext, Kopftext,...");
                RefreshReport(currentReport, currentDokumentTyp, rtfKopftext.RtfText, null);
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Saves the header text with false as the standard flag, under the name in tbKopftextName.
        /// The preview is then refreshed with all four current texts, not only the header.
        /// </summary>
        private void KopftextSaveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                SaveText(cbKopftext, DokumentTextTyp.Kopftext, tbKopftextName, currentDokumentTyp, false, rtfKopftext.RtfText);
                RefreshReport(currentReport, currentDokumentTyp, rtfKopftext.RtfText, rtfHaupttext.RtfText, rtfExtratext.RtfText, rtfSchlusstext.RtfText);
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// DeleteText receives the selection, the type, the header editor and the name box. The
        /// preview is then refreshed with null in both text slots.
        /// </summary>
        private void KopftextDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                DeleteText(cbKopftext, currentDokumentTyp, DokumentTextTyp.Kopftext, rtfKopftext, tbKopftextName);
                RefreshReport(currentReport, currentDokumentTyp, null, null);
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Makes the same SaveText call as the save handler but with true as the standard flag. The
        /// preview then gets null for both texts.
        /// </summary>
        private void KopftextStandardClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                SaveText(cbKopftext, DokumentTextTyp.Kopftext, tbKopftextName, currentDokumentTyp, true, rtfKopftext.RtfText);
                RefreshReport(currentReport, currentDokumentTyp, null, null);
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Loads the selected stored header text into the editor and the name box, then previews
        /// it. When SelectedItem is null or not a Dal.DokText, nothing changes.
        /// </summary>
        private void KopftextSelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // Restores the previous override rather than null, unlike the click handlers in this
            // region.
            var prev = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var item = cbKopftext.SelectedItem as Dal.DokText;
                if (item != null)
                {
                    rtfKopftext.RtfText = item.Text;
                    tbKopftextName.Text = item.Name;

                    RefreshReport(currentReport, currentDokumentTyp, rtfKopftext.RtfText, null);
                }
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = prev;
            }
        }

        #endregion

        #region Haupttext

        /// <summary>
        /// Creates a new main text with placeholder content. The preview receives null for the
        /// header and the new main text.
        /// </summary>
        private void HaupttextNewClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                NewText(currentDokumentTyp, DokumentTextTyp.Haupttext, rtfHaupttext, cbHaupttext, "Neuer Haupttext", "Haupttext, Haupttext, Haupttext,...");
                RefreshReport(currentReport, currentDokumentTyp, null, rtfHaupttext.RtfText);
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Saves the main text as a non-standard entry, then refreshes the preview with all four
        /// current texts.
        /// </summary>
        private void HaupttextSaveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                SaveText(cbHaupttext, DokumentTextTyp.Haupttext, tbHaupttextName, currentDokumentTyp, false, rtfHaupttext.RtfText);
                RefreshReport(currentReport, currentDokumentTyp, rtfKopftext.RtfText, rtfHaupttext.RtfText, rtfExtratext.RtfText, rtfSchlusstext.RtfText);
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Deletes the selected main text through DeleteText, then refreshes the preview with null
        /// in both text slots.
        /// </summary>
        private void HaupttextDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                DeleteText(cbHaupttext, currentDokumentTyp, DokumentTextTyp.Haupttext, rtfHaupttext, tbHaupttextName);
                RefreshReport(currentReport, currentDokumentTyp, null, null);
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Saves the main text with true as the standard flag, then refreshes the preview with both
        /// text slots null.
        /// </summary>
        private void HaupttextStandardClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                SaveText(cbHaupttext, DokumentTextTyp.Haupttext, tbHaupttextName, currentDokumentTyp, true, rtfHaupttext.RtfText);
                RefreshReport(currentReport, currentDokumentTyp, null, null);
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Loads the selected main text into its editor and name box. It previews with null for the
        /// header, and does nothing when the selection is not a Dal.DokText.
        /// </summary>
        private void HaupttextSelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            var prev = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var item = cbHaupttext.SelectedItem as Dal.DokText;
                if (item != null)
                {
                    rtfHaupttext.RtfText = item.Text;
                    tbHaupttextName.Text = item.Name;

                    RefreshReport(currentReport, currentDokumentTyp, null, rtfHaupttext.RtfText);
                }
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = prev;
            }
        }

        #endregion

        #region Extratext

        /// <summary>
        /// Saves the extra text with false as the standard flag, then refreshes the preview with
        /// all four current texts.
        /// </summary>
        private void ExtratextSaveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                SaveText(cbExtratext, DokumentTextTyp.Extratext, tbExtratextName, currentDokumentTyp, false, rtfExtratext.RtfText);
                RefreshReport(currentReport, currentDokumentTyp, rtfKopftext.RtfText, rtfHaupttext.RtfText, rtfExtratext.RtfText, rtfSchlusstext.RtfText);
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Creates a new extra text with placeholder content. The six-argument RefreshReport is
        /// called with only the extra text slot filled; the header, main and closing texts are
        /// null.
        /// </summary>
        private void ExtratextNewClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                NewText(currentDokumentTyp, DokumentTextTyp.Extratext, rtfExtratext, cbExtratext, "Neuer Extratext", "Extratext, Extratext, Extratext,...");
                RefreshReport(currentReport, currentDokumentTyp, null, null, rtfExtratext.RtfText, null);
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        #endregion
    }
}
