/*
 * Runs the document screen's menu actions: printing, emailing and saving the selected documents as
 * PDF, writing electronic invoices and an outgoing-invoice ledger, importing paid invoices from
 * CSV, bulk row selection and removing sales tax. Most actions follow one path: GetSelectedItems
 * supplies the chosen rows, each row is loaded in its own DalContainer, turned into a one-item
 * ReportDokumentDataSource, rendered into a report, and a history entry is written. The id of the
 * current row is read before the loop and passed to DataBind afterwards, so the grid reloads with
 * the same row current. Batch printing relies on two StartPrint handlers that share prnSettings,
 * so the first dialog's choices carry over to later documents. Each action catches its own errors
 * and passes them to HandleException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.XtraReports.UI;
using EasyFirma.Dal;
using EasyFirma.Import.Providers;
using EasyFirma.Konfig;
using EasyFirma.Reports;
using EasyFirma.Reports.DataSources;
using EasyFirma.UserControls.ViewItems;
using EasyFirma.ElRechnung;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Grid;
using Brushes = System.Windows.Media.Brushes;
using MessageBox = System.Windows.MessageBox;

namespace EasyFirma.UserControls
{
    public partial class DokumenteUserControl : UserControl, INotifyPropertyChanged
    {
        #region Email

        /// <summary>
        /// Uses the report template chosen for the preview, not the one for the current document
        /// type, and on failure also shows a message box.
        /// </summary>
        private void SendMailClickVorschau(object pSender, RoutedEventArgs pE)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            try
            {
                // The template is read from the path that belongs to the current preview report
                // name.
                var report = ReportHelper.ReadReport(CurrentVorschauReportName.GetVorlagenPath(), CurrentVorschauReportName);
                GenerateAndSendEmail(report);
            }
            catch (Exception ex)
            {
                ex.HandleException();
                ex.ShowExcpeptionMessageBox();
            }
        }

        /// <summary>
        /// Builds one mail message for all selected documents: each is rendered to a PDF
        /// attachment, its subject is appended and its customers' addresses are collected. pText is
        /// an optional body template whose placeholders are filled from the customer, totals and
        /// dunning data.
        /// </summary>
        private void GenerateAndSendEmail(XtraReport pReport, string pText = null)
        {
            try
            {
                // Subject and body start empty and are built up in the loop below.
                var mapiMailMessage = new MapiMailMessage(string.Empty, string.Empty);
                var recipients = new List<string>();
                var dokumentViewItems = GetSelectedItems();
                // An empty selection returns before the wait cursor is set, so the finally block
                // has nothing to undo.
                if (dokumentViewItems == null || dokumentViewItems.Count <= 0)
                    return;
                // Kept so the grid can be rebound with this row current after the history entries
                // change the data.
                var id = GetCurrentDokumentViewItem().Id;
                Mouse.OverrideCursor = Cursors.Wait;
                foreach (var dokumentViewItem in dokumentViewItems)
                {
                    using (var dal = new DalContainer())
                    {
                        var dokument = dokumentViewItem.GetDokument(dal);
                        var reportDokument = dokument.GenerateReportDokument(true, EinstellungCache.ProduktListe);
                        var dataSource = new ReportDokumentDataSource
                        {
                            reportDokument
                        };
                        pReport.DataSource = dataSource;
                        pReport.CreateDocument();
                        ReportHelper.SetReportData(dokument, pReport);
                        DokumentDal.WriteHistorie(dal, dokument, "E-Mail");
                        // The PDF goes to the work path under the report's name and is attached
                        // from there; the file stays on disk for the mail client to read.
                        var file = (pReport.Name + ".pdf").GetWorkPath();
                        pReport.ExportToPdf(file);
                        mapiMailMessage.Files.Add(file);
                        // Each subject is followed by a comma, and the trailing one is cut after
                        // the loop, so subjects "A" and "B" give "A,B".
                        mapiMailMessage.Subject += dokument.Betreff + ",";
                        // Both customer addresses are added only when not blank and not yet
                        // listed, so two documents for one customer give a single recipient.
                        if (dokument.Kunden != null && !recipients.Contains(dokument.Kunden.Email) &&
                            !string.IsNullOrWhiteSpace(dokument.Kunden.Email))
                            recipients.Add(dokument.Kunden.Email);
                        if (dokument.Kunden != null && !recipients.Contains(dokument.Kunden.Email2) &&
                            !string.IsNullOrWhiteSpace(dokument.Kunden.Email2))
                            recipients.Add(dokument.Kunden.Email2);
                        // This assigns rather than appends, so the greeting replaces whatever body
                        // was built for earlier documents.
                        if (EinstellungCache.MailPersoenlicheAnrede)
                            mapiMailMessage.Body = reportDokument.Kunde.PersönlicheAnrede + "\n\n";
                        if (pText != null)
                        {
                            var text = PerformForMahnungen(pText, dokumentViewItem, dal, mapiMailMessage);
                            text = text.ReplaceText(new object[] {reportDokument.Kunde, reportDokument.Summen, reportDokument.Mahnung});
                            mapiMailMessage.Body += text;
                        }
                    }
                }
                // Rebinding shows the new "E-Mail" history entries while keeping the row read
                // before the loop selected.
                DataBind(false, id);
                recipients.ForEach(email => mapiMailMessage.Recipients.Add(email));
                // Drops the final comma added after the last subject.
                mapiMailMessage.Subject = mapiMailMessage.Subject.Remove(mapiMailMessage.Subject.Length - 1);
                mapiMailMessage.ShowDialog();
            }
            catch (Exception ex)
            {
                ex.HandleException();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// For dunning letters, also attaches the document they refer to, rendered with the
        /// template of the dunning level, and fills the text placeholders from that referred
        /// document; for other types the text comes back unchanged.
        /// </summary>
        private string PerformForMahnungen(string pText, DokumentViewItem pItem, DalContainer pDal,
            MapiMailMessage pMessage)
        {
            // Typ is compared as an int, so only the three dunning levels enter this branch.
            if (pItem.Typ == (int) DokumentTyp.Zahlungserinnerung || pItem.Typ == (int) DokumentTyp.ErsteMahnung ||
                pItem.Typ == (int) DokumentTyp.LetzteMahnung)
            {
                // The dunning item's Referenz holds the Name of the document it reminds about; if
                // none matches, nothing is attached and the text stays as it was.
                var dokument = pDal.Dokumente.FirstOrDefault(x => x.Name == pItem.Referenz);
                if (dokument != null)
                {
                    pText = pText.ReplaceText(dokument);
                    // The template is chosen by the dunning item's type, while the data comes from
                    // the referred document.
                    var report = ReportHelper.ReadReport((DokumentTyp) pItem.Typ.Value);
                    var reportDokument = dokument.GenerateReportDokument(true, EinstellungCache.ProduktListe, _kundenListe, _positonenListe);
                    report.DataSource = new ReportDokumentDataSource
                    {
                        reportDokument
                    };
                    ReportHelper.SetReportData(dokument, report);
                    var path = (report.Name + ".pdf").GetWorkPath();
                    report.ExportToPdf(path);
                    pMessage.Files.Add(path);
                }
            }
            return pText;
        }

        #endregion

        /// <summary>
        /// Prints each selected document with the template of the current document type; only the
        /// first one shows a print dialog and the rest print straight away with the same settings.
        /// </summary>
        private void MiDruckenClick(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            try
            {
                var items = GetSelectedItems();
                if (items == null || items.Count <= 0)
                    return;
                var id = GetCurrentDokumentViewItem().Id;
                Mouse.OverrideCursor = Cursors.Wait;
                // One report object is reused for every document; its data source is swapped and
                // CreateDocument rebuilds the pages before each print.
                var report = ReportHelper.ReadReport(currentDokumentTyp);
                prnSettings = null;
                for (var i = 0; i < GetSelectedItems().Count; i++)
                {
                    if (i > 0 && prnSettings == null)
                        break;
                    var dokumentViewItem = GetSelectedItems()[i];
                    using (var dal = new DalContainer())
                    {
                        var dokument = dokumentViewItem.GetDokument(dal);
                        var dataSource = new ReportDokumentDataSource
                        {
                            dokument.GenerateReportDokument(true, EinstellungCache.ProduktListe)
                        };
                        report.DataSource = dataSource;
                        report.CreateDocument();
                        ReportHelper.SetReportData(dokument, report);
                        DokumentDal.WriteHistorie(dal, dokument, "Druck");

                        DataBind(false, id);
                        // The first pass must run the dialog so StartPrint1 fills prnSettings
                        // before StartPrintRest reads them on the later passes.
                        if (i == 0)
                        {
                            var printTool = new ReportPrintTool(report);
                            printTool.PrintingSystem.StartPrint += StartPrint1;
                            printTool.PrintDialog();
                        }
                        else
                        {
                            // Prints without a dialog; StartPrintRest copies in the settings
                            // chosen for the first document.
                            var printTool = new ReportPrintTool(report);
                            printTool.PrintingSystem.StartPrint += StartPrintRest;
                            printTool.Print();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.HandleException();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Saves the selected documents as PDF: one document goes to a file picked in a save
        /// dialog, several go to a chosen folder, each under its report name. Each PDF carries the
        /// ebInterface data of its row in the document's Keywords metadata.
        /// </summary>
        private void MiExportPdfClick(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            try
            {
                var items = GetSelectedItems();
                if (items == null || items.Count <= 0)
                    return;
                var id = GetCurrentDokumentViewItem().Id;

                string path;
                // For a single document the save dialog is prefilled with the name the report gets
                // for that item.
                if (items.Count == 1)
                {
                    var report = ReportHelper.ReadReport(currentDokumentTyp);
                    ReportHelper.SetReportName(report, items[0].Name);
                    saveFileDialog.FileName = report.Name + ".pdf";
                    if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return;
                    path = Path.GetDirectoryName(saveFileDialog.FileName);
                }
                else
                {
                    // With several documents only a folder is asked for; file names come from each
                    // report's name in the loop below.
                    var folderDialog = new System.Windows.Forms.FolderBrowserDialog {Description = @"Bitte wählen Sie ein Verzeichnis."};
                    if (folderDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return;
                    path = folderDialog.SelectedPath;
                    try
                    {
                        // Opens the chosen folder straight away; a failure here is only logged and
                        // the export goes on.
                        Process.Start(path);
                    }
                    catch (Exception ex)
                    {
                        ex.HandleException(false);
                    }
                }

                Mouse.OverrideCursor = Cursors.Wait;
                var pdfReport = ReportHelper.ReadReport(currentDokumentTyp);
                foreach (var dokumentViewItem in items)
                {
                    using (var dal = new DalContainer())
                    {
                        var dokument = dokumentViewItem.GetDokument(dal);
                        var dataSource = new ReportDokumentDataSource
                        {
                            dokument.GenerateReportDokument(true, EinstellungCache.ProduktListe)
                        };
                        pdfReport.DataSource = dataSource;
                        pdfReport.CreateDocument();
                        ReportHelper.SetReportData(dokument, pdfReport);
                        if (path != null)
                        {
                            string pdfPath;
                            if (items.Count == 1)
                                pdfPath = saveFileDialog.FileName;
                            else
                                pdfPath = Path.Combine(path, pdfReport.Name + ".pdf");
                            // The electronic invoice string for this row is placed in the PDF
                            // Keywords before export, so each file has its own data.
                            pdfReport.ExportOptions.Pdf.DocumentOptions.Keywords = EbInterfaceV40Helper.MakeEbInterfaceString(dokumentViewItem);
                            pdfReport.ExportToPdf(pdfPath);
                        }
                        DokumentDal.WriteHistorie(dal, dokument, "Pfd");
                    }
                }

                DataBind(false, id);
                try
                {
                    // Opens the single exported file or the target folder; as above, a failure to
                    // open is logged and does not undo the export.
                    if (items.Count == 1)
                        Process.Start(saveFileDialog.FileName);
                    else
                    {
                        if (path != null)
                            Process.Start(path);
                    }
                }
                catch (Exception ex)
                {
                    ex.HandleException(false);
                }
            }
            catch (Exception ex)
            {
                ex.HandleException();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Writes ebInterface XML: with several rows selected, one file per row into a chosen
        /// folder; otherwise the current row to a file picked in a dialog.
        /// </summary>
        private void MiEbInterfaceClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var items = GetSelectedItems();
                // With one or no selected row the current row is used instead, so the export works
                // without ticking any row.
                if (items.Count > 1)
                {
                    if (_EbInterfaceFolderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return;
                    Mouse.OverrideCursor = Cursors.Wait;
                    foreach (var dokumentViewItem in items)
                    {
                        // File names come from each row's Name passed through MakePathName, so
                        // rows with equal names share one target file.
                        var fileName = _EbInterfaceFolderBrowserDialog.SelectedPath + "\\" +
                                       dokumentViewItem.Name.MakePathName() + ".xml";
                        EbInterfaceV40Helper.WriteEbInterface(dokumentViewItem, fileName);
                    }
                }
                else
                {
                    var dokumentViewItem = GetCurrentDokumentViewItem();
                    if (dokumentViewItem == null)
                        return;
                    _EbInterfaceFileDialog.FileName = dokumentViewItem.Name.MakePathName() + ".xml";
                    if (_EbInterfaceFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return;
                    Mouse.OverrideCursor = Cursors.Wait;
                    EbInterfaceV40Helper.WriteEbInterface(dokumentViewItem, _EbInterfaceFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                ex.HandleException();
                ex.ShowExcpeptionMessageBox();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Writes the selected rows to a CSV outgoing-invoice ledger through
        /// DatevRechnungsausgangsbuch and then opens the folder of the file.
        /// </summary>
        private void MiExportDatevClick(object sender, RoutedEventArgs e)
        {
            // The earlier cursor is kept and restored in finally, unlike the other actions, which
            // reset it to null.
            var cursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                var items = GetSelectedItems();
                var dialog = new System.Windows.Forms.SaveFileDialog
                {
                    Title = "Bitte wählen Sie den Namen",
                    Filter = @"*.csv|*.csv|*.*|*.*",
                    FileName = ZipHelper.GetFileNameDate("Rechnungsausgangsbuch") + ".csv"
                };
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                // Receives the selected rows as they are, including an empty selection.
                DatevRechnungsausgangsbuch.WriteToFile(dialog.FileName, items);
                var directory = Path.GetDirectoryName(dialog.FileName);
                if (directory != null)
                    Process.Start(directory);
            }
            catch (Exception ex)
            {
                ex.HandleException();
                ex.ShowExcpeptionMessageBox();
            }
            finally
            {
                Mouse.OverrideCursor = cursor;
            }
        }

        /// <summary>
        /// Imports paid invoices from a semicolon-separated file: each data row becomes a new
        /// invoice with status Bezahlt and a single position, and all of them are saved together.
        /// </summary>
        private void MiImportRechnungCsv_OnClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                if (_ImportRechnungCsvFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                Mouse.OverrideCursor = Cursors.Wait;
                // Columns are read by position, so the file's column order must match the indexes
                // used below.
                var dataTable = DelimitedTextReader.ReadFile(_ImportRechnungCsvFileDialog.FileName, ";");

                using (var dal = new DalContainer())
                {
                    // Columns 11, 13 and 14 are not read; 0 to 8 fill the document and 9, 10, 12
                    // and 15 fill its position.
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        // Each row gets a freshly generated invoice, so importing the same file
                        // twice creates duplicates.
                        var dokument = DokumentDal.Generate(true, DokumentTyp.Rechnung);
                        dal.Dokumente.Attach(dokument);
                        dokument.Nummer = dataRow[0].GetInteger();
                        dokument.Status = (int) DokumentStatus.Bezahlt;
                        dokument.Datum = dataRow[1].GetDate();
                        dokument.Feld1 = dataRow[2].ToNullString();
                        dokument.Anrede = dataRow[3].ToNullString();
                        dokument.Nachname = dataRow[4].ToNullString();
                        dokument.AdrStrasse = dataRow[5].ToNullString();
                        dokument.AdrOrt = dataRow[6].ToNullString();
                        dokument.AdrPlz = dataRow[7].ToNullString();
                        dokument.Feld2 = dataRow[8].ToNullString();
                        // The position is tied to the new document's ID and numbered 1, since
                        // every imported invoice has exactly one position.
                        var position = Position.CreatePosition(Guid.NewGuid(), 1, dokument.ID);
                        position.Name = dataRow[9].ToNullString();
                        // The file holds percent values, so 19 becomes 0.19 here.
                        position.Ustprozent = dataRow[10].GetDecimal() / 100;
                        position.Brutto = dataRow[12].GetDecimal();
                        position.IstPreisBrutto = true;
                        position.Menge = dataRow[15].GetInteger();
                        position.RenewPreise();
                        dokument.Positionen.Add(position);
                        dokument.Calc();
                    }
                    // Saved once after all rows, so a row that throws while being read means none
                    // of the file is stored.
                    dal.SaveChanges();
                }
                DataBind(true);
            }
            catch (Exception ex)
            {
                ex.HandleException();
                ex.ShowExcpeptionMessageBox();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Opens a print preview of the grid itself, on A4 landscape, with the control's window as
        /// owner; with no window, nothing is shown.
        /// </summary>
        private void MiDruckenGridClick(object pSender, RoutedEventArgs pE)
        {
            var printableControlLink = new PrintableControlLink(mainDataGrid.View)
            {
                PaperKind = PaperKind.A4,
                Landscape = true
            };
            // Stored in the shared static field, replacing any link from an earlier preview.
            _printableControlLink = printableControlLink;
            try
            {
                var window = Window.GetWindow(this);
                if (window != null)
                    _printableControlLink.ShowPrintPreviewDialog(window);
            }
            catch (Exception ex)
            {
                ex.HandleException();
                ex.ShowExcpeptionMessageBox();
            }
        }

        /// <summary>
        /// Captures the settings from the first document's print dialog for the later documents of
        /// the same batch.
        /// </summary>
        private void StartPrint1(object sender, DevExpress.XtraPrinting.PrintDocumentEventArgs e)
        {
            prnSettings = e.PrintDocument.PrinterSettings;
        }

        /// <summary>
        /// Applies the first document's settings to this print job but keeps this job's own ToPage,
        /// so a page range picked for the first document does not cut off later ones.
        /// </summary>
        private void StartPrintRest(object sender, DevExpress.XtraPrinting.PrintDocumentEventArgs e)
        {
            var toPage = e.PrintDocument.PrinterSettings.ToPage;
            e.PrintDocument.PrinterSettings = prnSettings;
            e.PrintDocument.PrinterSettings.ToPage = toPage;
        }

        #region Auswahl

        /// <summary>
        /// Ticks every row that is visible, so rows hidden by a filter or collapsed group keep
        /// their state.
        /// </summary>
        private void MiAuswahlAlleClick(object sender, RoutedEventArgs e)
        {
            try
            {
                for (var index = 0; index < mainDataGrid.VisibleRowCount; ++index)
                {
                    // The loop runs over visible indexes and turns each into a row handle, since
                    // SetCellValue takes the handle.
                    var visibleIndex = mainDataGrid.GetRowHandleByVisibleIndex(index);
                    mainDataGrid.SetCellValue(visibleIndex, "Selected", true);
                }
            }
            catch (Exception ex)
            {
                ex.HandleException();
            }
        }

        private void MiAuswahlKeinesClick(object sender, RoutedEventArgs e)
        {
            try
            {
                for (var index = 0; index < mainDataGrid.VisibleRowCount; ++index)
                {
                    var visibleIndex = mainDataGrid.GetRowHandleByVisibleIndex(index);
                    mainDataGrid.SetCellValue(visibleIndex, "Selected", false);
                }
            }
            catch (Exception ex)
            {
                ex.HandleException();
            }
        }

        /// <summary>
        /// Flips the tick of each visible row, reading the current state by the row's Id through
        /// GetIsSelected.
        /// </summary>
        private void MiAuswahlInverseClick(object sender, RoutedEventArgs e)
        {
            try
            {
                for (var index = 0; index < mainDataGrid.VisibleRowCount; ++index)
                {
                    var visibleIndex = mainDataGrid.GetRowHandleByVisibleIndex(index);
                    // Rows that are not DokumentViewItem are skipped and keep their value.
                    if (mainDataGrid.GetRow(visibleIndex) is DokumentViewItem row)
                        mainDataGrid.SetCellValue(visibleIndex, "Selected", !GetIsSelected(row.Id));
                }
            }
            catch (Exception ex)
            {
                ex.HandleException();
            }
        }

        #endregion

        /// <summary>
        /// Raises LoadControl asking for the start screen, but only when CanLeaveOrClose allows
        /// leaving this screen.
        /// </summary>
        private void NavigateHome()
        {
            if (CanLeaveOrClose(false))
            {
                var routedEventArgs = new ShowEventsArgs
                {
                    ControlType = ControlType.StartControl, RoutedEvent = LoadControl
                };
                RaiseEvent(routedEventArgs);
            }
        }

        /// <summary>
        /// Reacts to the "no sales tax" toggle; checked locks the rate box to 0 percent and, after
        /// the user confirms, removes tax from all positions of the current document; unchecked
        /// unlocks the box.
        /// </summary>
        private void CheckKeineUStChecked(object sender, RoutedEventArgs e)
        {
            if (tbKeineUSt.IsChecked.GetValueOrDefault(false))
            {
                // Picks the entry with 0 percent; if the list has none, FindIndex gives -1 and the
                // box is left with no selection.
                cbUst.SelectedIndex = ((IEnumerable) cbUst.ItemsSource).Cast<MwSt>().ToList().FindIndex(x => x.Prozent == 0);
                cbUst.IsEnabled = false;
                _ZuAbSchlagUSt1 = 0;
                _ZuAbSchlagUSt2 = 0;
                // Keyboard focus on the toggle marks a change by the user; changes from data
                // binding only set the box and the surcharge rates.
                if (tbKeineUSt != null && tbKeineUSt.IsKeyboardFocusWithin)
                {
                    var currentDokumentViewItem = GetCurrentDokumentViewItem();
                    if (currentDokumentViewItem == null)
                        return;
                    // Only asks when some position still has a rate other than 0 or no rate at
                    // all; otherwise there is nothing to remove.
                    if (GetCurrentPositionen().Where(x => x.Ustprozent != 0 || !x.Ustprozent.HasValue).Count() > 0)
                    {
                        var result = MessageBox.Show("Soll auf diesem Dokumente die Umsatzsteuer entfernt werden?",
                            "Keine USt.", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.No)
                        {
                            // The handler is detached while the toggle is reset, so setting it
                            // back to false does not run this method again, and is attached
                            // afterwards; MapDok then keeps the stored surcharge rates.
                            tbKeineUSt.Unchecked -= CheckKeineUStChecked;
                            tbKeineUSt.IsChecked = false;
                            tbKeineUSt.EditValue = false;
                            tbKeineUSt.Unchecked += CheckKeineUStChecked;
                            _ZuAbSchlagUSt1 = _ZuAbSchlagUSt2 = null;
                        }
                        else
                        {
                            // Pending edits are saved first, because a new context loads the
                            // document from the database below.
                            SaveDokument();
                            using (var dalContainer = new DalContainer())
                            {
                                var dokument = dalContainer.Dokumente.FirstOrDefault(x => x.ID == currentDokumentViewItem.Id);
                                if (dokument == null)
                                    return;
                                // Each position loses its tax, so its gross price becomes its net
                                // price, for example 100 net and 119 gross turn into 100 and 100.
                                foreach (var position in dokument.Positionen)
                                {
                                    position.Ustprozent = 0;
                                    position.Brutto = position.Netto;
                                    dokument.ZuAbSchlagUSt1 = 0;
                                    dokument.ZuAbSchlagUSt2 = 0;
                                }
                                // Calc rebuilds the document totals from the changed positions
                                // before saving.
                                dokument.Calc();
                                dalContainer.SaveChanges();
                            }
                            DataBind(true, currentDokumentViewItem.Id);
                            isDirty = false;
                        }
                    }
                }
            }
            else
            {
                // Unticking by the user marks the document as changed; a change from binding does
                // not. MapDok keeps the stored surcharge rates again.
                if (tbKeineUSt != null && tbKeineUSt.IsKeyboardFocusWithin)
                    isDirty = true;
                _ZuAbSchlagUSt1 = _ZuAbSchlagUSt2 = null;
                // The default rate is only restored when no position is selected, so a selected
                // position's rate stays in the box.
                if (positonenLb.SelectedItem == null)
                    cbUst.SelectedIndex = EinstellungCache.StandardMwstIndex;
                cbUst.IsEnabled = true;
            }
        }
    }
}
