/*
 * Creates copies of a given set of documents for one recurring schedule on a background thread,
 * with progress display and cancellation. Loading the window starts the worker. Each copy is saved
 * as soon as it is made, together with an updated run count and last date on the schedule. When
 * the worker ends, for whatever reason, the cancel button is swapped for a finish button, which
 * refreshes the document cache and closes the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using EasyFirma.Dal;
using EasyFirma.Konfig;

namespace EasyFirma.Forms
{
    public partial class WiederholungProgressWindow
    {
        #region Private Properties

        /// <summary>
        /// Created in WindowLoaded, so the button handlers require the window to have loaded.
        /// </summary>
        BackgroundWorker worker;

        private IEnumerable<Dokument> DokumentList { get; set; }

        private Guid WiederholungId { get; set; }

        #endregion

        #region Constructor

        public WiederholungProgressWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// pDokumentList holds the template documents to copy, and pWiederholungId names the
        /// schedule whose counters are advanced.
        /// </summary>
        public WiederholungProgressWindow(IEnumerable<Dokument> pDokumentList, Guid pWiederholungId)
        {
            InitializeComponent();

            DokumentList = pDokumentList;
            WiederholungId = pWiederholungId;
        }

        #endregion

        #region Private Event Handler

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // In the designer no worker is started and worker stays null.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

            worker.DoWork += WorkerDoWork;
            worker.RunWorkerCompleted += WorkerRunWorkerCompleted;
            worker.ProgressChanged += WorkerProgressChanged;

            worker.RunWorkerAsync();
        }

        private void WorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            tbInfoText.Text = e.UserState.ToString();
            progressBar1.Value = e.ProgressPercentage;
        }
        
        private void WorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after success, cancellation or an exception; the bar is filled unless an exception occurred.
            if (e.Error == null) progressBar1.Value = 100;
            BtnFinish.Visibility = Visibility.Visible;
            BtnCancel.Visibility = Visibility.Collapsed;
            Mouse.OverrideCursor = null;

            if (e.Error != null)
            {
                Common.HandleException(e.Error);
                Common.ShowExcpeptionMessageBox(e.Error);
            }
        }
        
        /// <summary>
        /// Runs on the worker thread with its own context; the list is counted once and then
        /// enumerated.
        /// </summary>
        private void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            using (var dal = new DalContainer())
            {
                var wdh = dal.Wiederholungen.FirstOrDefault(x => x.ID == WiederholungId);

                var dokumentCount = DokumentList.Count();
                int counter = 0;
                foreach (var dok in DokumentList)
                {
                    // Cancellation is checked before each document, so the document in progress is
                    // finished and saved first; earlier copies stay saved.
                    if (worker.CancellationPending)
                    {
                        if (dokumentCount > 0) worker.ReportProgress(counter * 100 / dokumentCount, "Abbruch durch Benutzer.");
                        e.Cancel = true;
                        break;
                    }

                    // The new document gets the template's type, is attached to this context,
                    // filled from the template, recalculated, and marked Modified so that
                    // SaveChanges writes it.
                    var tmpDokWdh = DokumentDal.Generate(true, (DokumentTyp)dok.Typ);
                    dal.Dokumente.Attach(tmpDokWdh);

                    DokumentDal.CopyDokPlain(dal, dok, tmpDokWdh, (DokumentTyp)dok.Typ, true, true, true);

                    tmpDokWdh.Calc();
                    dal.ObjectStateManager.ChangeObjectState(tmpDokWdh, System.Data.EntityState.Modified);

                    // A null run count starts at 0, so the first copy sets it to 1; the last date
                    // follows the newest copy.
                    wdh.LetzteBisAnzahl = wdh.LetzteBisAnzahl.GetValueOrDefault(0) + 1;
                    wdh.LetzteBisDatum = tmpDokWdh.Datum;

                    // Saving inside the loop commits each copy together with its schedule update
                    // on its own.
                    dal.SaveChanges();

                    counter++;
                    // Integer percentage, e.g. 3 of 8 documents gives 300 / 8 = 37.
                    if (dokumentCount > 0) worker.ReportProgress(counter * 100 / dokumentCount, string.Format("{0} von {1} Dokumente wiederholt.", counter, dokumentCount));
                }
            }
        }

        private void FinishClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Dokumente);
                Close();
            }
            catch(Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                if (worker.IsBusy)
                {
                    worker.CancelAsync();
                }
                else
                {
                    EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Dokumente);
                    Close();
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        #endregion
    }
}
