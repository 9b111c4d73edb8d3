/*
 * Handles the buttons and selections of the settings screen. Backup and restore buttons call the
 * ZipHelper dialogs, then reload the report for currentDokumentTyp through ReportHelper, pass it
 * to the preview and refresh the display. The dunning-letter handlers work on
 * currentDokumentTypMahnung and currentReportMahnung and delegate to the shared helpers NewText,
 * DeleteText, SaveText and RefreshReport. Most handlers show a wait cursor for their duration and
 * pass exceptions to Common.HandleException. SendMailClick exports the report currently shown to a
 * PDF and opens a mail message with that file attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.LicenceForms;
using EasyFirma.Reports;
using EasyFirma.SubControls;
using DevExpress.XtraReports.UI;

namespace EasyFirma.UserControls
{
    public partial class SettingsUserControl
    {
        /// <summary>
        /// Restores a backup, then rebuilds the screen from the stored state. It differs from
        /// BtnRestoreDbAndVorlagenClick only in the flags passed to RestoreBackupDialog: true,
        /// true, true here and true, false, false there.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void BtnRestoreDBClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The wait cursor is set inside the try, so the finally resets it even when the
                // restore throws.
                Mouse.OverrideCursor = Cursors.Wait;

                ZipHelper.RestoreBackupDialog(true, true, true);
                // The report is read again after the restore, so the preview and the refresh below
                // use the stored state rather than the object loaded before the restore.
                currentReport = ReportHelper.ReadReport(currentDokumentTyp);

                // Vorschau can be null. In that case only the control itself is reinitialised and
                // refreshed.
                if (Vorschau != null)
                {
                    Vorschau.InitReport(currentReport);
                }
                // InitControl runs before RefreshReport, so the refresh works on controls that are
                // already rebound.
                InitControl();
                RefreshReport(currentReport, currentDokumentTyp);

            }
            catch (Exception exp)
            {
                // The exception is handed to Common.HandleException and the handler ends normally.
                // The screen may then be partly reinitialised.
                Common.HandleException(exp, true);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Same sequence as BtnRestoreDBClick, but RestoreBackupDialog gets the flags true, false,
        /// false.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void BtnRestoreDbAndVorlagenClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                ZipHelper.RestoreBackupDialog(true, false, false);
                currentReport = ReportHelper.ReadReport(currentDokumentTyp);

                if (Vorschau != null)
                {
                    Vorschau.InitReport(currentReport);
                }
                InitControl();
                RefreshReport(currentReport, currentDokumentTyp);

            }
            catch (Exception exp)
            {
                Common.HandleException(exp, true);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Restores templates without a wait cursor. The dialog is owned by the hosting window. The
        /// preview is refreshed only when the dialog reports success, and currentReport is not read
        /// again.
        /// </summary>
        private void BtnRestoreVorlagenClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null dialog result counts as false, so a cancelled dialog leaves the preview
                // untouched.
                if (ZipHelper.RestoreVorlagenDialog(Window.GetWindow(this)).GetValueOrDefault(false))
                {
                    RefreshReport(currentReport, currentDokumentTyp);
                }
            }
            catch (Exception exp)
            {
                Common.HandleException(exp, true);
            }
        }

        /// <summary>
        /// Creates a backup through MakeBackupDialog(true, false). No report is reloaded
        /// afterwards.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void BtnSaveDbClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                ZipHelper.MakeBackupDialog(true, false);

            }
            catch (Exception exp)
            {
                Common.HandleException(exp, true);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Same as BtnSaveDbClick except that the second flag is true.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void BtnSaveDbAndVorlageClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                ZipHelper.MakeBackupDialog(true, true);

            }
            catch (Exception exp)
            {
                Common.HandleException(exp, true);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Mirrors BtnRestoreVorlagenClick with the backup dialog. It refreshes currentReport only
        /// when the dialog returns true.
        /// </summary>
        private void BtnSaveVorlageClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ZipHelper.BackupVorlagenDialog(Window.GetWindow(this)).GetValueOrDefault(false))
                {
                    RefreshReport(currentReport, currentDokumentTyp);
                }
            }
            catch (Exception exp)
            {
                Common.HandleException(exp, true);
            }
        }

        /// <summary>
        /// Routes the edit command from the preview. If the dunning panel is selected, it goes to
        /// MahnungEditClick; otherwise the template for currentDokumentTyp opens in EditReport.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void VorschauEditVorlage(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // The static Equals also copes with a null SelectedItem, which then selects the
                // else branch.
                if (Equals(panelsDocumentGroup.SelectedItem, dpMahnungen))
                {
                    MahnungEditClick(sender, e);
                }
                else
                {
                    EditReport(currentDokumentTyp);
                }
            }
            catch (Exception exp)
            {
                Common.HandleException(exp, true);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }


        /// <summary>
        /// Builds a mail message from the report in the preview.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void SendMailClick(object sender, SendMailRoutedEventArgs e)
        {
            // The cursor is set before the try and the method has no catch. Any exception goes to
            // the caller after the finally has reset the cursor.
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                var report = currentReport;
                // On the dunning panel the dunning report is mailed, otherwise currentReport.
                if (Equals(panelsDocumentGroup.SelectedItem, dpMahnungen))
                {
                    report = currentReportMahnung;
                }

                // With no report nothing is exported or mailed. The early return still passes
                // through the finally.
                if (report == null)
                {
                    return;
                }

                Mouse.OverrideCursor = Cursors.Wait;

                // Every ".repx" in the display name is removed. For example, "Rechnung.repx" gives
                // tBez "Rechnung" and fileName "Rechnung.pdf".
                var tBez = report.DisplayName.Replace(".repx", "");
                var fileName = tBez + ".pdf";

                // The PDF goes to the path that GetWorkPath derives from the file name. The same
                // path is attached to the message further down.
                var workFilename = fileName.GetWorkPath();
                report.ExportToPdf(workFilename);


                // The stripped report name is used for both the constructor argument and the
                // subject.
                var objMessage = new MapiMailMessage(tBez) { Subject = tBez };

                if (report.DataSource != null)
                {
                    var data = report.DataSource as IEnumerable<ReportDokument>;
                    // Only the first ReportDokument of the data source supplies the greeting and
                    // the placeholder values. An empty sequence gives null, and then neither a
                    // greeting nor the text is added.
                    var daten = data.FirstOrDefault();

                    // When personal salutation is enabled, the body starts with the customer's
                    // salutation followed by two line breaks.
                    if (EinstellungCache.MailPersoenlicheAnrede && daten != null)
                    {
                        objMessage.Body = daten.Kunde.PersönlicheAnrede + "\n\n";
                    }

                    // Placeholders are replaced in two passes: document fields first, then
                    // customer, totals and dunning fields.
                    if (e.Text != null && daten != null)
                    {
                        var text = e.Text.ReplaceText(daten.Dokument);
                        text = text.ReplaceText(daten.Kunde, daten.Summen, daten.Mahnung);

                        // The text is appended, so it follows the salutation if one was written.
                        // If there was none, concatenating with the null Body yields just the
                        // text.
                        objMessage.Body += text;
                    }
                }
                else
                {
                    // Without a data source the text is appended without any placeholder
                    // replacement.
                    objMessage.Body += e.Text.ToNullString();
                }

                objMessage.Recipients.Add(" ");
                // Attaches the PDF exported above.
                objMessage.Files.Add(workFilename);

                objMessage.ShowDialog();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }


        /// <summary>
        /// Opens the KonfigPage wizard modally and then rebinds the screen with DataBind(false).
        /// </summary>
        private void BtnSettingsWizardClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var window = Window.GetWindow(this);
                // If the control is not hosted in a window, the wizard is not opened at all.
                if (window == null)
                {
                    return;
                }

                var konfigPage = new KonfigPage { Owner = window, CloseWhenExit = true };
                konfigPage.ShowDialog();

                DataBind(false);

            }
            catch (Exception exp)
            {
                Common.HandleException(exp, true);
            }
        }

        /// <summary>
        /// Switches the default VAT option to follow the checkbox and marks the settings as
        /// changed.
        /// </summary>
        private void ChkVerrechneMwst_OnClick(object pSender, RoutedEventArgs pE)
        {
            // In the designer the handler does nothing, so no default is changed.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            //Preventing that this logic will be called whenever the page is shown
            var uiElement = pSender as UIElement;
            // A sender that is not a UIElement passes this check and is handled. A UIElement is
            // handled only while keyboard focus is within it.
            if (uiElement != null && uiElement.IsKeyboardFocusWithin == false)
                return;

            try
            {
                // Checked selects rbMwst3Standard; unchecked or null selects rbMwst1Standard.
                if (chkVerrechneMwst.IsChecked.GetValueOrDefault(false))
                {
                    rbMwst3Standard.IsChecked = true;
                }
                else
                {
                    rbMwst1Standard.IsChecked = true;
                }
                // isDirty is set only after the radio button change has succeeded.
                isDirty = true;
            }
            catch (Exception exp)
            {
                // Unlike most handlers here, the exception is both handled and shown in a message
                // box.
                Common.HandleException(exp, true);
                Common.ShowExcpeptionMessageBox(exp);
            }
        }

        /// <summary>
        /// Opens Konfig2Page modally, with the hosting window as owner, and rebinds the screen when
        /// it closes.
        /// </summary>
        private void BtnWizardClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                var konfigPage = new Konfig2Page(true)
                {
                    Owner = Window.GetWindow(this)
                };

                konfigPage.ShowDialog();

                DataBind(false);

            }
            catch (Exception exp)
            {
                Common.HandleException(exp, true);
                Common.ShowExcpeptionMessageBox(exp);
            }
        }



        #region Mahnung

		/// <summary>
		/// Creates a new header text for the dunning letter. NewText receives the text kind, the
		/// editor, the combo box, a default name and default content. The preview is not refreshed
		/// here.
		/// </summary>
		private void KopftextNewClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				NewText(currentDokumentTypMahnung, DokumentTextTyp.Kopftext, rtfKopftextMahnung,
					cbKopftextMahnung,
					"Neuer Kopftext",
					"Kopftext, Kopftext, Kopftext,...");
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}


		/// <summary>
		/// Deletes the selected header text. DeleteText also receives the name box.
		/// </summary>
		private void KopftextDeleteClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				DeleteText(cbKopftextMahnung,
					currentDokumentTypMahnung,
					DokumentTextTyp.Kopftext,
					rtfKopftextMahnung,
					tbKopftextNameMahnung);
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}


		/// <summary>
		/// Saves the header text as a normal entry, then refreshes the preview with all four editor
		/// texts. This way the preview shows the complete letter as currently edited.
		/// </summary>
		private void KopftextSaveClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				SaveText(cbKopftextMahnung,
					DokumentTextTyp.Kopftext,
					tbKopftextNameMahnung,
					currentDokumentTypMahnung,
					false, rtfKopftextMahnung.RtfText);

				// The text arguments follow the order header, body, extra text, closing text.
				RefreshReport(currentReportMahnung,
					currentDokumentTypMahnung,
					rtfKopftextMahnung.RtfText,
                    rtfHaupttextMahnung.RtfText,
                    rtfExtratextMahnung.RtfText,
					rtfSchlusstextMahnung.RtfText);

			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}

		/// <summary>
		/// Saves the header text with the standard flag set to true. The preview is then refreshed
		/// from the report and type only, without editor texts.
		/// </summary>
		private void KopftextStandardClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				SaveText(cbKopftextMahnung, DokumentTextTyp.Kopftext,
					tbKopftextNameMahnung,
					currentDokumentTypMahnung,
					true, rtfKopftextMahnung.RtfText);

				RefreshReport(currentReportMahnung, currentDokumentTypMahnung);
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}

        //----------- Haupttext

		private void HaupttextNewClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				NewText(currentDokumentTypMahnung,
					DokumentTextTyp.Haupttext, rtfHaupttextMahnung,
					cbHaupttextMahnung,
					"Neuer Haupttext",
					"Haupttext, Haupttext, Haupttext,...");
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}


		private void HaupttextDeleteClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				DeleteText(cbHaupttextMahnung,
					currentDokumentTypMahnung,
					DokumentTextTyp.Haupttext,
					rtfHaupttextMahnung,
					tbHaupttextNameMahnung);
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}


		/// <summary>
		/// Saves the body text and refreshes the preview with all four editor texts, in the same
		/// order as the header save.
		/// </summary>
		private void HaupttextSaveClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				SaveText(cbHaupttextMahnung,
					DokumentTextTyp.Haupttext,
					tbHaupttextNameMahnung,
					currentDokumentTypMahnung,
					false, rtfHaupttextMahnung.RtfText);

				RefreshReport(currentReportMahnung,
					currentDokumentTypMahnung,
					rtfKopftextMahnung.RtfText,
					rtfHaupttextMahnung.RtfText,
					rtfExtratextMahnung.RtfText,
					rtfSchlusstextMahnung.RtfText);
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}


		/// <summary>
		/// Saves the body text as the standard entry.
		/// </summary>
		private void HaupttextStandardClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				SaveText(cbHaupttextMahnung,
					DokumentTextTyp.Haupttext,
					tbHaupttextNameMahnung,
					currentDokumentTypMahnung,
					true, rtfHaupttextMahnung.RtfText);

				// Like the header standard handler, the preview is refreshed from the report and
				// type only.
				RefreshReport(currentReportMahnung,
					currentDokumentTypMahnung);
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}


        //---------- Extratext



		private void ExtratextNewClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				NewText(currentDokumentTypMahnung, DokumentTextTyp.Extratext, rtfExtratextMahnung,
					cbExtratextMahnung,
					"Neuer Extratext",
					"Extratext, Extratext, Extratext,...");
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}


		private void ExtratextDeleteClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				DeleteText(cbExtratextMahnung,
					currentDokumentTypMahnung,
					DokumentTextTyp.Extratext,
					rtfExtratextMahnung,
					tbExtratextNameMahnung);
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}


		/// <summary>
		/// Saves the extra text and refreshes the preview with all four editor texts.
		/// </summary>
		private void ExtratextSaveClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				SaveText(cbExtratextMahnung,
					DokumentTextTyp.Extratext,
					tbExtratextNameMahnung,
					currentDokumentTypMahnung,
					false, rtfExtratextMahnung.RtfText);

				RefreshReport(currentReportMahnung,
					currentDokumentTypMahnung,
					rtfKopftextMahnung.RtfText,
					rtfHaupttextMahnung.RtfText,
					rtfExtratextMahnung.RtfText,
					rtfSchlusstextMahnung.RtfText);
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}


		/// <summary>
		/// Saves the extra text as the standard entry and refreshes from the report and type only,
		/// like the header standard handler.
		/// </summary>
		private void ExtratextStandardClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				SaveText(cbExtratextMahnung,
					DokumentTextTyp.Extratext,
					tbExtratextNameMahnung,
					currentDokumentTypMahnung,
					true, rtfExtratextMahnung.RtfText);

				RefreshReport(currentReportMahnung, currentDokumentTypMahnung);
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}

        //-------- Schlusstext


		private void SchlusstextNewClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				NewText(currentDokumentTypMahnung,
					DokumentTextTyp.Schlusstext, rtfSchlusstextMahnung,
					cbSchlusstextMahnung,
					"Neuer Schlusstext",
					"Schlusstext, Schlusstext, Schlusstext,...");
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}


		private void SchlusstextDeleteClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				DeleteText(cbSchlusstextMahnung,
					currentDokumentTypMahnung,
					DokumentTextTyp.Schlusstext,
					rtfSchlusstextMahnung,
					tbSchlusstextNameMahnung);
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}


		/// <summary>
		/// Saves the closing text and refreshes the preview with all four editor texts.
		/// </summary>
		private void SchlusstextSaveClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				SaveText(cbSchlusstextMahnung,
					DokumentTextTyp.Schlusstext,
					tbSchlusstextNameMahnung,
					currentDokumentTypMahnung,
					false, rtfSchlusstextMahnung.RtfText);

				RefreshReport(currentReportMahnung,
					currentDokumentTypMahnung,
					rtfKopftextMahnung.RtfText,
					rtfHaupttextMahnung.RtfText,
					rtfExtratextMahnung.RtfText,
					rtfSchlusstextMahnung.RtfText);
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}


		/// <summary>
		/// Saves the closing text as the standard entry. Like the body standard handler, it
		/// refreshes from the report and type only.
		/// </summary>
		private void SchlusstextStandardClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				SaveText(cbSchlusstextMahnung,
					DokumentTextTyp.Schlusstext,
					tbSchlusstextNameMahnung,
					currentDokumentTypMahnung,
					true, rtfSchlusstextMahnung.RtfText);

				RefreshReport(currentReportMahnung,
					currentDokumentTypMahnung);
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}

        //-------- Email



		private void EMailNewClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				NewText(currentDokumentTypMahnung, DokumentTextTyp.EMail,
					tbEmailTextMahnung,
					cbEMailMahnung,
					"Neue EMail",
					"EMail, EMail, EMail,...");
				Vorschau.Init(currentDokumentTypMahnung);
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}


		private void EMailDeleteClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				// The e-mail variant passes the plain text box in place of a rich-text editor.
				DeleteText(cbEMailMahnung,
					currentDokumentTypMahnung,
					DokumentTextTyp.EMail,
					tbEmailTextMahnung,
					tbEMailNameMahnung);

				Vorschau.Init(currentDokumentTypMahnung);
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}


		private void EMailSaveClickMahnung(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				// The e-mail text is taken from Text, not RtfText. After saving, Vorschau.Init
				// reloads the preview for the dunning type.
				SaveText(cbEMailMahnung,
					DokumentTextTyp.EMail,
					tbEMailNameMahnung,
					currentDokumentTypMahnung,
					false, tbEmailTextMahnung.Text);

				Vorschau.Init(currentDokumentTypMahnung);
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}


		private void EMailStandardClickMahnung(object sender, RoutedEventArgs e)
		{
			// This handler and the selection handlers below restore the previous cursor instead of
			// clearing it. An outer wait cursor therefore stays in place.
			var oldCursor = Mouse.OverrideCursor;
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				SaveText(cbEMailMahnung,
					DokumentTextTyp.EMail,
					tbEMailNameMahnung,
					currentDokumentTypMahnung,
					true, tbEmailTextMahnung.Text);

				Vorschau.Init(currentDokumentTypMahnung);
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = oldCursor;
			}
		}

		/// <summary>
		/// When a stored header text is picked, its content and name are copied into the editors.
		/// The preview is refreshed with only the header slot filled.
		/// </summary>
		private void KopftextSelectedIndexChangedMahnung(object sender, SelectionChangedEventArgs e)
		{
			var oldCursor = Mouse.OverrideCursor;
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				// The is-check skips a cleared selection (null) and any item that is not a
				// DokText.
				if (cbKopftextMahnung.SelectedItem is DokText)
				{
					rtfKopftextMahnung.RtfText = (cbKopftextMahnung.SelectedItem as DokText).Text;
					tbKopftextNameMahnung.Text = (cbKopftextMahnung.SelectedItem as DokText).Name;

					RefreshReport(currentReportMahnung, currentDokumentTypMahnung, rtfKopftextMahnung.RtfText);
				}
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = oldCursor;
			}
		}


		private void HaupttextSelectedIndexChangedMahnung(object sender, SelectionChangedEventArgs e)
		{
			var oldCursor = Mouse.OverrideCursor;
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				if (cbHaupttextMahnung.SelectedItem is DokText)
				{
					rtfHaupttextMahnung.RtfText = (cbHaupttextMahnung.SelectedItem as DokText).Text;
					tbHaupttextNameMahnung.Text = (cbHaupttextMahnung.SelectedItem as DokText).Name;

					// Only the body slot is filled. Null is passed for the header, and the
					// remaining slots are omitted.
					RefreshReport(currentReportMahnung, currentDokumentTypMahnung, null, rtfHaupttextMahnung.RtfText);

				}
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = oldCursor;
			}
		}

		private void ExtratextSelectedIndexChangedMahnung(object sender, SelectionChangedEventArgs e)
		{
			var oldCursor = Mouse.OverrideCursor;
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				if (cbExtratextMahnung.SelectedItem is DokText)
				{
					rtfExtratextMahnung.RtfText = (cbExtratextMahnung.SelectedItem as DokText).Text;
					tbExtratextNameMahnung.Text = (cbExtratextMahnung.SelectedItem as DokText).Name;

					// Only the extra-text slot is filled: null, null, text, null.
					RefreshReport(currentReportMahnung, currentDokumentTypMahnung,
                        null, null,
						rtfExtratextMahnung.RtfText, null
						);
				}
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = oldCursor;
			}
		}


		private void SchlussSelectedIndexChangedMahnung(object sender, SelectionChangedEventArgs e)
		{
			var oldCursor = Mouse.OverrideCursor;
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				if (cbSchlusstextMahnung.SelectedItem is DokText)
				{
					rtfSchlusstextMahnung.RtfText = (cbSchlusstextMahnung.SelectedItem as DokText).Text;
					tbSchlusstextNameMahnung.Text = (cbSchlusstextMahnung.SelectedItem as DokText).Name;

					// Only the closing-text slot is filled: null, null, null, text.
					RefreshReport(currentReportMahnung, currentDokumentTypMahnung, null, null, null, rtfSchlusstextMahnung.RtfText);
				}
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = oldCursor;
			}
		}


		/// <summary>
		/// Copies the selected e-mail text and its name into the editors. The preview is not
		/// refreshed.
		/// </summary>
		private void EMailSelectedIndexChangedMahnung(object sender, SelectionChangedEventArgs e)
		{
			var oldCursor = Mouse.OverrideCursor;
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				if (cbEMailMahnung.SelectedItem is DokText)
				{
					tbEmailTextMahnung.Text = (cbEMailMahnung.SelectedItem as DokText).Text;
					tbEMailNameMahnung.Text = (cbEMailMahnung.SelectedItem as DokText).Name;
				}
			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = oldCursor;
			}
		}


		/// <summary>
		/// Lets the user choose the dunning template path, saves the settings and loads the report
		/// again.
		/// </summary>
		private void MahnungVorlageClick(object sender, RoutedEventArgs e)
		{

			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				OpenVorlagePfad(tbMahnungVorlagenPfad);
				// Save runs before ReadReport, so the report is read after the chosen path has
				// been saved.
				Save(false);

				currentReportMahnung = ReportHelper.ReadReport(currentDokumentTypMahnung);

				if (Vorschau != null)
				{
					// The preview receives the newly read report object before RefeshReportMahnung
					// updates the display.
					Vorschau.InitReport(currentReportMahnung);
				}
				RefeshReportMahnung();

			}
			catch (Exception exp)
			{
				Common.HandleException(exp, true);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}

	        
        #endregion
    }
}
