/*
 * Hosts the application's screens in one grid and switches between them: every menu click builds a
 * ShowEventsArgs naming a screen type and passes it to StartControlShowControl, which hides all
 * screens, creates the requested one on first use, shows it and calls its Init. Each screen
 * created here has its ShowControl event wired back to that same method, so one screen can open
 * another through the window. On load the window hides menu items according to the cached edition
 * code, and, when automatic updates are on and SQL Server Compact is in use, fetches the online
 * version on a BackgroundWorker whose completion offers the update window. Closing asks the open
 * screens whether they may be left and cancels if one refuses.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

using System.ComponentModel;
using System.Windows.Threading;
using DevExpress.Xpf.Core;

using EasyFirma.Konfig;
using EasyFirma.UserControls;
using System.Windows.Interop;
using System.IO;
using System.Reflection;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.Xpf.Grid;
using EasyFirma.Reports;

namespace EasyFirma
{
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Screens that are not declared in XAML stay null until their first navigation. After that
		/// each one is kept for the window's lifetime and only hidden, so its state survives
		/// switching away and back.
		/// </summary>
		internal AusgabenUserControl ausgabenUserControl;
		internal KundenUserControl kundenUserControl;
		internal ProdukteUserControl produkteUserControl;
		internal ReportsUserControl reportsUserControl;
		internal SettingsUserControl settingsUserControl;
		internal VertragUserControl vertragUserControl;
		internal WiederholungenUserControl wiederholungenUserControl;

		#region constructor
		public MainWindow()
		{
			// Builds the XAML tree, which creates startUserControl and dokumenteUserControl. The
			// fields above are left null.
			InitializeComponent();

		}
		#endregion


		#region events - eigene ContolEvents
		/// <summary>
		/// Central navigation handler, used both by the menu and by every screen's ShowControl
		/// event. It first hides every screen that exists, then makes visible only the block that
		/// matches e.ControlType. A type that no block handles leaves the grid with nothing
		/// visible.
		/// </summary>
		private void StartControlShowControl(object sender, ShowEventsArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				Common.Dbg("StartControlShowControl 1");

				// Hiding everything first keeps exactly one screen visible in the shared grid.
				// Each null check skips screens that have never been created.
				startUserControl.Visibility = Visibility.Hidden;
				if (kundenUserControl!=null)
					kundenUserControl.Visibility = Visibility.Hidden;
				if (produkteUserControl != null)
					produkteUserControl.Visibility = Visibility.Hidden;
				if (dokumenteUserControl != null)
					dokumenteUserControl.Visibility = Visibility.Hidden;
				if (settingsUserControl != null)
					settingsUserControl.Visibility = Visibility.Hidden;
				if (wiederholungenUserControl != null)
					wiederholungenUserControl.Visibility = Visibility.Hidden;
				if (reportsUserControl != null)
					reportsUserControl.Visibility = Visibility.Hidden;
				if (vertragUserControl != null)
					vertragUserControl.Visibility = Visibility.Hidden;
				if (ausgabenUserControl != null)
					ausgabenUserControl.Visibility = Visibility.Hidden;

				// The blocks below are independent ifs, but a single ControlType value matches at
				// most one of them. The start and settings screens get Init() without arguments,
				// while the others receive the event args so they know which action was requested.
				if (e.ControlType == ControlType.StartControl)
				{
					startUserControl.Visibility = Visibility.Visible;
					startUserControl.Init();
				}

				if (e.ControlType == ControlType.KundenControl)
				{
					if (kundenUserControl == null)
					{
						kundenUserControl = new KundenUserControl();
						// Subscribing the new screen to this method lets it request other screens.
						// The subscription happens only once, at creation, so navigation events
						// are not delivered twice.
						kundenUserControl.ShowControl += new ShowEventHandler(StartControlShowControl);
						// Adding to mainControlGrid stacks the new screen on top of the others in
						// the same cell, which is why visibility alone decides what the user sees.
						mainControlGrid.Children.Add(kundenUserControl);
					}

					kundenUserControl.Visibility = Visibility.Visible;
					kundenUserControl.Init(e);
				}

				if (e.ControlType == ControlType.ProdukteControl)
				{
					if (produkteUserControl == null)
					{
						produkteUserControl = new ProdukteUserControl();
						produkteUserControl.ShowControl += new ShowEventHandler(StartControlShowControl);
						mainControlGrid.Children.Add(produkteUserControl);
					}
		
					produkteUserControl.Visibility = Visibility.Visible;
					produkteUserControl.Init(e);
				}

				if (e.ControlType == ControlType.AusgabenControl)
				{
					if (ausgabenUserControl == null)
					{
						ausgabenUserControl = new AusgabenUserControl();
						ausgabenUserControl.ShowControl += new ShowEventHandler(StartControlShowControl);
						mainControlGrid.Children.Add(ausgabenUserControl);
					}

					ausgabenUserControl.Visibility = Visibility.Visible;
					ausgabenUserControl.Init(e);
				}

				if (e.ControlType == ControlType.SettingsControl)
				{
					if (settingsUserControl == null)
					{
						settingsUserControl = new SettingsUserControl();
						settingsUserControl.ShowControl += new ShowEventHandler(StartControlShowControl);
						mainControlGrid.Children.Add(settingsUserControl);
					}

					settingsUserControl.Visibility = Visibility.Visible;
					settingsUserControl.Init();
				}

				if (e.ControlType == ControlType.WiederholungControl)
				{
					if (wiederholungenUserControl == null)
					{
						wiederholungenUserControl = new WiederholungenUserControl();
						wiederholungenUserControl.ShowControl += new ShowEventHandler(StartControlShowControl);
						mainControlGrid.Children.Add(wiederholungenUserControl);
					}

					wiederholungenUserControl.Visibility = Visibility.Visible;
					wiederholungenUserControl.Init(e);
				}

				if (e.ControlType == ControlType.ReportsControl)
				{
					if (reportsUserControl == null)
					{
						reportsUserControl = new ReportsUserControl();
						reportsUserControl.ShowControl += new ShowEventHandler(StartControlShowControl);
						mainControlGrid.Children.Add(reportsUserControl);
					}

					reportsUserControl.Visibility = Visibility.Visible;
					reportsUserControl.Init(e);
				}

				if (e.ControlType == ControlType.VertragControl)
				{
					if (vertragUserControl == null)
					{
						vertragUserControl = new VertragUserControl();
						vertragUserControl.ShowControl += new ShowEventHandler(StartControlShowControl);
						mainControlGrid.Children.Add(vertragUserControl);
					}

					vertragUserControl.Visibility = Visibility.Visible;
					vertragUserControl.Init(e);
				}

                // One shared DokumenteUserControl serves all seven document kinds (quotes, orders,
                // delivery notes, invoices, purchase orders, reminders, credit notes). Init(e)
                // receives the ControlType, which tells it which kind to display.
                if (e.ControlType == ControlType.AngeboteControl || e.ControlType == ControlType.AufträgeControl
                     || e.ControlType == ControlType.LieferscheineControl
                     || e.ControlType == ControlType.RechnungenControl
                    || e.ControlType == ControlType.BestellungControl
                    || e.ControlType == ControlType.MahnungenControl
                    || e.ControlType == ControlType.GutschriftenControl)
				{
					// The XAML already declares this instance, so this creation branch runs only
					// when the field is null.
					if (dokumenteUserControl == null)
					{
						dokumenteUserControl = new DokumenteUserControl();
						dokumenteUserControl.ShowControl += new ShowEventHandler(StartControlShowControl);
						mainControlGrid.Children.Add(dokumenteUserControl);
					}

					dokumenteUserControl.Visibility = Visibility.Visible;
					dokumenteUserControl.Init(e);
				}

				Common.Dbg("StartControlShowControl 2");
			}
			catch(Exception ex)
			{
                Common.HandleException(ex, true, true);
				Common.ShowExcpeptionMessageBox(ex);
			}
			finally
			{

				// Runs even after an exception, so the wait cursor set at the start never stays
				// stuck.
				Mouse.OverrideCursor = null;
			}
		}

		#endregion

		#region events - Window Events

		private void WindowLoaded(object sender, RoutedEventArgs e)
		{
			// Returns early in the designer so that edition lookups and database checks do not run
			// inside the XAML editor.
			if (DesignerProperties.GetIsInDesignMode(this))
			{
				return;
			}

			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
                // Sets a process-wide DevExpress grid option before any screen with a grid is
                // shown.
                DevExpress.Xpf.Grid.DataControlBase.AllowInfiniteGridSize = true;

				Version lAssVersion = VersionHelper.GetAssemblyVersion();
                tbVersionInfo.Text = Helpers.MakeVersionString(lAssVersion);

				// Each higher edition hides fewer items. Basic hides everything except customers,
				// invoices, settings, help and update; Standard adds back products and quotes;
				// Premium adds orders, delivery notes and credit notes; Ulitmate shows every menu
				// and hides only the demo support text; Demo hides nothing. A code not listed here
				// also hides nothing.
				switch (VersionCache.VersionCode)
				{
					case VersionCodes.Basic:
						miAngebot.Visibility = Visibility.Collapsed;
						miProdukt.Visibility = Visibility.Collapsed;
						miAuftrag.Visibility = Visibility.Collapsed;
						miLieferschein.Visibility = Visibility.Collapsed;
						miGutschrift.Visibility = Visibility.Collapsed;
						tbDemoSupport.Visibility = Visibility.Collapsed;
						miVerträge.Visibility = Visibility.Collapsed;
						miWiederholungen.Visibility = Visibility.Collapsed;
						miAusgaben.Visibility = Visibility.Collapsed;
						miBestellungen.Visibility = Visibility.Collapsed;
						miMahnungen.Visibility = Visibility.Collapsed;
						break;

					case VersionCodes.Standard:
						miAuftrag.Visibility = Visibility.Collapsed;
						miLieferschein.Visibility = Visibility.Collapsed;
						miGutschrift.Visibility = Visibility.Collapsed;
						tbDemoSupport.Visibility = Visibility.Collapsed;
						miVerträge.Visibility = Visibility.Collapsed;
						miWiederholungen.Visibility = Visibility.Collapsed;
						miAusgaben.Visibility = Visibility.Collapsed;
						miBestellungen.Visibility = Visibility.Collapsed;
						miMahnungen.Visibility = Visibility.Collapsed;

						break;

					case VersionCodes.Premium:
						tbDemoSupport.Visibility = Visibility.Collapsed;
						miVerträge.Visibility = Visibility.Collapsed;
						miWiederholungen.Visibility = Visibility.Collapsed;
						miAusgaben.Visibility = Visibility.Collapsed;
						miBestellungen.Visibility = Visibility.Collapsed;
						miMahnungen.Visibility = Visibility.Collapsed;						
						break;

					case VersionCodes.Ulitmate:
						tbDemoSupport.Visibility = Visibility.Collapsed;
						break;

					case VersionCodes.Demo:
						break;
				}

                // The background check starts only when both the automatic-update setting and
                // RunSqlCompact are true. Otherwise internetVersion stays null until the process
                // ends.
                if (EinstellungCache.AutoUpdates)
                {
                    if (DbHelpers.RunSqlCompact == true)
                    {
                        RunVersionBackgroundWorker();
                    }
                }
            }
            catch(Exception ex)
			{
                Common.HandleException(ex, true, true);
				Common.ShowExcpeptionMessageBox(ex);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}
		#endregion

        #region Version überprüfen und anzeigen
        /// <summary>
        /// Runs the version lookup off the UI thread so loading is not blocked by the network.
        /// Because the worker is created on the UI thread, WorkerCompleted is raised back on it and
        /// can open a window.
        /// </summary>
        private void RunVersionBackgroundWorker()
        {
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.DoWork += new DoWorkEventHandler(WorkerDoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerCompleted);
            worker.RunWorkerAsync();
        }

        private void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // internetVersion stays null if the lookup threw or returned null, and in that
                // case no update window appears. The false argument distinguishes this automatic
                // path from the manual menu path in UpdateClick.
                if (internetVersion != null) 
                    VersionHelper.ShowUpdateWindow(Window.GetWindow(this), internetVersion, false);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Written by WorkerDoWork on the worker thread and read later by WorkerCompleted and
        /// UpdateClick. It keeps the last fetched version for the rest of the session.
        /// </summary>
        Version internetVersion;
        private void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Exceptions are caught here, so the worker always completes normally and e.Error
                // in WorkerCompleted is never set.
                internetVersion = VersionHelper.GetInternetVersion();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }
        #endregion

        #region Window Closing Event
        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, each null check pairs with its own
        /// CanLeaveOrClose(true) call. Evaluation stops at the first screen that refuses, so
        /// screens after it are not asked. For example, if dokumenteUserControl returns false,
        /// settings, products and customers are skipped and closing is cancelled. Screens not in
        /// this list are never consulted.
        /// </summary>
        private void WindowClosing(object sender, CancelEventArgs e)
		{
			try
			{
				if (	dokumenteUserControl != null 
					&&  dokumenteUserControl.CanLeaveOrClose(true) == false
					|| settingsUserControl != null
					&&  settingsUserControl.CanLeaveOrClose(true) == false
					|| produkteUserControl != null
					&&  produkteUserControl.CanLeaveOrClose(true) == false
					|| kundenUserControl != null
					&&  kundenUserControl.CanLeaveOrClose(true) == false
					)
				{
					e.Cancel = true;
				}
                else
                {
                    // Only the Ulitmate edition records "Beendet" through UsageReporter, and it
                    // does so synchronously before the window closes.
                    if (VersionCache.VersionCode == VersionCodes.Ulitmate)
                        UsageReporter.LogSync("Beendet");
				}
			}
			catch
			{
			}
		}

		private void WindowClosed(object sender, EventArgs e)
		{
		}
		#endregion

		#region Menu Click Events
		/// <summary>
		/// All menu handlers follow the same pattern: request their screen with
		/// ControlAction.ActionAlle and route through StartControlShowControl. The extra try/catch
		/// covers argument construction, since the navigation method catches its own errors.
		/// </summary>
		private void KundenClick(object sender, RoutedEventArgs e)
		{
			try
			{
				ShowEventsArgs lArgs = new ShowEventsArgs();
				lArgs.ControlType = ControlType.KundenControl;
				lArgs.Action = ControlAction.ActionAlle;
				StartControlShowControl(this, lArgs);
			}
			catch (Exception ex)
			{
                Common.HandleException(ex, true, true);
				Common.ShowExcpeptionMessageBox(ex);
			}
		}

		private void ProdukteClick(object sender, RoutedEventArgs e)
		{
			try
			{
				ShowEventsArgs lArgs = new ShowEventsArgs();
				lArgs.ControlType = ControlType.ProdukteControl;
				lArgs.Action = ControlAction.ActionAlle;
				StartControlShowControl(this, lArgs);
			}
			catch (Exception ex)
			{
                Common.HandleException(ex, true, true);
				Common.ShowExcpeptionMessageBox(ex);
			}
		}

		private void RechnungClick(object sender, RoutedEventArgs e)
		{
			try
			{
				ShowEventsArgs lArgs = new ShowEventsArgs();
				lArgs.ControlType = ControlType.RechnungenControl;
				lArgs.Action = ControlAction.ActionAlle;
				StartControlShowControl(this, lArgs);
			}
			catch (Exception ex)
			{
                Common.HandleException(ex, true, true);
				Common.ShowExcpeptionMessageBox(ex);
			}
		}

		private void AngebotClick(object sender, RoutedEventArgs e)
		{
			try
			{
				ShowEventsArgs lArgs = new ShowEventsArgs();
				lArgs.ControlType = ControlType.AngeboteControl;
				lArgs.Action = ControlAction.ActionAlle;
				StartControlShowControl(this, lArgs);
			}
			catch (Exception ex)
			{
                Common.HandleException(ex, true, true);
				Common.ShowExcpeptionMessageBox(ex);
			}
		}

		private void AuftragClick(object sender, RoutedEventArgs e)
		{
			try
			{
				ShowEventsArgs lArgs = new ShowEventsArgs();
				lArgs.ControlType = ControlType.AufträgeControl;
				lArgs.Action = ControlAction.ActionAlle;
				StartControlShowControl(this, lArgs);
			}
			catch (Exception ex)
			{
                Common.HandleException(ex, true, true);
				Common.ShowExcpeptionMessageBox(ex);
			}
		}

		private void GutschriftClick(object sender, RoutedEventArgs e)
		{
			try
			{
				ShowEventsArgs lArgs = new ShowEventsArgs();
				lArgs.ControlType = ControlType.GutschriftenControl;
				lArgs.Action = ControlAction.ActionAlle;
				StartControlShowControl(this, lArgs);
			}
			catch (Exception ex)
			{
                Common.HandleException(ex, true, true);
				Common.ShowExcpeptionMessageBox(ex);
			}
		}

		private void BestellungenClick(object pSender, RoutedEventArgs pE)
		{
			try
			{
				ShowEventsArgs lArgs = new ShowEventsArgs();
                lArgs.ControlType = ControlType.BestellungControl;
				lArgs.Action = ControlAction.ActionAlle;
				StartControlShowControl(this, lArgs);
			}
			catch (Exception ex)
			{
                Common.HandleException(ex, true, true);
				Common.ShowExcpeptionMessageBox(ex);
			}
		}

		private void AusgabenClick(object pSender, RoutedEventArgs pE)
		{
			try
			{
				ShowEventsArgs lArgs = new ShowEventsArgs();
				lArgs.ControlType = ControlType.AusgabenControl;
				lArgs.Action = ControlAction.ActionAlle;
				StartControlShowControl(this, lArgs);
			}
			catch (Exception ex)
			{
                Common.HandleException(ex, true, true);
				Common.ShowExcpeptionMessageBox(ex);
			}
		}

		private void LieferscheinClick(object sender, RoutedEventArgs e)
		{
			try
			{
				ShowEventsArgs lArgs = new ShowEventsArgs();
				lArgs.ControlType = ControlType.LieferscheineControl;
				lArgs.Action = ControlAction.ActionAlle;
				StartControlShowControl(this, lArgs);
			}
			catch (Exception ex)
			{
                Common.HandleException(ex, true, true);
				Common.ShowExcpeptionMessageBox(ex);
			}
		}

		private void EinstellungClick(object sender, RoutedEventArgs e)
		{
			try
			{
				ShowEventsArgs lArgs = new ShowEventsArgs();
				lArgs.ControlType = ControlType.SettingsControl;
				lArgs.Action = ControlAction.ActionAlle;
				StartControlShowControl(this, lArgs);
			}
			catch (Exception ex)
			{
                Common.HandleException(ex, true, true);
				Common.ShowExcpeptionMessageBox(ex);
			}
		}
		#endregion

        #region menu end before version sub menus

        private void HilfeClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Process.Start with an http URL hands it to the shell, which opens the default
                // browser.
                System.Diagnostics.Process process = System.Diagnostics.Process.Start("http://www.solmerel-it.example/support");
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                // Instead of the generic box, this shows a German message containing the help
                // address and the exception text, so the user can open the address manually.
                string lMsg = string.Format("Leider konnte {0} nicht für weiter Hilfe geöffnet werden.\n\nFehlermeldung:\n{1}", "http://www.solmerel-it.example/support", ex.Message);
                MessageBox.Show(lMsg, "Fehler beim Öffnen der Online Hilfe.");
            }
        }

        private void TeamViewerClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Resolves the executable relative to the running assembly's folder rather than
                // the current directory. If the file is absent, Process.Start throws and the catch
                // below reports it.
                string path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string lEasyFirmaSrc = path + "\\TeamViewerQS.exe";
                System.Diagnostics.Process process = System.Diagnostics.Process.Start(lEasyFirmaSrc);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        private void WoaxitHyperlinkClick(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.solmerel-it.example/");
           }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// The manual path passes whatever version the background check cached, and internetVersion
        /// is null if no check ran or it failed. The true argument marks this call as
        /// user-initiated, unlike the automatic call in WorkerCompleted.
        /// </summary>
        private void UpdateClick(object sender, RoutedEventArgs e)
        {
            try
            {
                VersionHelper.ShowUpdateWindow(Window.GetWindow(this), internetVersion, true);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        private void DemoMailClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                // The mailto URI opens the default mail client with the subject line already
                // filled in.
                System.Diagnostics.Process.Start("mailto:office@solmerel-it.example?subject=EasyFirma");
            }
            catch(Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }
        #endregion

        #region Allgemeine Produkte

        /// <summary>
        /// The contracts and recurring-items screens are reached only through these handlers. Their
        /// menu items are visible only in the Ulitmate and Demo editions.
        /// </summary>
        private void VerträgeClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                ShowEventsArgs lArgs = new ShowEventsArgs();
                lArgs.ControlType = ControlType.VertragControl;
                lArgs.Action = ControlAction.ActionAlle;
                StartControlShowControl(this, lArgs);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        private void WiederholungenClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                ShowEventsArgs lArgs = new ShowEventsArgs();
                lArgs.ControlType = ControlType.WiederholungControl;
                lArgs.Action = ControlAction.ActionAlle;
                StartControlShowControl(this, lArgs);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }
        #endregion

        /// <summary>
        /// Reminders share DokumenteUserControl with the other document kinds, and MahnungenControl
        /// tells it which list to show.
        /// </summary>
        private void MahnungenClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ShowEventsArgs lArgs = new ShowEventsArgs();
                lArgs.ControlType = ControlType.MahnungenControl;
                lArgs.Action = ControlAction.ActionAlle;
                StartControlShowControl(this, lArgs);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

	}
}
