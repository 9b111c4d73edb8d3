/*
 * Handles the settings screen's events for document text blocks, e-mail texts and print templates,
 * and moves the program to another SQL Server Compact database file. Every handler runs under a
 * wait cursor and passes exceptions to Common.HandleException. The handlers share
 * currentDokumentTyp and currentReport. Template handlers set the document type first, then change
 * the template, save, and re-select the type in DokumenteZeilenSelectControl. Text handlers
 * refresh the report preview, and e-mail handlers re-initialise Vorschau instead. Switching the
 * database rewrites the DalContainer connection string in memory and in the exe configuration
 * file, and goes back to the previous file if the update fails.
 */
using System;
using System.Configuration;
using System.Data.EntityClient;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using DevExpress.XtraReports;
using EasyFirma.Dal;
using DevExpress.XtraReports.Parameters;
using EasyFirma.Konfig;
namespace EasyFirma.UserControls
{
    /// <summary>
    /// Interaction logic for SettingsUserControl.xaml
    /// </summary>
    public partial class SettingsUserControl : UserControl
    {
        #region Events

        /// <summary>
        /// Removes the selected extra text of the current document type through DeleteText, which
        /// is given the combo box, RTF editor and name box to update, then rebuilds the preview
        /// with all four text arguments null.
        /// </summary>
        private void ExtratextDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                DeleteText(cbExtratext, currentDokumentTyp, DokumentTextTyp.Extratext, rtfExtratext, tbExtratextName);
				RefreshReport(currentReport, currentDokumentTyp, null, null, null, null);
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
        /// Same SaveText call as the other text save handlers, except that the fifth argument is
        /// true instead of false.
        /// </summary>
        private void ExtratextStandardClick(object sender, RoutedEventArgs e)
        {
            // The previous override cursor is kept and restored in finally rather than reset to
            // null, so a wait cursor set before this handler ran is still in place afterwards.
            Cursor oldCursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                SaveText(cbExtratext, DokumentTextTyp.Extratext, tbExtratextName, currentDokumentTyp, true, rtfExtratext.RtfText);
				RefreshReport(currentReport, currentDokumentTyp, null, null, null, null);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = oldCursor;
            }
        }

        /// <summary>
        /// Copies the picked DokText's Text and Name into the RTF editor and the name box, then
        /// previews it.
        /// </summary>
        private void ExtratextSelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            Cursor oldCursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // When nothing is selected, SelectedItem is null and the type test fails, so the
                // editor and name box keep their content and no refresh happens.
                if (cbExtratext.SelectedItem is DokText)
                {
                    this.rtfExtratext.RtfText = (cbExtratext.SelectedItem as EasyFirma.Dal.DokText).Text;
                    this.tbExtratextName.Text = (cbExtratext.SelectedItem as EasyFirma.Dal.DokText).Name;
					// Only the extra-text argument carries text here; the header, main and closing
					// arguments are passed as null.
					RefreshReport(currentReport, currentDokumentTyp, null, null, rtfExtratext.RtfText, null);
                }

            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = oldCursor;
            }
        }

        /// <summary>
        /// Saves the closing text with the flag false.
        /// </summary>
        private void SchlusstextSaveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                SaveText(cbSchlusstext, DokumentTextTyp.Schlusstext, tbSchlusstextName, currentDokumentTyp, false, rtfSchlusstext.RtfText);
				// Unlike the other text handlers, this refresh passes the current RTF of all four
				// editors instead of nulls.
				RefreshReport(currentReport, currentDokumentTyp, rtfKopftext.RtfText, rtfHaupttext.RtfText, rtfExtratext.RtfText, rtfSchlusstext.RtfText);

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
        /// NewText receives a default name and a placeholder body for the new closing text. The
        /// refresh afterwards passes the editor's RTF in the closing slot only.
        /// </summary>
        private void SchlusstextNewClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                NewText(currentDokumentTyp, DokumentTextTyp.Schlusstext, rtfSchlusstext, cbSchlusstext,
                    "Neuer Schlusstext",
                    "Schlusstext, Schlusstext, Schlusstext,...");

				RefreshReport(currentReport, currentDokumentTyp, null, null, null, rtfSchlusstext.RtfText);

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
        /// Deletes the selected closing text through DeleteText, then refreshes with all text
        /// arguments null, like the extra-text delete.
        /// </summary>
        private void SchlusstextDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                DeleteText(cbSchlusstext, currentDokumentTyp, DokumentTextTyp.Schlusstext, rtfSchlusstext, tbSchlusstextName);
				RefreshReport(currentReport, currentDokumentTyp, null, null, null, null);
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
        /// Closing-text counterpart of ExtratextStandardClick: SaveText with the flag true. This
        /// handler clears the override cursor in finally instead of restoring it.
        /// </summary>
        private void SchlusstextStandardClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                SaveText(cbSchlusstext, DokumentTextTyp.Schlusstext, tbSchlusstextName, currentDokumentTyp, true, rtfSchlusstext.RtfText);
				RefreshReport(currentReport, currentDokumentTyp, null, null, null, null);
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
        /// Closing-text counterpart of ExtratextSelectedIndexChanged; the closing text is the only
        /// block passed to RefreshReport.
        /// </summary>
        private void SchlussSelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            Cursor oldCursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                if (cbSchlusstext.SelectedItem is DokText)
                {
                    this.rtfSchlusstext.RtfText = (cbSchlusstext.SelectedItem as EasyFirma.Dal.DokText).Text;
                    this.tbSchlusstextName.Text = (cbSchlusstext.SelectedItem as EasyFirma.Dal.DokText).Name;
					RefreshReport(currentReport, currentDokumentTyp, null, null, null, rtfSchlusstext.RtfText);
                }

            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = oldCursor;
            }
        }

        /// <summary>
        /// E-mail texts are plain text, so tbEmailText.Text is saved instead of an RTF string.
        /// Vorschau.Init re-initialises the preview for the current type, since the report preview
        /// is not used here.
        /// </summary>
        private void EMailSaveClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                SaveText(cbEMail, DokumentTextTyp.EMail, tbEMailName, currentDokumentTyp, false, tbEmailText.Text);

                Vorschau.Init(currentDokumentTyp);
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
        /// Creates a new e-mail text with a default name and a placeholder body in tbEmailText and
        /// cbEMail.
        /// </summary>
        private void EMailNewClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                NewText(currentDokumentTyp, DokumentTextTyp.EMail, tbEmailText, cbEMail,
                    "Neue EMail",
                    "EMail, EMail, EMail,...");

                Vorschau.Init(currentDokumentTyp);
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
        /// DeleteText receives the plain TextBox here in place of an RTF editor.
        /// </summary>
        private void EMailDeleteClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                DeleteText(cbEMail, currentDokumentTyp, DokumentTextTyp.EMail, tbEmailText, tbEMailName);

                Vorschau.Init(currentDokumentTyp);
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
        /// Saves the e-mail text with the flag true and restores the previous override cursor
        /// afterwards.
        /// </summary>
        private void EMailStandardClick(object pSender, RoutedEventArgs pE)
        {
            Cursor oldCursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                SaveText(cbEMail, DokumentTextTyp.EMail, tbEMailName, currentDokumentTyp, true, tbEmailText.Text);
                Vorschau.Init(currentDokumentTyp);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = oldCursor;
            }
        }

        /// <summary>
        /// Loads the picked e-mail text into the text and name boxes. Unlike the RTF selection
        /// handlers, it makes no preview call.
        /// </summary>
        private void EMailSelectedIndexChanged(object pSender, SelectionChangedEventArgs pE)
        {
            Cursor oldCursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                if (cbEMail.SelectedItem is DokText)
                {
                    this.tbEmailText.Text = (cbEMail.SelectedItem as EasyFirma.Dal.DokText).Text;
                    this.tbEMailName.Text = (cbEMail.SelectedItem as EasyFirma.Dal.DokText).Name;
                }

            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = oldCursor;
            }
        }

        /// <summary>
        /// Points the quote at a template file.
        /// </summary>
        private void AngebotVorlageClick(object sender, RoutedEventArgs e)
        {

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // The document type is assigned before the template path is opened, so the Check
                // call below uses the quote type. The template's text box is passed in for
                // OpenVorlagePfad to work with.
                currentDokumentTyp = DokumentTyp.Angebot;
                OpenVorlagePfad(tbAngebotVorlagenPfad);
                // Save(false) runs after OpenVorlagePfad, so it stores the state that results from
                // the template step.
                Save(false);
                DokumenteZeilenSelectControl.Check(currentDokumentTyp);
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
        /// Same sequence as AngebotVorlageClick for DokumentTyp.Rechnung and its template text box.
        /// </summary>
        private void RechnungVorlageClick(object sender, RoutedEventArgs e)
        {

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                currentDokumentTyp = DokumentTyp.Rechnung;
                OpenVorlagePfad(tbRechnungVorlagenPfad);
                Save(false);
                DokumenteZeilenSelectControl.Check(currentDokumentTyp);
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
        /// Same sequence as AngebotVorlageClick for DokumentTyp.Auftragsbestätigung.
        /// </summary>
        private void AuftragVorlageClick(object sender, RoutedEventArgs e)
        {

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                currentDokumentTyp = DokumentTyp.Auftragsbestätigung;
                OpenVorlagePfad(tbAuftragVorlagenPfad);
                Save(false);
                DokumenteZeilenSelectControl.Check(currentDokumentTyp);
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
        /// Same sequence as AngebotVorlageClick for DokumentTyp.Gutschrift.
        /// </summary>
        private void GutschriftVorlageClick(object sender, RoutedEventArgs e)
        {

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                currentDokumentTyp = DokumentTyp.Gutschrift;
                OpenVorlagePfad(tbGutschriftVorlagenPfad);
                Save(false);
                DokumenteZeilenSelectControl.Check(currentDokumentTyp);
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
        /// Same sequence as AngebotVorlageClick for DokumentTyp.Lieferschein.
        /// </summary>
        private void LieferscheinVorlageClick(object sender, RoutedEventArgs e)
        {

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                currentDokumentTyp = DokumentTyp.Lieferschein;
                OpenVorlagePfad(tbLieferscheinVorlagenPfad);
                Save(false);
                DokumenteZeilenSelectControl.Check(currentDokumentTyp);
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
        /// Same sequence as AngebotVorlageClick for DokumentTyp.Bestellung.
        /// </summary>
        private void BestellungVorlageClick(object sender, RoutedEventArgs e)
        {

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                currentDokumentTyp = DokumentTyp.Bestellung;
                OpenVorlagePfad(tbBestellungVorlagenPfad);
                Save(false);
                DokumenteZeilenSelectControl.Check(currentDokumentTyp);
                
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
        /// Opens the quote template in EditReport.
        /// </summary>
        private void AngebotEditClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                EditReport(DokumentTyp.Angebot);
                // currentDokumentTyp is not assigned in this handler, so Check gets whatever value
                // the field holds once EditReport returns.
                DokumenteZeilenSelectControl.Check(currentDokumentTyp);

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
        /// EditReport for DokumentTyp.Rechnung, followed by the same Check call on
        /// currentDokumentTyp.
        /// </summary>
        private void RechnungEditClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                EditReport(DokumentTyp.Rechnung);
                DokumenteZeilenSelectControl.Check(currentDokumentTyp);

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
        /// EditReport for DokumentTyp.Auftragsbestätigung, followed by Check on currentDokumentTyp.
        /// </summary>
        private void AuftragEditClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                EditReport(DokumentTyp.Auftragsbestätigung);
                DokumenteZeilenSelectControl.Check(currentDokumentTyp);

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
        /// EditReport for DokumentTyp.Lieferschein, followed by Check on currentDokumentTyp.
        /// </summary>
        private void LieferscheinEditClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                EditReport(DokumentTyp.Lieferschein);
                DokumenteZeilenSelectControl.Check(currentDokumentTyp);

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
        /// EditReport for DokumentTyp.Gutschrift, followed by Check on currentDokumentTyp.
        /// </summary>
        private void GutschriftEditClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                EditReport(DokumentTyp.Gutschrift);
                DokumenteZeilenSelectControl.Check(currentDokumentTyp);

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
        /// EditReport for DokumentTyp.Bestellung, followed by Check on currentDokumentTyp.
        /// </summary>
        private void BestellungEditClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                EditReport(DokumentTyp.Bestellung);
                DokumenteZeilenSelectControl.Check(currentDokumentTyp);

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
        /// Imports a quote template. The steps run in this order: set the type, import into the
        /// path box, save, reload the report, re-select the type, and refresh the preview.
        /// </summary>
        private void AngebotImportClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                this.currentDokumentTyp = DokumentTyp.Angebot;
                ImportVorlage(tbAngebotVorlagenPfad);
                Save(false);
                ReloadReport();
                // RbAngebotChecked is detached while Check selects the quote, so any
                // AngebotChecked event that Check raises does not reach this control's handler in
                // the middle of the import.
                this.DokumenteZeilenSelectControl.AngebotChecked -= new EasyFirma.SubControls.DokumentSelectControl.DokumentSelectEventHandler(this.RbAngebotChecked);
                this.DokumenteZeilenSelectControl.Check(currentDokumentTyp);
                // Reattached right after Check, so later user selections of the quote reach
                // RbAngebotChecked again.
                this.DokumenteZeilenSelectControl.AngebotChecked += new EasyFirma.SubControls.DokumentSelectControl.DokumentSelectEventHandler(this.RbAngebotChecked);
                // The refresh is called here explicitly, with all text arguments null, against the
                // report that ReloadReport produced.
                this.RefreshReport(this.currentReport, this.currentDokumentTyp, null, null, null, null);
            }
            catch (Exception ex)
            {
                EasyFirma.Konfig.Common.HandleException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Import sequence of AngebotImportClick for invoices, with RbRechnungChecked detached
        /// around Check.
        /// </summary>
        private void RechnungImportClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                this.currentDokumentTyp = DokumentTyp.Rechnung;
                ImportVorlage(tbRechnungVorlagenPfad);
                Save(false);
                ReloadReport();
                this.DokumenteZeilenSelectControl.RechnungChecked -= new EasyFirma.SubControls.DokumentSelectControl.DokumentSelectEventHandler(this.RbRechnungChecked);
                this.DokumenteZeilenSelectControl.Check(currentDokumentTyp);
                this.DokumenteZeilenSelectControl.RechnungChecked += new EasyFirma.SubControls.DokumentSelectControl.DokumentSelectEventHandler(this.RbRechnungChecked);
                this.RefreshReport(this.currentReport, this.currentDokumentTyp, null, null, null, null);
            }
            catch (Exception ex)
            {
                EasyFirma.Konfig.Common.HandleException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Import sequence for DokumentTyp.Auftragsbestätigung, with RbAuftragChecked detached
        /// around Check.
        /// </summary>
        private void AuftragImportClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                this.currentDokumentTyp = DokumentTyp.Auftragsbestätigung;
                ImportVorlage(tbAuftragVorlagenPfad);
                Save(false);
                ReloadReport();
                this.DokumenteZeilenSelectControl.AuftragChecked -= new EasyFirma.SubControls.DokumentSelectControl.DokumentSelectEventHandler(this.RbAuftragChecked);
                this.DokumenteZeilenSelectControl.Check(currentDokumentTyp);
                this.DokumenteZeilenSelectControl.AuftragChecked += new EasyFirma.SubControls.DokumentSelectControl.DokumentSelectEventHandler(this.RbAuftragChecked);
                this.RefreshReport(this.currentReport, this.currentDokumentTyp, null, null, null, null);
            }
            catch (Exception ex)
            {
                EasyFirma.Konfig.Common.HandleException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Import sequence for delivery notes, with RbLieferscheinChecked detached around Check.
        /// </summary>
        private void LieferscheinImportClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                this.currentDokumentTyp = DokumentTyp.Lieferschein;
                ImportVorlage(tbLieferscheinVorlagenPfad);
                Save(false);
                ReloadReport();
                this.DokumenteZeilenSelectControl.LieferscheinChecked -= new EasyFirma.SubControls.DokumentSelectControl.DokumentSelectEventHandler(this.RbLieferscheinChecked);
                this.DokumenteZeilenSelectControl.Check(currentDokumentTyp);
                this.DokumenteZeilenSelectControl.LieferscheinChecked += new EasyFirma.SubControls.DokumentSelectControl.DokumentSelectEventHandler(this.RbLieferscheinChecked);
                this.RefreshReport(this.currentReport, this.currentDokumentTyp, null, null, null, null);
            }
            catch (Exception ex)
            {
                EasyFirma.Konfig.Common.HandleException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Import sequence for credit notes, with RbGutschriftChecked detached around Check.
        /// </summary>
        private void GutschriftImportClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                this.currentDokumentTyp = DokumentTyp.Gutschrift;
                ImportVorlage(tbGutschriftVorlagenPfad);
                Save(false);
                ReloadReport();
                this.DokumenteZeilenSelectControl.GutschriftChecked -= new EasyFirma.SubControls.DokumentSelectControl.DokumentSelectEventHandler(this.RbGutschriftChecked);
                this.DokumenteZeilenSelectControl.Check(currentDokumentTyp);
                this.DokumenteZeilenSelectControl.GutschriftChecked += new EasyFirma.SubControls.DokumentSelectControl.DokumentSelectEventHandler(this.RbGutschriftChecked);
                this.RefreshReport(this.currentReport, this.currentDokumentTyp, null, null, null, null);
            }
            catch (Exception ex)
            {
                EasyFirma.Konfig.Common.HandleException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Import sequence for orders, with RbBestellungChecked detached around Check.
        /// </summary>
        private void BestellungImportClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                this.currentDokumentTyp = DokumentTyp.Bestellung;
                ImportVorlage(tbBestellungVorlagenPfad);
                Save(false);
                ReloadReport();
                this.DokumenteZeilenSelectControl.BestellungChecked -= new EasyFirma.SubControls.DokumentSelectControl.DokumentSelectEventHandler(this.RbBestellungChecked);
                this.DokumenteZeilenSelectControl.Check(currentDokumentTyp);
                this.DokumenteZeilenSelectControl.BestellungChecked += new EasyFirma.SubControls.DokumentSelectControl.DokumentSelectEventHandler(this.RbBestellungChecked);
                this.RefreshReport(this.currentReport, this.currentDokumentTyp, null, null, null, null);
            }
            catch (Exception ex)
            {
                EasyFirma.Konfig.Common.HandleException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Any key press in a wired control only flags unsaved changes in isDirty; nothing is saved
        /// here.
        /// </summary>
        private void MarkAsDirty(object sender, KeyEventArgs e)
        {
            isDirty = true;
        }
        /// <summary>
        /// A click on a wired radio button marks the settings as changed.
        /// </summary>
        private void RbMarkAsDirtyClick(object sender, RoutedEventArgs e)
        {
            isDirty = true;
        }

        /// <summary>
        /// A change in a DevExpress check editor marks the settings as changed.
        /// </summary>
        private void CheckEditEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            isDirty = true;
        }

        /// <summary>
        /// Saves at once when the personal-salutation option changes, then re-initialises the
        /// control.
        /// </summary>
        private void cbMailPersoenlicheAnredeEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Value changes that happen while the box does not hold keyboard focus, such as
            // changes made by code, return here. As a result, a value that InitControl below
            // assigns does not start another save.
            if (!cbMailPersoenlicheAnrede.IsKeyboardFocusWithin)
                return;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                Save(false);
                // Reset after a successful Save so that InitControl starts from a state with no
                // pending changes. If Save throws, the flag stays as it was.
                isDirty = false;
                InitControl();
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
        #endregion

        #region Methods

        /// <summary>
        /// Lets the user pick another .sdf file and makes it the active database. The connection
        /// string is switched first, then the database is updated and the settings cache refreshed.
        /// On failure the string is switched back to oldPath. Bound controls are reloaded in either
        /// case.
        /// </summary>
        private void SetConnectionStringforSqlCompact()
        {
            try
            {
                string oldPath = DbHelpers.GetConnectionStringPath();
                string newPath = string.Empty;
                string InitialDirectory = null;

                // The dialog opens in the folder of the current database file only when that file
                // exists; otherwise InitialDirectory stays null and the dialog uses its default
                // folder.
                if (File.Exists(oldPath))
                {
                    InitialDirectory = Path.GetDirectoryName(oldPath);
                }


                OpenFileDialog openFileDialog = new OpenFileDialog()
                {
                    InitialDirectory = InitialDirectory,
                    Title = "Bitte wählen Sie die Datenbank.",
                    Filter = "SQL Compact (EasyFirma) |*.sdf"
                };

                // ShowDialog returns bool?; the test "!= false" accepts both true and null, and
                // only an explicit false (cancel) leaves without changes.
                if (openFileDialog.ShowDialog() != false)
                {
                    newPath = openFileDialog.FileName;
                }
                else
                {
                    return;
                }
                // A file that no longer exists after selection is reported, and the method returns
                // before any configuration is touched.
                if (!File.Exists(newPath))
                {
                    string errMsg = "Fehler bei Zugriff auf " + newPath;
                    errMsg += "\n\nStellen Sie sicher, dass die Datenbank existiert und Sie die volle Schreib- und Lese Rechte besitzen.";
                    errMsg += "\n\nFalls Sie Problem haben Ihr Netzwerk einzurichten, kontaktieren Sie unsere Webseite www.software-support.example/support oder kostenlos unseren Support unter +43 000 0000000 (Ortstarif Österreich).";
                    MessageBox.Show(errMsg, "Fehler bei Zugriff");
                    return;
                }

                // Wait cursor for the switch and database update; this method does not reset it
                // itself.
                Mouse.OverrideCursor = Cursors.Wait;
              
                // Written before UpdateDB, because the update and the cache refresh need to reach
                // the newly chosen file.
                SetConnectionString(newPath);

                try
                {
                    // Runs the database update with the argument true, then reloads
                    // EinstellungCache so cached settings come from the new file.
                    DbHelpers.UpdateDB(true);
                    EinstellungCache.Refresh();
                }
                catch (Exception ex)
                {
                    // Puts the previous path back in memory and in the configuration file. The
                    // message then adds ex.Message to the same text that the missing-file case
                    // shows.
                    SetConnectionString(oldPath);
                    string errMsg = "Fehler bei Zugriff auf " + newPath;
                    errMsg += "\n\nStellen Sie sicher, dass die Datenbank existiert und Sie die volle Schreib- und Lese Rechte besitzen.";
                    errMsg += "\n\n" + ex.Message;
                    errMsg += "\n\nFalls Sie Problem haben Ihr Netzwerk einzurichten, kontaktieren Sie unsere Webseite www.software-support.example/support oder kostenlos unseren Support unter +43 000 0000000 (Ortstarif Österreich).";
                    MessageBox.Show(errMsg, "Fehler bei Zugriff");
                }
                // Runs after success and after rollback alike, so the controls rebind to whichever
                // database is active at that point.
                DataBind(false);

            }
            catch (Exception ex)
            {
                // Errors outside the inner try, such as a failure in SetConnectionString, are
                // shown without a stack trace.
                Common.HandleException(ex, showStackTrace: false);
            }
        }

        /// <summary>
        /// Swaps only the data source inside the Entity Framework connection string named
        /// DalContainer, in the running process and in the exe's configuration file.
        /// </summary>
        static void SetConnectionString(string path)
        {
            // Requires a DalContainer entry; if it is absent, setting is null and the next line
            // throws a NullReferenceException, which the caller's catch handles.
            var setting = ConfigurationManager.ConnectionStrings["DalContainer"];

            var entityConnectionstring = setting.ConnectionString;

            // The EF string bundles metadata, provider name and the provider connection string.
            // The builder separates them so the provider part can be edited alone.
            EntityConnectionStringBuilder efBuilder = new System.Data.EntityClient.EntityConnectionStringBuilder(entityConnectionstring);

            System.Data.SqlClient.SqlConnectionStringBuilder conString = new System.Data.SqlClient.SqlConnectionStringBuilder(efBuilder.ProviderConnectionString);

            // Example: a provider string "Data Source=C:\Daten\alt.sdf" becomes "Data
            // Source=D:\Neu\firma.sdf" when path is D:\Neu\firma.sdf. Any other keys are carried
            // over by the builder.
            conString.DataSource = path;

            efBuilder.ProviderConnectionString = conString.ToString();

            // Settings read through ConfigurationManager are read-only, and assigning to them
            // throws. Clearing the private _bReadOnly flag by reflection allows the in-memory
            // assignment below; when the field is not found, the flag is left alone.
            FieldInfo fi = typeof(ConfigurationElement).GetField("_bReadOnly", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fi != null)
                fi.SetValue(setting, false);

            // Changes the loaded setting so that connections opened in this process use the new
            // path without a restart.
            setting.ConnectionString = efBuilder.ToString();
            // Also writes the string into the exe's configuration file, so the choice persists.
            // Save with forceSaveAll true writes the section even if the configuration does not
            // report it as modified.
            Configuration cfg = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            cfg.ConnectionStrings.ConnectionStrings["DalContainer"].ConnectionString = setting.ConnectionString;
            cfg.Save(ConfigurationSaveMode.Modified, true);

            // Makes the next ConfigurationManager read of connectionStrings load it again from the
            // saved file.
            ConfigurationManager.RefreshSection("connectionStrings");
        }

        /// <summary>
        /// Refreshes the reminder preview from the reminder fields: currentReportMahnung,
        /// currentDokumentTypMahnung and the current RTF of the four reminder editors, in the same
        /// header, main, extra and closing order that RefreshReport takes elsewhere.
        /// </summary>
        private void RefeshReportMahnung()
        {
            this.RefreshReport(this.currentReportMahnung, this.currentDokumentTypMahnung, this.rtfKopftextMahnung.RtfText, this.rtfHaupttextMahnung.RtfText, this.rtfExtratextMahnung.RtfText, this.rtfSchlusstextMahnung.RtfText);
        }
        #endregion
    }
}
