/*
 * Serves as the first wizard page, where the user chooses between a delimited text file and an
 * Excel workbook. The combo box index drives everything: index 0 means text and index 1 means
 * Excel, which matches the order in which the items are added in PageLoaded. On Next, a file
 * dialog opens, and the choices are written into the shared WizardParameters. Text files then go
 * straight to the preview page, while Excel files go to worksheet selection first. Two links open
 * the sample file folder and a download page for the data provider.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EasyFirma.Konfig;
using Microsoft.Win32;

namespace EasyFirma.Import
{
    public partial class StartPage 
    {
        readonly WizardParameters parameters;
        /// <summary>
        /// Because the dialog is static, all StartPage instances in the process share it. Its
        /// title, filter and start folder therefore carry over between pages and between wizard
        /// runs. The first time, it opens in the sample folder.
        /// </summary>
        private static readonly OpenFileDialog openFile = new OpenFileDialog {InitialDirectory = Extensions.GetImportBeispielPath(string.Empty)};
        

        public StartPage(WizardParameters pParameters)
        {
            this.InitializeComponent();
            parameters = pParameters;
            // This hides the navigation window's own back and forward controls, so the user moves
            // only through the buttons on the pages.
            this.ShowsNavigationUI = false;
        }

        private void PageLoaded(object sender, RoutedEventArgs e)
        {
            if (cboImportType.Items.Count > 0) return;
            cboImportType.Items.Add("Textfiles *.csv, *.txt");
            cboImportType.Items.Add("Excel *.xls, *.xlsx");
            // Choosing index 0 starts with the text option, which is the branch where the
            // delimiter fields are visible.
            cboImportType.SelectedIndex = 0;            
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var window = Window.GetWindow(this);
                if (window != null) window.Close();
            }
            catch (Exception ex)
            {
                Konfig.Common.HandleException(ex, true, true);
                Konfig.Common.ShowExcpeptionMessageBox(ex);
            }
        }

        private void NextButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cboImportType.SelectedIndex == 0)
                {
                    // ImportSource is set before the dialog opens, so it stays changed even if the
                    // user cancels and remains on this page.
                    parameters.ImportSource = WizardImportSource.Csv;
                    openFile.Title = "Text Datei auswählen";
                    openFile.Filter = "Textdokument (*.txt;*.csv)|*txt;*.csv";
                    if (openFile.ShowDialog() == true)
                    {
                        // After the first accepted text file, the start folder is cleared, so
                        // later dialogs in this process no longer force the sample folder.
                        openFile.InitialDirectory = null;                        
                        parameters.FilePath = openFile.FileName;
                        // The delimiter is taken exactly as it appears in the text box, and the
                        // preview page hands it to DelimitedTextReader.
                        parameters.Delimiter = tbTrennzeichen.Text;
                        var nextPage = new PreviewDataPage(parameters);
                        if (this.NavigationService != null)
                            this.NavigationService.Navigate(nextPage);
                    }
                }

                // This is a separate if rather than an else, but only one of the two checks can
                // match a given index.
                if (cboImportType.SelectedIndex == 1)
                {
                    parameters.ImportSource = WizardImportSource.Excel;
                    openFile.Title = "MS Excel Datenquelle auswählen";
                    openFile.Filter = "Microsoft Excel-Arbeitsblatt (*.xls;*.xlsx)|*.xls;*.xlsx";
                    if (openFile.ShowDialog() == true)
                    {
                        parameters.FilePath = openFile.FileName;
                        // Excel files pass through SelectExcelTabPage with the same parameters
                        // object, and PreviewDataPage later reads ExcelTabName from that object.
                        var nextpage = new SelectExcelTabPage(parameters);
                        if (this.NavigationService != null)
                            this.NavigationService.Navigate(nextpage);
                    }
                }

                
            }
            catch (Exception ex)
            {
                Konfig.Common.HandleException(ex, true, true);
                Konfig.Common.ShowExcpeptionMessageBox(ex);
            }
        }


        private void HlOpenImportBeispeilePath(object sender, RoutedEventArgs e)
        {
            try
            {
                var imfilepath = Konfig.Extensions.GetImportBeispielPath(string.Empty);
                // Starting a process with a folder path opens that folder in the shell's default
                // handler.
                System.Diagnostics.Process.Start(imfilepath);
            }
            catch (Exception ex)
            {
                Konfig.Common.HandleException(ex, true, true);
            }
        }

        private void HlOpenOffice(object sender, RoutedEventArgs e)
        {
            try
            {
                // This opens the provider download page in the default browser.
                System.Diagnostics.Process.Start("http://www.microsoft.com/downloads/de-de/details.aspx?FamilyID=c06b8369-60dd-4b64-a44b-84b371ede16d");
            }
            catch (Exception ex)
            {
                Konfig.Common.HandleException(ex, true, true);
            }
        }

        private void CboImportTypeSelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
            
            // For any index other than 0 or 1, such as -1 when nothing is selected, the visibility
            // of the delimiter fields stays unchanged.
            if (cboImportType.SelectedIndex == 0)
            {
                tbTrennzeichen.Visibility = Visibility.Visible;
                tbTrennzeichenInfo.Visibility = Visibility.Visible;
                
            }
            else if (cboImportType.SelectedIndex == 1)
            {
                tbTrennzeichen.Visibility = Visibility.Collapsed;
                tbTrennzeichenInfo.Visibility = Visibility.Collapsed;

            }
            }
            catch (Exception ex)
            {
                Konfig.Common.HandleException(ex, true, true);                
            }
        }
    }
}
