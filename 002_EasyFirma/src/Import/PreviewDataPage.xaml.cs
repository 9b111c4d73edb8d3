/*
 * Shows the chosen file in a grid and lets the user move on to field mapping. When the page loads,
 * the file is read according to ImportSource in the shared WizardParameters. Text files go through
 * DelimitedTextReader with the chosen delimiter, and Excel worksheets go through ExcelObject. The
 * resulting DataTable is both shown in the grid and later handed, together with the parameters, to
 * MapFieldsPage. If reading fails, the error is logged with the file path, shown to the user, and
 * the wizard returns to the previous page.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace EasyFirma.Import
{
    public partial class PreviewDataPage
    {
        readonly WizardParameters parameters;
        /// <summary>
        /// This is filled by InitPage and stays null if parameters were never set or reading
        /// failed.
        /// </summary>
        DataTable data;

        public PreviewDataPage(WizardParameters pParameters)
        {
            this.InitializeComponent();

            // If null is passed in, parameters stays null and InitPage skips loading, so the grid
            // remains empty.
            if (pParameters != null)
            {
                parameters = pParameters;
            }

        }


        private void NextButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // This passes whatever data holds at this moment, including null if loading did
                // not succeed.
                var nextPage = new MapFieldsPage(data, parameters);
                if (this.NavigationService != null)
                    this.NavigationService.Navigate(nextPage);

            }
            catch (Exception ex)
            {
                Konfig.Common.HandleException(ex, true, true);
            }
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
           var window = Window.GetWindow(this);
            if (window != null) window.Close();
        }

        private void BackButtonClick(object sender, RoutedEventArgs e)
        {
            if (this.NavigationService != null && this.NavigationService.CanGoBack)
                this.NavigationService.GoBack();

        }

        private void InitPage()
        {
            try
            {
                if (parameters != null)
                {
                    // Any source other than Csv or Excel throws, and that error ends up in the
                    // same catch block as a read failure.
                    switch (parameters.ImportSource)
                    {
                        case WizardImportSource.Csv:
                            data = Providers.DelimitedTextReader.ReadFile(parameters.FilePath, parameters.Delimiter);
                            break;
                        case WizardImportSource.Excel:
                            Providers.ExcelObject eo = new Providers.ExcelObject(parameters.FilePath);
                            // The worksheet name gets a trailing "$" before it is passed to
                            // ReadTable. For example, "Tabelle1" becomes "Tabelle1$".
                            data = eo.ReadTable(parameters.ExcelTabName + "$");
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    if (data != null)
                    {
                        // The grid binds to the table's default view, so its columns come straight
                        // from the table's columns.
                        dataGrid.ItemsSource = data.DefaultView;
                    }
                    else
                    {
                        throw new Exception("Es konnte die Datenquelle nicht verarbeitet werden!");
                    }
                }

            }
            catch (Exception ex)
            {
                string filepath = string.Empty;
                if (parameters != null) filepath = string.Format("Pfad: {0}", parameters.FilePath);

                // The original exception is kept as the inner exception, and the message only adds
                // the path, for example "Pfad: C:\data.csv".
                Exception eh = new Exception(filepath, ex);
                Konfig.Common.HandleException(eh,true,true);
                
                
                string text = "Die Datei entspricht nicht dem Datenformat, oder konnte nicht korrekt gelesen werden.";
                text = text + "\n Fehlermeldung: \n" + ex.Message;
                MessageBox.Show(text);

                // Going back returns the user to the page where the file or worksheet was chosen.
                if (this.NavigationService != null && this.NavigationService.CanGoBack)
                    this.NavigationService.GoBack();
            }


        }

        private void PageLoaded(object sender, RoutedEventArgs e)
        {
            // The file is read on Loaded rather than in the constructor, so the page is already
            // hosted when the error path tries to navigate back.
            InitPage();
        }

    }
}
