/*
 * Backs the settings screen: it resets the document and reminder text editors, picks or imports
 * report template files, opens the report designer on generated sample data, and writes all
 * company settings back. Template paths that lie inside the standard template folder are stored
 * relative to it, and imported templates are copied into that folder, so the text boxes hold
 * either a bare file name or a full path. EditReport records the document type in
 * currentDokumentTyp and currentReport for the preview to use. Save writes in a fixed order: user
 * settings first, then the single settings entity and the database-version text in one SaveChanges
 * call, then the cache-held values. After that it refreshes the cache, the culture and the editor
 * bindings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects;
using System.Data.SqlServerCe;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using DevExpress.XtraBars;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.Properties;
using EasyFirma.Reports;
using System.Drawing.Printing;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using EasyFirma.Reports.DataSources;

namespace EasyFirma.UserControls
{
    /// <summary>
    /// Interaction logic for SettingsUserControl.xaml
    /// </summary>
    public partial class SettingsUserControl : UserControl
    {
        /// <summary>
        /// Empties the rich-text editors, name boxes and e-mail text of both the document set and
        /// the reminder (Mahnung) set, and clears the text of every template combo box.
        /// </summary>
        private void ClearControls()
        {
            rtfKopftext.rtfControl.Text = String.Empty;
            rtfHaupttext.rtfControl.Text = String.Empty;
            rtfExtratext.rtfControl.Text = String.Empty;
            rtfSchlusstext.rtfControl.Text = String.Empty;

            tbEmailText.Text = String.Empty;
            tbKopftextName.Text = String.Empty;
            tbHaupttextName.Text = String.Empty;
            tbExtratextName.Text = String.Empty;
            tbSchlusstextName.Text = String.Empty;
            tbEMailName.Text = String.Empty;
            // The selection handler is detached before the combo text is changed, because changing
            // it can raise SelectionChanged and the handler would then run during a reset. It is
            // reattached right after, so later user selections still reach it.
            cbKopftext.SelectionChanged -= KopftextSelectedIndexChanged;
            cbKopftext.Text = String.Empty;
            cbKopftext.SelectionChanged += KopftextSelectedIndexChanged;
            cbHaupttext.SelectionChanged -= HaupttextSelectedIndexChanged;
            cbHaupttext.Text = String.Empty;
            cbHaupttext.SelectionChanged += HaupttextSelectedIndexChanged;
            cbExtratext.SelectionChanged -= ExtratextSelectedIndexChanged;
            cbExtratext.Text = String.Empty;
            cbExtratext.SelectionChanged += ExtratextSelectedIndexChanged;
            cbSchlusstext.SelectionChanged -= SchlussSelectedIndexChanged;
            cbSchlusstext.Text = String.Empty;
            cbSchlusstext.SelectionChanged += SchlussSelectedIndexChanged;
            cbEMail.SelectionChanged -= EMailSelectedIndexChanged;
            cbEMail.Text = String.Empty;
            cbEMail.SelectionChanged += EMailSelectedIndexChanged;

            //Mahnung
            rtfKopftextMahnung.rtfControl.Text = String.Empty;
            rtfHaupttextMahnung.rtfControl.Text = String.Empty;
            rtfExtratextMahnung.rtfControl.Text = String.Empty;
            rtfSchlusstextMahnung.rtfControl.Text = String.Empty;

            tbEmailTextMahnung.Text = String.Empty;
            tbKopftextNameMahnung.Text = String.Empty;
            tbHaupttextNameMahnung.Text = String.Empty;
            tbExtratextNameMahnung.Text = String.Empty;
            tbSchlusstextNameMahnung.Text = String.Empty;
            tbEMailNameMahnung.Text = String.Empty;
            // Same detach, clear and reattach pattern as above, applied to the reminder combo
            // boxes with their own handlers.
            cbKopftextMahnung.SelectionChanged -= KopftextSelectedIndexChangedMahnung;
            cbKopftextMahnung.Text = String.Empty;
            cbKopftextMahnung.SelectionChanged += KopftextSelectedIndexChangedMahnung;
            cbHaupttextMahnung.SelectionChanged -= HaupttextSelectedIndexChangedMahnung;
            cbHaupttextMahnung.Text = String.Empty;
            cbHaupttextMahnung.SelectionChanged += HaupttextSelectedIndexChangedMahnung;
            cbExtratextMahnung.SelectionChanged -= ExtratextSelectedIndexChangedMahnung;
            cbExtratextMahnung.Text = String.Empty;
            cbExtratextMahnung.SelectionChanged += ExtratextSelectedIndexChangedMahnung;
            cbSchlusstextMahnung.SelectionChanged -= SchlussSelectedIndexChangedMahnung;
            cbSchlusstextMahnung.Text = String.Empty;
            cbSchlusstextMahnung.SelectionChanged += SchlussSelectedIndexChangedMahnung;
            cbEMailMahnung.SelectionChanged -= EMailSelectedIndexChangedMahnung;
            cbEMailMahnung.Text = String.Empty;
            cbEMailMahnung.SelectionChanged += EMailSelectedIndexChangedMahnung;
        }

        /// <summary>
        /// Lets the user pick a template file for pTextEdit. The dialog starts in the folder of the
        /// path already entered, or in the template folder if that folder can't be used.
        /// </summary>
        private static void OpenVorlagePfad(DevExpress.Xpf.Editors.TextEdit pTextEdit)
        {
            Microsoft.Win32.OpenFileDialog lDialog = new Microsoft.Win32.OpenFileDialog()
            {
                Title = "Bitte wählen Sie eine Vorlage.",
                Filter = "Vorlage |*.repx| Alle Dateien|*.*"
            };

            String lPath = String.Empty;
            try
            {
                // GetDirectoryName throws for a malformed path, such as one with invalid
                // characters. The exception is passed to Common.HandleException and lPath stays
                // empty, which leads to the fallback folder below.
                lPath = System.IO.Path.GetDirectoryName(pTextEdit.Text);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }

            // A bare stored name like "Rechnung.repx" gives an empty directory, and a drive root
            // gives null; both fail this test and use the template folder instead.
            if (lPath != null && System.IO.Directory.Exists(lPath))
            {
                lDialog.InitialDirectory = lPath;
            }
            else
            {
                lPath = Extensions.GetVorlagenPath();
                if (System.IO.Directory.Exists(lPath))
                {
                    lDialog.InitialDirectory = lPath;
                }
            }

            if (lDialog.ShowDialog() == true)
            {
                string lFileName = lDialog.FileName;
                // Files under the standard template directory are stored as whatever follows that
                // prefix. For example, with the prefix "D:\Vorlagen\" the file
                // "D:\Vorlagen\Rechnung.repx" is stored as "Rechnung.repx". The StartsWith test is
                // case-sensitive, so a path typed with different casing keeps its full form.
                if (lFileName.StartsWith(Helpers.GetStandardVorlagenvereichnisPfad()))
                {
                    pTextEdit.Text = lFileName.Replace(Helpers.GetStandardVorlagenvereichnisPfad(), "");
                }
                else
                {
                    // Files outside the standard directory keep their absolute path.
                    pTextEdit.Text = lFileName;
                }
            }
        }

        /// <summary>
        /// Copies the chosen template into the template folder and stores only its file name in
        /// pTextEdit, so the setting always refers to a file inside that folder.
        /// </summary>
        private static void ImportVorlage(DevExpress.Xpf.Editors.TextEdit pTextEdit)
        {
            Microsoft.Win32.OpenFileDialog lDialog = new Microsoft.Win32.OpenFileDialog()
            {
                InitialDirectory = Extensions.GetVorlagenPath(),
                Title = "Bitte wählen Sie eine Vorlage.",
                Filter = "Vorlage |*.repx| Alle Dateien|*.*"
            };

            if (lDialog.ShowDialog() == true)
            {
                string lFileName = lDialog.FileName;
                // The target path is built by plain concatenation, so GetVorlagenPath must return
                // a path ending in a separator for the copy to land inside the folder.
                string pTargetFilePath = Extensions.GetVorlagenPath() +
                                         System.IO.Path.GetFileName(lFileName);
                pTextEdit.Text = System.IO.Path.GetFileName(lFileName);
                // A file picked from the template folder itself has identical source and target
                // paths. File.Copy onto itself would throw, so the copy is skipped; the
                // comparison ignores letter case, as file paths do.
                if (String.Equals(lFileName, pTargetFilePath, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                // Overwrite is true, so an existing template with the same file name is replaced
                // without asking.
                System.IO.File.Copy(lFileName, pTargetFilePath, true);
            }
        }

        /// <summary>
        /// Opens the designer for one document type on generated sample data, then re-reads the
        /// stored report for that type and shows it in the preview.
        /// </summary>
        private void EditReport(DokumentTyp pDokumentTyp)
        {
            currentDokumentTyp = pDokumentTyp;
            List<Dokument> lDokumente = TestDataGenerator.GetDokumente(pDokumentTyp);

            // Only the first generated document feeds the designer, so GetDokumente must return at
            // least one item; an empty list throws ArgumentOutOfRangeException here.
            ReportDokument lReportDokument =
                lDokumente[0].GenerateReportDokument(true, EinstellungCache.ProduktListe);
            // The collection initializer adds the single report document to the data source
            // through its Add method.
            var lReportDokumentDataSource = new ReportDokumentDataSource {lReportDokument};

            ReportHelper.LoadReportDesigner(pDokumentTyp, lReportDokumentDataSource);
            currentReport = ReportHelper.ReadReport(pDokumentTyp);
            // The preview may not exist yet; the report is still kept in currentReport for later
            // use.
            if (Vorschau != null)
            {
                Vorschau.InitReport(currentReport);
            }
            RefreshReport(currentReport, currentDokumentTyp, null, null, null, null);
        }

        /// <summary>
        /// Persists every setting on the screen. pSaveBild decides whether the logo image is
        /// written; when it is false, the stored logo is left unchanged.
        /// </summary>
        private void Save(bool pSaveBild = false)
        {
            // User-scoped application settings are saved before the database work, so they stay
            // saved even if a conversion below throws.
            Settings.Default.Save();
            using (DalContainer lDalContainer = new DalContainer())
            {
                // ToList loads every settings row and the first one is used. The table must hold a
                // row; with none, einstellung is null and the next assignment fails.
                var einstellung = lDalContainer.Einstellungen.ToList().Select(x => x).FirstOrDefault();

                einstellung.AngebotVorlagePfad = tbAngebotVorlagenPfad.Text;
                einstellung.RechnungVorlagePfad = tbRechnungVorlagenPfad.Text;
                einstellung.AuftragVorlagePfad = tbAuftragVorlagenPfad.Text;
                einstellung.GutschriftVorlagePfad = tbGutschriftVorlagenPfad.Text;
                einstellung.LieferscheinVorlagePfad = tbLieferscheinVorlagenPfad.Text;
                // The order and reminder template paths go to EinstellungCache rather than the
                // entity; they are written by EinstellungCache.Save near the end.
                EinstellungCache.BestellungVorlagePfad = tbBestellungVorlagenPfad.Text;
                EinstellungCache.MahnungVorlagePfad = tbMahnungVorlagenPfad.Text;
                if (pSaveBild)
                {
                    // The as-cast yields null when the image source is not a BitmapImage.
                    einstellung.Logo = Common.BufferFromImage(bildImage.Source as BitmapImage);
                }

                einstellung.Kopfzeile = tbKopfzeile.RtfText;
                einstellung.Fusszeile = tbFusszeile.RtfText;
                einstellung.Absender = tbAbsender.RtfText;
                // Convert.ToDecimal turns a null EditValue into 0, and a string value is parsed
                // with the current culture.
                einstellung.Mwst1 = Convert.ToDecimal(tbMwst1.EditValue);
                einstellung.Mwst2 = Convert.ToDecimal(tbMwst2.EditValue);
                einstellung.Mwst3 = Convert.ToDecimal(tbMwst3.EditValue);
                einstellung.LandRichtigAdr = cbLandRichtAdr.DisplayText;

                einstellung.FontName = cbFontName.Text;
                // Convert.ToInt32 throws FormatException on empty or non-numeric text. Every such
                // conversion here runs before SaveChanges, so a bad entry leaves the database row
                // unchanged.
                einstellung.FontSize = Convert.ToInt32(tbFontSize.Text);

                einstellung.MailPersoenlicheAnrede = cbMailPersoenlicheAnrede.IsChecked ?? false;
                einstellung.AnredeDefault = tbAnredeDefault.Text;
                einstellung.AnredeFrau = tbAnredeFrau.Text;
                einstellung.AnredeMann = tbAnredeMann.Text;

                // Stores the index (0, 1 or 2) of the default VAT rate. If several buttons are
                // checked the last one wins; with none checked, the previous value is kept.
                if (rbMwst1Standard.IsChecked ?? false)
                {
                    einstellung.StandardMwst = 0;
                }
                if (rbMwst2Standard.IsChecked ?? false)
                {
                    einstellung.StandardMwst = 1;
                }
                if (rbMwst3Standard.IsChecked ?? false)
                {
                    einstellung.StandardMwst = 2;
                }

                if (rbPreiseBrutto.IsChecked ?? false)
                {
                    einstellung.PreiseSindBrutto = true;
                }
                else
                {
                    einstellung.PreiseSindBrutto = false;
                }
                einstellung.Waehrung = tbWaehrung.Text;

                einstellung.VerrechneMwst = chkVerrechneMwst.IsChecked ?? false;
                einstellung.Angebottext = tbAngebottext.Text;
                // Each number range is parsed as an integer with the same FormatException rule as
                // the font size.
                einstellung.Angebotnummer = Convert.ToInt32(tbAngebotnummer.Text);
                einstellung.Rechnungtext = tbRechnungtext.Text;
                einstellung.Rechnungnummer = Convert.ToInt32(tbRechnungnummer.Text);
                einstellung.Auftragtext = tbAuftragtext.Text;
                einstellung.Auftragnummer = Convert.ToInt32(tbAuftragnummer.Text);
                einstellung.Lieferscheintext = tbLieferscheintext.Text;
                einstellung.Lieferscheinnummer = Convert.ToInt32(tbLieferscheinnummer.Text);
                einstellung.Gutschrifttext = tbGutschrifttext.Text;
                einstellung.Gutschriftnummer = Convert.ToInt32(tbGutschriftnummer.Text);
                einstellung.Kundentext = tbKundentext.Text;
                einstellung.Kundennummer = Convert.ToInt32(tbKundennummer.Text);
                einstellung.Produkttext = tbProdukttext.Text;
                einstellung.Produktnummer = Convert.ToInt32(tbProduktnummer.Text);
                einstellung.ProdukteFeld1 = tbProdukteFeld1.Text;
                einstellung.ProdukteFeld2 = tbProdukteFeld2.Text;
                einstellung.ProdukteFeld3 = tbProdukteFeld3.Text;
                einstellung.ProdukteFeld4 = tbProdukteFeld4.Text;
                einstellung.ProdukteFeld5 = tbProdukteFeld5.Text;
                einstellung.ProduktZahl1 = tbProdukteZahl1.Text;
                einstellung.ProduktZahl2 = tbProdukteZahl2.Text;
                einstellung.ProduktZahl3 = tbProdukteZahl3.Text;
                einstellung.ProduktZahl4 = tbProdukteZahl4.Text;
                einstellung.ProduktZahl5 = tbProdukteZahl5.Text;
                einstellung.KundenFeld1 = tbKundenFeld1.Text;
                einstellung.KundenFeld2 = tbKundenFeld2.Text;
                einstellung.KundenFeld3 = tbKundenFeld3.Text;
                einstellung.KundenFeld4 = tbKundenFeld4.Text;
                einstellung.KundenFeld5 = tbKundenFeld5.Text;
                einstellung.KundeZahl1 = tbKundenZahl1.Text;
                einstellung.KundeZahl2 = tbKundenZahl2.Text;
                einstellung.KundeZahl3 = tbKundenZahl3.Text;
                einstellung.KundeZahl4 = tbKundenZahl4.Text;
                einstellung.KundeZahl5 = tbKundenZahl5.Text;
                einstellung.DokumenteFeld1 = tbDokumentFeld1.Text;
                einstellung.DokumenteFeld2 = tbDokumentFeld2.Text;
                einstellung.DokumenteFeld3 = tbDokumentFeld3.Text;
                einstellung.DokumenteFeld4 = tbDokumentFeld4.Text;
                einstellung.DokumenteFeld5 = tbDokumentFeld5.Text;
                einstellung.DokumentZahl1 = tbDokumentZahl1.Text;
                einstellung.DokumentZahl2 = tbDokumentZahl2.Text;
                einstellung.DokumentZahl3 = tbDokumentZahl3.Text;
                einstellung.DokumentZahl4 = tbDokumentZahl4.Text;
                einstellung.DokumentZahl5 = tbDokumentZahl5.Text;
                // The database version text lives in the DokTexte row matched by type 99 and this
                // name. It is updated only if that row already exists; none is created.
                DokText lDokText = lDalContainer.DokTexte.Where(x => x.DokumentTyp == (int)DokumentTyp.NotForPrint && x.Name == "UpdateDBVersion").FirstOrDefault();
                if (lDokText != null)
                {
                    lDokText.Text = tbDatenbankVersion.Text;
                }
                einstellung.UsesLagerDefault = chkLager.IsChecked ?? false;
                einstellung.BestandDefault = Common.GetDecimal(tbBestandDefault.DisplayText);
                einstellung.MaximalbestandDefault = Common.GetDecimal(tbMaximalbestand.DisplayText);
                einstellung.MinimalbestandDefault = Common.GetDecimal(tbMinimalbestand.DisplayText);
                einstellung.LagerAngebot = ckAngebot.IsChecked ?? false;
                einstellung.LagerRechnung = ckRechnung.IsChecked ?? false;
                einstellung.LagerAuftrag = ckAuftrag.IsChecked ?? false;
                einstellung.LagerGutschrift = ckGutschrift.IsChecked ?? false;
                einstellung.LagerLieferschein = ckLieferschein.IsChecked ?? false;
                // Decimal places for prices and quantities are parsed from the combo text, so the
                // combos must hold integer entries.
                einstellung.Nachkommastellen = Convert.ToInt32(cbNachkommastellen.Text);
                einstellung.MengeNachkommastellen = Convert.ToInt32(cbMengeNachkommastellen.Text);

                // A single SaveChanges call writes the settings row and the version text together.
                lDalContainer.SaveChanges();
            }

            // Each account plan is typed one entry per line and stored semicolon-separated. For
            // example, "4400\r\n4410" becomes "4400;4410". Only Environment.NewLine is replaced,
            // so a lone "\n" stays in the stored text.
            EinstellungCache.KontenplanAusgaben = tbKontenplanAusgaben.Text.Replace(Environment.NewLine, ";");
            EinstellungCache.KontenplanAnfangBuchungen = tbKontenplanBuchungen.Text.Replace(Environment.NewLine, ";");
            EinstellungCache.KontenplanZahlungsmittel = tbKontenplaZahlungsmittel.Text.Replace(Environment.NewLine, ";");
            EinstellungCache.KontenplanErtragskonto = tbKontenplanErtrag.Text.Replace(Environment.NewLine, ";");
            EinstellungCache.KontenplanSonstigeErtragskonto = tbKontenplanSonstigerErtrag.Text.Replace(Environment.NewLine, ";");
            EinstellungCache.KontenplanOffeneForderung = tbKontenplanOffeneForderung.Text.Replace(Environment.NewLine, ";");
            EinstellungCache.KontenplanGutschrift = tbKontenplanGutschriften.Text.Replace(Environment.NewLine, ";");
            EinstellungCache.KontenplanVerbindlichkeitGutschrift = tbKontenplanVerbindlichkeitenGutschrift.Text.Replace(Environment.NewLine, ";");
            EinstellungCache.KontenplanGebühr = tbKontenplanGebühren.Text.Replace(Environment.NewLine, ";");
            EinstellungCache.KontenplanPrivat = tbKontenplanPrivat.Text.Replace(Environment.NewLine, ";");
            EinstellungCache.KontenplanVorsteuer = tbKontenplanVorsteuer.Text.Replace(Environment.NewLine, ";");
            EinstellungCache.KontenplanUmsatzsteuer = tbKontenplanUmsatzsteuer.Text.Replace(Environment.NewLine, ";");
            EinstellungCache.BestellungNummer = Convert.ToInt32(tbBestellungnummer.Text);
            EinstellungCache.BestellungNameVorlage = tbBestellungtext.Text;
            EinstellungCache.VertragsNummer = Convert.ToInt32(tbVertragnummer.Text);
            EinstellungCache.VertragsNameVorlage = tbVertragtext.Text;
            EinstellungCache.UStBefreiungText = tbUStBefreiungText.Text;
            EinstellungCache.LeistungsdatumText = tbLeistungsdatumText.Text;
            // Save persists the cache values set above, including the two template paths. Refresh
            // runs only after both the database and the cache writes are done.
            EinstellungCache.Save();
            EinstellungCache.Refresh();
            Helpers.RefreshCulture();

            // Only the four document text editors are rebound here; the reminder editors are not.
            rtfHaupttext.RefreshBindings();
            rtfKopftext.RefreshBindings();
            rtfExtratext.RefreshBindings();
            rtfSchlusstext.RefreshBindings();
        }
    }
}
