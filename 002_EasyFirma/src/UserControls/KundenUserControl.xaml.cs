/*
 * Drives the customers screen, built like the contracts screen: a home tab that leads back to the
 * start screen, a search-filtered grid of customers with a saved layout, and a tab with the
 * positions of the current customer's documents. Customers are read through KundenDal into
 * _kundenList, which backs the collection view that the grid binds to through DataContext; the
 * search box filters them with Helpers.SearchInKunden once its input timer ticks. New, edit and
 * delete go through KundenEditForm and KundenDal, and each change reloads the customer cache that
 * the documents screen reads. A documents screen opens this one with ActionOpen, naming itself in
 * CallingControl; the screen then answers it with the current customer, either to take over into
 * the document (ActionBackWithSelectedKunde) or to start a new document (ActionNeuWithSelectedKunde).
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
    /// Interaction logic for KundenUserControl.xaml
    /// </summary>
    public partial class KundenUserControl : UserControl
    {
        /// <summary>
        /// Bubbling routed event through which this screen asks its host to show another screen.
        /// </summary>
        public static RoutedEvent LoadControl = EventManager.RegisterRoutedEvent("LoadControl", RoutingStrategy.Bubble, typeof(ShowEventHandler), typeof(KundenUserControl));

        /// <summary>
        /// File name of the saved grid layout, resolved with GetSettingsPath.
        /// </summary>
        public const string MainGridLayoutSaveFilenameK = "KundenUserControlGridLayout.xml";

        /// <summary>
        /// All customers of the last read; the search filters this list without reading again.
        /// </summary>
        List<KundenViewItem> _mainDataList = new List<KundenViewItem>();

        /// <summary>
        /// Collection behind the grid's view; DataBind hands it the filtered rows through Refresh.
        /// </summary>
        SolmeRelList<KundenViewItem> _kundenList;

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
        /// The documents screen that opened this one with ActionOpen, and that the customer is
        /// handed back to; null when the screen was opened from the start screen or the menu.
        /// </summary>
        ControlType? _callingControl;

        public KundenUserControl()
        {
            InitializeComponent();

            _kundenList = new SolmeRelList<KundenViewItem>(new List<KundenViewItem>());
            view = new ListCollectionView(_kundenList);
            this.DataContext = view;
        }

        public event ShowEventHandler ShowControl
        {
            add { AddHandler(LoadControl, value); }
            remove { RemoveHandler(LoadControl, value); }
        }

        /// <summary>
        /// Called by the host when the screen is shown: reads the customers and shows the list.
        /// ActionOpen makes the customer OpenId current and offers the answers to CallingControl;
        /// ActionNeu opens the dialog for a new customer once the screen is shown; ActionAlle and
        /// any other action show the list.
        /// </summary>
        public void Init(ShowEventsArgs pEventsArgs)
        {
            Common.Dbg("Init: " + pEventsArgs + " Action=" + pEventsArgs.Action);
            isInit = false;

            _callingControl = pEventsArgs.Action == ControlAction.ActionOpen ? pEventsArgs.CallingControl : (ControlType?)null;
            btnBack.Visibility = _callingControl.HasValue ? Visibility.Visible : Visibility.Collapsed;
            btnNeuesDokument.Visibility = btnBack.Visibility;

            PanelsDocumentGroup.SelectedTabIndex = 1;
            DataBind(pEventsArgs.Action == ControlAction.ActionOpen ? pEventsArgs.OpenId : null);
            isInit = true;

            if (pEventsArgs.Action == ControlAction.ActionNeu)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)NeuerKunde);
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
        /// Reads all customers, shows those matching the search text and makes pID current.
        /// </summary>
        void DataBind(Guid? pID)
        {
            _mainDataList = KundenDal.Read(tbSearch.Text).ToList();
            SearchInContext();
            SetCurrentKunde(pID);
        }

        void SearchInContext()
        {
            _kundenList.Refresh(Helpers.SearchInKunden(tbSearch.Text, _mainDataList).ToList());
        }

        void SetCurrentKunde(Guid? pID)
        {
            KundenViewItem lItem = view.Cast<KundenViewItem>().FirstOrDefault(x => x.ID == pID);
            if (lItem != null)
            {
                view.MoveCurrentTo(lItem);
            }
            else
            {
                view.MoveCurrentToFirst();
            }
        }

        KundenViewItem GetCurrentItem()
        {
            return view.CurrentItem as KundenViewItem;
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

            // Case Positionen des Kunden
            if (PanelsDocumentGroup.SelectedTabIndex == 2)
            {
                DataBindHistorie(GetCurrentItem());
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

        /// <summary>
        /// One row for each position of each document of the customer, newest document first.
        /// </summary>
        void DataBindHistorie(KundenViewItem pItem)
        {
            List<KundenPositionHistorieViewItem> lItems = new List<KundenPositionHistorieViewItem>();
            if (pItem != null)
            {
                using (var dal = new DalContainer())
                {
                    Kunde lKunde = dal.Kunden.FirstOrDefault(x => x.ID == pItem.ID);
                    if (lKunde != null)
                    {
                        foreach (Dokument lDokument in lKunde.Dokumente.ToList())
                        {
                            foreach (Position lPosition in lDokument.Positionen.ToList())
                            {
                                lItems.Add(new KundenPositionHistorieViewItem(lDokument, lPosition, lItems));
                            }
                        }
                    }
                }
            }
            historieDataGrid.ItemsSource = lItems.OrderByDescending(x => x.Datum).ThenBy(x => x.Typ).ThenBy(x => x.Index).ToList();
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
            KundenViewItem lItem = GetCurrentItem();
            SearchInContext();
            SetCurrentKunde(lItem != null ? lItem.ID : (Guid?)null);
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
            NeuerKunde();
        }

        /// <summary>
        /// KundenEditForm.Init stores a new customer; a cancelled dialog deletes it again and leaves
        /// EditKunde null.
        /// </summary>
        void NeuerKunde()
        {
            try
            {
                KundenEditForm lForm = new KundenEditForm() { Owner = Window.GetWindow(this) };
                lForm.Init(null);
                lForm.ShowDialog();

                KundenViewItem lKunde = lForm.EditKunde;
                EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Kunden);
                DataBind(lKunde != null ? lKunde.ID : (Guid?)null);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        void BtnEditClick(object sender, RoutedEventArgs e)
        {
            EditKunde();
        }

        void MainDataGridMouseDoubleClick(object pSender, MouseButtonEventArgs pE)
        {
            EditKunde();
        }

        void EditKunde()
        {
            try
            {
                KundenViewItem lItem = GetCurrentItem();
                if (lItem != null)
                {
                    KundenEditForm lForm = new KundenEditForm() { Owner = Window.GetWindow(this) };
                    lForm.Edit(lItem);
                    lForm.ShowDialog();

                    EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Kunden);
                    DataBind(lItem.ID);
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        /// <summary>
        /// Deletes the customers selected in the grid, or the current one, after one question.
        /// </summary>
        void BtnDeleteClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                List<KundenViewItem> lItems = mainDataGrid.GetSelectedRowHandles().Select(x => mainDataGrid.GetRow(x)).OfType<KundenViewItem>().ToList();
                if (lItems.Count == 0 && GetCurrentItem() != null)
                {
                    lItems.Add(GetCurrentItem());
                }
                if (lItems.Count == 0)
                {
                    return;
                }

                String lMessage = "Sind Sie sicher\n\n";
                lMessage += String.Join("\n", lItems.Take(Properties.Settings.Default.MaxDokumentInQuestionBox).Select(x => x.BezeichnungNummer));
                if (lItems.Count > Properties.Settings.Default.MaxDokumentInQuestionBox)
                {
                    lMessage += "\n...\nInsgesamt: " + lItems.Count;
                }
                lMessage += "\n\nzu löschen?";

                if (MessageBox.Show(lMessage, "Kunde(n) löschen?", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    return;
                }

                Mouse.OverrideCursor = Cursors.Wait;
                foreach (KundenViewItem lItem in lItems)
                {
                    KundenDal.DeleteKunde(lItem);
                }
                EinstellungCache.Refresh(EinstellungCache.CacheToRefresh.Kunden);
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
        /// Hands the current customer back to the calling documents screen, which puts it into the
        /// current document.
        /// </summary>
        void BtnBackClick(object sender, RoutedEventArgs e)
        {
            AnswerCallingControl(ControlAction.ActionBackWithSelectedKunde);
        }

        /// <summary>
        /// Asks the calling documents screen for a new document of its type for the current
        /// customer.
        /// </summary>
        void BtnNeuesDokumentClick(object sender, RoutedEventArgs e)
        {
            AnswerCallingControl(ControlAction.ActionNeuWithSelectedKunde);
        }

        void AnswerCallingControl(ControlAction pAction)
        {
            KundenViewItem lItem = GetCurrentItem();
            if (lItem == null || !_callingControl.HasValue || !CanLeaveOrClose(false))
            {
                return;
            }
            RaiseEvent(new ShowEventsArgs()
            {
                ControlType = _callingControl.Value,
                CallingControl = ControlType.KundenControl,
                Action = pAction,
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
