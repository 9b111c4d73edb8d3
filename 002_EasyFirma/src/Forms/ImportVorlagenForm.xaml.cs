/*
 * Lets the user back up or restore .repx report templates, with the mode fixed by the
 * constructor's pExport flag. On load the grid is filled either from the template folder (export)
 * or from the parts of the zip package at the given path (import), and then every row is selected.
 * Selection lives only in selectedValues, keyed by file name, and reaches the grid through the
 * unbound Selected column. The menu items and SelectAll write it through SetCellValue, while the
 * import and export buttons read the dictionary directly. Export writes the selected files into a
 * newly created package; import copies the selected parts into the template folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO.Packaging;
using Microsoft.Win32;
using DevExpress.Xpf.Grid;
using EasyFirma.Konfig;

namespace EasyFirma.Forms
{
    /// <summary>
    /// Interaction logic for ImportVorlagenForm.xaml
    /// </summary>
    public partial class ImportVorlagenForm : Window
    {
        #region variables

        /// <summary>
        /// Static, so one dialog is shared by all instances: its default FileName, with the month
        /// and day zero-padded to two digits, is computed once when the class is first used, and
        /// after a dialog closes with a chosen file, FileName holds that choice for later openings.
        /// </summary>
        private static SaveFileDialog sfd = new SaveFileDialog
        {
            Title = "Bitte wählen Sie den Exportnamen.",
            Filter = "Zip |*.zip",
            FileName = String.Format("Sicherung Vorlagen EasyFirma {0}-{1:D2}-{2:D2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)
        };

        /// <summary>
        /// Holds only selected names: SetIsSelected removes a key on false, so a missing key means
        /// unselected.
        /// </summary>
        private Dictionary<String, Boolean> selectedValues = new Dictionary<string, bool>();
        private readonly string _vorlagenPath;
        private readonly bool _export;

        #endregion

        #region constructors

        /// <param name="pVorlagenPath">Pfad zu den Pkg am Einstellungen</param>
        public ImportVorlagenForm(string pVorlagenPath, bool pExport)
        {
            _vorlagenPath = pVorlagenPath;
            _export = pExport;
            InitializeComponent();
        }

        #endregion


        #region internal classes

        /// <summary>
        /// Name is both the shown text and the selection key, so two entries with the same file
        /// name share one check state.
        /// </summary>
        internal class ImportVorlagenViewItem
        {
            public String Name { get; set; }
        }

        #endregion

        #region methods

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            List<ImportVorlagenViewItem> importVorlagenViewItemList = new List<ImportVorlagenViewItem>();

            tbVorlagenPfad.Text = _vorlagenPath;

            if (_export)
            {
                btnImport.Visibility = Visibility.Collapsed;
                btnExport.Visibility = Visibility.Visible;

                //Vorlagen suchen und ins Grid laden
                var di = new DirectoryInfo(Extensions.GetVorlagenPath(""));
                // Only names ending in ".repx" are listed; EndsWith here is case-sensitive, so
                // ".REPX" files are skipped.
                foreach (var fi in di.EnumerateFiles())
                {
                    if (fi != null && fi.Name.EndsWith(".repx"))
                        importVorlagenViewItemList.Add(new ImportVorlagenViewItem { Name = fi.Name });
                }
            }
            else
            {
                btnImport.Visibility = Visibility.Visible;
                btnExport.Visibility = Visibility.Collapsed;

                //Package öffnen
                try
                {
                using (var package = File.Exists(_vorlagenPath) ? Package.Open(_vorlagenPath, FileMode.Open, FileAccess.Read) : Package.Open(_vorlagenPath, FileMode.OpenOrCreate))
                {
                    // FileMode.OpenOrCreate creates a new package when no file exists at the path,
                    // and the list then stays empty.
                    foreach (var part in package.GetParts())
                    {
                        // A part URI such as "/Rechnung.repx" yields "Rechnung.repx", the same
                        // form export uses to name parts, so names round-trip.
                        var fName = System.IO.Path.GetFileName(part.Uri.OriginalString);
                        if (fName != null && fName.EndsWith(".repx"))
                            importVorlagenViewItemList.Add(new ImportVorlagenViewItem { Name = fName });
                    }
                }
                }
                catch (Exception ex)
                {
                    ex.HandleException(true, true);
                }
            }

            mainDataGrid.ItemsSource = importVorlagenViewItemList;
            // Must run after ItemsSource is set, because it walks the grid's visible rows; every
            // template therefore starts selected.
            SelectAll();
        }

        /// <summary>
        /// The grid has no backing property for Selected, so reads and writes of that cell are
        /// routed here and stored per Name; in the designer it returns before touching any data.
        /// </summary>
        private void MainDataGridCustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            if (e.Column.FieldName == "Selected")
            {
                var key = (string)e.GetListSourceFieldValue("Name");
                if (e.IsGetData) e.Value = GetIsSelected(key);
                if (e.IsSetData) SetIsSelected(key, (bool)e.Value);
            }
        }

        /// <summary>
        /// An unknown key counts as not selected.
        /// </summary>
        private bool GetIsSelected(string key)
        {
            bool result;
            if (selectedValues.TryGetValue(key, out result))
            {
                return result;
            }
            return false;
        }

        private void SetIsSelected(string key, bool value)
        {
            if (value) selectedValues[key] = true;
            else selectedValues.Remove(key);
        }

        private void SelectAll()
        {
            // Cleared first so selections from an earlier fill do not survive; SetCellValue then
            // goes through the unbound-column handler, which adds each key.
            selectedValues.Clear();

            for (int i = 0; i < mainDataGrid.VisibleRowCount; i++)
            {
                int rh = mainDataGrid.GetRowHandleByVisibleIndex(i);

                mainDataGrid.SetCellValue(rh, "Selected", true);
            }
        }

        /// <summary>
        /// Acts only on visible rows; rows hidden by a filter keep their state.
        /// </summary>
        private void MiAuswahlAlleClick(object sender, RoutedEventArgs e)
        {
            try
            {
                for (int i = 0; i < mainDataGrid.VisibleRowCount; i++)
                {
                    int rh = mainDataGrid.GetRowHandleByVisibleIndex(i);

                    mainDataGrid.SetCellValue(rh, "Selected", true);
                }
            }
            catch (Exception ex)
            {
                ex.HandleException(true, true);
            }
        }

        private void MiAuswahlKeinesClick(object sender, RoutedEventArgs e)
        {
            try
            {
                for (int i = 0; i < mainDataGrid.VisibleRowCount; i++)
                {
                    int rh = mainDataGrid.GetRowHandleByVisibleIndex(i);

                    mainDataGrid.SetCellValue(rh, "Selected", false);
                }
            }
            catch (Exception ex)
            {
                ex.HandleException(true, true);
            }
        }

        private void MiAuswahlInverseClick(object sender, RoutedEventArgs e)
        {
            try
            {
                for (int i = 0; i < mainDataGrid.VisibleRowCount; i++)
                {
                    int rh = mainDataGrid.GetRowHandleByVisibleIndex(i);

                    // Rows whose source is not an ImportVorlagenViewItem are skipped.
                    var isItem = mainDataGrid.GetRow(rh) as ImportVorlagenViewItem;
                    if (isItem != null)
                    {
                        mainDataGrid.SetCellValue(rh, "Selected", !GetIsSelected(isItem.Name));
                    }
                }
            }
            catch (Exception ex)
            {
                ex.HandleException(true, true);
            }
        }

        /// <summary>
        /// Reads the package path from tbVorlagenPfad, which WindowLoaded set to _vorlagenPath. The
        /// outer finally resets the cursor even when the inner catch handles an error, and the
        /// success message and DialogResult are reached only when the whole loop ran.
        /// </summary>
        private void BtnImportClick(object sender, RoutedEventArgs e)
        {
            try
            {
                try
                {
                    Mouse.OverrideCursor = Cursors.Wait;

                    using (var package = File.Exists(tbVorlagenPfad.Text) ? Package.Open(tbVorlagenPfad.Text, FileMode.Open, FileAccess.Read) : Package.Open(tbVorlagenPfad.Text, FileMode.OpenOrCreate))
                    {
                        foreach (var part in package.GetParts())
                        {
                            var fName = System.IO.Path.GetFileName(part.Uri.OriginalString);
                            // Only parts whose file name is a key in selectedValues are copied.
                            if (fName != null && fName.EndsWith(".repx") && selectedValues.ContainsKey(fName))
                            {
                                using (var partStream = part.GetStream(FileMode.Open, FileAccess.Read))
                                {
                                    var vorlagenPath = Extensions.GetVorlagenPath("");
                                    // The name is appended directly, so the folder path must
                                    // already end with a separator for the file to land inside it.
                                    var fullpath = string.Format(@"{0}{1}", vorlagenPath, Uri.UnescapeDataString(fName));
                                    // Writes a file that is missing, or an existing one only when
                                    // the overwrite box is checked; a null IsChecked counts as
                                    // unchecked, and skipped files are not reported.
                                    if (!File.Exists(fullpath) || (File.Exists(fullpath) && chkOverwriteOldVorlagen.IsChecked.GetValueOrDefault(false)))
                                    {
                                        // FileMode.Create truncates an existing file before the
                                        // part is copied in.
                                        using (var fileStream = new FileStream(fullpath, FileMode.Create, FileAccess.Write))
                                        {
                                            ZipHelper.CopyStream(partStream, fileStream);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    var message = String.Format("Die gewählten Vorlagen wurde erfolgreich eingepielt.");
                    // Shown even when some files were skipped because they already existed.
                    MessageBox.Show(message, "Vorlagen eingespielt.", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                    Konfig.EinstellungCache.Save();
                    DialogResult = true;
                }
                catch (Exception ex)
                {
                    ex.HandleException(true, true);
                }
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private void BtnAbbruchClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Konfig.EinstellungCache.Save();
                // Closes without a result, so the caller can tell a cancel from a finished import
                // or export.
                DialogResult = false;
            }
            catch (Exception ex)
            {
                ex.HandleException(true, true);
            }
        }

        /// <summary>
        /// Iterates selectedValues rather than the grid rows. FileMode.Create replaces any existing
        /// file at the chosen path, so the backup holds only this run's templates.
        /// </summary>
        private void BtnExportClick(object pSender, RoutedEventArgs pE)
        {

            try
            {
                if (sfd.ShowDialog() == true)
                {

                    var path = sfd.FileName;

                    using (var pkg = Package.Open(path, FileMode.Create))
                    {
                        foreach (var partKv in selectedValues)
                        {
                            if (partKv.Value)
                            {
                                var file = Konfig.Extensions.GetVorlagenPath("") + partKv.Key;

                                // The file name becomes a part URI such as "/Rechnung.repx", which
                                // import later reads back with GetFileName.
                                var relUri = PackUriHelper.CreatePartUri(new Uri(partKv.Key, UriKind.Relative));
                                if (pkg.PartExists(relUri))
                                {
                                    pkg.DeletePart(relUri);
                                }
                                // The part gets an empty content type and normal compression.
                                var pkgPart = pkg.CreatePart(relUri, String.Empty, CompressionOption.Normal);

                                // A source file that cannot be opened throws, which stops the loop
                                // and skips the success message and DialogResult, so the dialog
                                // stays open.
                                using (var fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                                {
                                    if (pkgPart != null)
                                    {
                                        using (var partStream = pkgPart.GetStream())
                                        {
                                            ZipHelper.CopyStream(fileStream, partStream);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    var message = String.Format("Die Sicherung der Vorlagen wurde erfolgreich erstellt.");
                    MessageBox.Show(message, "Sicherung der Vorlagen erfolgreich erstellt.", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                    Konfig.EinstellungCache.Save();
                    DialogResult = true;
                }
            }
            catch (Exception ex)
            {
                // The error goes through HandleException and is then also shown in its own message
                // box.
                ex.HandleException(true, true);
                ex.ShowExcpeptionMessageBox();
            }
        }

        #endregion

    }
}
