/*
 * Backs the settings screen: DataBind loads the cached settings, the stored document texts and the
 * edition flags into the controls, and then builds a sample preview report for either the current
 * document type or the reminder type. Two report fields are kept side by side, currentReport and
 * currentReportMahnung, and the Vorschau preview is switched between them when the reminder tab is
 * entered or left. Each text combo box is filled by DataBindTexte from a list of DokText rows.
 * SaveText, NewText and DeleteText each open their own DalContainer, write to the database and
 * then rebind their combo from fresh data. The isReady and allowReportRefresh flags gate reloads
 * and preview rebuilds, so refreshes only happen after DataBind has started and not while controls
 * are being refilled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Win32;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Docking.Base;
using EasyFirma.Dal;
using EasyFirma.Import;
using EasyFirma.Konfig;
using EasyFirma.Reports;
using EasyFirma.Reports.DataSources;
using EasyFirma.SubControls;
using DevExpress.XtraReports.UI;

namespace EasyFirma.UserControls
{
    public partial class SettingsUserControl
    {
        #region DataBind

        /// <summary>
        /// With pRefreshMahnung true, the preview is bound to and refreshed from the reminder
        /// report. Otherwise the current document type's report is re-read and used.
        /// </summary>
        private void DataBind(bool pRefreshMahnung = false)
        {
            // Set first so that ReloadReport and the tab-change handler do nothing until the
            // screen has been bound at least once.
            isReady = true;
            // The report is re-read on every bind, even when the reminder path is taken, so
            // currentReport is always ready when the reminder tab is left.
            currentReport = ReportHelper.ReadReport(currentDokumentTyp);


            if (Vorschau != null)
            {
                if (pRefreshMahnung)
                {
                    Vorschau.InitReport(currentReportMahnung);
                }
                else
                {
                    Vorschau.InitReport(currentReport);
                }
            }

            Common.Dbg("DataBind Report");

            List<DokText> lstDokumentText;

            using (var ctx = new DalContainer())
            {
                Common.Dbg("DataBind Get Einstellungen");

                // Combo items are assigned before the DataContext so that the bound country value
                // has a matching item to select.
                cbLandRichtAdr.ItemsSource = EinstellungCache.GetLand();

                DataContext = EinstellungCache.Aktuelle;

                Common.Dbg("DataBind DataContext");

                // Maps the stored default VAT index to one of three radio buttons: Steuersatz0 to
                // rbMwst1Standard, Steuersatz1 to rbMwst2Standard and Steuersatz2 to
                // rbMwst3Standard. Any other index leaves all three radio buttons as they were.
                if (EinstellungCache.StandardMwstIndex == (int) MwstIndices.Steuersatz0)
                {
                    rbMwst1Standard.IsChecked = true;
                }
                else
                    if (EinstellungCache.StandardMwstIndex == (int) MwstIndices.Steuersatz1)
                    {
                        rbMwst2Standard.IsChecked = true;
                    }
                else
                        if (EinstellungCache.StandardMwstIndex == (int) MwstIndices.Steuersatz2)
                        {
                            rbMwst3Standard.IsChecked = true;
                        }

                bildImage.Source = Common.BitmapImageFromBuffer(EinstellungCache.Aktuelle.Logo);
                tbKopfzeile.RtfText = EinstellungCache.Aktuelle.Kopfzeile;
                tbFusszeile.RtfText = EinstellungCache.Aktuelle.Fusszeile;
                tbAbsender.RtfText = EinstellungCache.Aktuelle.Absender;

                // All texts are loaded once and materialised with ToList. The ten DataBindTexte
                // calls below then filter this in-memory list after the context is disposed.
                lstDokumentText = ctx.DokTexte.ToList();

                Common.Dbg("DataBind list");

                // The database version is stored as a DokText row of type NotForPrint named
                // UpdateDBVersion. If no such row exists, the version box keeps its previous text.
                var dbVersion = ctx.DokTexte.FirstOrDefault(x => x.DokumentTyp == (int)DokumentTyp.NotForPrint && x.Name == "UpdateDBVersion");
                if (dbVersion != null)
                {
                    tbDatenbankVersion.Text = dbVersion.Text;
                }

                tbDatenbankPath.Text = DbHelpers.GetConnectionStringPath();
            }

            // RefreshReport returns at once while this flag is false. Any preview refresh
            // triggered while the combos and text boxes are refilled is therefore skipped, and the
            // preview is built once at the end.
            allowReportRefresh = false;

            ClearControls();

            // Passing null as the selected id makes each combo pick the text flagged as standard,
            // or else its first entry.
            DataBindTexte(null, cbKopftext, currentDokumentTyp, DokumentTextTyp.Kopftext, lstDokumentText, true);
            DataBindTexte(null, cbHaupttext, currentDokumentTyp, DokumentTextTyp.Haupttext, lstDokumentText, true);
            DataBindTexte(null, cbExtratext, currentDokumentTyp, DokumentTextTyp.Extratext, lstDokumentText, true);
            DataBindTexte(null, cbSchlusstext, currentDokumentTyp, DokumentTextTyp.Schlusstext, lstDokumentText, true);
            DataBindTexte(null, cbEMail, currentDokumentTyp, DokumentTextTyp.EMail, lstDokumentText, true);

            // The reminder combos use the same list, filtered by the reminder document type
            // instead of the current one.
            DataBindTexte(null, cbKopftextMahnung, currentDokumentTypMahnung, DokumentTextTyp.Kopftext, lstDokumentText, true);
            DataBindTexte(null, cbHaupttextMahnung, currentDokumentTypMahnung, DokumentTextTyp.Haupttext, lstDokumentText, true);
            DataBindTexte(null, cbExtratextMahnung, currentDokumentTypMahnung, DokumentTextTyp.Extratext, lstDokumentText, true);
            DataBindTexte(null, cbSchlusstextMahnung, currentDokumentTypMahnung, DokumentTextTyp.Schlusstext, lstDokumentText, true);
            DataBindTexte(null, cbEMailMahnung, currentDokumentTypMahnung, DokumentTextTyp.EMail, lstDokumentText, true);

            tbBestellungnummer.Text = EinstellungCache.BestellungNummer.ToNullString();
            tbBestellungtext.Text = EinstellungCache.BestellungNameVorlage;
            tbVertragnummer.Text = EinstellungCache.VertragsNummer.ToNullString();
            tbVertragtext.Text = EinstellungCache.VertragsNameVorlage;
            tbUStBefreiungText.Text = EinstellungCache.UStBefreiungText;
            tbLeistungsdatumText.Text = EinstellungCache.LeistungsdatumText;

            tbVorlagenVerzeichnisPfad.Text = EinstellungCache.VorlagenVerzeichnisPfad;
            tbBestellungVorlagenPfad.Text = EinstellungCache.BestellungVorlagePfad;
            tbMahnungVorlagenPfad.Text = EinstellungCache.MahnungVorlagePfad;

            // The chart-of-accounts lists, one entry a line, as Save reads them back.
            tbKontenplanAusgaben.Text = EinstellungCache.KontenplanAusgabenStr;
            tbKontenplanBuchungen.Text = EinstellungCache.KontenplanAnfangBuchungenStr;
            tbKontenplaZahlungsmittel.Text = EinstellungCache.KontenplanZahlungsmittelStr;
            tbKontenplanErtrag.Text = EinstellungCache.KontenplanErtragskontoStr;
            tbKontenplanSonstigerErtrag.Text = EinstellungCache.KontenplanSonstigeErtragskontoStr;
            tbKontenplanOffeneForderung.Text = Helpers.FillWithValuesFromTextStr(EinstellungCache.KontenplanOffeneForderung);
            tbKontenplanGutschriften.Text = Helpers.FillWithValuesFromTextStr(EinstellungCache.KontenplanGutschrift);
            tbKontenplanVerbindlichkeitenGutschrift.Text = Helpers.FillWithValuesFromTextStr(EinstellungCache.KontenplanVerbindlichkeitGutschrift);
            tbKontenplanGebühren.Text = Helpers.FillWithValuesFromTextStr(EinstellungCache.KontenplanGebühr);
            tbKontenplanPrivat.Text = EinstellungCache.KontenplanPrivatStr;
            tbKontenplanVorsteuer.Text = Helpers.FillWithValuesFromTextStr(EinstellungCache.KontenplanVorsteuer);
            tbKontenplanUmsatzsteuer.Text = EinstellungCache.KontenplanUmsatzsteuerStr;

            allowReportRefresh = true;

            Common.Dbg("DataBind RefreshReport");

            if (pRefreshMahnung)
            {
                RefeshReportMahnung();
            }
            else
            {
                RefreshReport(currentReport, currentDokumentTyp);
            }

            // All three edition boxes start checked and enabled, then each lower edition turns off
            // what it lacks. Basic clears all three, Standard clears Ultimate and Premium, and
            // Premium clears only Ultimate. Any other version code leaves all three on.
            chkEasyFirmaUltimate.IsChecked = true;
            chkEasyFirmaUltimate.IsEnabled = true;

            chkEasyFirmaPremium.IsChecked = true;
            chkEasyFirmaPremium.IsEnabled = true;

            chkEasyFirmaStandard.IsChecked = true;
            chkEasyFirmaStandard.IsEnabled = true;

            if (VersionCache.VersionCode == VersionCodes.Basic)
            {
                chkEasyFirmaUltimate.IsChecked = false;
                chkEasyFirmaUltimate.IsEnabled = false;
                chkEasyFirmaPremium.IsChecked = false;
                chkEasyFirmaPremium.IsEnabled = false;
                chkEasyFirmaStandard.IsChecked = false;
                chkEasyFirmaStandard.IsEnabled = false;
            }

            if (VersionCache.VersionCode == VersionCodes.Standard)
            {
                chkEasyFirmaUltimate.IsChecked = false;
                chkEasyFirmaUltimate.IsEnabled = false;
                chkEasyFirmaPremium.IsChecked = false;
                chkEasyFirmaPremium.IsEnabled = false;
            }

            if (VersionCache.VersionCode == VersionCodes.Premium)
            {
                chkEasyFirmaUltimate.IsChecked = false;
                chkEasyFirmaUltimate.IsEnabled = false;
            }
        }

        /// <summary>
        /// Renders a sample document into the given report. It makes test documents for the type,
        /// passing the optional texts through to the generator, and uses only the first one. That
        /// document becomes a single-item data source, report data and display name are set, and
        /// the document is created. The call does nothing while allowReportRefresh is false.
        /// </summary>
        private void RefreshReport(XtraReport xtraReport, DokumentTyp dokumentTyp, string pKopftext = null, string pHaupttext = null, string pExtratext = null, string pSchlusstext = null)
        {
            if (allowReportRefresh == false) return;

            Common.Dbg("RefreshReport 1");

            var testDokumente = TestDataGenerator.GetDokumente(dokumentTyp, pKopftext, pHaupttext, pExtratext, pSchlusstext);

            // Only element 0 is used, so the generator must return at least one document for this
            // type.
            var reportDokument = testDokumente[0].GenerateReportDokument(true, EinstellungCache.ProduktListe, null, null, true);
            var reportDokumenten = new ReportDokumentDataSource {reportDokument};

            xtraReport.DataSource = reportDokumenten;

            ReportHelper.SetReportData(testDokumente[0], xtraReport);

            xtraReport.DisplayName = dokumentTyp.GetDokumentName();

            // CreateDocument is called with false, so the preview is generated without showing a
            // progress indicator.
            xtraReport.CreateDocument(false);

            Common.Dbg("RefreshReport 3");
        }

        /// <summary>
        /// Rebuilds the controls after a save or image change. Before DataBind has set isReady it
        /// does nothing, so early events cannot trigger a rebuild.
        /// </summary>
        private void ReloadReport()
        {
            if (isReady == false) return;

            ClearControls();
            InitControl();
        }

        /// <summary>
        /// Fills a combo with the texts of one document type and text type, sorted by name. When
        /// pSetSelecetedItem is true, it selects the text with the given id. With no id it selects
        /// the text flagged Standard, falling back to the first entry. With an id that is not in
        /// the filtered list, Find returns null and nothing is selected. An empty list leaves the
        /// selection null.
        /// </summary>
        public static void DataBindTexte(Guid? pSelecedItemId, ComboBox pComboBoxEdit, DokumentTyp pDokumentTyp, DokumentTextTyp pTextTyp, IEnumerable<DokText> pSource, bool pSetSelecetedItem)
        {
            var temp = pSource.Where(x => x.DokumentTyp == (int)pDokumentTyp && x.TextTyp == (int)pTextTyp).OrderBy(x => x.Name).ToList();

            pComboBoxEdit.ItemsSource = temp;

            if (pSetSelecetedItem == false) return;

            if (pSelecedItemId != null)
            {
                pComboBoxEdit.SelectedItem = temp.Find(x => x.ID == pSelecedItemId.Value);
            }
            else
            {
                pComboBoxEdit.SelectedItem = temp.Find(x => x.Standard.GetValueOrDefault());

                if (pComboBoxEdit.SelectedItem == null && pComboBoxEdit.ItemsSource.Cast<object>().Count() > 0)
                {
                    pComboBoxEdit.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Writes the selected text's name and RTF body back to the database. With pIstStandardText
        /// set, it also makes this the only standard text of its type. Nothing happens when the
        /// combo has no DokText selected.
        /// </summary>
        private static void SaveText(ComboBox pComboBoxEdit, DokumentTextTyp pDokumentTextTyp, TextEdit pTextEdit, DokumentTyp pDokumentTyp, bool pIstStandardText, string pRtfText)
        {
            var slectedItem = pComboBoxEdit.SelectedItem as DokText;

            if (slectedItem == null)
            {
                return;
            }

            using (var dalContainer = new DalContainer())
            {
                // The selected item came from an earlier, disposed context, so it must be attached
                // before its state can be set to Modified.
                dalContainer.DokTexte.Attach(slectedItem);

                slectedItem.Name = pTextEdit.Text;
                slectedItem.Text = pRtfText;

                dalContainer.ObjectStateManager.ChangeObjectState(slectedItem, System.Data.EntityState.Modified);

                if (pIstStandardText)
                {
                    // The query also returns the attached entity itself, so its Standard flag is
                    // cleared here too. Setting it to true must therefore come after this loop.
                    dalContainer.DokTexte.Where(x => x.DokumentTyp == (int)pDokumentTyp && x.TextTyp == (int)pDokumentTextTyp).ToList().ForEach(x => x.Standard = false);
                    slectedItem.Standard = true;
                }

                dalContainer.SaveChanges();

                // The combo is rebound from a fresh list so that the renamed item and the changed
                // standard flags show, and the saved text stays selected by its ID.
                DataBindTexte(slectedItem.ID, pComboBoxEdit, pDokumentTyp, pDokumentTextTyp, dalContainer.DokTexte.ToList(), true);
            }
        }

        /// <summary>
        /// Creates a text for the type pair, filling its RTF body through the given RTF control,
        /// and selects it in the combo. The first text of a type pair becomes the standard text.
        /// </summary>
        private static void NewText(DokumentTyp pDokumentTyp, DokumentTextTyp pDokumentTextTyp, RtfTextControl pRtfTextControl, ComboBox pComboBoxEdit, string pTextName, string pDokText)
        {
            var newId = Guid.NewGuid();

            using (var dalContainer = new DalContainer())
            {
                var dokText = DokText.CreateDokText(newId, (int) pDokumentTyp, (int) pDokumentTextTyp);

                dokText.Name = pTextName;

                var all = dalContainer.DokTexte.ToList();
                var standardList = all.Where(x => x.DokumentTyp == (int)pDokumentTyp && x.TextTyp == (int)pDokumentTextTyp);

                dokText.Standard = false;

                // Counts existing names of this type pair that start with the requested name and
                // appends the count plus one. For example, with Angebot and Angebot(2) present,
                // count is 2 and the new text is named Angebot(3).
                var count = standardList.Where(x => x.Name.StartsWith(dokText.Name)).Count();

                if (count >= 1)
                {
                    dokText.Name = string.Format("{0}({1})", dokText.Name, count + 1);
                }

                if (standardList.Count() == 0)
                {
                    dokText.Standard = true;

                }

                // The plain text is put into the RTF control so that RtfText returns it converted
                // to RTF for storage.
                pRtfTextControl.rtfControl.Text = pDokText;

                dokText.Text = pRtfTextControl.RtfText;

                dalContainer.DokTexte.AddObject(dokText);

                dalContainer.SaveChanges();

                // Rebinding with newId selects the text just saved instead of the standard one.
                DataBindTexte(newId, pComboBoxEdit, pDokumentTyp, pDokumentTextTyp, dalContainer.DokTexte.ToList(), true);
            }
        }

        /// <summary>
        /// Same steps as the RTF overload, but the body is stored as plain text taken from the text
        /// box.
        /// </summary>
        private static void NewText(DokumentTyp pDokumentTyp, DokumentTextTyp pDokumentTextTyp, TextBox pTextBox, ComboBox pComboBoxEdit, string pTextName, string pDokText)
        {
            var newId = Guid.NewGuid();

            using (var dalContainer = new DalContainer())
            {
                var dokText = DokText.CreateDokText(newId, (int)pDokumentTyp, (int)pDokumentTextTyp);

                dokText.Name = pTextName;

                var all = dalContainer.DokTexte.ToList();
                var standardList = all.Where(x => x.DokumentTyp == (int)pDokumentTyp && x.TextTyp == (int)pDokumentTextTyp);

                dokText.Standard = false;

                var count = standardList.Where(x => x.Name.StartsWith(dokText.Name)).Count();

                if (count >= 1)
                {
                    dokText.Name = string.Format("{0}({1})", dokText.Name, count + 1);
                }

                if (standardList.Count() == 0)
                {
                    dokText.Standard = true;
                }

                pTextBox.Text = pDokText;

                // The stored text is read back from the box, so it matches what the user sees in
                // the editor.
                dokText.Text = pTextBox.Text;

                dalContainer.DokTexte.AddObject(dokText);

                dalContainer.SaveChanges();

                DataBindTexte(newId, pComboBoxEdit, pDokumentTyp, pDokumentTextTyp, dalContainer.DokTexte.ToList(), true);
            }
        }

        /// <summary>
        /// Deletes the selected text after the user confirms, clears the editors and rebinds. The
        /// combo then falls back to the standard text or the first remaining one. Nothing happens
        /// without a selection or if the answer is anything but Yes.
        /// </summary>
        private static void DeleteText(ComboBox pComboBoxEdit, DokumentTyp pDokumentTyp, DokumentTextTyp pDokumentTextTyp, RtfTextControl pRtfTextControl, TextEdit pTextEdit)
        {
            var slectedItem = pComboBoxEdit.SelectedItem as DokText;

            if (slectedItem == null)
            {
                return;
            }

            var result = Common.GetQuestionDeleteResult(false, pTextEdit.Text);

            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            using (var dalContainer = new DalContainer())
            {
                // The item belongs to no live context, so it has to be attached before
                // DeleteObject can mark it for removal.
                dalContainer.DokTexte.Attach(slectedItem);

                dalContainer.DokTexte.DeleteObject(slectedItem);

                dalContainer.SaveChanges();

                pRtfTextControl.rtfControl.Text = string.Empty;
                pTextEdit.Text = string.Empty;
                pComboBoxEdit.Text = string.Empty;

                DataBindTexte(null, pComboBoxEdit, pDokumentTyp, pDokumentTextTyp, dalContainer.DokTexte.ToList(), true);
            }
        }

        /// <summary>
        /// Plain-text counterpart of the RTF delete, clearing a TextBox instead of an RTF control.
        /// </summary>
        private static void DeleteText(ComboBox pComboBoxEdit, DokumentTyp pDokumentTyp, DokumentTextTyp pDokumentTextTyp, TextBox pTextBox, TextEdit pTextEdit)
        {
            var slectedItem = pComboBoxEdit.SelectedItem as DokText;

            if (slectedItem == null)
            {
                return;
            }

            var result = Common.GetQuestionDeleteResult(false, pTextEdit.Text);

            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            using (var dalContainer = new DalContainer())
            {
                dalContainer.DokTexte.Attach(slectedItem);

                dalContainer.DokTexte.DeleteObject(slectedItem);

                dalContainer.SaveChanges();

                pTextBox.Text = string.Empty;
                pTextEdit.Text = string.Empty;
                pComboBoxEdit.Text = string.Empty;

                DataBindTexte(null, pComboBoxEdit, pDokumentTyp, pDokumentTextTyp, dalContainer.DokTexte.ToList(), true);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Reacts to tab changes in the settings document group. Tab 0 leaves the settings screen
        /// for the home view. Entering the reminder panel swaps the preview to the reminder
        /// document type and report. Leaving the reminder panel swaps the preview back to the
        /// current type. The cursor is always restored.
        /// </summary>
        private void PanelsDocumentGroupSelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            var currentCursor = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                var docGroup = sender as DevExpress.Xpf.Docking.DocumentGroup;

                // Before DataBind has run, isReady is false and tab changes are ignored.
                if (docGroup != null && isReady)
                {
                    if (docGroup.SelectedTabIndex == 0)
                    {
                        this.CanLeaveOrClose(false);

                        this.NavigateHome();
                    }
                    else
                        if (Equals(e.Item, dpMahnungen))
                    {
                        Vorschau.Init(currentDokumentTypMahnung);

                        // The reminder report is re-read each time the panel is entered, so the
                        // preview starts from a fresh layout.
                        currentReportMahnung = ReportHelper.ReadReport(currentDokumentTypMahnung);

                        if (Vorschau != null)
                        {
                            Vorschau.InitReport(currentReportMahnung);
                        }

                        RefreshReport(currentReportMahnung, currentDokumentTypMahnung);

                        // If no reminder kind is chosen yet, payment reminder is checked and its
                        // click handler is called directly, so the preview and texts load as if
                        // the user had clicked it.
                        if (rbErsteMahnung.IsChecked != true && rbLetzteMahnung.IsChecked != true && rbZahlungserinnerung.IsChecked != true)
                        {
                            rbZahlungserinnerung.IsChecked = true;

                            this.RbZahlungserinnerung_OnClick(this, null);
                        }
                    }

                    // This is checked on its own rather than as an else. Switching from the
                    // reminder panel straight to tab 0 therefore restores the normal preview as
                    // well.
                    if (Equals(e.OldItem, dpMahnungen))
                    {
                        Vorschau.Init(currentDokumentTyp);

                        if (Vorschau != null)
                        {
                            Vorschau.InitReport(currentReport);
                        }

                        RefreshReport(currentReport, currentDokumentTyp);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = currentCursor;
            }
        }

        /// <summary>
        /// Saves the settings with the same Save(false) used by the save button, then raises the
        /// LoadControl routed event to open the expenses control. The event records this screen as
        /// the caller.
        /// </summary>
        private void BtnGoToEAClick(object sender, RoutedEventArgs e)
        {
            var currentCursor = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // Saving comes first, so edits on this screen are stored before navigating away.
                Save(false);

                var ev = new ShowEventsArgs { ControlType = ControlType.AusgabenControl, RoutedEvent = LoadControl, CallingControl = ControlType.SettingsControl, Action = ControlAction.ActionAlle };

                RaiseEvent(ev);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = currentCursor;
            }
        }

        private void BtnImportKunden_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the import wizard modally for customers. Errors are logged and shown, and
                // this screen stays open.
                var wizard = new ImportWizard(WizardImportTarget.Kunden);

                wizard.ShowDialog();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        private void BtnImportProdukte_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same modal wizard, targeting products.
                var wizard = new ImportWizard(WizardImportTarget.Produkte);

                wizard.ShowDialog();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        [Obfuscation(Exclude = true)]
        private void BtnAddBildClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var openFileDialog = new OpenFileDialog
                {
                    Title = "Bitte wählen Sie ein Bild.",
                    Filter = "Bilder |*.jpg;*.jpeg;*.bmp;*.png;| Alle Dateien|*.*",
                };

                if (openFileDialog.ShowDialog() == true)
                {
                    var bildImage = Helpers.MakeImageFromUri(openFileDialog.FileName);

                    // If MakeImageFromUri returns null, the current logo stays on screen.
                    if (bildImage != null)
                    {
                        this.bildImage.Source = bildImage;
                    }
                }
                else
                {
                    return;
                }

                // This runs only after a file was chosen in the dialog.
                Mouse.OverrideCursor = Cursors.Wait;

                this.Save(true);

                ReloadReport();

                // Cleared after the save and reload, because those steps leave the screen in its
                // stored state.
                isDirty = false;
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                MessageBox.Show("Bildformat Fehler. Diese Bild entspricht nicht dem Format.", "Fehlerhaftes Format");
            }
            finally
            {
                // The cursor is reset to null rather than to its earlier value.
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Removes the logo from the display, then saves and reloads the controls the same way as
        /// adding an image.
        /// </summary>
        private void BtnDeleteBildClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                bildImage.Source = null;

                Save(true);

                ReloadReport();

                isDirty = false;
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
        /// Saves all settings, rebuilds the controls and the preview through ReloadReport, and
        /// marks the screen clean. Errors are logged only, with no message box here.
        /// </summary>
        private void BtnSaveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                this.Save(false);

                ReloadReport();

                isDirty = false;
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

        #endregion
    }
}
