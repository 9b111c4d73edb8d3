/*
 * Second wizard step for spreadsheet sources. It lists the sheet names from the schema table that
 * ExcelObject returns for WizardParameters.FilePath and preselects the first. On Next it stores
 * the chosen name in ExcelTabName and navigates to PreviewDataPage with the same shared parameters
 * object. Load errors are shown together with the file path and the full exception text.
 */
namespace EasyFirma.Import
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    using DevExpress.Xpf.Editors;

    using EasyFirma.Import.Providers;
    using EasyFirma.Konfig;

    /// <summary>
    /// Interaction logic for SelectExcelTabPage.xaml
    /// </summary>
    public partial class SelectExcelTabPage : Page
    {
        /// <summary>
        /// Shared with the other wizard pages, so values set here are read by later steps.
        /// </summary>
        private readonly WizardParameters parameters;

        public SelectExcelTabPage(WizardParameters pParameters)
        {
            this.InitializeComponent();
            this.parameters = pParameters;
        }

        private void PageLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.lbTables.Items.Count > 0) return;
                var excelObject = new ExcelObject(this.parameters.FilePath);
                var schemaTable = excelObject.GetSchema();

                // Each schema row's TABLE_NAME column holds one sheet name.
                var tableNames = schemaTable.AsEnumerable().Select(
                    dr => dr["TABLE_NAME"].ToString());
                // Strips the quotes that a name with blanks gets and the trailing "$": "Kunden$"
                // and "'Meine Kunden$'" become "Kunden" and "Meine Kunden".
                tableNames.ToList().ForEach(x => this.lbTables.Items.Add(x.Trim('\'').TrimEnd('$')));

                // Preselecting the first sheet lets Next work without an extra click.
                this.lbTables.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);

                var message = string.Empty;
                // Adds the path to the message only when parameters was set.
                if (this.parameters != null)
                {
                    message += string.Format("Fehler bei Zugriff auf: {0}", this.parameters.FilePath);
                }

                message += "\n\n";
                message += ex.ToString();

                MessageBox.Show(message, "Fehler beim Lesen.");
            }
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).Close();
        }

        private void NextButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.lbTables.SelectedItem == null)
                {
                    MessageBox.Show(
                        "Keine Tabelle ausgewählt!\nBitte wählen Sie eine Tabelle oder benutzen Sie den .csv Import.",
                        "Keine Tabelle ausgewählt");
                    return;
                }

                // Stores the shortened display name, not the raw TABLE_NAME, so later steps
                // receive the name without the stripped characters.
                this.parameters.ExcelTabName = this.lbTables.SelectedItem.ToString();

                var previewDataPage = new PreviewDataPage(this.parameters);
                // NavigationService is null when the page is not hosted in a navigation container;
                // Next then does nothing.
                if (this.NavigationService != null)
                {
                    this.NavigationService.Navigate(previewDataPage);
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        private void BackButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Attempt to navigate back.
                if (this.NavigationService != null && this.NavigationService.CanGoBack)
                {
                    this.NavigationService.GoBack();
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }
    }
}
