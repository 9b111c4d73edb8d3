/*
 * Shows one report in a document preview, with a toolbar for zoom, page stepping and a menu for
 * PDF, print, mail and template. The parent calls Init once and InitReport for each report, and
 * the toolbar keeps that report for printing and GetReport. Print and PDF do their work here and
 * then bubble a notification event. Mail and template clicks only bubble their event, so an
 * ancestor does the work. Zoom and page actions change the preview's model and do nothing until a
 * report has been set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using EasyFirma.Konfig;
using DevExpress.Xpf.Docking;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Printing;

namespace EasyFirma.SubControls
{
    public partial class DokumentVorschauToolBar : UserControl
    {
        /// <summary>
        /// Bubbling routed event, so any ancestor can handle it through the EditVorlage wrapper or
        /// AddHandler, not only the direct parent.
        /// </summary>
        public static RoutedEvent EditVorlageEvent = EventManager.RegisterRoutedEvent("EditVorlageEvent", RoutingStrategy.Bubble, typeof(EditVorlageEventHandler), typeof(DokumentVorschauToolBar));

        public event EditVorlageEventHandler EditVorlage
        {
            add { AddHandler(EditVorlageEvent, value); }
            remove { RemoveHandler(EditVorlageEvent, value); }
        }

        public delegate void EditVorlageEventHandler(object sender, RoutedEventArgs e);

        public static RoutedEvent SendMailEvent = EventManager.RegisterRoutedEvent("SendMailEvent", RoutingStrategy.Bubble, typeof(SendMailEventHandler), typeof(DokumentVorschauToolBar));

        public event SendMailEventHandler SendMail
        {
            // Setting the flag on subscribe is what keeps the mail item visible in Init, so the
            // parent must subscribe before calling Init; removing the handler does not clear the
            // flag.
            add { AddHandler(SendMailEvent, value); sendMailEventHandlerIsAdded = true; }
            remove { RemoveHandler(SendMailEvent, value); }
        }
        /// <summary>
        /// Set by the SendMail add accessor and read only by Init.
        /// </summary>
        private bool sendMailEventHandlerIsAdded = false;

        public delegate void SendMailEventHandler(object sender, RoutedEventArgs e);

        /// <summary>
        /// Raised only after PrintHelper.Print returns without throwing.
        /// </summary>
        public static RoutedEvent NotifyPrintEvent = EventManager.RegisterRoutedEvent("NotifyPrintEvent", RoutingStrategy.Bubble, typeof(NotifyPrintEventHandler), typeof(DokumentVorschauToolBar));

        public event NotifyPrintEventHandler NotifyPrint
        {
            add { AddHandler(NotifyPrintEvent, value); }
            remove { RemoveHandler(NotifyPrintEvent, value); }
        }

        public delegate void NotifyPrintEventHandler(object sender, RoutedEventArgs e);

        /// <summary>
        /// Raised after the preview's export command runs, whenever a model is set.
        /// </summary>
        public static RoutedEvent NotifyPdfEvent = EventManager.RegisterRoutedEvent("NotifyPdfEvent", RoutingStrategy.Bubble, typeof(NotifyPdfEventEventHandler), typeof(DokumentVorschauToolBar));

        public event NotifyPdfEventEventHandler NotifyPdf
        {
            add { AddHandler(NotifyPdfEvent, value); }
            remove { RemoveHandler(NotifyPdfEvent, value); }
        }

        public delegate void NotifyPdfEventEventHandler(object sender, RoutedEventArgs e);

        /// <summary>
        /// Report last passed to InitReport; null until then, which is what GetReport and printing
        /// see.
        /// </summary>
        private DevExpress.XtraReports.UI.XtraReport report = null;
        /// <summary>
        /// Guards Init so its zoom reset and mail check run once per instance.
        /// </summary>
        private bool isInit = false;

        public DokumentVorschauToolBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wird vom Parent aufgerufen
        /// </summary>
        public void Init()
        {
            if (this.isInit)
            {
                return;
            }

            this.isInit = true;
            // Index 4 is the Standard entry, and the selection change applies the saved default
            // zoom; with no model yet the handler returns early and InitReport applies that
            // default instead.
            this.ZoomComboBox.SelectedIndex = 4;

            // Hides the mail item when nothing has subscribed to SendMail by now, since no one
            // would act on the event.
            if (!this.sendMailEventHandlerIsAdded)
            {
                this.miMail.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        public void InitReport(DevExpress.XtraReports.UI.XtraReport pReport)
        {
            this.report = pReport;
            XtraReportPreviewModel model = new XtraReportPreviewModel(pReport);

            // IDocumentPreviewModel expose the same function as IPreviewModel
            if (this.documentPreview.Model != null)
            {
                // When the report changes, the current zoom carries over to the new model, so a
                // user zoom of 150 stays 150 for the next document.
                double zoom = this.documentPreview.Model.Zoom;
                this.documentPreview.Model = model;
                this.documentPreview.Model.Zoom = zoom;
            }
            else
            {
                this.documentPreview.Model = model;
                // First report only: starts from the saved default zoom.
                this.documentPreview.Model.Zoom = EasyFirma.Properties.Settings.Default.ReportDocumentPreviewZoom;
            }
        }

        /// <summary>
        /// Getter Methode damit die Vorlage von aussen bearbeitet wrrden kann.
        /// </summary>
        /// <returns></returns>
        public DevExpress.XtraReports.UI.XtraReport GetReport()
        {
            return report;
        }

        private void vorlageClick(object sender, RoutedEventArgs e)
        {
            if (EditVorlageEvent != null)
            {
                RoutedEventArgs newEventArgs = new RoutedEventArgs()
                {
                    RoutedEvent = EditVorlageEvent
                };

                RaiseEvent(newEventArgs);
            }
        }

        private void mailClick(object sender, RoutedEventArgs e)
        {
            if (SendMailEvent != null)
            {
                RoutedEventArgs newEventArgs = new RoutedEventArgs()
                {
                    RoutedEvent = SendMailEvent
                };

                RaiseEvent(newEventArgs);
            }
        }

        private void printClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Prints the stored report, not the preview model; on failure the notification is
                // skipped and the exception goes to the shared handler and a message box.
                DevExpress.Xpf.Printing.PrintHelper.Print(report);

                if (NotifyPrintEvent != null)
                {
                    RoutedEventArgs newEventArgs = new RoutedEventArgs()
                    {
                        RoutedEvent = NotifyPrintEvent
                    };

                    RaiseEvent(newEventArgs);
                }
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
                Common.ShowExcpeptionMessageBox(exp);
            }
        }

        private void pdfClick(object sender, RoutedEventArgs e)
        {
            this.PrintPdf();
        }

        /// <summary>
        /// Internal so other code in the assembly can start the same export as the PDF menu item;
        /// does nothing without a model and raises NotifyPdf after the command runs.
        /// </summary>
        internal void PrintPdf()
        {
            if (this.documentPreview.Model != null)
            {
                var model = this.documentPreview.Model;
                if (model != null)
                {
                    model.ExportCommand.Execute(null);
                }

                if (NotifyPdfEvent != null)
                {
                    RoutedEventArgs newEventArgs = new RoutedEventArgs()
                    {
                        RoutedEvent = NotifyPdfEvent
                    };

                    RaiseEvent(newEventArgs);
                }
            }
        }

        private void spPdfDruckEmailClick(object sender, RoutedEventArgs e)
        {
            // Opens the drop-down menu, so clicking the button itself also offers PDF, print, mail
            // and template.
            this.spPdfDruckEmail.DropDownContextMenu.IsOpen = true;
        }

        private void comboBox_Edit_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // Skips in the designer, where there is no model to zoom.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            if (this.documentPreview == null || this.documentPreview.Model == null) return;

            // Indexes follow the combo box items in order: fixed percentages, the saved default,
            // fit to height and fit to width.
            switch (this.ZoomComboBox.SelectedIndex)
            {
                case 0:
                    documentPreview.Model.Zoom = 25;
                    break;
                case 1:
                    documentPreview.Model.Zoom = 50;
                    break;
                case 2:
                    documentPreview.Model.Zoom = 100;
                    break;
                case 3:
                    documentPreview.Model.Zoom = 200;
                    break;
                case 4:
                    this.documentPreview.Model.Zoom = EasyFirma.Properties.Settings.Default.ReportDocumentPreviewZoom;
                    break;
                case 5:
                    if( this.ActualHeight > 0 )
                    {
                        // Zoom scales with the preview's size: a preview 590 units high gives 590
                        // / 11.8 = 50.
                        this.documentPreview.Model.Zoom = documentPreview.ActualHeight / 11.8;   // DIN A4 ist 29,6 x 21
                    }
                    break;
                case 6:
                    if (this.ActualWidth > 0)
                    {
                        // Likewise a preview 880 units wide gives 880 / 8.8 = 100.
                        this.documentPreview.Model.Zoom = documentPreview.ActualWidth / 8.8;     // DIN A4 ist 21 x 29,6
                    }
                    break;
                default:
                    break;
            }
        }

        private void zoomPlusClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            try
            {
                // Changes the zoom by one unit per click, from whatever value it currently has.
                if (this.documentPreview.Model != null)
                    this.documentPreview.Model.Zoom = this.documentPreview.Model.Zoom + 1;
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
                Common.ShowExcpeptionMessageBox(exp);
            }
        }

        private void zoomMinusClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            try
            {
                if (this.documentPreview.Model != null)
                    this.documentPreview.Model.Zoom = this.documentPreview.Model.Zoom - 1;
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
                Common.ShowExcpeptionMessageBox(exp);
            }
        }

        private void pagePlusClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                var model = this.documentPreview.Model;

                // Page numbers run from 1 to PageCount, so stepping stops at the last page.
                if (model != null && model.CurrentPageNumber < model.PageCount)
                {
                    model.CurrentPageNumber += 1;
                }
            }
            catch (Exception exp)
            {
                // Unlike the other handlers, a failure here is only logged and shows no message
                // box.
                Common.HandleException(exp);
            }
        }

        private void pageMinusClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                var model = this.documentPreview.Model;

                // Stepping back stops at page 1.
                if (model != null && model.CurrentPageNumber > 1)
                {
                    model.CurrentPageNumber -= 1;
                }
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
                Common.ShowExcpeptionMessageBox(exp);
            }
        }
    }
}
