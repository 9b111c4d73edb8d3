/*
 * Drives a screen that shows one document type at a time. InitDokument sets the type. DataBind
 * then loads documents and positions from EinstellungCache, keeps only that type, fills the lookup
 * combo boxes through UpdateDataSources and wraps each Dokument in a DokumentViewItem for the
 * grid. The grid's DataContext is a ListCollectionView, and its CurrentItem decides what gets
 * saved, what gets a status change and what the DevExpress preview shows. Each save opens its own
 * DalContainer and then refreshes the caches, so the next DataBind sees the change. InitReport
 * must set currentReport before any preview refresh, and the allowReportRefresh flag blocks
 * preview rebuilds while DataBind is filtering.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using System.Data.Entity;

using DevExpress.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.RichEdit;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;
using EasyFirma.Konfig;
using EasyFirma.SubControls;
using EasyFirma.Dal;
using EasyFirma.UserControls.ViewItems;
using EasyFirma.Reports;

namespace EasyFirma.UserControls
{
    /// <summary>
    /// Interaktionslogik für DokumenteUserControl.xaml
    /// </summary>
    public partial class DokumenteUserControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// _positonenListe must already hold the current positions, because the unit, category and
        /// position-field lists are computed from it. DataBind assigns it before calling here for
        /// that reason.
        /// </summary>
        void UpdateDataSources(List<Dokument> pDokumentListe)
        {
            Common.Dbg("Start UpdateDataSources");
            tbAnrede.ItemsSource = EinstellungCache.GetAnreden();
            tbTitel.ItemsSource = EinstellungCache.GetTitel();

            // Delivery and address fields share one list object for postcode, town and country, so
            // both sides always offer the same values.
            tbLiefPlz.ItemsSource = EinstellungCache.GetPlz();
            tbAdrPlz.ItemsSource = tbLiefPlz.ItemsSource;
            tbLiefOrt.ItemsSource = EinstellungCache.GetOrt();
            tbAdrOrt.ItemsSource = tbLiefOrt.ItemsSource;
            tbLiefLand.ItemsSource = EinstellungCache.GetLand();
            tbAdrLand.ItemsSource = tbLiefLand.ItemsSource;

            tbSachbearbeiter.ItemsSource = EinstellungCache.GetSachbearbeiter();
            tbEinheit.ItemsSource = EinstellungCache.GetEinheiten(_positonenListe);
            tbHauptgruppe.ItemsSource = EinstellungCache.GetKategorien(_positonenListe);

            // The custom-field lists are rebuilt only when a document list is passed. Otherwise
            // each combo box keeps its previous ItemsSource.
            if (pDokumentListe != null)
            {
                cbFeld1.ItemsSource = EinstellungCache.GetFeld1(pDokumentListe);
                cbFeld2.ItemsSource = EinstellungCache.GetFeld2(pDokumentListe);
                cbFeld3.ItemsSource = EinstellungCache.GetFeld3(pDokumentListe);
                cbFeld4.ItemsSource = EinstellungCache.GetFeld4(pDokumentListe);
                cbFeld5.ItemsSource = EinstellungCache.GetFeld5(pDokumentListe);

                cbKundenFeld1.ItemsSource = EinstellungCache.GetKundenFeld1(pDokumentListe, _kundenListe);
                cbKundenFeld2.ItemsSource = EinstellungCache.GetKundenFeld2(pDokumentListe, _kundenListe);
                cbKundenFeld3.ItemsSource = EinstellungCache.GetKundenFeld3(pDokumentListe, _kundenListe);
                cbKundenFeld4.ItemsSource = EinstellungCache.GetKundenFeld4(pDokumentListe, _kundenListe);
                cbKundenFeld5.ItemsSource = EinstellungCache.GetKundenFeld5(pDokumentListe, _kundenListe);

                cbFeldPos1.ItemsSource = EinstellungCache.GetFeld1Positionen(EinstellungCache.ProduktListe, _positonenListe);
                cbFeldPos2.ItemsSource = EinstellungCache.GetFeld2Positionen(EinstellungCache.ProduktListe, _positonenListe);
                cbFeldPos3.ItemsSource = EinstellungCache.GetFeld3Positionen(EinstellungCache.ProduktListe, _positonenListe);
                cbFeldPos4.ItemsSource = EinstellungCache.GetFeld4Positionen(EinstellungCache.ProduktListe, _positonenListe);
                cbFeldPos5.ItemsSource = EinstellungCache.GetFeld5Positionen(EinstellungCache.ProduktListe, _positonenListe);
            }

            // This gives the distinct year strings in ascending order: GroupBy collapses
            // duplicates and OrderBy sorts the keys. For example, five documents spread over two
            // years give two entries. If every document falls in one year, the check below adds no
            // year entries at all.
            var datenFilter = pDokumentListe.Select(x => x.Datum.ToNullYearString()).GroupBy(g => g).OrderBy(g => g.Key).Select(g => g.Key).ToArray();
            // clean options from year
            cbDatumFilter.Items.Cast<ComboBoxEditItem>().Where(x => x.Content.ToNullString().StartsWith("Jahr"))
                .ToList().ForEach(cbDatumFilter.Items.Remove);

            // if there is no date, we do not have to fill the year options
            if (datenFilter.Length > 1)
            {
                // unsubscribe selected index changed to avoid double firing
                cbDatumFilter.SelectedIndexChanged -= DatumFilterSelectedIndexChanged;
                // Only entries starting with "Jahr" were removed above, so the new year entries
                // are appended after the remaining options. Repeated DataBind calls therefore
                // never duplicate them.
                foreach (var item in datenFilter)
                {
                    cbDatumFilter.Items.Add(new ComboBoxEditItem { Content = "Jahr " + item });
                }
                // subscribe selected index changed again
                cbDatumFilter.SelectedIndexChanged += DatumFilterSelectedIndexChanged;
            }


            Common.Dbg("End UpdateDataSources");
        }

        #region Init

        /// <summary>
        /// Sets the currentDokumentTyp that DataBind, DataBindTexte and InitReport read to choose
        /// documents, texts and report layout, so it has to run before them.
        /// </summary>
        public void InitDokument(DokumentTyp dokumentTyp)
        {
            currentDokumentTyp = dokumentTyp;

            // control init
            controlName.Text = Enum.GetName(typeof(DokumentTyp), currentDokumentTyp);
            // The label comes from the enum name before the switch runs, so reminder types keep
            // their specific name. ErsteMahnung gives "ErsteMahnung:" here, while controlName
            // becomes "Mahnungen" below.
            tbDokumentTypName.Text = controlName.Text + ":";

            // Types not listed in the switch keep whatever image controlImage already has.
            switch (dokumentTyp)
            {
                case DokumentTyp.Angebot:
                    controlImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/EasyFirma;component/Bilder/Angebot.png", UriKind.Relative));
                    break;
                case DokumentTyp.Rechnung:
                    controlImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/EasyFirma;component/Bilder/Rechnung.png", UriKind.Relative));
                    break;
                case DokumentTyp.Auftragsbestätigung:
                    controlImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/EasyFirma;component/Bilder/Auftrag.png", UriKind.Relative));
                    break;
                case DokumentTyp.Lieferschein:
                    controlImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/EasyFirma;component/Bilder/Lieferschein.png", UriKind.Relative));
                    break;
                case DokumentTyp.Gutschrift:
                    controlImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/EasyFirma;component/Bilder/Gutschrift.png", UriKind.Relative));
                    break;
                case DokumentTyp.Bestellung:
                    controlImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/EasyFirma;component/Bilder/Bestellung_64x64.png", UriKind.Relative));
                    break;
                case DokumentTyp.Zahlungserinnerung:
                // The three reminder types share one image and title. This matches DataBind, which
                // lists all three together whenever any of them is the current type.
                case DokumentTyp.ErsteMahnung:
                case DokumentTyp.LetzteMahnung:
                    controlImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/EasyFirma;component/Bilder/Mahnung_64x64.png", UriKind.Relative));
                    controlName.Text = "Mahnungen";
                    break;
            }
        }
           
        #endregion

            #region Save
        /// <summary>
        /// Loads the position by ID in a new context instead of using the selected object, and does
        /// nothing if that ID is no longer stored. The product list is rebound at the end even when
        /// nothing was saved.
        /// </summary>
        void SavePosition(Position position)
        {
            using (var dal = new DalContainer())
            {
                var posFromDal = dal.Positionen.FirstOrDefault(x => x.ID == position.ID);

                if (posFromDal == null) return;

                // Nothing is written when mapping the control values fails, and in that case
                // isDirty stays as it was.
                if (MapPostionFromControls(posFromDal))
                {
                    Common.Dbg("Dal SavePositionClick");

                    // Stock bookings are renewed before SaveChanges, so they are stored in the
                    // same call as the edited position.
                    if (VersionCache.UsesLager)
                    {
                        // renew lager if idDokument is not zero/default
                        DokumentDal.MakeLager(posFromDal, dal, DokumentDal.LagerMode.Renew, currentDokumentTyp);
                    }

                    // Recalculates the owning document from its positions, so the document totals
                    // saved below match the changed line.
                    posFromDal.Dokumente.Calc();

                    // no save for product, just reselect from model, because we should only save position
                    dal.SaveChanges();

                    // refresh all necessary data for a new position
                    EinstellungCache.Refresh(dal, 
                        EinstellungCache.CacheToRefresh.Positionen, 
                        EinstellungCache.CacheToRefresh.Produkte, 
                        EinstellungCache.CacheToRefresh.Dokumente);

                    this.isDirty = false;
                }
            }

            // refresh products after position has saved
            DataBindProdukte(_showProdukteDesKunden, produkteListBox.SelectedItem as Produkt);
        }

        /// <summary>
        /// Saves the position selected in positonenLb; with no selection nothing happens.
        /// </summary>
        void SavePosition()
        {
            var position = positonenLb.SelectedItem as Position;
     
            if (position != null)
                SavePosition(position);
        }

        /// <summary>
        /// Works only on the grid's current document. MapDok must return true before
        /// DokumentDal.Save writes it. Afterwards the view item is updated from the saved object
        /// and the caches are refreshed for later binds.
        /// </summary>
        void SaveDokument()
        {
            DokumentViewItem currentDokumentViewItem = GetCurrentDokumentViewItem();
            if (currentDokumentViewItem != null)
            {
                Dokument pDokument = currentDokumentViewItem.GetDokument();

                if (pDokument == null) return;

                if (MapDok(pDokument, true, true, true))
                {
                    DokumentDal.Save(pDokument);

                    currentDokumentViewItem.SetValue(pDokument);

                    EinstellungCache.RefreshCaches(pDokument);
                }
            }
        }     
            #endregion

        #region Helper
            /// <summary>
            /// Returns null when the DataContext is not a ListCollectionView, and every caller
            /// treats that as no current document.
            /// </summary>
            protected DokumentViewItem GetCurrentDokumentViewItem()
            {
                if (this.DataContext != null && this.DataContext is ListCollectionView)
                    return (DataContext as ListCollectionView).CurrentItem as DokumentViewItem;

                return null;
            }

            /// <summary>
            /// Returns a new list copied from the list box source, or an empty list when there is
            /// no source, so callers never receive null.
            /// </summary>
            List<Position> GetCurrentPositionen()
            {
                if (positonenLb.ItemsSource != null)
                    return positonenLb.ItemsSource.Cast<Position>().ToList();

                return new List<Position>();
            }

            /// <summary>
            /// Applies the status to every selected visible document. A single document changes
            /// without asking; several need a Yes in the confirmation box.
            /// </summary>
            void SetDokumentStatus(DokumentStatus pStatus)
            {
                DokumentViewItem currentDokumentViewItem = GetCurrentDokumentViewItem();

                if (currentDokumentViewItem == null)
                    return;

                var selectedItems = GetSelectedItems();
                if (selectedItems.Count <= 0)
                    return;

                if (selectedItems.Count > 1)
                {
                    // build message for messagebox
                    string msg = string.Format("Sind Sie sicher\n\n");
                    // Long selections are shortened to the first names, an ellipsis, the last name
                    // and the total. With MaxDokumentInQuestionBox 5 and 8 selected, items 0 to 3
                    // are listed, then "...", item 7 and "Insgesamt: 8".
                    if (selectedItems.Count > Properties.Settings.Default.MaxDokumentInQuestionBox)
                    {
                        for (int i = 0; i < Properties.Settings.Default.MaxDokumentInQuestionBox - 1; i++)
                        {
                            DokumentViewItem item = selectedItems[i];
                            msg += item.Name + "\n";
                        }
                        msg += "...\n";
                        msg += selectedItems[selectedItems.Count - 1].Name + "\n\n";
                        msg += "Insgesamt: " + selectedItems.Count;
                    }
                    else
                    {
                        for (int i = 0; i < selectedItems.Count; i++)
                        {
                            DokumentViewItem item = selectedItems[i];
                            msg += item.Name + "\n";
                        }
                    }
                    msg += "\nzu ändern?";

                    MessageBoxResult mbResult = MessageBox.Show(msg, "Status ändern?", MessageBoxButton.YesNo, MessageBoxImage.Question);

                    if (mbResult != MessageBoxResult.Yes)
                        return;
                }

                // set dokument status
                using (DalContainer cont = new DalContainer())
                {
                    // All changes share one DalContainer, which is passed to each SetStatus call.
                    // Afterwards DataBind reloads the caches and reselects the document that was
                    // current, with its own report refresh off, so the preview is rebuilt only
                    // once by the RefreshReport call.
                    for (int i = 0; i < selectedItems.Count; i++)
                    {
                        var item = selectedItems[i];
                        DokumentDal.SetStatus(item, pStatus, currentDokumentTyp, cont);
                    }
                }

                // reselect from grid and show current data
                DataBind(false, currentDokumentViewItem.Id, true);

                // report refresh
                RefreshReport();
            }

            // get selected rows/items, but do not use column "checked", because this is an wpf framework behavoir
            List<DokumentViewItem> GetSelectedItems()
            {
                // filtered items
                List<DokumentViewItem> lItems = new List<DokumentViewItem>();

                // add item to filtered items, if its selected
                foreach (Guid itemGuid in selectedValues.Keys)
                {
                    // Each stored Guid is matched to a view item by Id, and Guids without a
                    // matching item are skipped.
                    if (this.DataContext != null && this.DataContext is ListCollectionView)
                    {
                        var item = view.Cast<DokumentViewItem>().Where(x => x.Id == itemGuid).FirstOrDefault();
                        if (item != null) lItems.Add(item);
                    }
                }

                // Intersect with visible items, to exclude all invisible items from list over filter
                lItems = lItems.Intersect(GetVisibleRows()).ToList();

                // get current dokument view item, if nothing selected right now
                if (lItems.Count == 0)
                {
                    // Falls back to the current document, so a status change works without an
                    // explicit selection. The list is empty only when there is no current item
                    // either.
                    DokumentViewItem item = GetCurrentDokumentViewItem();
                    if (item != null) lItems.Add(item);
                }

                return lItems;
            }
            #endregion

            #region DataBind
            /// <summary>
            /// Binds Dokumente to DataGrid and Conteol, does not contain Buttonevents!!
            /// </summary>
            void DataBind(bool pRefreshReport = true, Guid? pIdToSet = null, bool pHasToRefreshCash = true)
            {
                // Allow refresh report only temporary now
                bool isAllowRefresh = allowReportRefresh;
                // Blocking refreshes makes any RefreshReportControl call reached during
                // SearchDokumenteInContext return early. The value from entry is restored at the
                // end.
                allowReportRefresh = false;
                Common.Dbg("DataBind RefreshReport = " + pRefreshReport);

                // When this is false, the cached documents and positions are reused as they are.
                if (pHasToRefreshCash)
                {
                    EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Dokumente, EinstellungCache.CacheToRefresh.Positionen);
                }

                // Refresh from Databse = from cache... so prpduct also get refreshed!

                _mainDokumentList = EinstellungCache.DokumentenListe.OrderByDescending(pDok => pDok.Nummer).ToList();
                Common.Dbg("DataBind dal.Dokumente");
                // Copies the cached positions into a new list, so reassigning or changing
                // _positonenListe leaves the cache's list object untouched.
                _positonenListe = EinstellungCache.PositonenListe.Select(x => x).ToList();
                Common.Dbg("DataBind dal.Positionen");

                // filter dokumente by type
                if (currentDokumentTyp == DokumentTyp.LetzteMahnung ||
                    currentDokumentTyp == DokumentTyp.ErsteMahnung ||
                    currentDokumentTyp == DokumentTyp.Zahlungserinnerung)
                {
                    // Filer for Mahnungen
                    _mainDokumentList = _mainDokumentList
                    .Where(pDok =>
                      (pDok.Typ == (int)DokumentTyp.LetzteMahnung) ||
                      (pDok.Typ == (int)DokumentTyp.ErsteMahnung) ||
                      (pDok.Typ == (int)DokumentTyp.Zahlungserinnerung)
                    )
                    .OrderByDescending(pDok => pDok.Nummer).ToList();
                }
                else
                {
                    // Filer for DokumentenTyp
                    _mainDokumentList = _mainDokumentList
                    .Where(pDok => pDok.Typ == (int)currentDokumentTyp)
                    .OrderByDescending(pDok => pDok.Nummer).ToList();
                }

                // Fill the Controls with Data from DB
                UpdateDataSources(_mainDokumentList);

                // SortId records each document's place in the descending Nummer order: the highest
                // Nummer gets 0, the next gets 1, and so on.
                int itemsCount = 0;

                // create new view models
                _itemList = new List<DokumentViewItem>(_mainDokumentList.Count);    // Set maximum count to capacity
                foreach (var dokument in _mainDokumentList)
                {
                    _itemList.Add(new DokumentViewItem(dokument));

                     // Set sort id
                    dokument.SortId = itemsCount++;
                }

                // Set filter and refresh report
                SearchDokumenteInContext(tbSearch.Text, pIdToSet, _positonenListe);

                // Reset allow refresh report back to initial state
                allowReportRefresh = true;                         // Restore state
                allowReportRefresh = isAllowRefresh;               // Because no refresh should have been happen while searching here
                // The report is refreshed only after the flag is restored. If the flag was false
                // on entry, RefreshReportControl still returns early.
                if (pRefreshReport)
                {
                    RefreshReport();
                }
            }

            /// <summary>
            /// Fills the four text combo boxes with the texts stored for the current document type,
            /// one call per DokumentTextTyp.
            /// </summary>
            void DataBindTexte()
            {
                SettingsUserControl.DataBindTexte(null, cbKopftext, currentDokumentTyp, DokumentTextTyp.Kopftext, EinstellungCache.DokumentenTextListe, false);
                SettingsUserControl.DataBindTexte(null, cbHaupttext, currentDokumentTyp, DokumentTextTyp.Haupttext, EinstellungCache.DokumentenTextListe, false);
                SettingsUserControl.DataBindTexte(null, cbExtratext, currentDokumentTyp, DokumentTextTyp.Extratext, EinstellungCache.DokumentenTextListe, false);
                SettingsUserControl.DataBindTexte(null, cbSchlusstext, currentDokumentTyp, DokumentTextTyp.Schlusstext, EinstellungCache.DokumentenTextListe, false);
            }

            #endregion

            #region Report
            /// <summary>
            /// Loads the layout for currentDokumentTyp into currentReport, which the refresh
            /// methods later fill with data. It therefore runs after InitDokument and before any
            /// preview refresh.
            /// </summary>
            void InitReport()
            {
                // read report by dokumentTyp
                currentReport = ReportHelper.ReadReport(currentDokumentTyp);

                // no options before export
                currentReport.ExportOptions.PrintPreview.ShowOptionsBeforeExport = false;

                // Set to preview control
                detailsVorschau.InitReport(currentReport);
            }

            /// <summary>
            /// Preview rebuilds happen only while tab index 2 or 3 is selected, so switching among
            /// other tabs costs no report generation.
            /// </summary>
            void RefreshReport()
            {
                Common.Dbg("Start RefreshReport");

                // only refresh report, when we have selected corrent tab, and we are on the rigth dokument
                if (PanelsDocumentGroup.SelectedTabIndex != 2 && PanelsDocumentGroup.SelectedTabIndex != 3)
                    return;

                if (PanelsDocumentGroup.SelectedTabIndex == 2)
                {
                    // detail
                    RefreshReportControl(detailsVorschau);
                }

                if (PanelsDocumentGroup.SelectedTabIndex == 3)
                {
                    // dokument
                    reportVorschau.InitReport(currentReport);
                    // The document tab rebinds currentReport on every refresh and sets
                    // previewDokument once it has been shown.
                    RefreshReportControl(reportVorschau);
                    previewDokument = true;
                }
                Common.Dbg("Ende  RefreshReport");
            }

            /// <summary>
            /// Returns true when it cleared the preview because there is no document to show. It
            /// returns false otherwise, including when DataContext is null or refreshes are
            /// blocked.
            /// </summary>
            private bool RefreshReportControl(DokumentVorschauToolBar pDokumentVorschau)
            {
                Common.Dbg("Start RefreshReportControl");
                if (this.DataContext == null || !allowReportRefresh) return false;

                DokumentViewItem viewItem = GetCurrentDokumentViewItem();

                if (viewItem == null)
                {
                    pDokumentVorschau.documentPreview.Model = null;
                    return true; // to stop from showing old doument
                }

                if (pDokumentVorschau.documentPreview.Model == null)
                {
                    // initial document load
                    pDokumentVorschau.InitReport(currentReport);
                }
                // find current datarow in original list
                Dokument lDokument = _mainDokumentList.FirstOrDefault(x => x.ID == viewItem.Id);

                // Only documents in _mainDokumentList, the type-filtered list from the last
                // DataBind, can be previewed. Any other ID clears the preview.
                if (lDokument == null)
                {
                    pDokumentVorschau.documentPreview.Model = null;
                    return true; // to stop from showing old doument
                }

                // reportDataSource stays a one-element list: the first refresh adds the report
                // object and later refreshes replace slot 0, so the report always binds to exactly
                // one document.
                if (reportDataSource.Count == 0)
                    reportDataSource.Add(lDokument.GenerateReportDokument(false, EinstellungCache.ProduktListe, _kundenListe, _positonenListe, true));
                else
                    reportDataSource[0] = lDokument.GenerateReportDokument(false, EinstellungCache.ProduktListe, _kundenListe, _positonenListe, true);

                // Both the data source and the document-specific report values are set before
                // CreateDocument, so the new pages reflect this document.
                currentReport.DataSource = reportDataSource;
                ReportHelper.SetReportData(lDokument, currentReport);

                // create document for preview
                int indx = 0;
                // The page index is captured before regeneration and restored only if the new
                // document still has that page. Index 2 of a 4-page preview is kept, but if the
                // new document has 2 pages, PageCount is not greater than 2 and the index is not
                // restored. Index 0 needs no restore.
                IDocumentPreviewModel model = pDokumentVorschau.documentPreview.Model;
                if (model != null)
                {
                    indx = model.CurrentPageIndex;
                }

                Common.Dbg("Start RefreshReport - CreateDocument");
                currentReport.CreateDocument(false);
                Common.Dbg("Ende  RefreshReport - CreateDocument");
                if (indx > 0 && model != null && model.PageCount > indx)
                {
                    model.CurrentPageIndex = indx;
                }
                Common.Dbg("Ende RefreshReportControl");
                return false;
            }
            #endregion
    }
}
