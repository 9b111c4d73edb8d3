/*
 * Wraps a DevExpress document preview of an XtraReport with zoom, paging and a split-button menu
 * for PDF export, printing, e-mail and template editing. The host hands over the report with
 * InitReport and calls Init, optionally with a document type so that the e-mail submenu is filled
 * from text templates. Sending mail and editing the template are passed up as bubbling routed
 * events, and so is the completion of a print or a PDF export. SendMail must be subscribed before
 * the first Init, because only that call decides whether the e-mail entry is shown.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Printing;
using DevExpress.XtraReports.UI;
using EasyFirma.Konfig;
using DesignerProperties = System.ComponentModel.DesignerProperties;

namespace EasyFirma.SubControls
{
    public partial class DokumentVorschau
    {
        /// <summary>
        /// Set by the SendMail add accessor and never cleared on remove; read by both Init
        /// overloads.
        /// </summary>
        private bool sendMailEventHandlerIsAdded;
        private bool isInit;

        //CustomRoutedEvents 
        // =========================================
        public static RoutedEvent EditVorlageEvent = EventManager.RegisterRoutedEvent("EditVorlageEvent", RoutingStrategy.Bubble, typeof(EditVorlageEventHandler), typeof(DokumentVorschau));
        public static RoutedEvent SendMailEvent = EventManager.RegisterRoutedEvent("SendMailEvent", RoutingStrategy.Bubble, typeof(SendMailEventHandler), typeof(DokumentVorschau));
        public static RoutedEvent NotifyPrintEvent = EventManager.RegisterRoutedEvent("NotifyPrintEvent", RoutingStrategy.Bubble, typeof(NotifyPrintEventHandler), typeof(DokumentVorschau));
        public static RoutedEvent NotifyPdfEvent = EventManager.RegisterRoutedEvent("NotifyPdfEvent", RoutingStrategy.Bubble, typeof(NotifyPdfEventEventHandler), typeof(DokumentVorschau));

        /// <summary>
        /// The last report passed to InitReport; printing and GetReport use it, and it is null
        /// until then.
        /// </summary>
        DevExpress.XtraReports.UI.XtraReport report = null;
        //Konstruktoren
        //==========================================
        public DokumentVorschau()
        {
            InitializeComponent();
        }

        public void Init()
        {
            if (isInit)
                return;

            isInit = true;
            // Index 4 is "Standard"; if a preview model already exists, this fires
            // ComboBoxEditSelectedIndexChanged, which applies the saved zoom setting.
            ZoomComboBox.SelectedIndex = 4;

            if (!sendMailEventHandlerIsAdded)
            {
                // Because this block runs only once, subscribing to SendMail afterwards does not
                // bring the entry back.
                miMail.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Unlike Init(), this rebuilds the e-mail submenu on every call, so switching the document
        /// type reloads the matching templates.
        /// </summary>
        public void Init(DokumentTyp pDokumentTyp)
        {
            Init();
            if (!sendMailEventHandlerIsAdded)
                return;

            RefreshEmail(pDokumentTyp);
        }

        internal void RefreshEmail(DokumentTyp pDokumentTyp)
        {
            // Keeps the templates for this document type with TextTyp 5, sorted by Name; the enum
            // is compared by its int value.
            var dokTextListe =
                EinstellungCache.DokumentenTextListe.Where(
                    x => x.DokumentTyp == (int)pDokumentTyp && x.TextTyp == (int)DokumentTextTyp.EMail).OrderBy(x => x.Name).ToList();

            // Clearing first keeps repeated refreshes from piling up duplicate entries.
            miMail.Items.Clear();
            for (var i = 0; i < dokTextListe.Count; i++)
            {
                var item = dokTextListe[i];

                var menuItem = new MenuItem();
                // Names follow the list position, e.g. EMail0, EMail1.
                menuItem.Name = $"EMail{i}";
                menuItem.Header = item.Name;
                // MailClick copies this Tag text into SendMailRoutedEventArgs.Text.
                menuItem.Tag = item.Text;
                menuItem.Click += MailClick;
                miMail.Items.Add(menuItem);
            }

            // MenuItem.Click bubbles, so a click on a submenu item would also reach miMail's own
            // handler and raise SendMail a second time, with miMail as sender. For that reason the
            // parent handler stays attached only when there are no templates, and then miMail's
            // own click sends the mail. Removing it first also keeps it from being attached twice
            // over repeated refreshes.
            miMail.Click -= MailClick;
            if (miMail.Items.Count == 0)
            {
                miMail.Click += MailClick;
            }
        }

        #region CustomRoutedEvents

        public delegate void EditVorlageEventHandler(object sender, RoutedEventArgs e);
        public new event EditVorlageEventHandler EditVorlage
        {
            add { AddHandler(EditVorlageEvent, value); }
            remove { RemoveHandler(EditVorlageEvent, value); }
        }

        public delegate void SendMailEventHandler(object sender, SendMailRoutedEventArgs e);
        public new event SendMailEventHandler SendMail
        {
            add
            {
                AddHandler(SendMailEvent, value);
                sendMailEventHandlerIsAdded = true;
            }
            remove { RemoveHandler(SendMailEvent, value); }
        }

        public delegate void NotifyPrintEventHandler(object sender, RoutedEventArgs e);
        public new event NotifyPrintEventHandler NotifyPrint
        {
            add { AddHandler(NotifyPrintEvent, value); }
            remove { RemoveHandler(NotifyPrintEvent, value); }
        }

        public delegate void NotifyPdfEventEventHandler(object sender, RoutedEventArgs e);
        public new event NotifyPdfEventEventHandler NotifyPdf
        {
            add { AddHandler(NotifyPdfEvent, value); }
            remove { RemoveHandler(NotifyPdfEvent, value); }
        }

        #endregion CustomRoutedEvents

        /// <summary>
        /// A new preview model is built for every report. If one already exists, its zoom is
        /// carried over so switching documents keeps the user's zoom; otherwise the saved default
        /// zoom applies.
        /// </summary>
        public void InitReport(XtraReport pReport)
        {
            report = pReport;

            var prevModel = new XtraReportPreviewModel(pReport);

            if (documentPreview.Model != null)
            {
                var zoom = documentPreview.Model.Zoom;
                documentPreview.Model = prevModel;
                documentPreview.Model.Zoom = zoom;
            }
            else
            {
                documentPreview.Model = prevModel;
                documentPreview.Model.Zoom = Properties.Settings.Default.DetailsDocumentPreviewZoom;
            }
        }

        public XtraReport GetReport()
        {
            return report;
        }

        private void VorlageClick(object sender, RoutedEventArgs e)
        {
            if (EditVorlageEvent != null)
            {
                var newEventArgs = new RoutedEventArgs();
                newEventArgs.RoutedEvent = EditVorlageEvent;
                RaiseEvent(newEventArgs);
            }
        }

        /// <summary>
        /// The sender is the clicked item, and its Tag text travels in the event args for handlers
        /// to read as e.Text.
        /// </summary>
        private void MailClick(object sender, RoutedEventArgs e)
        {
            if (SendMailEvent != null)
            {
                var menuItem = sender as MenuItem;
                if (menuItem != null)
                {
                    var newEventArgs = new SendMailRoutedEventArgs();
                    newEventArgs.RoutedEvent = SendMailEvent;
                    newEventArgs.Text = menuItem.Tag.ToNullString();
                    RaiseEvent(newEventArgs);
                }
            }
        }

        /// <summary>
        /// NotifyPrint is raised only when Print returns without throwing; an exception is logged
        /// and shown, and then no notification goes out.
        /// </summary>
        private void PrintClick(object sender, RoutedEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Printing.PrintHelper.Print(report);

                if (NotifyPrintEvent != null)
                {
                    var newEventArgs = new RoutedEventArgs();
                    newEventArgs.RoutedEvent = NotifyPrintEvent;
                    RaiseEvent(newEventArgs);
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        private void PdfClick(object sender, RoutedEventArgs e)
        {
            PrintPdf();
        }

        /// <summary>
        /// Runs the preview model's export command with no parameter; NotifyPdf is raised after it
        /// returns whenever a model is set, and nothing happens without one. It is internal so
        /// other code can also trigger the export.
        /// </summary>
        internal void PrintPdf()
        {
            if (documentPreview.Model != null)
            {
                var dxPrevModel = (documentPreview.Model as IDocumentPreviewModel);
                if (dxPrevModel != null)
                {
                    //ziska ICommand exportcommand s prazdnym parametrem
                    dxPrevModel.ExportCommand.Execute(null);
                }

                if (NotifyPdfEvent != null)
                {
                    var newEventArgs = new RoutedEventArgs();
                    newEventArgs.RoutedEvent = NotifyPdfEvent;
                    RaiseEvent(newEventArgs);
                }
                
            }
        }

        /// <summary>
        /// Clicking the main part opens the same drop-down, so every action goes through a menu
        /// item.
        /// </summary>
        private void SpPdfDruckEmailClick(object sender, RoutedEventArgs e)
        {
            spPdfDruckEmail.DropDownContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Nothing happens in the designer or before InitReport has set a model, so the index set
        /// in Init only takes effect if a model already exists at that point.
        /// </summary>
        private void ComboBoxEditSelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            if (documentPreview == null || documentPreview.Model == null)
                return;

            switch (ZoomComboBox.SelectedIndex)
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
                    documentPreview.Model.Zoom = Properties.Settings.Default.DetailsDocumentPreviewZoom;
                    break;

                // The fit options scale from the preview's current size: a preview 590 high gives
                // zoom 590 / 11.8 = 50, and one 880 wide gives 880 / 8.8 = 100. The guards check
                // the control's own size, so nothing changes before layout.
                case 5:
                    if (ActualHeight > 0)
                        documentPreview.Model.Zoom = documentPreview.ActualHeight / 11.8;
                    break;

                case 6:
                    if (ActualWidth > 0)
                        documentPreview.Model.Zoom = documentPreview.ActualWidth / 8.8;
                    break;
            }
        }

        /// <summary>
        /// Each click changes the zoom by one unit; failures are logged and shown.
        /// </summary>
        private void ZoomPlusClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (documentPreview.Model != null)
                    documentPreview.Model.Zoom += 1;
            }
            catch (Exception exc)
            {
                Common.HandleException(exc, true, true);
                Common.ShowExcpeptionMessageBox(exc);
            }
        }

        private void ZoomMinusClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (documentPreview.Model != null)
                    documentPreview.Model.Zoom -= 1;
            }
            catch (Exception exc)
            {
                Common.HandleException(exc, true, true);
                Common.ShowExcpeptionMessageBox(exc);
            }
        }

        /// <summary>
        /// Moves forward only while the current page is below PageCount. Errors are logged, but
        /// unlike the other buttons no message box is shown.
        /// </summary>
        private void PagePlusClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var docu = (documentPreview.Model as IDocumentPreviewModel);
                if (docu != null && docu.CurrentPageNumber < docu.PageCount)
                    docu.CurrentPageNumber += 1;
            }
            catch (Exception exc)
            {
                Common.HandleException(exc, true, true);
            }
        }

        /// <summary>
        /// Moves back no further than page 1.
        /// </summary>
        private void PageMinusClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var docu = (documentPreview.Model as IDocumentPreviewModel);
                if (docu != null && docu.CurrentPageNumber > 1)
                    docu.CurrentPageNumber -= 1;
            }
            catch (Exception exc)
            {
                Common.HandleException(exc, true, true);
                Common.ShowExcpeptionMessageBox(exc);
            }
        }        
    }
}
