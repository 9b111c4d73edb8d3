/*
 * Shows a contract in a modal dialog and collects edits to its header fields and line items, then
 * saves the contract through VertragsDal. A caller first runs GenerateNew or Edit, which loads the
 * combo box sources and copies the contract into the controls. MapControlToVertrag and
 * MapVertragToControl move data between the controls and the shared _vertrag field. Adding a line
 * item copies the controls into _vertrag first, so the redraw that follows doesn't discard typed
 * header values. Row checkboxes live in selectedValues, keyed by position ID, and are kept apart
 * from the contract data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.Forms
{
    /// <summary>
    ///     Interaction logic for VertragWindow.xaml
    /// </summary>
    public partial class VertragWindow : Window
    {
        /// <summary>
        /// Check state of grid rows by position ID. SetIsSelected only ever stores true, so every
        /// key here means a checked row.
        /// </summary>
        private readonly Dictionary<Guid, bool> selectedValues = new Dictionary<Guid, bool>();
        /// <summary>
        /// Contract being edited. It is null until GenerateNew or Edit runs, and every handler
        /// depends on it.
        /// </summary>
        private VertragViewItem _vertrag;

        public VertragWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Removes every checked position by ID and redraws. IDs whose position is already gone are
        /// skipped.
        /// </summary>
        private void BtnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Copies the header controls into _vertrag before anything is removed, so unsaved
                // header edits are kept and a mapping error leaves the positions untouched.
                _vertrag = MapControlToVertrag();
                foreach (var selectedValue in selectedValues)
                    if (selectedValue.Value)
                    {
                        var item = _vertrag.VertragsPositionen.FirstOrDefault(x => x.ID == selectedValue.Key);
                        if (item != null)
                            _vertrag.VertragsPositionen.Remove(item);
                    }
                MapVertragToControl(_vertrag);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Builds a position from the product row inputs and appends it. With no product selected,
        /// the typed combo text becomes the name, ProduktID stays null and the default VAT rate
        /// applies.
        /// </summary>
        private void BtnAddClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Guid? produktID = null;
                decimal ustsatz = EinstellungCache.StandardMwst;
                var selectedProdukt = cbProdukt.SelectedItem as Produkt;

                if (selectedProdukt != null)
                {
                    produktID = selectedProdukt.ID;
                    // A product with no own rate (Ust null) falls back to the default VAT rate.
                    ustsatz = selectedProdukt.Ust ?? EinstellungCache.StandardMwst;
                }
                // Copies the header controls into _vertrag before MapVertragToControl rewrites
                // them. Without this, edits made since the last mapping would be lost.
                _vertrag = MapControlToVertrag();
                // SortId continues from the count, so with 3 positions the new one gets 4.
                var position = new VertragsPositionViewItem
                    {
                        ID = Guid.NewGuid(),
                        ProduktID = produktID,
                        Name = cbProdukt.DisplayText,
                        Menge = Common.GetDecimal(tbMenge.DisplayText),
                        Preis = Common.GetDecimal(tbPreis.DisplayText),
                        Ustprozent = ustsatz,
                        SortId = _vertrag.VertragsPositionen.Count + 1,
                        Beschreibung = tbBeschreibung.DisplayText
                    };
                _vertrag.VertragsPositionen.Add(position);
                MapVertragToControl(_vertrag);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        private void BtnCancelClick(object pSender, RoutedEventArgs pE)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Saves the contract and closes with DialogResult true. A missing customer or an empty
        /// position list first asks for confirmation, and answering No leaves the dialog open.
        /// </summary>
        private void BtnExitClick(object sender, RoutedEventArgs e)
        {
            try
            {
                VertragViewItem item = MapControlToVertrag();
                if (item == null)
                    return;
                string errors = string.Empty;
                if (item.KundeId == null)
                    errors += "Sie haben dem Vertrag keinen Kunden zugeordnet!" +
                              Environment.NewLine + Environment.NewLine;
                // A null position list raises no warning; only an empty one does.
                if (item.VertragsPositionen != null && !item.VertragsPositionen.Any())
                    errors += "Sie haben dem Vertrag kein Produkt zugeordnet!" +
                              Environment.NewLine + Environment.NewLine;

                if (errors != string.Empty)
                {
                    errors += "Wollen Sie den Vertrag trotzdem speichern?";
                    var result = MessageBox.Show(errors, "Vertrag unvollständig.", MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.Yes)
                    {
                        VertragsDal.Update(item);
                        SaveEinstellungen();
                        DialogResult = true;
                    }
                }
                else
                {
                    VertragsDal.Update(item);
                    SaveEinstellungen();
                    DialogResult = true;
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Opens the customer editor, for the selected customer or a new one, then reloads the
        /// customer list so changes appear.
        /// </summary>
        private void BtnOpenKunde_OnClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                var selectedKunde = cbKunde.SelectedItem as KundenViewItem;
                var keditForm = new KundenEditForm {Owner = GetWindow(this)};
                if (selectedKunde == null)
                    keditForm.Init(null);
                else
                    keditForm.Edit(selectedKunde);

                keditForm.ShowDialog();
                // Reloading replaces the items with new objects, so the previous selection is
                // found again by ID below. A customer created while none was selected is not
                // selected afterwards.
                cbKunde.ItemsSource = KundenDal.Read(string.Empty);
                if (selectedKunde != null)
                    cbKunde.SelectedItem =
                        (cbKunde.ItemsSource as IEnumerable).Cast<KundenViewItem>().FirstOrDefault(x => x.ID == selectedKunde.ID);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Fills price and description from the chosen product. It runs only while the combo has
        /// keyboard focus, so selection changes made in code leave typed values alone.
        /// </summary>
        private void CbProduktSelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            if (!cbProdukt.IsKeyboardFocusWithin)
                return;
            var selectedProdukt = cbProdukt.SelectedItem as Produkt;
            if (selectedProdukt == null)
                return;
            // The setting decides whether the gross or the net price goes into the price field.
            if (EinstellungCache.PreiseSindBrutto)
                tbPreis.EditValue = selectedProdukt.Bruttopreis;
            else
                tbPreis.EditValue = selectedProdukt.Nettopreis;
            tbBeschreibung.EditValue = selectedProdukt.Beschreibung;
        }

        private void SaveEinstellungen()
        {
            EinstellungCache.Save();
        }

        /// <summary>
        /// Copies a contract into the controls. Status and customer are selected only when their
        /// item sources are loaded, so InitDataSources must run first.
        /// </summary>
        private void MapVertragToControl(VertragViewItem pVertrag)
        {
            if (pVertrag == null)
                return;

            tbNummer.Text = pVertrag.Nummer.ToNullString();

            var statusItems = tbStatus.ItemsSource as IEnumerable;
            if (statusItems != null)
                tbStatus.SelectedItem = statusItems.Cast<string>()
                                                   .First(pX => pX == Enum.GetName(typeof(VertragStatus), pVertrag.Status));

            tbName.Text = pVertrag.Name;
            tbDatum.EditValue = pVertrag.Datum;

            var kundenItems = cbKunde.ItemsSource as IEnumerable;
            if (kundenItems != null)
                cbKunde.SelectedItem = kundenItems.Cast<KundenViewItem>().FirstOrDefault(pX => pX.ID == pVertrag.KundeId);

            tbVon.EditValue = pVertrag.VonDatum;
            tbBis.EditValue = pVertrag.BisDatum;
            ckAutoWiederholung.IsChecked = pVertrag.AutoWiederholung;

            tbVerrechnetBis.EditValue = pVertrag.VerrechnetBis;
            // Both interval combos are reset to their first entry. Only the two individual billing
            // types select a stored interval below.
            cbInterval.SelectedIndex = 0;
            cbIntervalTyp.SelectedIndex = 0;

            // Splits the billing type into a rhythm radio button plus the Endfällig flag.
            // MapControlToVertrag joins them back, so Jahresende maps to rbJahr with Endfällig
            // checked and back again.
            switch (pVertrag.VerrechnungsTyp)
            {
                case VertragAbbrechnungStatus.Jahresende:
                    rbJahr.IsChecked = true;
                    ckEndfaellig.IsChecked = true;
                    break;
                case VertragAbbrechnungStatus.Jahresbeginn:
                    rbJahr.IsChecked = true;
                    ckEndfaellig.IsChecked = false;
                    break;
                case VertragAbbrechnungStatus.Monatsende:
                    rbMonat.IsChecked = true;
                    ckEndfaellig.IsChecked = true;
                    break;
                case VertragAbbrechnungStatus.Monatsbeginn:
                    rbMonat.IsChecked = true;
                    ckEndfaellig.IsChecked = false;
                    break;
                case VertragAbbrechnungStatus.Vertragsende:
                    rbVertrag.IsChecked = true;
                    ckEndfaellig.IsChecked = true;
                    break;
                case VertragAbbrechnungStatus.Vertragbeginn:
                    rbVertrag.IsChecked = true;
                    ckEndfaellig.IsChecked = false;
                    break;
                case VertragAbbrechnungStatus.IndividuellEnde:
                    rbIndividuell.IsChecked = true;
                    cbInterval.SelectedItem = pVertrag.Interval;
                    cbIntervalTyp.SelectedItem = pVertrag.IntervalTyp;
                    ckEndfaellig.IsChecked = true;
                    break;
                case VertragAbbrechnungStatus.Individuell:
                    rbIndividuell.IsChecked = true;
                    cbInterval.SelectedItem = pVertrag.Interval;
                    cbIntervalTyp.SelectedItem = pVertrag.IntervalTyp;
                    ckEndfaellig.IsChecked = false;
                    break;
                // Any other value shows as monthly billing at month start.
                default:
                    rbMonat.IsChecked = true;
                    ckEndfaellig.IsChecked = false;
                    break;
            }

            // The grid shows the positions of the _vertrag field, not those of the parameter;
            // every caller passes _vertrag itself.
            mainDataGridVertrag.ItemsSource = _vertrag.VertragsPositionen;
            mainDataGridVertrag.RefreshData();

        }

        /// <summary>
        /// Writes the control values into _vertrag and returns that same object.
        /// </summary>
        private VertragViewItem MapControlToVertrag()
        {
            // Convert.ToInt32 throws on text that is not an integer; the calling handlers catch
            // it.
            _vertrag.Nummer = Convert.ToInt32(tbNummer.DisplayText);
            _vertrag.Name = tbName.DisplayText;
            _vertrag.Datum = Common.GetDate(tbDatum.DisplayText);

            // Any selection that is not a VertragStatus name falls back to Beendet.
            if (Enum.IsDefined(typeof(VertragStatus), tbStatus.SelectedItem.ToNullString()))
                _vertrag.Status =
                    (VertragStatus) Enum.Parse(typeof(VertragStatus), tbStatus.SelectedItem.ToNullString());
            else
                _vertrag.Status = VertragStatus.Beendet;

            var item = cbKunde.SelectedItem as KundenViewItem;
            // With no customer selected, KundeId and Kunde keep their earlier values.
            if (item != null)
            {
                _vertrag.KundeId = item.ID;
                _vertrag.Kunde = item.BezeichnungNummer;
            }
            _vertrag.VonDatum = Common.GetDate(tbVon.DisplayText);
            _vertrag.BisDatum = Common.GetDate(tbBis.DisplayText);
            _vertrag.AutoWiederholung = ckAutoWiederholung.IsChecked;
            _vertrag.VerrechnetBis = Common.GetDate(tbVerrechnetBis.DisplayText);

            // The radio buttons share one group, so at most one block below applies. If none is
            // checked, VerrechnungsTyp keeps its earlier value. A null check state of ckEndfaellig
            // counts as unchecked.
            if (rbMonat.IsChecked == true)
            {
                if (ckEndfaellig.IsChecked == true)
                    _vertrag.VerrechnungsTyp = VertragAbbrechnungStatus.Monatsende;
                else
                    _vertrag.VerrechnungsTyp = VertragAbbrechnungStatus.Monatsbeginn;
            }

            if (rbJahr.IsChecked == true)
            {
                if (ckEndfaellig.IsChecked == true)
                    _vertrag.VerrechnungsTyp = VertragAbbrechnungStatus.Jahresende;
                else
                    _vertrag.VerrechnungsTyp = VertragAbbrechnungStatus.Jahresbeginn;
            }

            if (rbVertrag.IsChecked == true)
            {
                if (ckEndfaellig.IsChecked == true)
                    _vertrag.VerrechnungsTyp = VertragAbbrechnungStatus.Vertragsende;
                else
                    _vertrag.VerrechnungsTyp = VertragAbbrechnungStatus.Vertragbeginn;
            }

            if (rbIndividuell.IsChecked == true)
            {
                _vertrag.VerrechnungsTyp = VertragAbbrechnungStatus.Individuell;
                if (ckEndfaellig.IsChecked == true)
                    _vertrag.VerrechnungsTyp = VertragAbbrechnungStatus.IndividuellEnde;
            }

            // Interval and interval type are written for every billing type, so non-individual
            // contracts store the combo's current entries.
            _vertrag.IntervalTyp = cbIntervalTyp.DisplayText.ToNullString();
            _vertrag.Interval = Convert.ToInt32(cbInterval.DisplayText.ToNullString());

            return _vertrag;
        }

        /// <summary>
        /// Builds the contract name from the configured template. {0} is the number, {1} the
        /// customer name, {2} the billing type text, and {3} to {5} format as empty. For example,
        /// "{0} - {1}" with number 12 and customer "Kunde A" gives "12 - Kunde A".
        /// </summary>
        private void FormatVertragName()
        {
            var kunde = cbKunde.SelectedItem as KundenViewItem;
            string kundenName = string.Empty;
            if (kunde != null)
                kundenName = kunde.KundenBezeichnung;

            // Reads the controls first, so the name reflects the current number and billing
            // choice, not the last saved ones.
            VertragViewItem vertragItem = MapControlToVertrag();
            tbName.Text =
                string.Format(EinstellungCache.VertragsNameVorlage,
                              new object[]
                                  {
                                      vertragItem.Nummer, kundenName, vertragItem.VerrechnungsTypText,
                                      null, null, null
                                  }).CleanUp(0);
        }

        /// <summary>
        /// Serves the unbound "Selected" column of the grid from selectedValues, using the row's
        /// position ID as the key.
        /// </summary>
        private void MainDataGridCustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            if (e.Column.FieldName == "Selected")
            {
                var key = (Guid) e.GetListSourceFieldValue("ID");
                if (e.IsGetData)
                    e.Value = GetIsSelected(key);
                if (e.IsSetData)
                    SetIsSelected(key, (bool) e.Value);
            }
        }

        /// <summary>
        /// Rows that have no entry count as unchecked.
        /// </summary>
        private bool GetIsSelected(Guid key)
        {
            bool result;
            return selectedValues.TryGetValue(key, out result) && result;
        }

        private void SetIsSelected(Guid key, bool value)
        {
            if (value)
                selectedValues[key] = true;
            else
                selectedValues.Remove(key);
        }

        /// <summary>
        /// Creates a new contract, shows it, and returns it. It must run before the window is
        /// shown.
        /// </summary>
        public VertragViewItem GenerateNew()
        {
            InitDataSources();

            _vertrag = VertragsDal.Create();
            MapVertragToControl(_vertrag);
            return _vertrag;
        }

        /// <summary>
        /// Edits the given contract object in place; the controls write into it directly.
        /// </summary>
        public void Edit(VertragViewItem pVertrag)
        {
            InitDataSources();

            _vertrag = pVertrag;
            MapVertragToControl(_vertrag);
        }

        /// <summary>
        /// Loads all combo sources. Both mapping methods look up selections in these lists.
        /// </summary>
        public void InitDataSources()
        {
            cbIntervalTyp.ItemsSource = EinstellungCache.GetWiederholungIntervalTypen();
            cbInterval.ItemsSource = EinstellungCache.GetInterval();
            cbKunde.ItemsSource = KundenDal.Read(string.Empty);
            // Products whose availability is unset count as available.
            cbProdukt.ItemsSource = ProduktDal.Read(string.Empty).Where(x => x.Verfügbar ?? true);
            tbStatus.ItemsSource = Enum.GetNames(typeof(VertragStatus));
        }

        /// <summary>
        /// Generates the contract name under a wait cursor.
        /// </summary>
        private void btnGenerateNameClick(object sender, RoutedEventArgs e)
        {
            var cursor = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                FormatVertragName();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
                Common.ShowExcpeptionMessageBox(ex);
            }
            finally
            {
                // Restores the earlier override cursor even when name generation throws.
                Mouse.OverrideCursor = cursor;
            }
        }
    }
}
