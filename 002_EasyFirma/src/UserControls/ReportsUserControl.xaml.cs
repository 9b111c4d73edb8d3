/*
 * Builds and previews filtered reports from template files, opens a template in the designer,
 * imports templates and mails the previewed report as a PDF. Init must run first: it sets _isInit,
 * fills the report and document-type combo boxes and sets default filters. GetReport reads the
 * chosen template, passes it to the preview and attaches a data source from GetDataSource.
 * GetDataSource reloads customers, documents, positions and products and shapes them according to
 * the report name's prefix. The loaded lists stay in fields, and GetReport falls back on the
 * document list for missing date bounds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using DevExpress.XtraReports.UI;

using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.SubControls;
using EasyFirma.Reports;
using EasyFirma.UserControls.ViewItems;
using EasyFirma.Reports.DataSources;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;

using Image = System.Windows.Controls.Image;

namespace EasyFirma.UserControls
{
	/// <summary>
	/// Interaction logic for ReportsUserControl.xaml
	/// </summary>
	public partial class ReportsUserControl : UserControl
	{
		public ReportsUserControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Bubbling routed event the host listens to; here it is used only to return to the start
		/// screen.
		/// </summary>
		public static RoutedEvent LoadControl = EventManager.RegisterRoutedEvent("LoadControl", RoutingStrategy.Bubble,
																					  typeof(ShowEventHandler),
																					  typeof(ReportsUserControl));

		public event ShowEventHandler ShowControl
		{
			add { AddHandler(LoadControl, value); }
			remove { RemoveHandler(LoadControl, value); }
		}

        /// <summary>
        /// Keeps the tab handler inactive until Init has run.
        /// </summary>
        private bool _isInit = false;

		/// <summary>
		/// Refilled by GetDataSource on every call and read afterwards by GetReport.
		/// </summary>
		private List<Dokument> _dokumenteListe;
        private List<Produkt> _produktListe;
        private List<Kunde> _kundenListe;
        private List<Position> _positionenListe;

        public void Init(ShowEventsArgs pEventsArgs)
        {
            Common.Dbg(string.Format("Init: {0} Action={1}", pEventsArgs, pEventsArgs.Action));

            // Set before switching tabs so the SelectedItemChanged handler fired by the switch
            // runs. Index 1 is not the home tab, so it does not navigate away.
            _isInit = true;
            //Home
            PanelsDocumentGroup.SelectedTabIndex = 1;

            // Clears any preview left from an earlier visit.
            reportsVorschau.documentPreview.Model = null;

			InitReportCb();
            InitDokumentCb();

            CheckVersion();

            // The default period starts on the first day of the current year and has no end. Index
            // 1 is then selected in both combo boxes, replacing the report chosen by InitReportCb.
            cbDatumVon.EditValue = new DateTime(DateTime.Now.Year, 1, 1).Date;
            cbDokumentFilter.SelectedIndex = 1;
            cbReportName.SelectedIndex = 1;
        }

        private void InitDokumentCb()
        {
            cbDokumentFilter.ItemsSource = EinstellungCache.GetDokumentTypen();
        }

		private void CheckVersion()
		{
		}

		private void InitReportCb()
		{
			// Keeps the previous choice so a reload after editing leaves the same report selected.
			object olditem = cbReportName.SelectedItem;

			List<string> files = ReportHelper.GetDokumentReports();
			for (int i = 0; i < files.Count; i++)
			{
				// Only the "Report-" prefix is removed for display. CurrentReportFullName adds it
				// back with ".repx", so display text Kunden gives "Report-Kunden.repx".
				files[i] = files[i].Replace("Report-", "");
			}
            cbReportName.ItemsSource = files;
			if (olditem != null)
			{
				// Matches by string; if the old name is no longer listed, the selection becomes
				// null.
				cbReportName.SelectedItem = files.FirstOrDefault(x => x.ToNullString() == olditem.ToNullString());
			}
			else
			{
				cbReportName.SelectedItem = files.FirstOrDefault();
			}
		}

        private void NavigateHome()
        {
            RaiseEvent(new ShowEventsArgs { ControlType = ControlType.StartControl, RoutedEvent = LoadControl });
        }

		private string CurrentReportFullName
		{
			get { return "Report-" + CurrentReportName + ".repx"; }
		}

        private string CurrentReportName
        {
            get { return cbReportName.DisplayText; }
        }

		private void BtnGo(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				// GetReport fills the report with data and hands it to the preview; CreateDocument
				// then builds its pages.
				var report = GetReport(CurrentReportFullName);
				report.CreateDocument(false);
			    Common.Dbg("Listendruck 2");
			}
			catch (Exception ex)
			{
				// Any failure is logged and shown with the template file name, and the finally
				// block always resets the cursor.
				Common.HandleException(ex, true, true);
				var msg = string.Format("Leider konnte: {0} nicht geöffnete werden.", CurrentReportFullName);
				MessageBox.Show(msg, "Fehler beim Öffnen der Vorlage.");
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}

		private void BtnImportVorlagenClick(object sender, RoutedEventArgs e)
		{
			ZipHelper.RestoreVorlagenDialog(Window.GetWindow(this));
		}

        private void PanelsDocumentGroupSelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            if (!_isInit)
            {
                return;
            }

            var documentGroup = sender as DocumentGroup;

            // Tab 0 is the home tab; selecting it raises the navigation event.
            if(documentGroup != null && _isInit && documentGroup.SelectedTabIndex == 0)
	            {
		            Mouse.OverrideCursor = Cursors.Wait;
		            NavigateHome();
                    Mouse.OverrideCursor = null;
	        }
        }
		private void BtnEditVorlageClick(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				// The designer gets a freshly built data source so its fields are available while
				// editing. Afterwards the preview is rebuilt from the template file and the list
				// is refreshed, keeping the selection.
				ReportHelper.LoadReportDesigner(CurrentReportFullName.GetVorlagenPath(), CurrentReportName, GetDataSource(CurrentReportFullName), null);
				var report = GetReport(CurrentReportFullName);
				report.CreateDocument(false);
				InitReportCb();
			}
			catch (Exception ex)
			{
				Common.HandleException(ex, true, true);
				var msg = string.Format("Leider konnte: {0} nicht geöffnete werden.", CurrentReportFullName); 
				MessageBox.Show(msg, "Fehler beim Öffnen der Vorlage.");
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}

		private void HlShopClick(object sender, RoutedEventArgs e)
		{
			Process.Start("http://www.vendor.example/shop");
		}

		private void HlVorlagenClick(object pSender, RoutedEventArgs pE)
		{
			Process.Start("http://www.vendor.example/vorlagen");
		}

		private XtraReport GetReport(string reportName)
		{
			// The template is read from the template folder resolved by GetVorlagenPath.
			XtraReport report = ReportHelper.ReadReport(reportName.GetVorlagenPath(), reportName);

            if (reportsVorschau != null)
		    {
                reportsVorschau.InitReport(report);
		    }

            // The data source is reset before a new one is attached. GetDataSource also refreshes
            // _dokumenteListe, which the date fallback below reads, so it has to run first.
            report.DataSource = null;
	        report.DataSource = GetDataSource(reportName);

            DateTime? vonDatum = cbDatumVon.EditValue as DateTime?;
            DateTime? bisDatum = cbDatumBis.EditValue as DateTime?;

            // An empty bound falls back to the earliest or latest date among all loaded documents,
            // not only the filtered ones.
            if (!vonDatum.HasValue)
            {
                vonDatum = _dokumenteListe.Min(x => x.Datum);
            }
            if (!bisDatum.HasValue)
            {
                bisDatum = _dokumenteListe.Max(x => x.Datum);
            }

            ReportHelper.SetParameters(report, vonDatum, bisDatum);

		    // The PDF subject and title are the report name without the ".repx" suffix.
		    report.ExportOptions.Pdf.DocumentOptions.Subject = report.Name.Replace(".repx","");
            report.ExportOptions.Pdf.DocumentOptions.Title = report.Name.Replace(".repx", "");
            report.ExportOptions.Pdf.DocumentOptions.Application = "SolmeRel EasyFirma";

            return report;
		}

        private object GetDataSource(string pReportName)
        {
            // Each call reads all four tables into memory and disposes the context; the rest of
            // the method works on these lists.
            using (var dal = new DalContainer())
            {
                _kundenListe = dal.Kunden.ToList();
                _dokumenteListe = dal.Dokumente.ToList();
                _positionenListe = dal.Positionen.ToList();
                _produktListe = dal.Produkte.ToList();
            }

            // The prefix is removed so the checks below see names starting with Dokument, Produkt
            // or Kunde; any other name yields no data source.
            string reportName = pReportName.Replace("Report-", "");

            DateTime? datumVon = cbDatumVon.EditValue as DateTime?;
            DateTime? datumBis = cbDatumBis.EditValue as DateTime?;
            // A document passes when its type name is checked in the multi-select filter and its
            // date lies in range. The start is inclusive, and the end is moved one day on so the
            // whole end day counts. With end day D, a document at 15:30 on D is kept because it is
            // before D+1 at 00:00.
            var dokumentListe = _dokumenteListe.Where(x =>
            {
                if (cbDokumentFilter.SelectedItems.Contains(Helpers.GetDokumentName(x.Typ)))
                {
                    if (datumVon.HasValue && !(datumVon <= x.Datum))
                    {
                        return false;
                    }

                    if (datumBis.HasValue && !(datumBis.Value.AddDays(1) > x.Datum))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }).ToList();

            if (reportName.StartsWith("Dokument"))
            {
                var dataSource = new DokumenteDataSource();

                foreach (var dokument in dokumentListe)
                {
				    // Each filtered document becomes one report item built from the loaded
				    // products, customers and positions.
				    var reportDokument = dokument.GenerateReportDokument(false, _produktListe, _kundenListe, _positionenListe, false);
				    var reportItem = new DokumenteReportDataSourceItem(reportDokument, dokument.Kunden);
				
				    reportItem.SetValue(dokument);

                    dataSource.Add(reportItem);
                }

                return dataSource;
            }

            if (reportName.StartsWith("Produkt"))
            {
                // Product reports skip the document-type filter and go through the positions of
                // every product.
                var dataSource = new PositionenDataSource();

                foreach (var produkt in _produktListe)
                {
                    var posList = _positionenListe.Where(pos => pos.ProduktID == produkt.ID).ToList();

                    foreach (var position in posList)
                    {
                        // The running count plus one numbers the items in the order they are
                        // added.
                        var historieItem = new ProduktPositionHistorieViewItem(position, dataSource.Count + 1, produkt);

                        // Only positions whose DokumentTyp is 2 are kept, and then the same date
                        // range as above is applied to their document date.
                        if (historieItem.DokumentTyp == (int)DokumentTyp.Rechnung)
                        {
                            if (datumVon.HasValue && !(datumVon <= historieItem.DokumentDatum))
                                continue;

                            if (datumBis.HasValue && !(datumBis.Value.AddDays(1) > historieItem.DokumentDatum))
                                continue;

                            dataSource.Add(historieItem);
                        }
                    }
                }

                return dataSource;
            }

            if (reportName.StartsWith("Kunde"))
            {
                // Customer reports collect, for each customer, every position of that customer's
                // filtered documents. Customers with no matching positions are left out.
                var dataSource = new KundenReportDataSource();

                foreach (var kunde in _kundenListe)
                {
                    var item = new KundenViewItem(kunde);

                    var kundenDokumente = dokumentListe.Where(dokument => dokument.KundeID == kunde.ID);
                    foreach (var dokument in kundenDokumente)
                    {
                        var posList = _positionenListe.Where(pos => pos.DokumentID == dokument.ID);
                        foreach (var position in posList)
                        {
                            // Numbering restarts at 1 for each customer.
                            item.Positionen.Add(new ProduktPositionHistorieViewItem(position, item.Positionen.Count + 1));
                        }
                    }
                    if (item.Positionen.Count > 0)
                    {
                        dataSource.Add(item);
                    }
                }

                return dataSource;
            }

            return null;
        }

		private void SendMailClick(object sender, SendMailRoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				var report = reportsVorschau.GetReport();
				// Without a previewed report nothing is sent, and the finally block still resets
				// the cursor.
				if (report == null)
				{
					return;
				}

				// The previewed report is exported to a PDF named after the report in the work
				// folder and attached to a mail dialog.
				string file = (report.Name + ".pdf").GetWorkPath();
				report.ExportToPdf(file);
				var msg = new MapiMailMessage(report.Name) { Subject = report.Name, Files = { file } };
				msg.ShowDialog();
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
	}
}
