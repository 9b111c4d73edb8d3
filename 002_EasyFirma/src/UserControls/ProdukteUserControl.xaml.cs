/*
 * Drives the products screen, built like the customers and contracts screens: a home tab that
 * leads back to the start screen and a search-filtered grid of products with a saved layout.
 * Products are read through ProduktDal into
 * _produkteList, which backs the collection view that the grid binds to through DataContext; the
 * search box filters them with Helpers.SearchInProdukte once its input timer ticks. The price
 * column shows Produkt.Preis, gross or net as the settings say, and the stock columns show only in
 * the editions that keep stock. New, edit and delete go through ProduktEditForm and ProduktDal, and
 * each change reloads the product cache that the documents screen reads. A documents screen opens
 * this one with ActionOpen, naming itself in CallingControl, and gets the current product back
 * with ActionBackWithSelectedProdukt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Docking.Base;
using EasyFirma.Dal;
using EasyFirma.Forms;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.UserControls
{
    /// <summary>
    /// Interaction logic for ProdukteUserControl.xaml
    /// </summary>
    public partial class ProdukteUserControl : UserControl
    {
        /// <summary>
        /// Bubbling routed event through which this screen asks its host to show another screen.
        /// </summary>
        public static RoutedEvent LoadControl = EventManager.RegisterRoutedEvent("LoadControl", RoutingStrategy.Bubble, typeof(ShowEventHandler), typeof(ProdukteUserControl));

        /// <summary>
        /// File name of the saved grid layout, resolved with GetSettingsPath.
        /// </summary>
        public const string MainGridLayoutSaveFilenameK = "ProdukteUserControlGridLayout.xml";

        /// <summary>
        /// All products of the last read; the search filters this list without reading again.
        /// </summary>
        List<Produkt> _mainDataList = new List<Produkt>();

        /// <summary>
        /// Collection behind the grid's view; DataBind hands it the filtered rows through Refresh.
        /// </summary>
        SolmeRelList<Produkt> _produkteList;

        private readonly ICollectionView view;

        /// <summary>
        /// Debounce timer for the search box: each edit restarts it, and only its tick filters.
        /// </summary>
        DispatcherTimer mainTimer = new DispatcherTimer();

        /// <summary>
        /// False while Init sets the tab, so that switch starts no reload or navigation.
        /// </summary>
        bool isInit = false;

        /// <summary>
        /// The documents screen that opened this one with ActionOpen, and that the product is
        /// handed back to; null when the screen was opened from the start screen or the menu.
        /// </summary>
        ControlType? _callingControl;

        public ProdukteUserControl()
        {
            InitializeComponent();

            _produkteList = new SolmeRelList<Produkt>(new List<Produkt>());
            view = new ListCollectionView(_produkteList);
            this.DataContext = view;
        }

        public event ShowEventHandler ShowControl
        {
            add { AddHandler(LoadControl, value); }
            remove { RemoveHandler(LoadControl, value); }
        }

        /// <summary>
        /// Called by the host when the screen is shown: reads the products and shows the list.
        /// ActionOpen makes the product OpenId current and offers the answer to CallingControl;
        /// ActionNeu opens the dialog for a new product once the screen is shown; ActionAlle and
        /// any other action show the list.
        /// </summary>
        public void Init(ShowEventsArgs pEventsArgs)
        {
            Common.Dbg("Init: " + pEventsArgs + " Action=" + pEventsArgs.Action);
            isInit = false;

            _callingControl = pEventsArgs.Action == ControlAction.ActionOpen ? pEventsArgs.CallingControl : (ControlType?)null;
            btnBack.Visibility = _callingControl.HasValue ? Visibility.Visible : Visibility.Collapsed;

            colPreis.Header = EinstellungCache.BruttoNettoText;
            colLager.Visible = VersionCache.UsesLager;
            colBestand.Visible = VersionCache.UsesLager;
            colMinimalbestand.Visible = VersionCache.UsesLager;
            colMaximalbestand.Visible = VersionCache.UsesLager;

            PanelsDocumentGroup.SelectedTabIndex = 1;
            DataBind(pEventsArgs.Action == ControlAction.ActionOpen ? pEventsArgs.OpenId : null);
            isInit = true;

            if (pEventsArgs.Action == ControlAction.ActionNeu)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)NeuesProdukt);
            }
        }

        /// <summary>
        /// Determinates, whether current control can be left / exited
        /// </summary>
        public bool CanLeaveOrClose(bool pShowCancel)
        {
            SaveLayout();
            return true;
        }

        void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            RestoreLayout();

            mainTimer.Interval = new TimeSpan(0, 0, 0, 0, Properties.Settings.Default.InputTimerDeleay);
            mainTimer.Tick += MainTimerTick;
        }

        /// <summary>
        /// Reads all products, shows those matching the search text and makes pID current.
        /// </summary>
        void DataBind(Guid? pID)
        {
            _mainDataList = ProduktDal.Read(tbSearch.Text).ToList();
            SearchInContext();
            SetCurrentProdukt(pID);
        }

        void SearchInContext()
        {
            _produkteList.Refresh(Helpers.SearchInProdukte(tbSearch.Text, _mainDataList).ToList());
        }

        void SetCurrentProdukt(Guid? pID)
        {
            Produkt lItem = view.Cast<Produkt>().FirstOrDefault(x => x.ID == pID);
            if (lItem != null)
            {
                view.MoveCurrentTo(lItem);
            }
            else
            {
                view.MoveCurrentToFirst();
            }
        }

        Produkt GetCurrentItem()
        {
            return view.CurrentItem as Produkt;
        }

        #region Bedienung

        void PanelsDocumentGroupSelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this) || !isInit)
            {
                return;
            }

            // Case of Home
            if (PanelsDocumentGroup.SelectedTabIndex == 0)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                NavigateHome();
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// wechselt zur Startseite
        /// </summary>
        void NavigateHome()
        {
            if (CanLeaveOrClose(false))
            {
                RaiseEvent(new ShowEventsArgs() { ControlType = ControlType.StartControl, RoutedEvent = LoadControl });
            }
        }

        void TbSearchEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            mainTimer.Stop();
            mainTimer.Start();
        }

        void MainTimerTick(object sender, EventArgs e)
        {
            mainTimer.Stop();
            Produkt lItem = GetCurrentItem();
            SearchInContext();
            SetCurrentProdukt(lItem != null ? lItem.ID : (Guid?)null);
        }

        /// <summary>
        /// setzt die Textsuche zurück
        /// </summary>
        void BtnSearchResetClick(object sender, RoutedEventArgs e)
        {
            tbSearch.Text = string.Empty;
        }

        void BtnNewClick(object sender, RoutedEventArgs e)
        {
            NeuesProdukt();
        }

        /// <summary>
        /// ProduktEditForm.Init stores a new product (from no position); a cancelled dialog
        /// deletes it again and leaves EditProdukt null.
        /// </summary>
        void NeuesProdukt()
        {
            try
            {
                ProduktEditForm lForm = new ProduktEditForm() { Owner = Window.GetWindow(this) };
                lForm.Init(null);
                lForm.ShowDialog();

                Produkt lProdukt = lForm.EditProdukt;
                EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Produkte);
                DataBind(lProdukt != null ? lProdukt.ID : (Guid?)null);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        void BtnEditClick(object sender, RoutedEventArgs e)
        {
            EditProdukt();
        }

        void MainDataGridMouseDoubleClick(object pSender, MouseButtonEventArgs pE)
        {
            EditProdukt();
        }

        void EditProdukt()
        {
            try
            {
                Produkt lItem = GetCurrentItem();
                if (lItem != null)
                {
                    ProduktEditForm lForm = new ProduktEditForm() { Owner = Window.GetWindow(this) };
                    lForm.Edit(lItem);
                    lForm.ShowDialog();

                    EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Produkte);
                    DataBind(lItem.ID);
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        /// <summary>
        /// Deletes the products selected in the grid, or the current one, after one question.
        /// </summary>
        void BtnDeleteClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                List<Produkt> lItems = mainDataGrid.GetSelectedRowHandles().Select(x => mainDataGrid.GetRow(x)).OfType<Produkt>().ToList();
                if (lItems.Count == 0 && GetCurrentItem() != null)
                {
                    lItems.Add(GetCurrentItem());
                }
                if (lItems.Count == 0)
                {
                    return;
                }

                String lMessage = "Sind Sie sicher\n\n";
                lMessage += String.Join("\n", lItems.Take(Properties.Settings.Default.MaxDokumentInQuestionBox).Select(x => string.Format("{0} {1}", x.Nummer, x.Name)));
                if (lItems.Count > Properties.Settings.Default.MaxDokumentInQuestionBox)
                {
                    lMessage += "\n...\nInsgesamt: " + lItems.Count;
                }
                lMessage += "\n\nzu löschen?";

                if (MessageBox.Show(lMessage, "Produkt(e) löschen?", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    return;
                }

                Mouse.OverrideCursor = Cursors.Wait;
                foreach (Produkt lItem in lItems)
                {
                    ProduktDal.Delete(lItem);
                }
                EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Produkte);
                DataBind(null);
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
        /// Hands the current product back to the calling documents screen, which puts it into the
        /// selected position.
        /// </summary>
        void BtnBackClick(object sender, RoutedEventArgs e)
        {
            Produkt lItem = GetCurrentItem();
            if (lItem == null || !_callingControl.HasValue || !CanLeaveOrClose(false))
            {
                return;
            }
            RaiseEvent(new ShowEventsArgs()
            {
                ControlType = _callingControl.Value,
                CallingControl = ControlType.ProdukteControl,
                Action = ControlAction.ActionBackWithSelectedProdukt,
                OpenId = lItem.ID,
                RoutedEvent = LoadControl
            });
        }

        #endregion

        /// <summary>
        /// Speichert den aktuellen Stand des Layouts
        /// </summary>
        void SaveLayout()
        {
            if (Properties.Settings.Default.SaveLayout)
            {
                mainDataGrid.SaveLayoutToXml(MainGridLayoutSaveFilenameK.GetSettingsPath());
            }
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Wiederherstellt den letzten gespeicherten Stand des Layouts
        /// </summary>
        void RestoreLayout()
        {
            if (Properties.Settings.Default.RestoreLayout && File.Exists(MainGridLayoutSaveFilenameK.GetSettingsPath()))
            {
                mainDataGrid.RestoreLayoutFromXml(MainGridLayoutSaveFilenameK.GetSettingsPath());
            }
        }
    }
}
