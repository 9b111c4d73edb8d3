/*
 * Builds booking rows for a CSV export from a list of income and expense items. DataBind stores
 * the caller's list and calls Refresh, which maps each item to an ExportBmdItem and binds the new
 * list to mainDataGrid. Refresh first fills fixed default codes and then overrides them by the
 * item's TypTextEa, so the two type branches only change what differs from the defaults. Export
 * writes the grid, not the source list, so the CSV follows the rows as the grid holds them. Every
 * button saves Konfig.EinstellungCache before it acts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using DevExpress.Xpf.Grid;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.Forms
{
    /// <summary>
    /// Interaktionslogik für ExportBmdWindow.xaml
    /// </summary>
    public partial class ExportBmdWindow
    {

        #region variables

        /// <summary>
        /// Starts empty, so Refresh yields an empty grid if DataBind is never called.
        /// </summary>
        private IList<AusgabenViewItem> dokuments = new List<AusgabenViewItem>();

        #endregion

        #region constructors

        /// <summary>
        /// constructor
        /// </summary>
        public ExportBmdWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region methods

        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so later Refresh calls read that
        /// list's current contents.
        /// </summary>
        internal void DataBind(IList<AusgabenViewItem> pObjectList)
        {
            dokuments = pObjectList;
            Refresh();
        }

        /// <summary>
        /// Automartische Zuweisung der Values
        /// </summary>
        private void Refresh()
        {
            List<ExportBmdItem> exportBmdItemListe = new List<ExportBmdItem>();



            for (int i = 0; i < dokuments.Count; i++)
            {
                var dokument = dokuments[i];

                ExportBmdItem exportBmdItem = new ExportBmdItem();

                // Only the first four-digit number in parentheses is used (the loop breaks after
                // one match), and with no match Konto keeps the full text; "Miete (7400) (1234)"
                // gives "7400".
                Regex regxKonto = new Regex(@"\(\d{4}\)");

                exportBmdItem.Konto = dokument.Konto;

                //Beginnt mit Klammer + 4stellige Zahl + Klammer (Bsp. (8210) Provisionserloese...)
                foreach (Match m in regxKonto.Matches(dokument.Konto.ToNullString()))
                {
                    exportBmdItem.Konto = m.Value.Replace("(", "").Replace(")", "");
                    break;
                }
                // Gkto is taken from Kategorie by the same first-match rule.
                exportBmdItem.Gkto = dokument.Kategorie;

                foreach (Match m in regxKonto.Matches(dokument.Kategorie.ToNullString()))
                {
                    exportBmdItem.Gkto = m.Value.Replace("(", "").Replace(")", "");
                    break;
                }

                // Numbering follows list position: the third item gets 3, so a different list
                // order gives different numbers.
                exportBmdItem.Belegnr = i + 1;

                // Without a Datum, Buchdat stays null and Belegdat copies that null.
                if (dokument.Datum != null)
                {
                    // Year, month and day are zero-padded to 4, 2 and 2 digits, giving an
                    // eight-digit year-month-day string.
                    exportBmdItem.Buchdat = String.Format("{0:d4}{1:d2}{2:d2}", dokument.Datum.Value.Year, dokument.Datum.Value.Month, dokument.Datum.Value.Day);
                }
                exportBmdItem.Belegdat = exportBmdItem.Buchdat;

                exportBmdItem.Text = dokument.Text + " / " + dokument.Beleg;

                // Missing amounts count as 0.
                exportBmdItem.Betrag = dokument.Netto ?? 0;
                exportBmdItem.Steuer = dokument.UstBetrag ?? 0;
                // Rate as a whole-number percent: 0.2 gives "20"; n0 rounds and uses the current
                // culture's number format.
                exportBmdItem.Mwst = String.Format("{0:n0}", dokument.Ust * 100);
                // These defaults, with positive amounts, stay for items whose TypTextEa is neither
                // "Ausgabe" nor "Einnahme".
                exportBmdItem.Symbol = "BU";
                exportBmdItem.Gegenbuchkz = "E";
                exportBmdItem.Verbuchkz = "A";
                exportBmdItem.Bucod = "1";
                exportBmdItem.Steucod = "00";

                //Prüfung ob Ausgabe/Einnnahme?

                if (dokument.TypTextEa == "Ausgabe")
                {
                    // Expense: Netto 50 and UstBetrag 10 become Betrag -50 and Steuer -10.
                    exportBmdItem.Symbol = "ER";
                    exportBmdItem.Bucod = "2";
                    exportBmdItem.Steuer = exportBmdItem.Steuer * (-1);
                    exportBmdItem.Betrag = exportBmdItem.Betrag * (-1);
                }
                if (dokument.TypTextEa == "Einnahme")
                {
                    exportBmdItem.Symbol = "AR";
                    // Income with tax above zero swaps Konto and Gkto and makes both amounts
                    // negative: Netto 100 and UstBetrag 20 give Betrag -100 and Steuer -20. Zero,
                    // negative or missing tax keeps positive amounts.
                    if (dokument.UstBetrag > 0 && dokument.UstBetrag != null)
                    {
                        exportBmdItem.Steucod = "03";
                        string tmp = exportBmdItem.Konto;
                        exportBmdItem.Konto = exportBmdItem.Gkto;
                        exportBmdItem.Gkto = tmp;
                        exportBmdItem.Steuer = -dokument.UstBetrag ?? 0;
                        exportBmdItem.Betrag = (-1) * exportBmdItem.Betrag;
                    }
                    else
                    {
                        exportBmdItem.Steucod = "07";
                    }
                }
                exportBmdItemListe.Add(exportBmdItem);
            }
            // A new list on every call, so edits made in the grid are lost on Refresh.
            mainDataGrid.ItemsSource = exportBmdItemListe;
        }

        /// <summary>
        /// Buttonfunktion schließt das Fenster.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnExitClick(object sender, RoutedEventArgs e)
        {
            Konfig.EinstellungCache.Save();
            // Setting DialogResult closes the window when it was opened as a dialog.
            DialogResult = true;
        }

        private void BtnRefreshClick(object sender, RoutedEventArgs e)
        {
            Konfig.EinstellungCache.Save();
            Refresh();
        }

        private void BtnExportClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Konfig.EinstellungCache.Save();
                
                var saveFileDialog = new SaveFileDialog()
                {
                    FileName = ZipHelper.GetFileNameDate("BMD-Export"),
                    Title = "Bitte wählen Sie den Exportpfad.",
                    Filter = "Csv |*.csv"
                };

                // This is the Windows Forms dialog, so its result is compared with the fully
                // qualified System.Windows.Forms.DialogResult; inside the window the plain name
                // refers to the window's own DialogResult property.
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Helpers.CsvExporter(saveFileDialog.FileName, mainDataGrid, Import.WizardImportTarget.BMDExport, true);

                    // Opens the written file with the program Windows associates with .csv.
                    Process.Start(saveFileDialog.FileName);

                }
            }
            catch (Exception ex)
            {
                // Failures from the dialog, the export or opening the file all end here, and
                // nothing is retried.
                ex.HandleException(true, true);
            }
        }
        #endregion
    }

    /// <summary>
    /// Row type for mainDataGrid; property names must match the columns' FieldName values for a
    /// value to appear in its column.
    /// </summary>
    internal class ExportBmdItem
    {
        public string Konto { get; set; }
        public string Gkto { get; set; }
        public Int32 Belegnr { get; set; }
        public String Buchdat { get; set; }
        public String Belegdat { get; set; }
        public String Bucod { get; set; }
        public String Steucod { get; set; }
        public Decimal Betrag { get; set; }
        public String Mwst { get; set; }
        public Decimal Steuer { get; set; }
        public String Text { get; set; }
        public String Symbol { get; set; }
        public String Gegenbuchkz { get; set; }
        public String Verbuchkz { get; set; }
    }



}
