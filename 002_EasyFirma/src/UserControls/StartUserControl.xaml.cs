/*
 * Turns clicks on the start tiles into one bubbling routed event, LoadControl, whose
 * ShowEventsArgs carry a ControlType, usually a ControlAction and sometimes date and status
 * filters; whoever handles ShowControl decides which screen to show. When the control is loaded
 * outside the designer, Init first sets tile visibility from VersionCache.VersionCode and
 * DbHelpers.RunSqlCompact, then DataBind reads the cached customer, product, document and
 * repetition lists from EinstellungCache. From those lists DataBind writes the count sentences,
 * enables or disables the "Zuletzt bearbeitet" links, feeds the month statistics and fills the
 * lookup lists. Import, backup and restore each run a modal step and then call DataBind again so
 * the tiles match the changed data. Closing can first run an automatic backup, and resizing
 * switches every tile between two border styles at a width of 1200.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EasyFirma.Dal;
using EasyFirma.Import;
using EasyFirma.Konfig;
using EasyFirma.Reports;
using EasyFirma.SubControls;
using EasyFirma.UserControls;

namespace EasyFirma.UserControls
{
    public partial class StartUserControl
    {
        #region RoutedEvent

        //  URL: https://msdn.microsoft.com/de-de/library/system.windows.routedevent(v=vs.110).aspx
        //  URL: http://www.tutorialspoint.com/wpf/wpf_routed_events.htm

        /// <summary>
        /// LoadControlRoutedEvent
        /// </summary>
        public static RoutedEvent LoadControl = EventManager.RegisterRoutedEvent("LoadControl",
                                                                                 RoutingStrategy.Bubble,
                                                                                 typeof (ShowEventHandler),
                                                                                 typeof (StartUserControl));

        /// <summary>
        /// AddHandler
        /// </summary>
        public event ShowEventHandler ShowControl
        {
            // Subscribing to ShowControl attaches the delegate to LoadControl on this element
            // itself; because the event is registered with RoutingStrategy.Bubble, ancestors can
            // also catch it with their own AddHandler calls.
            add { AddHandler(LoadControl, value); }
            // RemoveHandler only detaches a delegate equal to one that was added, so an
            // unsubscriber must pass the same handler it subscribed.
            remove { RemoveHandler(LoadControl, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public StartUserControl()
        {
            // Creates the named tiles, text blocks and hyperlinks from the markup;
            // CheckVisibility, DataBind and the size handler all dereference those fields, so they
            // must not run before this call.
            InitializeComponent();
        }

        #endregion

        #region Event

        #region Rechnung

        /// <summary>
        /// NeueRechnungClick -> new Rechnung -> RechnungenControl
        /// </summary>
        private void NeueRechnungClick(object sender, RoutedEventArgs e)
        {
            // Every click handler below only chooses a ControlType and an action and hands them to
            // a RaiseEvent overload; what opens is decided by the LoadControl handler, not here.
            RaiseEvent(ControlType.RechnungenControl, ControlAction.ActionNeu);
        }

        /// <summary>
        /// AlleRechnungenClick -> list all Rechnungen -> RechnungenControl
        /// </summary>
        private void AlleRechnungenClick(object sender, RoutedEventArgs e)
        {
            // ActionAlle asks for the list of all entries of the type, while ActionNeu in the
            // handler above asks for a new one.
            RaiseEvent(ControlType.RechnungenControl, ControlAction.ActionAlle);
        }

        #endregion

        #region Gutschrift

        /// <summary>
        /// NeueGutschriftClick -> new Gutschrift -> GutschriftControl
        /// </summary>
        private void NeueGutschriftClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(ControlType.GutschriftenControl, ControlAction.ActionNeu);
        }

        /// <summary>
        /// AlleGutsriftenClick -> list all Gutschriften -> GutschriftControl
        /// </summary>
        private void AlleGutsriftenClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(ControlType.GutschriftenControl, ControlAction.ActionAlle);
        }

        #endregion

        #region Auftrag

        /// <summary>
        /// AlleAufträgeClick -> list all Auftrag -> AuftragControl
        /// </summary>
        private void AlleAufträgeClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(ControlType.AufträgeControl, ControlAction.ActionAlle);
        }

        /// <summary>
        /// NeueAuftragClick -> new Auftrag -> AuftragControl
        /// </summary>
        private void NeueAuftragClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(ControlType.AufträgeControl, ControlAction.ActionNeu);
        }

        #endregion

        #region Lieferschein

        /// <summary>
        /// NeuerLieferscheinClick -> new Lieferschein -> LieferscheinControl
        /// </summary>
        private void NeuerLieferscheinClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(ControlType.LieferscheineControl, ControlAction.ActionNeu);
        }

        /// <summary>
        /// AlleLieferscheineClick -> list all Lieferscheine -> LieferscheinControl
        /// </summary>
        private void AlleLieferscheineClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(ControlType.LieferscheineControl, ControlAction.ActionAlle);
        }

        #endregion

        #region Angebot

        /// <summary>
        /// AlleAngeboteClick -> list all Angebot -> AngeboteControl
        /// </summary>
        private void AlleAngeboteClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(ControlType.AngeboteControl, ControlAction.ActionAlle);
        }

        /// <summary>
        /// NeuesAngebotClick -> new Angebot -> AngeboteControl
        /// </summary>
        private void NeuesAngebotClick(object sender, RoutedEventArgs e)
        {
            // Sent with ActionNeu, so the receiver gets the same ControlType as "Alle Angebote"
            // and can tell the two links apart only by Action.
            RaiseEvent(ControlType.AngeboteControl, ControlAction.ActionNeu);
        }

        #endregion
        
        /// <summary>
        /// EinstellungenClick -> Einstellungen -> SettingsControl
        /// </summary>
        private void EinstellungenClick(object sender, RoutedEventArgs e)
        {
            // Uses the one-argument overload, so Action in the event arguments keeps the default
            // value of ShowEventsArgs.
            RaiseEvent(ControlType.SettingsControl);
        }

        #region Produkt

        /// <summary>
        /// NeuesProduktClick -> new Produkt -> ProductDetailsControl
        /// </summary>
        private void NeuesProduktClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(ControlType.ProdukteControl, ControlAction.ActionNeu);
        }

        /// <summary>
        /// AlleProdukteClick ->list all Produkte -> ProdukteControl
        /// </summary>
        private void AlleProdukteClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(ControlType.ProdukteControl, ControlAction.ActionAlle);
        }

        #endregion

        #region Kunde

        /// <summary>
        /// NeueKundeClick -> new Kunde -> KundeControl
        /// </summary>
        private void NeueKundeClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(ControlType.KundenControl, ControlAction.ActionNeu);
        }

        /// <summary>
        /// AlleKundenClick -> list all Kunden -> KundenControl
        /// </summary>
        private void AlleKundenClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(ControlType.KundenControl, ControlAction.ActionAlle);
        }

        /// <summary>
        /// LetzteAngebotClick -> zuletzt geänderte Angebot -> AngeboteControl
        /// </summary>
        private void LetzteAngebotClick(object sender, RoutedEventArgs e)
        {
            // ActionLetzte is only reachable while hlAngebot is enabled, and DataBind enables it
            // only when at least one document with Typ 1 exists.
            RaiseEvent(ControlType.AngeboteControl, ControlAction.ActionLetzte);
        }

        /// <summary>
        /// LetzteRechnungenClick -> zuletzt geänderte Rechnung -> RechnungenControl
        /// </summary>
        private void LetzteRechnungenClick(object sender, RoutedEventArgs e)
        {
            // Like the other "Zuletzt bearbeitet" links, hlRechnung is enabled only when DataBind
            // counted at least one document with Typ 2.
            RaiseEvent(ControlType.RechnungenControl, ControlAction.ActionLetzte);
        }

        /// <summary>
        /// LetzteAuftragClick -> zuletzt geänderte Auftrag -> AuftragControl
        /// </summary>
        private void LetzteAuftragClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(ControlType.AufträgeControl, ControlAction.ActionLetzte);
        }

        /// <summary>
        /// LetzteLieferscheinClick -> zuletzt geänderte Lieferschein -> LieferscheinControl
        /// </summary>
        private void LetzteLieferscheinClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(ControlType.LieferscheineControl, ControlAction.ActionLetzte);
        }

        /// <summary>
        /// LetzteGutschriftClick -> zuletzt geänderte Gutschrift -> GutschriftControl
        /// </summary>
        private void LetzteGutschriftClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(ControlType.GutschriftenControl, ControlAction.ActionLetzte);
        }
        #endregion

        #region BeendenMouseDown

        /// <summary>
        /// BeendenMouseDown -> Doppelklick ->  Close
        /// </summary>
        private void BeendenMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A double click gives ClickCount 2 and a triple click 3; both close, while a single
            // press on the tile does nothing.
            if (e.ClickCount >= 2)
            {
                // Close can run an automatic backup before the window closes, so a double click
                // here may take noticeably longer than an instant exit.
                Close();
            }
        }

        #endregion

        #region Wiederholung

        /// <summary>
        /// AlleWiederholungenClick -> list all Wiederholungen -> WiederholungControl  
        /// </summary>
        private void AlleWiederholungenClick(object sender, RoutedEventArgs e)
        {
            // RaiseEvent catches and logs errors from the handlers itself, so this block only adds
            // the message box path for anything thrown around that call.
            try
            {
                RaiseEvent(ControlType.WiederholungControl, ControlAction.ActionAlle);
            }
            catch (Exception ex)
            {
                // write Errorlog
                Common.HandleException(ex, true, true);
                // Errors are logged through Common.HandleException with both flags set and then
                // shown to the user in a message box, the same pattern as the other user actions
                // in this class.
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        #endregion

        /// <summary>
        /// BeendenClick
        /// </summary>
        private void BeendenClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Close catches failures of the automatic backup itself; anything else it throws,
                // such as a failure while closing the window, is logged and shown here.
                Close();
            }
            catch (Exception ex)
            {
                // write Errorlog
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// ReportsClick -> Reports -> ReportsControl
        /// </summary>
        private void ReportsClick(object sender, RoutedEventArgs e)
        {
            // Reports and Verträge are the only tiles that send ActionOpen instead of ActionNeu,
            // ActionAlle or ActionLetzte.
            RaiseEvent(ControlType.ReportsControl, ControlAction.ActionOpen);
        }

        #region Import-Wizard Click

        /// <summary>
        /// ImportCustomersClick -> Import von Kunden 
        /// </summary>
        private void ImportKundeClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // ShowDialog blocks this handler until the wizard window closes, so DataBind below
                // runs only after the import has finished or been cancelled.
                var importWizard = new ImportWizard(WizardImportTarget.Kunden);
                importWizard.ShowDialog();

                // The dialog result is not checked, so the counts and lookup lists are re-read
                // from EinstellungCache after every run of the wizard, including a cancelled one.
                DataBind();
            }
            catch (Exception ex)
            {
                // write Errorlog
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// ImportProduktClick -> Import von Produkten
        /// </summary>
        private void ImportProduktClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same flow as the customer import, but with WizardImportTarget.Produkte, so the
                // product count and the category list refreshed by DataBind are the values that
                // change.
                var importWizard = new ImportWizard(WizardImportTarget.Produkte);
                importWizard.ShowDialog();

                DataBind();
            }
            catch (Exception ex)
            {
                // write Errorlog
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// make backup
        /// </summary>
        private void MakeBackupClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Mouse.OverrideCursor applies the wait cursor to the whole application while the
                // backup dialog runs, not only to this control.
                Mouse.OverrideCursor = Cursors.Wait;
                ZipHelper.MakeBackupDialog(true, true);

                // The refresh runs only if MakeBackupDialog returns without throwing; on an
                // exception the catch logs it and the tiles keep their old texts.
                DataBind();
            }
            catch (Exception ex)
            {
                // write Errorlog
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                // Resetting to null in finally hands the cursor back to the normal per-element
                // cursors even when the backup throws; without it the wait cursor would stay.
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// restore backup
        /// </summary>
        private void RestoreBackupClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // After a restore the stored data can differ completely from what the tiles show,
                // which is why DataBind follows directly.
                ZipHelper.RestoreBackupDialog(true, true, false);

                // DataBind reads EinstellungCache again, so the counts show whatever the cache
                // returns after the restore.
                DataBind();
            }
            catch (Exception ex)
            {
                // write Errorlog
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                // Restores normal cursors whether the restore succeeded, failed or was cancelled.
                Mouse.OverrideCursor = null;
            }
        }

        #endregion

        #region Monatsstatistik Click

        /// <summary>
        /// StatistikOpenDokuments -> Open Dokuments from Statistik
        /// </summary>
        private void UcMonatsStatistikOpenDokuments(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender must be the MonatsStatistik control itself; any other sender returns
                // without raising an event, so no screen change happens.
                var ucMonatsStatistik = sender as MonatsStatistik;
                if (ucMonatsStatistik == null)
                {
                    return;
                }
                // Passes the statistic's selected document type, start and end date and document
                // status, so the target list can open already filtered; the action is always
                // ActionAlle, and any of the three filter values may be null.
                RaiseEvent(ucMonatsStatistik.SelectedControlType, ControlAction.ActionAlle,
                           ucMonatsStatistik.SelectedStartDate,
                           ucMonatsStatistik.SelectedEndDate, ucMonatsStatistik.SelectedDokumentStatus);
            }
            catch (Exception ex)
            {
                // write Errorlog
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        #endregion

        #region Vertrag

        /// <summary>
        /// Vertrag -> Open VertragControl
        /// </summary>
        private void VerträgeClick(object sender, RoutedEventArgs e)
        {
            // The Verträge tile only opens its screen; unlike the document tiles it has no new or
            // last-edited link here.
            RaiseEvent(ControlType.VertragControl, ControlAction.ActionOpen);
        }

        #endregion

        #region Bestellung

        /// <summary>
        /// NeueBestellung -> Open and create BestellungControl
        /// </summary>
        void NeueBestellungClick(object pSender, RoutedEventArgs pE)
        {
            // Bestellungen use all three actions, like the document tiles, and the ActionLetzte
            // link is enabled only when documents with Typ 7 exist.
            RaiseEvent(ControlType.BestellungControl, ControlAction.ActionNeu);
        }

        /// <summary>
        /// LetzteBestellung -> last Open BestellungControl
        /// </summary>
        void LetzteBestellungClick(object pSender, RoutedEventArgs pE)
        {
            RaiseEvent(ControlType.BestellungControl, ControlAction.ActionLetzte);
        }

        /// <summary>
        /// AlleBestellungen -> Open BestellungControl
        /// </summary>
        void AlleBestellungenClick(object pSender, RoutedEventArgs pE)
        {
            RaiseEvent(ControlType.BestellungControl, ControlAction.ActionAlle);
        }

        #endregion

        #region Einahmen Ausgaben

        /// <summary>
        /// NeueEinahmenAusgabenClick
        /// </summary>
        void NeueEinahmenAusgabenClick(object pSender, RoutedEventArgs pE)
        {
            // Although the link reads "öffnen", the event carries ActionAlle, so AusgabenControl
            // receives the same action as the list links of the other tiles.
            RaiseEvent(ControlType.AusgabenControl, ControlAction.ActionAlle);
        }

        #endregion

        #region Mahnung

        /// <summary>
        /// LetztenMahnungenClick -> last Open MahnungenControl
        /// </summary>
        void LetzteMahnungClick(object pSender, RoutedEventArgs pE)
        {
            // Mahnungen have no new-entry link; ActionLetzte is reachable only while hlMahnungen
            // is enabled, which needs at least one document with Typ 8, 9 or 10.
            RaiseEvent(ControlType.MahnungenControl, ControlAction.ActionLetzte);
        }

        /// <summary>
        /// AlleMahnungenAnzeigen -> Open MahnungenControl
        /// </summary>
        void AlleMahnungenAnzeigen(object pSender, RoutedEventArgs pE)
        {
            RaiseEvent(ControlType.MahnungenControl, ControlAction.ActionAlle);
        }

        #endregion

        #endregion

        #region Method

        /// <summary>
        /// Init -> UserControl
        /// </summary>
        public void Init()
        {
            // Init is public and called from Loaded; every call recomputes visibility and reloads
            // all counts, so a caller can use it to refresh the whole start page.
            Common.Dbg("Init");
            // sichtbare Elemente anzeigen
            CheckVisibility();
            Common.Dbg("CheckVisibility");

            // Daten in UserControl einlesen
            // wird hier zwingend benötigt
            DataBind();

            Common.Dbg("End Init");
        }

        /// <summary>
        /// CheckVisibility
        /// </summary>
        void CheckVisibility()
        {
            // All edition-dependent tiles are first reset to Visible, so a later call with a
            // different VersionCode does not keep tiles collapsed by an earlier call; the switch
            // then collapses only what the edition excludes.
            boAngebote.SetValue(VisibilityProperty, Visibility.Visible);
            boProdukte.SetValue(VisibilityProperty, Visibility.Visible);
            boAuftrag.SetValue(VisibilityProperty, Visibility.Visible);
            boLieferschein.SetValue(VisibilityProperty, Visibility.Visible);
            boGutschrift.SetValue(VisibilityProperty, Visibility.Visible);
            boWiederholungen.SetValue(VisibilityProperty, Visibility.Visible);
            boVerträge.SetValue(VisibilityProperty, Visibility.Visible);
            boBestellung.SetValue(VisibilityProperty, Visibility.Visible);
            boEinahmenAusgaben.SetValue(VisibilityProperty, Visibility.Visible);
            boMahnungen.SetValue(VisibilityProperty, Visibility.Visible);

            // Sichtbarkeit auf Grund der Versionierung steuern
            switch (VersionCache.VersionCode)
            {
                // Basic collapses all ten edition-dependent tiles; Kunden, Rechnungen,
                // Einstellungen, Berichte and Beenden are never changed here and stay visible in
                // every edition.
                case VersionCodes.Basic:
                    boAngebote.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boProdukte.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boAuftrag.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boLieferschein.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boGutschrift.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boWiederholungen.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boVerträge.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boBestellung.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boEinahmenAusgaben.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boMahnungen.SetValue(VisibilityProperty, Visibility.Collapsed);
                    break;

                // Standard keeps Angebote and Produkte visible in addition to the always-visible
                // tiles and collapses the other eight.
                case VersionCodes.Standard:
                    boAuftrag.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boLieferschein.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boGutschrift.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boWiederholungen.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boVerträge.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boBestellung.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boEinahmenAusgaben.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boMahnungen.SetValue(VisibilityProperty, Visibility.Collapsed);
                    break;

                // Premium additionally keeps Auftrag, Lieferschein and Gutschrift; a VersionCode
                // with no case here leaves all ten tiles visible.
                case VersionCodes.Premium:
                    boWiederholungen.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boVerträge.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boBestellung.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boEinahmenAusgaben.SetValue(VisibilityProperty, Visibility.Collapsed);
                    boMahnungen.SetValue(VisibilityProperty, Visibility.Collapsed);
                    break;
            }

            // Only the "Sicherung erstellen" panel in the Beenden tile depends on RunSqlCompact;
            // the restore link in the Einstellungen tile is not changed by this method.
            if (DbHelpers.RunSqlCompact)
            {
                sbSicherungen.SetValue(VisibilityProperty, Visibility.Visible);
            }
            else
            {
                // Hidden, unlike Collapsed, keeps the panel's layout space, so the Beenden tile
                // has the same height with or without the backup link.
                sbSicherungen.SetValue(VisibilityProperty, Visibility.Hidden);
            }
        }

        /// <summary>
        /// UserControlLoaded
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            // In the designer the method returns before Init, so the design surface never reads
            // caches or the database; at run time Loaded can fire again whenever the control is
            // re-added to the visual tree, and each time Init runs again.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            Init();

            // Reads the invoice template once in the background, so the first invoice opens
            // without that wait.
            var worker = new BackgroundWorker();
            worker.DoWork += WorkerDoWork;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// WorkerDoWork
        /// </summary>
        private void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // The signature matches BackgroundWorker.DoWork, so when attached as that handler it
            // runs on a background thread; it only calls ReportHelper for DokumentTyp.Rechnung and
            // touches no UI element.
            ReportHelper.ReadReport(DokumentTyp.Rechnung);
        }

        /// <summary>
        /// RaiseEvent -> ShowEvent
        /// </summary>
        [Obfuscation(Exclude = true)]
        private void RaiseEvent(ControlType pUserControlName)
        {
            // All three overloads set RoutedEvent to LoadControl, which UIElement.RaiseEvent needs
            // to route the arguments; exceptions thrown by the receiving handlers are caught here
            // and only logged with the default HandleException arguments, so no message box is
            // shown and the click handler never sees them.
            try
            {
                //  create event args
                var eventArgs = new ShowEventsArgs
                                    {
                                        ControlType = pUserControlName,
                                        //  register event
                                        RoutedEvent = LoadControl
                                    };
                //  raise event
                RaiseEvent(eventArgs);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        /// <summary>
        /// RaiseEvent -> ShowEvent
        /// </summary>
        [Obfuscation(Exclude = true)]
        private void RaiseEvent(ControlType pUserControlName, ControlAction pAction)
        {
            // Same as the overload above, but the receiver also gets the requested action.
            try
            {
                //  create event args
                var eventArgs = new ShowEventsArgs
                                    {
                                        ControlType = pUserControlName,
                                        Action = pAction,
                                        //  register event
                                        RoutedEvent = LoadControl
                                    };
                //  raise event
                RaiseEvent(eventArgs);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        /// <summary>
        /// RaiseEvent -> ShowEvent
        /// </summary>
        [Obfuscation(Exclude = true)]
        private void RaiseEvent(ControlType pUserControlName, ControlAction pActionAlle,
                                DateTime? pSelectedStartDate, DateTime? pSelectedEndDate, int? pDokumentStatus)
        {
            // Adds the filter values from the month statistics; nulls are passed through
            // unchanged, and the receiver gets the same ControlType and action types as from the
            // tiles.
            try
            {
                //  create event args
                var eventArgs = new ShowEventsArgs
                                    {
                                        ControlType = pUserControlName,
                                        Action = pActionAlle,
                                        //  register event
                                        RoutedEvent = LoadControl,
                                        SelectedEndDate = pSelectedEndDate,
                                        SelectedStartDate = pSelectedStartDate,
                                        DokumentStatus = pDokumentStatus
                                    };
                //  raise event
                RaiseEvent(eventArgs);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        #region DataBind

        /// <summary>
        /// DataBind
        /// </summary>
        private void DataBind()
        {
            // Everything below runs in one try block, so an exception stops the refresh at that
            // point: text blocks set before it show new values, later ones keep their previous
            // text.
            try
            {
                Common.Dbg("DataBind StartUserControl Start");

                // Each cache property is read once into a local, and every count and lookup call
                // below uses these same references.
                var productsCollectionList = EinstellungCache.ProduktListe;
                var customerCollectionList = EinstellungCache.KundenListe;
                var dokumentCollectionList = EinstellungCache.DokumentenListe;

                //  ucMonatsStatistik
                UcMonatsStatistik.DataBind(dokumentCollectionList);

                //  Anzahl Einträge
                int kundenCount = customerCollectionList.Count();
                int produkteCount = productsCollectionList.Count();
                // Each Count with a predicate walks the whole document list again, once per tile;
                // a document whose Typ matches none of the values here or the Typ 6 count below
                // adds to no tile.
                int angebotCount = dokumentCollectionList.Count(x => x.Typ == (int)DokumentTyp.Angebot);
                int rechnungCount = dokumentCollectionList.Count(x => x.Typ == (int)DokumentTyp.Rechnung);
                int auftragCount = dokumentCollectionList.Count(x => x.Typ == (int)DokumentTyp.Auftragsbestätigung);
                int lieferscheinCount = dokumentCollectionList.Count(x => x.Typ == (int)DokumentTyp.Lieferschein);
                int gutschriftCount = dokumentCollectionList.Count(x => x.Typ == (int)DokumentTyp.Gutschrift);
                int bestellungCount = dokumentCollectionList.Count(x => x.Typ == (int)DokumentTyp.Bestellung);
                // Three Typ values are added into the single Mahnungen count; two documents with
                // Typ 8 and one with Typ 10 give 3 and the text "Es sind 3 Mahnungen vorhanden."
                int mahnungCount = dokumentCollectionList.Count(x => x.Typ == (int)DokumentTyp.Zahlungserinnerung || x.Typ == (int)DokumentTyp.ErsteMahnung || x.Typ == (int)DokumentTyp.LetzteMahnung);

                // Only repetitions with IstAktiv set are passed, materialised with ToList, and the
                // returned count is what the Wiederholungen tile shows.
                var loseWiederholungen = WiederholungDal.CalcOffeneWiederholungen(
                    EinstellungCache.WiederholungenListe
                        .Where(x => x.IstAktiv).ToList());
                // With a count of 0 the tile reads "Es ist kein Dokument zu wiederholen."; with 4
                // it reads "Es sind 4 Dokumente zu wiederholen."
                WiederholungTB.Text = GetTextWiederholung("Dokument", "Dokumente", loseWiederholungen, "kein");

                // Zähler für eigenes Hauptelement
                int vertragCount = dokumentCollectionList.Count(x => x.Typ == (int)DokumentTyp.Vertrag);

                // Texte zusammenbauen
                KundenTB.Text = GetText("Kunde", "Kunden", kundenCount, "kein");
                ProdukteTB.Text = GetText("Produkt", "Produkte", produkteCount, "kein");
                // The fourth argument is the negative word that fits the noun's grammatical
                // gender, "kein" or "keine", and is used only when the count is 0.
                AngebotTB.Text = GetText("Angebot", "Angebote", angebotCount, "kein");
                RechnungenTB.Text = GetText("Rechnung", "Rechnungen", rechnungCount, "keine");
                AuftragTB.Text = GetText("Auftrag", "Aufträge", auftragCount, "kein");
                LieferscheinTB.Text = GetText("Lieferschein", "Lieferscheine", lieferscheinCount, "kein");
                GutschriftTB.Text = GetText("Gutschrift", "Gutschriften", gutschriftCount, "keine");
                VerträgeTB.Text = GetText("Vertrag", "Verträge", vertragCount, "kein");
                BestellungTB.Text = GetText("Bestellung", "Bestellungen", bestellungCount, "keine");
                MahnungenTB.Text = GetText("Mahnung", "Mahnungen", mahnungCount, "keine");

                // links aktivieren/deaktivieren
                hlAngebot.IsEnabled = angebotCount > 0;
                // A "Zuletzt bearbeitet" link is disabled while no document of its kind exists, so
                // ActionLetzte is only raised when at least one exists; the Wiederholungen and
                // Verträge links are never disabled here.
                hlRechnung.IsEnabled = rechnungCount > 0;
                hlAuftrag.IsEnabled = auftragCount > 0;
                hlLieferschein.IsEnabled = lieferscheinCount > 0;
                hlGutschrift.IsEnabled = gutschriftCount > 0;
                hlMahnungen.IsEnabled = mahnungCount > 0;
                hlBestellung.IsEnabled = bestellungCount > 0;

                #region Comboboxes
                // Anreden aus Kunden & Dokumente
                EinstellungCache.GetAnreden(customerCollectionList, dokumentCollectionList);

                // titel aus Kunden & Dokumente
                EinstellungCache.GetTitel(customerCollectionList, dokumentCollectionList);

                // Plz aus Kunden & Dokumente
                EinstellungCache.GetPlz(customerCollectionList, dokumentCollectionList);

                // Ort aus Kunden & Dokumente
                EinstellungCache.GetOrt(customerCollectionList, dokumentCollectionList);

                // Land aus Kunden & Dokumente
                EinstellungCache.GetLand(customerCollectionList, dokumentCollectionList);

                // Sachbearbeiter aus Dokumente
                EinstellungCache.GetSachbearbeiter(dokumentCollectionList);

                // Sachbearbeiter aus Dokumente
                EinstellungCache.GetSachbearbeiter(dokumentCollectionList);

                // Übergeordnete Kateorie aus Produkte
                EinstellungCache.GetKategorien(productsCollectionList);

                // Gruppe aus Kunden
                EinstellungCache.GetGruppen(customerCollectionList);

                // KundenFeld1
                EinstellungCache.GetKundenFeld1(dokumentCollectionList, customerCollectionList);

                // KundenFeld2
                EinstellungCache.GetKundenFeld2(dokumentCollectionList, customerCollectionList);

                // KundenFeld3
                EinstellungCache.GetKundenFeld3(dokumentCollectionList, customerCollectionList);

                // KundenFeld4
                EinstellungCache.GetKundenFeld4(dokumentCollectionList, customerCollectionList);

                // KundenFeld5
                EinstellungCache.GetKundenFeld5(dokumentCollectionList, customerCollectionList);

                #region Kundenliste

                // Kundenliste einlesen

                // EinstellungFeld1
                EinstellungCache.GetFeld1(customerCollectionList);

                //  EinstellungFeld2
                EinstellungCache.GetFeld2(customerCollectionList);

                //  EinstellungFeld3
                EinstellungCache.GetFeld3(customerCollectionList);

                //  EinstellungFeld4
                EinstellungCache.GetFeld4(customerCollectionList);

                //  EinstellungFeld5
                EinstellungCache.GetFeld5(customerCollectionList);

                #endregion

                #endregion

                // Reached only when every count, text and lookup call above finished without an
                // exception.
                Common.Dbg("DataBind StartUserControl End");
            }
            catch (Exception ex)
            {
                // write Errorlog
                Common.HandleException(ex, true, true);
                // Any failure while counting or filling the lookup lists is logged and shown, and
                // the start page stays on screen with partly updated texts.
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        #endregion

        #region Close

        /// <summary>
        /// Close
        /// </summary>
        private void Close()
        {
            // The automatic backup runs only when the user setting AutoBackupEnabled is on and the
            // data is stored in SQL Compact; after that, the window hosting this control is found
            // with Window.GetWindow and closed, and if there is no hosting window nothing is
            // closed.
            if (Properties.Settings.Default.AutoBackupEnabled)
            {
                try
                {
                    if (DbHelpers.RunSqlCompact)
                    {
                        ZipHelper.MakeBackup("Backup", false, true, true);
                    }
                }
                catch (Exception excp)
                {
                    // A failing automatic backup is only logged, with no message box, so it never
                    // stops the window from closing.
                    Common.HandleException(excp, false, true);
                }
            }

            // get parent
            var window = Window.GetWindow(this);
            // ReSharper disable PossibleNullReferenceException

            if (window != null) window.Close();
            // ReSharper restore PossibleNullReferenceException
        }

        #endregion

        /// <summary>
        /// GetText -> GetText suggestion
        /// </summary>
        private static string GetText(string pSingular, string pPlural, int pCount, string pKeine)
        {
            // With the customer words: 0 gives "Es ist kein Kunde vorhanden.", 1 gives "Es ist 1
            // Kunde vorhanden." and 5 gives "Es sind 5 Kunden vorhanden."; any other count,
            // including a negative one, uses the plural branch.
            if (pCount == 0)
            {
                return string.Format("Es ist {0} {1} vorhanden.", pKeine, pSingular);
            }
            if (pCount == 1)
            {
                return string.Format("Es ist {0} {1} vorhanden.", pCount, pSingular);
            }
            return string.Format("Es sind {0} {1} vorhanden.", pCount, pPlural);
        }

        /// <summary>
        /// GetText -> GetText suggestion
        /// </summary>
        private static string GetTextWiederholung(string pSingular, string pPlural, int pCount, string pKeine)
        {
            // Same three cases as GetText, but ending in "zu wiederholen" instead of "vorhanden";
            // 1 gives "Es ist 1 Dokument zu wiederholen."
            if (pCount == 0)
            {
                return string.Format("Es ist {0} {1} zu wiederholen.", pKeine, pSingular);
            }
            if (pCount == 1)
            {
                return string.Format("Es ist {0} {1} zu wiederholen.", pCount, pSingular);
            }
            return string.Format("Es sind {0} {1} zu wiederholen.", pCount, pPlural);
        }

        /// <summary>
        /// StartUserControl_OnSizeChanged -> set width Border on Size Changed
        /// </summary>
        private void StartUserControl_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                Style borderStyle;

                // The threshold is strict: a width of 1201 selects the wide layout with 260-pixel
                // tiles, while exactly 1200 keeps the 220-pixel layout; the statistics panel gets
                // the same width as the tiles and the Auftrag header switches to the plural.
                if (e.NewSize.Width > 1200)
                {
                    // FindResource looks up the key in this control's resources, where
                    // BorderStyleWide is BasedOn BorderStyle, so only the width changes from 220
                    // to 260 and margin, padding, border and corners stay the same.
                    borderStyle = FindResource("BorderStyleWide") as Style;
                    UcMonatsStatistik.Width = 260;

                    // Big Screens
                    tbAuftragHeader.Text = "Auftragsbestätigungen";
                }
                else
                {
                    borderStyle = FindResource("BorderStyle") as Style;
                    UcMonatsStatistik.Width = 220;
                    tbAuftragHeader.Text = "Auftragsbestätigung";
                }

                // Each tile is listed here by name; a tile added to the markup must also be added
                // to this list, otherwise it keeps its markup style and does not follow the width
                // switch.
                boAngebote.Style = borderStyle;
                boAuftrag.Style = borderStyle;
                boBeenden.Style = borderStyle;
                boBestellung.Style = borderStyle;
                boEinahmenAusgaben.Style = borderStyle;
                boEinstellungen.Style = borderStyle;
                boGutschrift.Style = borderStyle;
                boKunden.Style = borderStyle;
                boLieferschein.Style = borderStyle;
                boMahnungen.Style = borderStyle;
                boProdukte.Style = borderStyle;
                boRechnungen.Style = borderStyle;
                boReports.Style = borderStyle;
                boVerträge.Style = borderStyle;
                boWiederholungen.Style = borderStyle;
            }
            catch (Exception excp)
            {
                // Layout errors are only logged, with no message box, so a failure while resizing
                // never interrupts the user.
                Common.HandleException(excp);
            }
        }
    }

    #endregion
}
