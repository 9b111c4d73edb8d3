/*
 * Submits a list of invoice documents one at a time to an e-invoicing SOAP service and saves each
 * returned PDF receipt into a chosen folder. The start button launches a BackgroundWorker whose
 * WorkerDoWork loop calls SendDokument per document, writes a history entry on success and reports
 * progress. WorkerProgressChanged and WorkerRunWorkerCompleted turn those reports into the log,
 * progress bar and button state. Output folder, credentials, endpoint and test flag are read from
 * the shared EinstellungCache, which the settings tab and the exit button refresh or save. Closing
 * the window and opening the settings tab are blocked while the worker is busy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using DevExpress.Xpf.Core;
using EasyFirma.Dal;
using EasyFirma.ElRechnung;
using EasyFirma.ErbUpload_1_2;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.Forms
{
    /// <summary>
    /// Interaktionslogik für ERB_WerbserviceWindow.xaml
    /// </summary>
    public partial class ERB_WerbserviceWindow
    {
        #region _variables

        /// <summary>
        /// The caller's list reference is stored as is, not copied, and is both the grid source and
        /// the sequence the worker iterates.
        /// </summary>
        private List<DokumentViewItem> _dokumenteList;

        /// <summary>
        /// Cancellation is cooperative: WorkerDoWork checks CancellationPending only before each
        /// document, so a running upload always finishes first.
        /// </summary>
        private readonly BackgroundWorker _worker = new BackgroundWorker
        {
            WorkerReportsProgress = true,
            WorkerSupportsCancellation = true
        };

        /// <summary>
        /// One dialog instance is reused, so the last chosen folder stays preselected between calls
        /// to SelectOutputPath.
        /// </summary>
        private readonly System.Windows.Forms.FolderBrowserDialog _WebserviceSaveFileDialog = new System.Windows.Forms.FolderBrowserDialog
        {
            Description = "Bitte wählen Sie den Namen"
        };

        #endregion

        #region ExceptionsClasses

        /// <summary>
        /// Marks a rejection reported by the service as a TypeError answer, so WorkerDoWork can let
        /// the user skip that invoice, while every other exception aborts the whole run.
        /// </summary>
        private class TypeErrorException : Exception
        {
            public TypeErrorException(string pMsg)
                : base(pMsg)
            {
            }
        }

        #endregion


        #region _constructors

        /// <summary>
        /// Handlers are attached once here and must be in place before RunWorkerAsync is ever
        /// called.
        /// </summary>
        public ERB_WerbserviceWindow(List<DokumentViewItem> pDokumenteList, Window pOwner)
        {
            InitializeComponent();
            Owner = pOwner;

            _dokumenteList = pDokumenteList;

            _worker.DoWork += WorkerDoWork;
            _worker.RunWorkerCompleted += WorkerRunWorkerCompleted;
            _worker.ProgressChanged += WorkerProgressChanged;
            
        }
        #endregion

        #region events

        private void ERB_WerbserviceWindow_OnLoaded(object pSender, RoutedEventArgs pE)
        {
            mainDataGrid.ItemsSource = _dokumenteList;
        }

        private void BtnExitClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                // Settings are saved before closing; while the worker runs the exit button is
                // disabled, and even after CancelAsync Window_Closing vetoes Close until the
                // worker is no longer busy.
                EinstellungCache.Save();

                EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Einstellungen);

                if (_worker.IsBusy)
                {
                    _worker.CancelAsync();
                }

                Close();
            }
            catch (Exception e)
            {
                Common.HandleException(e, true, true);
            }
        }

        /// <summary>
        /// The same button starts the run when idle and requests cancellation when busy; its
        /// caption is switched to match.
        /// </summary>
        private void btnRechnungeEinbringen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!_worker.IsBusy)
                {
                    // The folder dialog opens when the settings say to ask each time or the saved
                    // folder no longer exists; if the user cancels and the folder is still
                    // missing, the check below starts nothing.
                    if (EinstellungCache.MandantERBAskForOutputPath ||
                        !Directory.Exists(EinstellungCache.MandantERBOutputPath))
                    {
                        SelectOutputPath();
                    }

                    if (Directory.Exists(EinstellungCache.MandantERBOutputPath))
                    {
                        tbOutputText.Text = string.Empty;

                        btnExit.IsEnabled = false;

                        // The folder is handed over as the worker argument, so the whole run uses
                        // the path captured at start.
                        _worker.RunWorkerAsync(EinstellungCache.MandantERBOutputPath);

                        tbRechnungEinbrigneBtn.Text = "Rechnungseinbringung abbrechen!";
                    }
                }
                else
                {
                    const string wMsg = "Rechnungseinbringung wird abgrochen!";
                    WriteOutputText(wMsg);

                    tbRechnungEinbrigneBtn.Text = wMsg;
                    _worker.CancelAsync();
                }
            }
            catch (Exception ex)
            {
                // Re-enabled here because a failure after it was disabled would otherwise leave
                // the window without a working exit button.
                btnExit.IsEnabled = true;
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// BackgroundWorker raises this through the synchronization context captured by
        /// RunWorkerAsync, here the UI thread, so the controls can be updated directly.
        /// </summary>
        void WorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            tbProgressInfo.Text = e.UserState.ToString();
            pBDownloadStatus.Value = e.ProgressPercentage;

            WriteOutputText(e.UserState.ToNullString());
        }

        /// <summary>
        /// Appends one line stamped with the current time in general date format and scrolls so the
        /// newest entry is visible.
        /// </summary>
        private void WriteOutputText(string pUserState)
        {
            tbOutputText.Text =
                $"{tbOutputText.Text}{DateTime.Now:G}: {pUserState}{Environment.NewLine}";

            tbOutputText.ScrollToEnd();
        }

        /// <summary>
        /// Resets the controls after every run; e.Cancelled is true for user cancellation, a
        /// declined skip and a fatal error alike, while runs with skipped rejected invoices still
        /// count as successful. An exception that escaped the worker (e.Error) ends as cancelled
        /// and is shown.
        /// </summary>
        void WorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                pBDownloadStatus.Value = 100;
                btnExit.IsEnabled = true;
                tbRechnungEinbrigneBtn.Text = "Rechnungseinbringung starten.";

                if (e.Error == null && !e.Cancelled)
                {
                    WriteOutputText("Einbringung erfolgreich beendet.");
                    tbProgressInfo.Text = "Einbringung erfolgreich.";

                    var wRes = MessageBox.Show(
                                   "Einbringung erfolgreich!\n\nWollen Sie den Ordner mit den Empfangsbestätigungen öffnen?",
                                   "Einbringung erfolgreich", MessageBoxButton.YesNo);
                    if (wRes == MessageBoxResult.Yes)
                    {
                        System.Diagnostics.Process.Start(EinstellungCache.MandantERBOutputPath);
                    }
                }
                else
                {
                    tbProgressInfo.Text = "Einbringung abgebrochen.";
                    WriteOutputText("Einbringung abgebrochen.");
                    if (e.Error != null)
                    {
                        Common.HandleException(e.Error, true, true);
                        Common.ShowExcpeptionMessageBox(e.Error);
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
                // Clears any wait cursor left set when the run ended.
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Sends the documents in list order; pos counts processed documents, including skipped
        /// ones, and feeds the percentage shown in the progress bar.
        /// </summary>
        void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // With an empty list the loop never runs and only the start and end messages are
            // reported.
            var counter = _dokumenteList.Count;
            var pos = 1;

            _worker.ReportProgress(1, "Einbringung gestartet!");

            foreach (var item in _dokumenteList)
            {
                if (_worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                try
                {
                    // e.Argument is the output folder passed by RunWorkerAsync.
                    SendDokument(item, e.Argument.ToNullString());
                }
                catch (TypeErrorException ex)
                {
                    var wMsg = $"Fehler bei {item.Name}:\n{ex.Message}";
                    // The percentage is pos relative to counter, scaled by 100, so the bar keeps
                    // moving even for rejected invoices.
                    _worker.ReportProgress((int)(Helpers.Divide(pos, counter, 0) * 100), wMsg);

                    // Yes skips this invoice without a history entry and continues with the next
                    // one; any other answer ends the run as cancelled.
                    var wRes = Common.ShowExcpeptionMessageBoxYesNo(ex);

                    if (wRes != MessageBoxResult.Yes)
                    {
                        _worker.ReportProgress(100, "Einbringung durch Benutzer abgebrochen!");
                        e.Cancel = true;
                        return;
                    }

                    pos++;
                    continue;
                }
                catch (Exception ex)
                {
                    // Anything other than a service rejection (for example a transport or file
                    // error) is treated as fatal and stops the remaining documents.
                    var wMsg = $"Schwerwiegender Fehler bei {item.Name}:\n{ex.Message}";
                    _worker.ReportProgress((int)(Helpers.Divide(pos, counter, 0) * 100), wMsg);

                    Common.ShowExcpeptionMessageBoxNoCursor(ex);

                    e.Cancel = true;
                    _worker.ReportProgress(100, "Einbringung wegen schwerwiegendem Fehler abgebrochen!");
                    return;
                }

                // Reached only when SendDokument returned without throwing, that is, after the
                // receipt PDF was written.
                DokumentDal.WriteHistorie(item.Id, "ERB eingebracht");
                _worker.ReportProgress((int)(Helpers.Divide(pos, counter, 0) * 100), $"{item.Name} wurde übermittelt.");
                pos++;
            }

            _worker.ReportProgress(100, "Einbringung beendet!");
        }
        
        /// <summary>
        /// Builds the invoice object, serializes it to XML bytes, uploads it over a custom SOAP 1.1
        /// HTTPS binding with username credentials, and either saves the returned PDF into the
        /// folder pFileName or throws: TypeErrorException for a TypeError answer, a plain Exception
        /// for any other answer.
        /// </summary>
        private void SendDokument(DokumentViewItem pItem, string pFileName)
        {
            var wInvoice = EbInterfaceV40Helper.MakeEbInterface_Invoice(pItem, false);

            // StreamWriter without an encoding argument writes UTF-8, matching the encoding
            // declared on the DocumentType sent below.
            var wSerializer = new XmlSerializer(typeof(InvoiceType));
            var wMemStream = new MemoryStream();
            TextWriter wWriter = new StreamWriter(wMemStream);
            wSerializer.Serialize(wWriter, wInvoice);

            var wInvoiceBytes = wMemStream.ToArray();

            wWriter.Close();

            // Create WCF-Binding
            var wSec = SecurityBindingElement.CreateUserNameOverTransportBindingElement();
            // Username and password travel in the message security header while HTTPS protects the
            // transport; no timestamp is added to that header.
            wSec.IncludeTimestamp = false;

            var wText = new TextMessageEncodingBindingElement(MessageVersion.Soap11, Encoding.UTF8);
            // Raised from the WCF default of 65536 bytes to 100,000,000 so responses carrying the
            // PDF receipt are accepted.
            var wHttp = new HttpsTransportBindingElement { MaxReceivedMessageSize = 100000000 };

            var wBinding = new CustomBinding(wSec, wText, wHttp);
            var wEndPoint = new EndpointAddress(EinstellungCache.MandanERBWebserviceEndpoint);
            var wClient = new wsuploadClient(wBinding, wEndPoint);
            try
            {
                wClient.ClientCredentials.UserName.UserName = EinstellungCache.MandantERBUsername;
                wClient.ClientCredentials.UserName.Password = EinstellungCache.MandantERBPassword;

                // Removes the first behavior whose type namespace contains "VisualStudio" (one that
                // Visual Studio attaches); without one FirstOrDefault gives null and Remove does nothing.
                var wBehaviors =  wClient.Endpoint.Behaviors.Where(pI => (pI.GetType().Namespace.Contains("VisualStudio")));
                wClient.Endpoint.Behaviors.Remove(wBehaviors.FirstOrDefault());

                // Dokument senden
                var wXmlDocument = new DocumentType { encoding = "UTF-8", Value = wInvoiceBytes };
                // The test flag from the settings is sent with every upload.
                var wSettings = new SettingsType { test = EinstellungCache.MandantERBUseTestflag };

                // An empty attachment array is sent, so only the invoice XML is uploaded.
                var wResult = wClient.uploadDocument(wXmlDocument, new AttachmentType[] { }, wSettings);

                if (wResult.Item is TypeSuccess)
                {
                    // Bei Erfolg
                    var wSuccess = (wResult.Item as TypeSuccess);
                    var wPrintable = wSuccess.PrintableInvoice;
                    var wArray = wPrintable.Value;
                    // The receipt is named after the service's document ID run through
                    // MakePathName, e.g. folder + "\" + that name + ".pdf"; WriteAllBytes
                    // overwrites a file of the same name.
                    var wFileName = (pFileName + "\\" + wSuccess.DocumentID.MakePathName() + ".pdf");


                    File.WriteAllBytes(wFileName, wArray);
                }
                else if (wResult.Item is TypeError)
                {
                    // Bei Fehler
                    var wError = (wResult.Item as TypeError);

                    // The message lists the invoice number, then each reported field and its
                    // message, separated by blank lines, and is shown to the user in WorkerDoWork.
                    var wMsg = "Fehlerhafte Rechnung: " + wInvoice.InvoiceNumber + Environment.NewLine + Environment.NewLine;

                    foreach (var wErrorDetail in wError.ErrorDetails.ErrorDetail)
                    {
                        wMsg += wErrorDetail.Field + Environment.NewLine;
                        wMsg += wErrorDetail.Message + Environment.NewLine + Environment.NewLine;
                    }

                    throw new TypeErrorException(wMsg);
                }
                else
                {
                    throw new Exception("Keine richtige Antwort erhalten!");
                }
                
            }
            finally
            {
                ((IDisposable)wClient)?.Dispose();
            }
        }

        #endregion


        #region General

        /// <summary>
        /// Every tab switch refreshes the settings cache under a wait cursor, so both tabs work
        /// from the refreshed values; the cursor is always reset in finally.
        /// </summary>
        private void DXTabControl_SelectionChanged(object sender, TabControlSelectionChangedEventArgs e)
        {
            try
            {

                Mouse.OverrideCursor = Cursors.Wait;

                EinstellungCache.Refresh();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Index 1 is the settings tab; refusing it while the worker runs keeps the output folder
        /// and service settings unchanged during a run.
        /// </summary>
        private void DXTabControl_SelectionChanging(object sender, TabControlSelectionChangingEventArgs e)
        {
            try
            {
                // ReSharper disable once RedundantCast
                if (_worker.IsBusy && ((TabControlSelectionChangedEventArgs)e).NewSelectedIndex == 1)
                {
                    e.Cancel = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }
        #endregion

        /// <summary>
        /// Persists the cache, including a folder picked with SelectOutputPath, which otherwise is
        /// stored only in memory until exit.
        /// </summary>
        private void BtnSaveClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                EinstellungCache.Save();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private void BtnSelectOutputPathClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                SelectOutputPath();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Preselects the current folder only if it still exists; a confirmed choice is written to
        /// the cache but not saved here.
        /// </summary>
        private void SelectOutputPath()
        {
            if (Directory.Exists(EinstellungCache.MandantERBOutputPath))
            {
                _WebserviceSaveFileDialog.SelectedPath = EinstellungCache.MandantERBOutputPath;
            }

            if (_WebserviceSaveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                EinstellungCache.MandantERBOutputPath = _WebserviceSaveFileDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Vetoes closing while the worker is busy, including after cancellation was requested,
        /// until the current document finishes.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                if (_worker.IsBusy)
                {
                    e.Cancel = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Opens the information page through the shell; a failure is only passed to
        /// HandleException, with no extra message box.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.vendor.example/elektronische-rechnung/erb-bund");
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }
    }
}
