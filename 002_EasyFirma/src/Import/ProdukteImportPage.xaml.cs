/*
 * Final step of a product import. A background worker optionally deletes all existing products,
 * then turns each table row into a product, either updating one found by its number or creating a
 * new one. Column values are written through the field mapping, and net prices are derived from
 * gross ones when the settings say prices are gross. Changes are saved in batches, and progress
 * arrives as ImportState objects. When the worker ends, the page offers going back plus either
 * finishing or closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using EasyFirma.Dal;
using EasyFirma.Konfig;

namespace EasyFirma.Import
{
    public partial class ProdukteImportPage
    {
        #region Private Properties
        
        private BackgroundWorker _worker;

        /// <summary>
        /// _data holds the rows to import; each mapping ties a product property Name to a table
        /// column Field, and DisplayName is used for the number column lookup.
        /// </summary>
        private readonly DataTable _data;
        private readonly List<ImportFieldsMappingItem> _mappingList;
        /// <summary>
        /// A null _clearOld or _updateOld is treated as false; _ignoreErrors is passed on to each
        /// property write and also lets unparsable numbers through.
        /// </summary>
        private bool? _clearOld;
        private bool? _updateOld;
        private readonly bool _ignoreErrors;

        #endregion

        #region Constructor

        public ProdukteImportPage(DataTable pData, List<ImportFieldsMappingItem> pMappingList, bool? pClearOld, bool pIgnoreErrors, bool? pUpdateOld)
        {
            InitializeComponent();
            _data = pData;
            _mappingList = pMappingList;
            _clearOld = pClearOld;
            _updateOld = pUpdateOld;
            _ignoreErrors = pIgnoreErrors;
        }

        #endregion

        #region Private Event Handler

        private void NextButtonClick(object sender, RoutedEventArgs e)
        {
            // Finishing refreshes the cached product list before the window is closed.
            EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Produkte);
            Window.GetWindow(this).Close();
        }

        /// <summary>
        /// While the worker runs, this only requests cancellation, which is checked before the next
        /// row; afterwards it closes the window without refreshing the product cache.
        /// </summary>
        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            if (_worker.IsBusy)
            {
                _worker.CancelAsync();
            }
            else
            {
                Window.GetWindow(this).Close();
            }
        }

        private void BackButtonClick(object sender, RoutedEventArgs e)
        {
            if (NavigationService.CanGoBack) NavigationService.GoBack();
        }

        private void PageLoaded(object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(this);
            if (window != null)
            {
                window.Height = 350;
                window.Width = 600;
            }

            // The import starts as soon as the page loads; Finish and Back stay hidden until it
            // ends.
            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

            _worker.DoWork += WorkerDoWork;
            _worker.RunWorkerCompleted += WorkerRunWorkerCompleted;
            _worker.ProgressChanged += WorkerProgressChanged;

            Mouse.OverrideCursor = Cursors.Wait;

            btnFinish.Visibility = Visibility.Collapsed;
            btnBack.Visibility = Visibility.Collapsed;

            _worker.RunWorkerAsync();

            // RunWorkerAsync returns at once, so the wait cursor is reset right after the start.
            Mouse.OverrideCursor = null;
        }

        private void WorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var state = (ImportState) e.UserState;
            
            // The bar is computed from the state's counts, not from the reported percentage, e.g.
            // 30 of 120 rows gives 25; a total of 0 shows an empty bar.
            if(state.TotalRows > 0)
            {
                ImportedRowsProgressBar.Value = ((double)state.InsertedRows / state.TotalRows) * 100;
            }
            else
            {
                ImportedRowsProgressBar.Value = 0;
            }

            lblFortschritt.Text = state.Message;
        }

        private void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                using (var dal = new DalContainer())
                {
                    // Löschen
                    if (_clearOld ?? false)
                    {
                        // Each product's Positionen and Lieferanten links are cleared before it is
                        // deleted; the deletions are saved together with resetting
                        // Einstellungen.Produktnummer to 1.
                        var produktList = dal.Produkte.ToList();

                        int counter = 0;
                        int count = produktList.Count;
                        foreach (var tmpProdukt in produktList)
                        {
                            tmpProdukt.Positionen.Clear();
                            tmpProdukt.Lieferanten.Clear();

                            dal.DeleteObject(tmpProdukt);

                            counter++;
                            string msg = string.Format("{0} von {1} Produkte wurden gelöscht.", counter, count);

                            // During deletion the counts describe deleted products, so the bar
                            // follows the delete progress.
                            _worker.ReportProgress(0, new ImportState(counter, count, msg));
                        }

                        var einstellung = dal.Einstellungen.FirstOrDefault();
                        einstellung.Produktnummer = 1;

                        dal.SaveChanges();

                        _worker.ReportProgress(0, new ImportState(0, 0, "Die Datensätze wurden erfolgreich gelöscht."));
                    }

                    Produkt tmpItem;
                    ImportFieldsMappingItem tmpNummerMapping;

                    int importedRowsCounter = 0;
                    int totalRowCount = _data.Rows.Count;

                    foreach (DataRow row in _data.Rows)
                    {
                        // On cancellation the method returns before the final save, so only rows
                        // saved at earlier batch points stay in the database.
                        if (_worker.CancellationPending)
                        {
                            _worker.ReportProgress(0, new ImportState(0, 0, "Abbruch durch Benutzer."));
                            e.Cancel = true;
                            return;
                        }

                        tmpItem = null;

                        // Nummer

                        if (_updateOld ?? false)
                        {
                            // Update mode looks up the Nummer mapping and reads its cell by
                            // DisplayName; a missing mapping or an empty or unparsable cell leaves
                            // tmpItem null, and an unparsable cell throws when errors are not
                            // ignored.
                            tmpNummerMapping = _mappingList.FirstOrDefault(x => x.Name == "Nummer");
                            if (tmpNummerMapping != null)
                            {
                                if (row[tmpNummerMapping.DisplayName] != DBNull.Value && row[tmpNummerMapping.DisplayName].ToNullString() != string.Empty)
                                {
                                    int nummer;
                                    var tmpNummerString = row[tmpNummerMapping.DisplayName].ToNullString();

                                    if (int.TryParse(tmpNummerString, out nummer))
                                    {
                                        nummer = Convert.ToInt32(row[tmpNummerMapping.DisplayName]);

                                        tmpItem = dal.Produkte.FirstOrDefault(x => x.Nummer == nummer);
                                    }
                                    else
                                    {
                                        if (_ignoreErrors == false)
                                        {
                                            var error = string.Format("Der Text: {0} kann nicht in eine Nummer konvertiert werden.", tmpNummerString);
                                            throw new Exception(error);
                                        }
                                    }
                                }
                            }
                        }

                        if (tmpItem == null)
                        {
                            // A new product is generated and then fetched through this context by
                            // its ID, so the mapped values below are tracked by dal.
                            var tmpProdukt = ProduktDal.Generate(true, null);
                            tmpItem = dal.Produkte.FirstOrDefault(x => x.ID == tmpProdukt.ID);
                        }

                        bool preisGesetzt = false;
                        foreach (var mapping in _mappingList)
                        {
                            // Mappings without a Field and cells holding DBNull are skipped, so
                            // existing values of updated products stay as they are.
                            if (!string.IsNullOrEmpty(mapping.Field) && row[mapping.Field] != DBNull.Value)
                            {
                                tmpItem.SetPropertyWert(mapping.Name, row[mapping.Field], _ignoreErrors);
                                if (mapping.Name == "Nettopreis") preisGesetzt = true;
                            }
                        }

                        // Wenn Preise sind Brutto --> Brutto auf Netto umrechnen
                        if (EinstellungCache.PreiseSindBrutto && preisGesetzt)
                        {
                            // Ust is used as a fraction: a gross 119 with Ust 0.19 becomes 119 /
                            // 1.19 = 100; a null Ust leaves the price unchanged.
                            tmpItem.Nettopreis = tmpItem.Nettopreis / ((tmpItem.Ust ?? 0) + 1);
                        }

                        importedRowsCounter++;

                        // Progress is reported and changes are saved every CommitRowCount rows;
                        // e.g. with a setting of 100 and 250 rows, saves happen at 100 and 200,
                        // and the last 50 are saved after the loop.
                        if (importedRowsCounter % Properties.Settings.Default.CommitRowCount == 0)
                        {
                            string msg = string.Format("Es wurden {0} von {1} Datensätzen importiert.", importedRowsCounter, totalRowCount);
                            _worker.ReportProgress(0, new ImportState(importedRowsCounter, totalRowCount, msg));

                            dal.SaveChanges();
                        }
                    }

                    string message = string.Format("Es wurden {0} von {1} Datensätzen importiert.", importedRowsCounter, totalRowCount);
                    _worker.ReportProgress(0, new ImportState(importedRowsCounter, totalRowCount, message));

                    dal.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Any error ends the import with its message shown and an empty bar; batches saved
                // before stay, and the worker counts as completed, not cancelled.
                _worker.ReportProgress(0, new ImportState(0, 0, ex.Message));
            }
        }

        private void WorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnBack.Visibility = Visibility.Visible;

            // After cancellation only Back and Cancel are offered, and Cancel now closes the
            // window; otherwise Finish replaces Cancel.
            if (e.Cancelled)
            {
                btnFinish.Visibility = Visibility.Collapsed;
                btnCancel.Visibility = Visibility.Visible;
            }
            else
            {
                btnFinish.Visibility = Visibility.Visible;
                btnCancel.Visibility = Visibility.Collapsed;
            }
        }


        #endregion
    }
}
