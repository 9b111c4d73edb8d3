/*
 * Loads printable .repx templates, opens them in the DevExpress end-user designer, and fills a
 * loaded report with settings, document data and export details. For a document type,
 * ReadReport(DokumentTyp) looks up the configured template path in EinstellungCache and passes it
 * to ReadReport(path, name). That method loads the file, falls back to a RechnungReport when
 * loading fails, stores the path in Tag, derives Name from the file name, and lets report classes
 * that implement IReport or IReportSetData prepare themselves. Both LoadReportDesigner overloads
 * hand Tag to the designer as its file name, so saving writes back to the same path.
 * SetReportData, SetParameters and SetReportName all work on a report that is already loaded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.Reports.DataSources;


namespace EasyFirma.Reports
{
    /// <summary>
    /// Helfer für die Viewerreports
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true)]
    internal class ReportHelper
    {
        /// <summary>
        /// Prefix of template file names; GetDokumentReports() combines it into the default search
        /// filter "Report-*.repx".
        /// </summary>
        public const string ReportPreFix = "Report-";

        /// <summary>
        /// Lädt den Reportdesigner für die Dokumente abhängig vom gewählten Typ.
        /// </summary>
        /// <param name="pDokumentTyp">Der Dokumenttyp</param>
        /// <param name="pDataSouce">Optionales Datenobjekt für die DataSource</param>
        public static void LoadReportDesigner(DokumentTyp pDokumentTyp, object pDataSouce = null)
        {
            // The previous override cursor is saved so the finally block can restore it, even when
            // the designer throws.
            Cursor lSavedCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                using (var lXrDesignForm = new XRDesignForm())
                {
                    XRDesignMdiController lDesignMdiController = lXrDesignForm.DesignMdiController;
                    // The service is added to the controller before any report is opened in it.
                    lDesignMdiController.AddService(typeof(ReportTypeService), new ReportService());

                    var lXtraReport = ReadReport(pDokumentTyp);
                    // Replaces the display name from ReadReport with the enum member's name, e.g.
                    // DokumentTyp.Rechnung gives "Rechnung".
                    lXtraReport.DisplayName = Enum.GetName(typeof(DokumentTyp), pDokumentTyp);

                    // Without caller data, a ReportDokumentDataSource is bound so the designer's
                    // field list still has a schema to show.
                    if (pDataSouce != null)
                    {
                        lXtraReport.DataSource = pDataSouce;
                    }
                    else
                    {
                        lXtraReport.DataSource = new ReportDokumentDataSource();
                    }

                    lDesignMdiController.OpenReport(lXtraReport);

                    // Tag holds the template path set by ReadReport; giving it to the design panel
                    // lets Save write back to that file.
                    if (lXtraReport.Tag != null)
                    {
                        lXrDesignForm.ActiveDesignPanel.FileName = lXtraReport.Tag.ToNullString();
                    }
                    // The field list panel is opened so data fields are visible as soon as the
                    // designer appears.
                    lXrDesignForm.DesignDockManager[DesignDockPanelType.FieldList].Show();

                    // Blocks until the designer closes; the form is disposed and the cursor
                    // restored only after that.
                    lXrDesignForm.ShowDialog();
                }
            }
            catch (Exception lException)
            {
                // Errors are handled here and not rethrown, so the caller always continues after
                // the designer call.
                Common.HandleException(lException, true, true);
            }
            finally
            {
                Mouse.OverrideCursor = lSavedCursor;
            }
        }

        /// <summary>
        /// Lädt denDesigner für die Designvorlagen
        /// </summary>
        /// <param name="pFilePath">Path der Designvorlage auf Festplatte</param>
        /// <param name="pDisplayName">Name der im Designer angezeigt werden soll</param>
        /// <param name="pDataSouce">Optionales Datenobjekt für die DataSource</param>
        /// <param name="pReport"></param>
        public static void LoadReportDesigner(String pFilePath, String pDisplayName, object pDataSouce,
            XtraReport pReport = null)
        {
            Cursor lSavedCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                using (var lXrDesignForm = new XRDesignForm())
                {
                    XRDesignMdiController lDesignMdiController = lXrDesignForm.DesignMdiController;
                    lDesignMdiController.AddService(typeof(ReportTypeService), new ReportService());

                    XtraReport lXtraReport;

                    // A report passed in is used as it is: pDataSouce is then ignored and no file
                    // is read.
                    if (pReport == null)
                    {
                        lXtraReport = ReadReport(pFilePath, pDisplayName);
                        // The data source assignment has its own try, so a failing data source is
                        // only handled and the designer still opens.
                        try
                        {
                            lXtraReport.DataSource = pDataSouce;
                        }
                        catch (Exception lException)
                        {
                            Common.HandleException(lException, false, true);
                        }
                    }
                    else
                    {
                        lXtraReport = pReport;
                    }

                    // Name and DisplayName both take pDisplayName, replacing the name ReadReport
                    // derived from the file.
                    lXtraReport.Name = pDisplayName;
                    lXtraReport.DisplayName = pDisplayName;

                    lDesignMdiController.OpenReport(lXtraReport);

                    // Reports from ReadReport normally carry their path in Tag; a report without a
                    // Tag opens without a file name.
                    if (lXtraReport.Tag != null)
                    {
                        lXrDesignForm.ActiveDesignPanel.FileName = lXtraReport.Tag.ToNullString();
                    }
                    lXrDesignForm.DesignDockManager[DesignDockPanelType.FieldList].Show();

                    lXrDesignForm.ShowDialog();
                }
            }
            catch (FileNotFoundException lFileNotFoundException)
            {
                Common.HandleException(lFileNotFoundException, true, false);
                Common.ShowExcpeptionMessageBox(lFileNotFoundException);
            }
            catch (Exception lException)
            {
                Common.HandleException(lException, true, true);
            }
            finally
            {
                Mouse.OverrideCursor = lSavedCursor;
            }
        }

        /// <summary>
        /// Liest die Einstellungsobjekte pro Dokumenttyp zu einem Report
        /// </summary>
        /// <param name="pDokumentTyp">Dokumenttyp</param>
        /// <returns></returns>
        public static XtraReport ReadReport(DokumentTyp pDokumentTyp)
        {
            // The enum text only names the template in ReadReport's error message;
            // LoadReportDesigner sets its own DisplayName afterwards.
            String lDisplayName = pDokumentTyp.ToNullString();

            // Stays empty for document types that have no case below.
            String lComboVorlagenPath = String.Empty;

            switch (pDokumentTyp)
            {
                case DokumentTyp.Angebot:
                    
                    // A setting that contains ':' (for example "C:\Vorlagen\Angebot.repx") is
                    // taken as a full path. Any other value is resolved through GetVorlagenPath.
                    // The cases below repeat this rule for each document type.
                    if (IstExtraReport(EinstellungCache.Aktuelle.AngebotVorlagePfad))
                    {
                        lComboVorlagenPath = EinstellungCache.Aktuelle.AngebotVorlagePfad;
                    }
                    else
                    {
                        lComboVorlagenPath = EinstellungCache.Aktuelle.AngebotVorlagePfad.GetVorlagenPath();
                    }
                    break;
                case DokumentTyp.Rechnung:
                    if (IstExtraReport(EinstellungCache.Aktuelle.RechnungVorlagePfad))
                    {
                        lComboVorlagenPath = EinstellungCache.Aktuelle.RechnungVorlagePfad;
                    }
                    else
                    {
                        lComboVorlagenPath = EinstellungCache.Aktuelle.RechnungVorlagePfad.GetVorlagenPath();
                    }
                    break;
                case DokumentTyp.Auftragsbestätigung:

                    if (IstExtraReport(EinstellungCache.Aktuelle.AuftragVorlagePfad))
                    {
                        lComboVorlagenPath = EinstellungCache.Aktuelle.AuftragVorlagePfad;
                    }
                    else
                    {
                        lComboVorlagenPath = EinstellungCache.Aktuelle.AuftragVorlagePfad.GetVorlagenPath();
                    }
                    break;
                case DokumentTyp.Lieferschein:
                    if (IstExtraReport(EinstellungCache.Aktuelle.LieferscheinVorlagePfad))
                    {
                        lComboVorlagenPath = EinstellungCache.Aktuelle.LieferscheinVorlagePfad;
                    }
                    else
                    {
                        lComboVorlagenPath = EinstellungCache.Aktuelle.LieferscheinVorlagePfad.GetVorlagenPath();
                    }
                    break;
                case DokumentTyp.Gutschrift:
                    if (IstExtraReport(EinstellungCache.Aktuelle.GutschriftVorlagePfad))
                    {
                        lComboVorlagenPath = EinstellungCache.Aktuelle.GutschriftVorlagePfad;
                    }
                    else
                    {
                        lComboVorlagenPath = EinstellungCache.Aktuelle.GutschriftVorlagePfad.GetVorlagenPath();
                    }

                    break;
                case DokumentTyp.Bestellung:
                    // Order templates read a static EinstellungCache property, not
                    // EinstellungCache.Aktuelle.
                    if (IstExtraReport(EinstellungCache.BestellungVorlagePfad))
                    {
                        lComboVorlagenPath = EinstellungCache.BestellungVorlagePfad;
                    }
                    else
                    {
                        lComboVorlagenPath = EinstellungCache.BestellungVorlagePfad.GetVorlagenPath();
                    }
                    break;
                // All three reminder levels share one template, MahnungVorlagePfad.
                case DokumentTyp.Zahlungserinnerung:
                case DokumentTyp.ErsteMahnung:
                case DokumentTyp.LetzteMahnung:
                    if (IstExtraReport(EinstellungCache.MahnungVorlagePfad))
                    {
                        lComboVorlagenPath = EinstellungCache.MahnungVorlagePfad;
                    }
                    else
                    {
                        lComboVorlagenPath = EinstellungCache.MahnungVorlagePfad.GetVorlagenPath();
                    }
                    break;
            }

            // The path is passed on together with the enum text, which is used only if loading
            // fails.
            return ReadReport(lComboVorlagenPath, lDisplayName);
        }

        /// <summary>
        /// Liest ein Reportobejkt 
        /// </summary>
        /// <param name="pFilePath">gibt den Pfad an</param>
        /// <param name="pDisplayName">lDisplay Name des Reports</param>
        /// <returns></returns>
        public static XtraReport ReadReport(String pFilePath, String pDisplayName)
        {
            try
            {
                XtraReport lXtraReport;
                try
                {
                    // Loads the layout from the file; a null result falls back to RechnungReport,
                    // the same as a read error.
                    lXtraReport = XtraReport.FromFile(pFilePath, true);

                    if (lXtraReport == null)
                    {
                        lXtraReport = new RechnungReport();
                    }

                }
                catch (Exception lException)
                {
                    // Tells the user which document type and path failed and that a fallback
                    // template is used, so the caller always gets a usable report.
                    String lTxt = String.Format(
                                      "Die Vorlage für die {0} konnte am Pfad \n\n{1}\n\n nicht richtig gelesen werden.\n\n",
                                      pDisplayName, pFilePath);

                    lTxt +=
                        "Wählen Sie unter Einstellungen - Vorlagen, eine korrekte Vorlage, um das Problem zu beheben und überprüfen Sie die Leserechte am Pfad."
                        + "\n\nDamit Sie weiter arbeiten können wird inzwischen eine Behelfsvorlage verwendet.";

                    Common.HandleException(lException, true, true);

                    System.Windows.Forms.MessageBox.Show(lTxt, @"Fehler beim Lesen der Vorlage!");

                    // The fallback report still goes through the Tag, name and interface steps
                    // below.
                    lXtraReport = new RechnungReport();

                }

                // LoadReportDesigner reads this path back as the designer's file name.
                lXtraReport.Tag = pFilePath;

                // Name setzen für Cache Datenbank
                var lFileName = Path.GetFileName(pFilePath);
                // Example: "C:\Vorlagen\Report-Rechnung.repx" gives "Report-Rechnung.repx", then
                // extension ".repx", then "Report-Rechnung", which is passed through MakePathName.
                // A null path or a file without an extension keeps the name the loaded report
                // already had.
                if (lFileName != null)
                {
                    if (pFilePath != null)
                    {
                        var lExtension = Path.GetExtension(pFilePath);
                        if (!String.IsNullOrEmpty(lExtension))
                        {
                            var lReplace = lFileName.Replace(lExtension, "");
                            var lPathName = lReplace;
                            lXtraReport.Name = Extensions.MakePathName(lPathName);
                        }
                    }
                }

                // Runs last, so custom report classes see the final Tag and Name before they load
                // data.
                CheckInterfaces(lXtraReport);
                return lXtraReport;
            }
            catch (Exception lException)
            {
                // The report returned here has no Tag and no derived name.
                Common.HandleException(lException, true, true);
                Common.ShowExcpeptionMessageBox(lException);
                return new RechnungReport();
            }
        }

        /// <summary>
        /// True when the path contains a colon, e.g. a drive letter as in "D:\Vorlagen\x.repx";
        /// false for null and for plain template names.
        /// </summary>
        private static bool IstExtraReport(string pVorlagePfad)
        {
            if (pVorlagePfad != null && pVorlagePfad.Contains(":"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A report implementing IReport loads its own data source first; one implementing
        /// IReportSetData then receives the current settings. A class implementing both gets both
        /// calls, in that order. Failures are only handled, so the report is still returned.
        /// </summary>
        private static void CheckInterfaces(XtraReport report)
        {
            try
            {
                if (report is IReport)
                {
                    ((IReport)report).LoadDataSource();
                }

                if (report is IReportSetData)
                {
                    ((IReportSetData)report).SetData(EinstellungCache.Aktuelle);
                }
            }
            catch (Exception lException)
            {
                Common.HandleException(lException, true, true);
            }
        }

        /// <summary>
        /// Setzt alle VM-Parameter im Dokumentreport.
        /// </summary>
        internal static void SetParameters(Einstellung pEinstellung, ParameterCollection pParameters)
        {
            // Only parameters the template defines are set; a name that is missing returns null
            // from the indexer and is skipped.
            try
            {
                if (pParameters["Fusszeile"] != null)
                {
                    pParameters["Fusszeile"].Value = pEinstellung.Fusszeile;
                }
                if (pParameters["Kopfzeile"] != null)
                {
                    pParameters["Kopfzeile"].Value = pEinstellung.Kopfzeile;
                }
                if (pParameters["Absender"] != null)
                {
                    pParameters["Absender"].Value = pEinstellung.Absender;
                }
            }
            catch (Exception lException)
            {
                Common.HandleException(lException, true, true);
            }
        }

        /// <summary>
        /// Setzt das Dokument im Report und setzt den Namen für das Anzeigeobekt.
        /// </summary>
        /// <param name="pReport">Der Report in den das Dokument gelaten werden soll.</param>
        public static void SetReportData(Dokument selectedDok, XtraReport pReport)
        {
            try
            {

                // Reports that do not implement IReportSetData get only the export settings below,
                // not the document data.
                if (pReport is IReportSetData)
                {
                    ((IReportSetData)pReport).SetData(EinstellungCache.Aktuelle, selectedDok);
                }
                
                // Subject and title of exported PDFs come from the document's Betreff and Name.
                pReport.ExportOptions.Pdf.DocumentOptions.Subject = selectedDok.Betreff;
                pReport.ExportOptions.Pdf.DocumentOptions.Title = selectedDok.Name;
                // Fixed application name written into every exported PDF.
                pReport.ExportOptions.Pdf.DocumentOptions.Application = "SolmeRel EasyFirma";
                SetReportName(pReport, selectedDok.Name);
                // The preview shows the export options dialog before each export.
                pReport.ExportOptions.PrintPreview.ShowOptionsBeforeExport = true;
                
            }
            catch (Exception lException)
            {
                Common.HandleException(lException, true, true);
            }
        }

        /// <summary>
        /// Setzt den Namen der Vorlage und des Reports
        /// </summary>
        /// <param name="pReport"></param>
        /// <param name="pName"></param>
        public static void SetReportName(XtraReport pReport, string pName)
        {
            try
            {
                // DisplayName copies the result of MakePathName, so both names always match.
                pReport.Name = Extensions.MakePathName(pName);
                pReport.DisplayName = pReport.Name;
            }
            catch (Exception lException)
            {
                Common.HandleException(lException, true, true);
            }
        }

        /// <summary>
        /// Lists only templates that follow the "Report-" naming rule.
        /// </summary>
        public static List<string> GetDokumentReports()
        {
            return GetDokumentReports(ReportPreFix + "*.repx");
        }

        /// <summary>
        /// Several filters may be joined with ';', e.g. "Report-*.repx;Rechnung*.repx", and each is
        /// searched in the template folder. A file matched by more than one filter appears once
        /// because of Distinct, and the result is sorted by name.
        /// </summary>
        public static List<string> GetDokumentReports(string pSearchFilters)
        {
            DirectoryInfo lDir = new DirectoryInfo(Extensions.GetVorlagenPath(""));
            List<FileInfo> lFiles = new List<FileInfo>();
            var lSearchFilters = pSearchFilters.ToNullString();

            foreach(var lFilter in lSearchFilters.Split(';'))
            {
                foreach (var lFile in lDir.EnumerateFiles(lFilter))
                {
                    lFiles.Add(lFile);
                }
            }
            

            var lNames = new List<string>();
            foreach (var lFile in lFiles)
            {
                // Example: "Report-Angebot.repx" becomes "Report-Angebot". Replace is
                // case-sensitive, so a name ending in ".REPX" keeps that ending.
                var lReplace = lFile.Name.Replace(".repx", "");
                lNames.Add(lReplace);
            }

            

            return lNames.Distinct().OrderBy(x => x).ToList();
        }

        /// <summary>
        /// Each date parameter is set only if the template defines it. A null DatumVon is stored as
        /// an empty string; a null DatumBis is stored as null.
        /// </summary>
        public static void SetParameters(XtraReport report, DateTime? pDateVon, DateTime? pDateBis)
        {
            if (report.Parameters["DatumVon"] != null)
            {
                report.Parameters["DatumVon"].Value = pDateVon;
                if (pDateVon == null)
                {
                    report.Parameters["DatumVon"].Value = string.Empty;
                }
            }

            if (report.Parameters["DatumBis"] != null)
            {
                report.Parameters["DatumBis"].Value = pDateBis;
                if (pDateBis == null)
                {
                    report.Parameters["DatumBis"].Value = null;
                }
            }
        }
    }

    /// <summary>
    /// Serializable row type with one printable line item per instance; it holds values only and
    /// computes nothing, so all amounts and totals must be filled in before binding.
    /// </summary>
    [Serializable]
    public class ReportPositionen
    {
        /// <summary>
        /// Index der Liste
        /// </summary>
        public int? Index { get; set; }

        /// <summary>
        /// Positionsnummer
        /// </summary>
        public string PositonIndex { get; set; }

        public string Name { get; set; }

        public string Beschreibung { get; set; }

        public decimal? Menge { get; set; }

        public string Einheit { get; set; }

        public string Kategorie { get; set; }

        /// <summary>
        /// Not nullable, so a position without a category has index 0.
        /// </summary>
        public int KategorieIndex { get; set; }

        public string SubKategorie { get; set; }

        public Decimal? Preis { get; set; }

        public decimal? Einzelpreis { get; set; }

        public decimal? NettoPreis { get; set; }

        public decimal? BruttoPreis { get; set; }

        public decimal? NettoBetrag { get; set; }

        public decimal? RabattProzent { get; set; }

        public decimal? RabattBetrag { get; set; }

        public decimal? MwStBetrag { get; set; }

        public decimal? MwStProzent { get; set; }

        public decimal? BruttoBetrag { get; set; }

        public decimal? GesamtNettoBetrag { get; set; }

        public decimal? GesamtRabattBetrag { get; set; }

        public decimal? GesamtRabattBetragNetto { get; set; }

        public decimal? GesamtRabattBetragBrutto { get; set; }

        public decimal? GesamtMwStBetrag { get; set; }

        public decimal? GesamtBruttoBetrag { get; set; }

        public decimal? GesamtBetrag { get; set; }

        public string Feld1 { get; set; }

        public string Feld2 { get; set; }

        public string Feld3 { get; set; }

        public string Feld4 { get; set; }

        public string Feld5 { get; set; }

        public decimal? Zahl1 { get; set; }

        public decimal? Zahl2 { get; set; }

        public decimal? Zahl3 { get; set; }

        public decimal? Zahl4 { get; set; }

        public decimal? Zahl5 { get; set; }

        /// <summary>
        /// Holds an image for the position as a GDI+ Bitmap.
        /// </summary>
        public Bitmap Bild { get; set; }

        public string Artikelnummer { get; set; }

        public string Barcode { get; set; }

        public Guid? ProduktId { get; set; }
    }

}
