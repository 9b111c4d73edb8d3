/*
 * Final wizard step for customer imports. As soon as the page loads it starts a BackgroundWorker
 * that can first delete all customers, then creates or updates one Kunde per source row through a
 * single DalContainer, saving in batches. The worker thread reports through ImportState objects
 * that the UI thread turns into a percentage and a message. While the worker runs, Cancel only
 * requests a stop, and the completed handler decides which buttons the user sees.
 */
namespace EasyFirma.Import
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using EasyFirma.Dal;
    using EasyFirma.Konfig;
    using EasyFirma.Properties;

    public partial class KundenImportPage
    {
        /// <summary>
        /// Created in PageLoaded, which cancelButton_Click needs to have run.
        /// </summary>
        private BackgroundWorker _worker;

        private readonly DataTable _data;

        private readonly List<ImportFieldsMappingItem> _mappingList;

        /// <summary>
        /// Nullable because it carries CheckBox.IsChecked; only true enables deleting.
        /// </summary>
        private bool? _clearOld;

        private readonly bool _ignoreErrors;

        /// <summary>
        /// Also taken from IsChecked; only true enables matching rows to existing customers by
        /// number.
        /// </summary>
        private bool? _updateOld;

        public KundenImportPage(DataTable pData, List<ImportFieldsMappingItem> pMappingList, bool? pClearOld, bool pIgnoreErrors, bool? pUpdateOld)
        {
            this.InitializeComponent();

            this._data = pData;
            this._mappingList = pMappingList;
            this._clearOld = pClearOld;
            this._ignoreErrors = pIgnoreErrors;
            this._updateOld = pUpdateOld;
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            // Refreshes the Kunden part of EinstellungCache before closing, since the import
            // changed customers and possibly Kundennummer.
            EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Kunden);

            var window = Window.GetWindow(this);
            if (window != null)
            {
                window.Close();
            }
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // While the import runs, this only asks the worker to stop. The window stays open
            // until the worker checks the flag at its next customer or row, and a click after
            // completion closes it.
            if (this._worker.IsBusy)
            {
                this._worker.CancelAsync();
                return;
            }

            var window = Window.GetWindow(this);
            if (window != null)
            {
                window.Close();
            }
        }

        private void backButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.NavigationService.CanGoBack)
            {
                this.NavigationService.GoBack();
            }
        }

        private void PageLoaded(object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(this);
            if (window != null)
            {
                window.Height = 350;
                window.Width = 600;
            }

            // The handlers are attached before RunWorkerAsync so that no progress report or
            // completion is missed.
            this._worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            this._worker.DoWork += this.WorkerDoWork;
            this._worker.RunWorkerCompleted += this.WorkerRunWorkerCompleted;
            this._worker.ProgressChanged += this.WorkerProgressChanged;

            Mouse.OverrideCursor = Cursors.Wait;

            // Finish and Back stay hidden until WorkerRunWorkerCompleted, so during the import
            // only Cancel is offered.
            this.btnFinish.Visibility = Visibility.Hidden;
            this.btnBack.Visibility = Visibility.Hidden;

            this._worker.RunWorkerAsync();

            // RunWorkerAsync returns at once, so the wait cursor is cleared right after the worker
            // starts, not when it finishes.
            Mouse.OverrideCursor = null;
        }

        private void WorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. The percent argument of ReportProgress is always 0, so the
            // bar is driven by the state object.
            var state = (ImportState)e.UserState;

            // For example, 250 of 1000 rows gives 25. States with TotalRows 0, used for plain
            // messages, reset the bar to 0.
            this.ImportedRowsProgressBar.Value = state.TotalRows > 0
                                                     ? ((double)state.InsertedRows / state.TotalRows) * 100
                                                     : 0;

            this.lblFortschritt.Text = state.Message;
        }

        private void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // One context serves the whole run, and changes not yet saved are not written when
                // it is disposed on an early return.
                using (var dal = new DalContainer())
                {
                    if (this._clearOld == true)
                    {
                        // Loads every customer into memory before deleting them.
                        var kunden = dal.Kunden.ToList();

                        var cnt = 0;
                        var max = kunden.Count;

                        foreach (var kunde in kunden)
                        {
                            // Cancelling here returns before SaveChanges, so none of the deletions
                            // are written.
                            if (this._worker.CancellationPending)
                            {
                                this._worker.ReportProgress(0, new ImportState(0, 0, "Abbruch durch Benutzer."));
                                e.Cancel = true;
                                return;
                            }

                            // Removes the customer's relationships to documents and products
                            // before the customer itself is deleted.
                            kunde.Dokumente.Clear();
                            kunde.Produkte.Clear();

                            dal.DeleteObject(kunde);

                            var message = string.Format("{0} von {1} Kunden wurden gelöscht.", ++cnt, max);
                            this._worker.ReportProgress(0, new ImportState(cnt, max, message));
                        }

                        var einstellung = dal.Einstellungen.FirstOrDefault();
                        if (einstellung != null)
                        {
                            // Customer numbering starts again at 1 after the table has been
                            // emptied.
                            einstellung.Kundennummer = 1;
                        }

                        // All deletions are written together here.
                        dal.SaveChanges();
                        this._worker.ReportProgress(0, new ImportState(0, 0, "Die Datensätze wurden erfolgreich gelöscht."));
                    }

                    var importRowCount = 0;
                    var maxRowCount = this._data.Rows.Count;

                    foreach (DataRow row in this._data.Rows)
                    {
                        if (this._worker.CancellationPending)
                        {
                            this._worker.ReportProgress(0, new ImportState(0, 0, "Abbruch durch Benutzer."));
                            e.Cancel = true;
                            return;
                        }

                        Kunde kunde = null;

                        // In update mode, a row whose number matches an existing customer
                        // overwrites that customer instead of adding a new one.
                        if (this._updateOld == true)
                        {
                            // The number is read from the source column named after this item's
                            // DisplayName, not from its mapped Field.
                            var item = this._mappingList.FirstOrDefault(x => x.Name == "Nummer");
                            if (item != null)
                            {
                                if (row[item.DisplayName] != DBNull.Value && row[item.DisplayName].ToNullString() != string.Empty)
                                {
                                    int nummer;
                                    var wert = row[item.DisplayName].ToNullString();
                                    // "42" parses and loads the customer with Nummer 42. "A-42"
                                    // throws unless errors are ignored, in which case the row
                                    // becomes a new customer, as do empty cells and unknown
                                    // numbers.
                                    if (int.TryParse(wert, out nummer))
                                    {
                                        nummer = Convert.ToInt32(row[item.DisplayName]);
                                        kunde = dal.Kunden.FirstOrDefault(x => x.Nummer == nummer);
                                    }
                                    else
                                    {
                                        if (!this._ignoreErrors)
                                        {
                                            var message = string.Format("Der Text: {0} kann nicht in eine Nummer konvertiert werden.", wert);
                                            throw new Exception(message);
                                        }
                                    }
                                }
                            }
                        }

                        if (kunde == null)
                        {
                            // The new customer is fetched again by ID through dal, so the property
                            // writes below are tracked and saved by this context.
                            var tmpKunde = KundenDal.Generate(true);
                            kunde = dal.Kunden.FirstOrDefault(x => x.ID == tmpKunde.ID);
                        }

                        // Copies each mapped source value into the Kunde property named by the
                        // item. Unmapped fields and DBNull cells leave the property unchanged.
                        foreach (var mappingItem in this._mappingList)
                        {
                            if (!string.IsNullOrEmpty(mappingItem.Field))
                            {
                                if (row[mappingItem.Field] != DBNull.Value)
                                {
                                    kunde.SetPropertyWert(mappingItem.Name, row[mappingItem.Field], this._ignoreErrors);
                                }
                            }
                        }

                        // A customer without Typ becomes Firma when Firma has a value and Privat
                        // otherwise, stored as the enum member name.
                        if (string.IsNullOrEmpty(kunde.Typ))
                        {
                            kunde.Typ = string.IsNullOrEmpty(kunde.Firma)
                                            ? Enum.GetName(typeof(KundenTyp), KundenTyp.Privat)
                                            : Enum.GetName(typeof(KundenTyp), KundenTyp.Firma);
                        }

                        importRowCount++;
                        // With CommitRowCount 100 and 250 rows, progress is reported and saved
                        // after rows 100 and 200, and the last 50 are written after the loop. A
                        // cancel keeps the batches already saved. A CommitRowCount of zero throws
                        // DivideByZeroException, which the catch turns into a message.
                        if (importRowCount % Settings.Default.CommitRowCount == 0)
                        {
                            var message = string.Format("{0} von {1} Kunden wurden importiert.", importRowCount, maxRowCount);
                            this._worker.ReportProgress(0, new ImportState(importRowCount, maxRowCount, message));
                            dal.SaveChanges();
                        }
                    }

                    dal.SaveChanges();

                    if (this._clearOld == true)
                    {
                        var einstellung = dal.Einstellungen.FirstOrDefault();
                        // With the table emptied beforehand, 250 imported customers set the next
                        // number to 251.
                        einstellung.Kundennummer = dal.Kunden.Count() + 1;
                    }

                    dal.SaveChanges();

                    var msg = string.Format("{0} von {1} Kunden erfolgreich importiert.", importRowCount, maxRowCount);
                    this._worker.ReportProgress(0, new ImportState(importRowCount, maxRowCount, msg));
                }
            }
            catch (Exception ex)
            {
                // Any failure ends the work with the exception text as the visible message. The
                // run does not count as cancelled, so Finish is shown afterwards.
                this._worker.ReportProgress(0, new ImportState(0, 0, ex.ToString()));
            }
        }

        private void WorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Back is offered again in every case. After a cancel, Cancel stays visible and closes
            // the window on the next click; otherwise Finish replaces it.
            this.btnBack.Visibility = Visibility.Visible;

            if (e.Cancelled)
            {
                this.btnFinish.Visibility = Visibility.Hidden;
                this.btnCancel.Visibility = Visibility.Visible;
            }
            else
            {
                this.btnFinish.Visibility = Visibility.Visible;
                this.btnCancel.Visibility = Visibility.Hidden;
            }
        }
    }
}
