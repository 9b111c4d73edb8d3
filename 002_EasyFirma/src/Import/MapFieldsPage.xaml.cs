/*
 * Wizard step that pairs source columns with Kunde or Produkt properties. The left list shows the
 * DataTable's column names and the right list shows the target fields, with each
 * ImportFieldsMappingItem holding its chosen source column in Field. On load both lists are filled
 * and same-named columns are matched automatically. The user can then adjust the pairs and choose
 * delete, update or ignore-errors options, and Next passes the table, the items and those choices
 * to the import page for the selected target.
 */
namespace EasyFirma.Import
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    using EasyFirma.Dal;
    using EasyFirma.Konfig;
    using EasyFirma.Restext;

    public partial class MapFieldsPage
    {
        /// <summary>
        /// Only the column names are used here; the rows go on to the import page.
        /// </summary>
        private readonly DataTable data;

        private WizardParameters parameters;

        public MapFieldsPage(DataTable pData, WizardParameters pParameters)
        {
            this.InitializeComponent();

            this.data = pData;
            this.parameters = pParameters;
        }

        private void NextButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Takes all mapping items as shown, including unmapped ones; the import skips
                // items whose Field is empty.
                var items = new List<ImportFieldsMappingItem>(FieldsListView.Items.Count);
                items.AddRange(FieldsListView.Items.Cast<ImportFieldsMappingItem>());

                if (this.parameters.ImportType == WizardImportTarget.Kunden)
                {
                    // The delete and update flags are passed as nullable IsChecked values that the
                    // import page acts on only when true, while ignore-errors is reduced to a bool
                    // here.
                    var importPage = new KundenImportPage(this.data, items, this.chkClearOld.IsChecked, this.chkIngnoreErrors.IsChecked == true, this.chkUpdate.IsChecked);
                    if (this.NavigationService != null)
                    {
                        this.NavigationService.Navigate(importPage);
                    }
                }

                // Any other ImportType matches neither branch, so Next does nothing.
                if (this.parameters.ImportType == WizardImportTarget.Produkte)
                {
                    var importPage = new ProdukteImportPage(this.data, items, this.chkClearOld.IsChecked, this.chkIngnoreErrors.IsChecked == true, this.chkUpdate.IsChecked);
                    if (this.NavigationService != null)
                    {
                        this.NavigationService.Navigate(importPage);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(this);
            if (window != null)
            {
                window.Close();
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

        private void BtnAddClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Needs a selection in both lists, otherwise nothing changes. An existing
                // assignment is replaced, and one source column may be assigned to several fields.
                if (this.DataSourceFieldsListView.SelectedItem != null)
                {
                    var selectedItem = this.DataSourceFieldsListView.SelectedItem.ToString();

                    var mappedField = this.FieldsListView.SelectedItem as ImportFieldsMappingItem;
                    if (mappedField != null)
                    {
                        mappedField.Field = selectedItem;
                    }
                }

                // Redraws the grid so that the changed Field value appears.
                this.FieldsListView.Items.Refresh();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        private void BtnRemoveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var mappedField = this.FieldsListView.SelectedItem as ImportFieldsMappingItem;
                if (mappedField != null)
                {
                    // An empty Field marks the target as unmapped.
                    mappedField.Field = string.Empty;
                }

                this.FieldsListView.Items.Refresh();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        private void BtnAutoClick(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (ImportFieldsMappingItem mappedField in this.FieldsListView.Items)
                {
                    // Fills only unmapped fields, so pairs the user made are kept. A source column
                    // matches when its name equals the field's DisplayName exactly, including
                    // case.
                    if (string.IsNullOrEmpty(mappedField.Field))
                    {
                        foreach (string field in this.DataSourceFieldsListView.Items)
                        {
                            if (field == mappedField.DisplayName)
                            {
                                mappedField.Field = field;
                            }
                        }
                    }
                }

                this.FieldsListView.Items.Refresh();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        /// <summary>
        /// Delete-all and update are kept exclusive: ticking either one clears the other, while
        /// both may be left unticked.
        /// </summary>
        private void ChkUpdateClick(object sender, RoutedEventArgs e)
        {
            this.chkClearOld.IsChecked = false;
        }
        
        private void ChkClearOldClick(object sender, RoutedEventArgs e)
        {
            this.chkUpdate.IsChecked = false;
        }

        private void DataBind()
        {
            try
            {
                // DataColumn.ToString returns the column name when the column has no expression.
                var dataFields = data.Columns.Cast<object>().Select(column => column.ToString()).ToList();
                this.DataSourceFieldsListView.ItemsSource = dataFields;

                // Update mode needs a source column named exactly "Nummer". Otherwise the box is
                // cleared and disabled, so update mode cannot be requested.
                if (dataFields.Contains("Nummer"))
                {
                    this.chkUpdate.IsEnabled = true;
                }
                else
                {
                    this.chkUpdate.IsChecked = false;
                    this.chkUpdate.IsEnabled = false;
                }

                if (this.parameters.ImportType == WizardImportTarget.Kunden)
                {
                    this.FieldsListView.ItemsSource = ImportHelper.GetProperties(typeof(Kunde), KundenResource.ResourceManager);
                }

                if (parameters.ImportType == WizardImportTarget.Produkte)
                {
                    this.FieldsListView.ItemsSource = ImportHelper.GetProperties(typeof(Produkt), ProdukteResource.ResourceManager);
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }

        private void PageLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.FieldsListView.ItemsSource != null) return;
                // Binding must come first, because the automatic matching reads both lists.
                DataBind();
                this.BtnAutoClick(sender, e);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
        }
    }
}
