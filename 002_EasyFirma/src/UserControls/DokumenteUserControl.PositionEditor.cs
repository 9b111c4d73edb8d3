/*
 * Shows the selected line item of a document in the editing controls, including a margin
 * calculation against the product's purchase price. It also handles the buttons that insert empty,
 * control-based or product-based lines, save the selected line and open the product view.
 * Inserting places the new line after the current selection, or at the end, and raises the stored
 * Index of later lines. It then recalculates and saves the document through a short-lived
 * DalContainer and refreshes caches before rebinding. While rebinding, the handlers detach
 * PositonenLbSelectionChanged and turn allowReportRefresh off, then reselect the line by ID and
 * refresh the report once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.Reports;
using EasyFirma.SubControls;
using EasyFirma.UserControls.ViewItems;
using Button = System.Windows.Controls.Button;
using Control = System.Windows.Controls.Control;
using Helpers = EasyFirma.Konfig.Helpers;
using MessageBox = DevExpress.Xpf.Core.DXMessageBox;
using UserControl = System.Windows.Controls.UserControl;

namespace EasyFirma.UserControls
{
    public partial class DokumenteUserControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Fills every line control from position. When pSelectProdukt is true it also selects the
        /// line's product in the product list. The calculation group only becomes visible when the
        /// product is found in the bound list and the margin is non-null.
        /// </summary>
        private void MapPositionToControls(Position position, bool pSelectProdukt = true)
        {
            Common.Dbg("MapPositionToControls 1");
            // Both groups start collapsed, so they stay hidden when the product list is unbound or
            // no product matches.
            lgKalkulation.Visibility = Visibility.Collapsed;
            lgProduktNr.Visibility = Visibility.Collapsed;
            var produkte = produkteListBox.DataContext as IEnumerable<Produkt>;

            if (produkte != null)
            {
                var currentProdukt = produkte.FirstOrDefault(x => x.ID == position.ProduktID);
                Common.Dbg("MapPositionToControls: " + produkte.ToNullString());
                if (pSelectProdukt)
                {
                    // Both selection handlers are detached so that selecting the product here runs
                    // neither of them; they are reattached right after.
                    positonenLb.SelectionChanged -= PositonenLbSelectionChanged;
                    produkteListBox.SelectionChanged -= ProdukteListBox_OnSelectionChanged;
                    produkteListBox.SelectedItem = currentProdukt;
                    if (produkteListBox.SelectedItem != null &&
                        produkteScrollViewer.ComputedVerticalScrollBarVisibility != Visibility.Visible)
                    {
                        produkteListBox.ScrollIntoView(produkteListBox.SelectedItem);
                    }

                    produkteListBox.SelectionChanged += ProdukteListBox_OnSelectionChanged;
                    positonenLb.SelectionChanged += PositonenLbSelectionChanged;
                }

                if (currentProdukt != null)
                {
                    // Rabatt null counts as 0. Example: Netto 100, Rabatt 10, Einkaufspreis 60
                    // gives 90 and a margin of 30. A null Netto or Einkaufspreis makes the margin
                    // null through lifted arithmetic, which keeps the calculation group hidden.
                    var nettoMinusRabatt = position.Netto - (position.Rabatt ?? 0);
                    decimal? deckungsbeitrag = nettoMinusRabatt - currentProdukt.Einkaufspreis;
                    decimal? deckungsbeitragInfo = null;

                    // The ratio is only computed when Netto and Netto minus Rabatt are both
                    // non-zero, which avoids dividing by zero, e.g. for Netto 10 with Rabatt 10.
                    // Otherwise it stays null and its placeholder in the text formats as empty.
                    if (position.Netto != null && position.Netto != 0)
                    {
                        var nettoMinusEK = (position.Netto - (position.Rabatt ?? 0));
                        if (nettoMinusEK != 0)
                        {
                            deckungsbeitragInfo = Helpers.Divide(deckungsbeitrag, nettoMinusEK, 1);
                        }
                    }

                    // Margin per unit times quantity, e.g. 30 * Menge 2 = 60; a null Menge makes
                    // the amount null.
                    var deckungsbeitragBetrag = deckungsbeitrag * position.Menge;

                    if (deckungsbeitrag != null)
                    {
                        PositionEinkaufspreis = currentProdukt.Einkaufspreis;
                        tbEinkaufspreis.Text = string.Format("{0:c2}", currentProdukt.Einkaufspreis);
                        tbDeckungsbeitrag.Text = string.Format("({1:p2}) {0:c2}", deckungsbeitragBetrag,
                            deckungsbeitragInfo);
                        string info;
                        // The discount step only appears in the explanation text when a non-zero
                        // Rabatt exists.
                        if ((position.Rabatt != null && position.Rabatt != 0))
                        {
                            info = string.Format("VK {0:n2} - Rabatt {1:n2} - EK {2:n2} = {3:c2} * Menge {4:n2} = {5:c2}",
                                position.Netto, position.Rabatt, currentProdukt.Einkaufspreis,
                                deckungsbeitrag, position.Menge, deckungsbeitragBetrag);
                        }
                        else
                        {
                            info = string.Format("VK {0:n2} - EK {1:n2} = {2:c2} * Menge {3:n2} = {4:c2}",
                                position.Netto, currentProdukt.Einkaufspreis, deckungsbeitrag, position.Menge,
                                deckungsbeitragBetrag);
                        }

                        tbDeckungsbeitragInfo.Text = info;
                        lgKalkulation.Visibility = Visibility.Visible;
                    }
                }

                // The product number row depends on the line selected in the list, not on the
                // position argument. With no selection, the number row is hidden and sbProduktNr
                // is shown instead.
                var selectedPostion = positonenLb.SelectedItem as Position;

                if (selectedPostion == null)
                {
                    lgProduktNr.Visibility = Visibility.Collapsed;
                    sbProduktNr.Visibility = Visibility.Visible;
                }
                else
                {
                    // A product ID missing from the bound list is handled like having no
                    // selection.
                    var currentProd = produkte.FirstOrDefault(x => x.ID == selectedPostion.ProduktID);

                    if (currentProd != null)
                    {
                        tbProduktNr.Text = currentProd.Nummer.ToNullString();
                        lgProduktNr.Visibility = Visibility.Visible;
                        sbProduktNr.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        lgProduktNr.Visibility = Visibility.Collapsed;
                        sbProduktNr.Visibility = Visibility.Visible;
                    }
                }
            }

            Common.Dbg("MapPositionToControls 2");

            // These fields are filled even when the product list is not bound.
            tbGesamtpreis.Text = string.Format("{0:c2}", position.GesamtPreis);
            _tmpPositionProduktID = position.ProduktID;
            cbFeldPos1.EditValue = position.Feld1;
            cbFeldPos2.EditValue = position.Feld2;
            cbFeldPos3.EditValue = position.Feld3;
            cbFeldPos4.EditValue = position.Feld4;
            cbFeldPos5.EditValue = position.Feld5;
            Common.Dbg("MapPositionToControls 3");

            // Number fields are only written while visible, so hidden ones keep their previous
            // text. Values are formatted with the configured price mask.
            if (tbZahlPos1.IsVisible)
            {
                tbZahlPos1.Text = SetPreis(position.Zahl1);
            }

            if (tbZahlPos2.IsVisible)
            {
                tbZahlPos2.Text = SetPreis(position.Zahl2);
            }

            if (tbZahlPos3.IsVisible)
            {
                tbZahlPos3.Text = SetPreis(position.Zahl3);
            }

            if (tbZahlPos4.IsVisible)
            {
                tbZahlPos4.Text = SetPreis(position.Zahl4);
            }

            if (tbZahlPos5.IsVisible)
            {
                tbZahlPos5.Text = SetPreis(position.Zahl5);
            }

            Common.Dbg("MapPositionToControls 3-1");

            tbHauptgruppe.Text = position.Kategorie;
            tbUntergruppe.Text = position.Subkategorie;
            tbPositionName.Text = position.Name;
            tbMenge.Text = SetMenge(position.Menge);
            tbEinheit.Text = position.Einheit;

            Common.Dbg("MapPositionToControls 4");
            // The single price box shows gross or net depending on the cached setting, matching
            // how prices are entered.
            if (EinstellungCache.PreiseSindBrutto)
            {
                tbPreis.Text = SetPreis(position.Brutto);
            }
            else
            {
                tbPreis.Text = SetPreis(position.Netto);
            }

            tbRabatt.EditValue = position.Rabattprozent;
            rtfProdukt.Text = position.Beschreibung;
            if (cbUst.ItemsSource != null)
            {
                // FindIndex returns -1 when no VAT rate has the line's percentage, so the selector
                // gets index -1.
                cbUst.SelectedIndex = (cbUst.ItemsSource as IEnumerable).Cast<MwSt>().ToList().FindIndex(x => x.Prozent == position.Ustprozent);
            }

            Common.Dbg("MapPositionToControls 5");
        }

        /// <summary>
        /// Builds a composite format from the configured mask, e.g. mask "n2" gives "{0:n2}" and
        /// 12.5 becomes "12.50". A null value formats as an empty string.
        /// </summary>
        private string SetPreis(decimal? pPreis)
        {
            var mask = "{0:" + EinstellungCache.PreisMask + "}";

            return String.Format(mask, pPreis);
        }

        /// <summary>
        /// Same approach as SetPreis, using the quantity mask.
        /// </summary>
        private string SetMenge(decimal? pMenge)
        {
            var mask = "{0:" + EinstellungCache.MengeMask + "}";

            return String.Format(mask, pMenge);
        }

        /// <summary>
        /// Adopts the selected product as a new line. MapProdukt fills the controls from the
        /// product, then BtnPositionDazuClick inserts a line from those controls. Nothing happens
        /// when no product is selected.
        /// </summary>
        private void BtnProduktUebernahmeClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var produkt = produkteListBox.SelectedItem as Produkt;
                if (produkt == null)
                {
                    return;
                }

                Mouse.OverrideCursor = Cursors.Wait;
                MapProdukt(produkt);
                BtnPositionDazuClick(sender, e);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Offers to save pending changes first, then raises LoadControl to open the product view.
        /// OpenId is only set when a product is selected.
        /// </summary>
        private void MiOpenProukt(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                AskSaveIfDirty(false, true);
                var produkt = produkteListBox.SelectedItem as Produkt;

                var args = new ShowEventsArgs
                {
                    ControlType = ControlType.ProdukteControl,
                    CallingControl =
                        Helpers.GetUserControlName(currentDokumentTyp),
                    Action = ControlAction.ActionOpen,
                    RoutedEvent = LoadControl
                };

                if (produkt != null)
                {
                    args.OpenId = produkt.ID;
                }

                RaiseEvent(args);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private void MiPodukteDesKundenClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // The flag stays set, so the later DataBindProdukte calls in the insert handlers
                // also pass true.
                _showProdukteDesKunden = true;
                DataBindProdukte(_showProdukteDesKunden, produkteListBox.SelectedItem as Produkt);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Inserts an empty line after the selected one, or at the end, and saves it at once
        /// without reading the line controls.
        /// </summary>
        private void BtnPositionNewClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.Dbg("BtnPositionNewClick");
                var currentItem = GetCurrentDokumentViewItem();

                if (currentItem == null)
                {
                    return;
                }

                var positionen = positonenLb.ItemsSource as List<Position>;

                if (positionen == null)
                {
                    return;
                }

                // Detached until the list is rebound, so rebinding and clearing the selection do
                // not run the handler.
                positonenLb.SelectionChanged -= PositonenLbSelectionChanged;
                Mouse.OverrideCursor = Cursors.Wait;
                allowReportRefresh = false;

                // Example: with the third line selected (index 2) the new line gets index 3 and
                // Index 4. With no selection and 5 lines, index is 5 and Index 6.
                var index = positonenLb.SelectedIndex;

                if (index == -1)

                {
                    index = positionen.Count;
                }
                else
                {
                    index++;
                }

                var position = Position.CreatePosition(Guid.NewGuid(), index + 1, currentItem.Id);

                // With no VAT checked, the selector is set to the 0% rate. Here this only changes
                // the selector, because the new line is not built from the controls.
                if (tbKeineUSt.IsChecked.GetValueOrDefault(false))
                {
                    cbUst.SelectedIndex = (cbUst.ItemsSource as IEnumerable).Cast<MwSt>().ToList().FindIndex
                        (x => x.Prozent == 0);
                }

                using (var dc = new DalContainer())
                {
                    var dokument = dc.Dokumente.FirstOrDefault(x => x.ID == currentItem.Id);

                    if (dokument == null)
                    {
                        return;
                    }

                    position.Dokumente = dokument;
                    // Ordered by stored Index so the shift follows document order. Lines from
                    // array position index + 1 onward get their Index raised by one.
                    var positionenArr = dokument.Positionen.OrderBy(x => x.Index).ToArray();
                    for (var i = index + 1; i < positionenArr.Length; i++)
                    {
                        positionenArr[i].Index += 1;
                    }

                    dokument.Positionen.Add(position);
                    // Calc runs after the line is added and before SaveChanges, so whatever it
                    // computes covers the new line in the same save.
                    dokument.Calc();
                    dc.SaveChanges();
                    // Caches are refreshed from the same context after saving, before DataBind
                    // reads the document again.
                    EinstellungCache.Refresh(dc, new[]
                    {
                        EinstellungCache.CacheToRefresh.Dokumente,
                        EinstellungCache.CacheToRefresh.Positionen
                    });
                }

                DataBindProdukte(_showProdukteDesKunden, produkteListBox.SelectedItem as Produkt);
                DataBind(false, currentItem.Id, false);
                // Report refresh stays off while the reattached handler reacts to the reselection
                // below, so the report is refreshed only once at the end.
                allowReportRefresh = false;
                // Clearing the selection first makes the later assignment a real change, so
                // PositonenLbSelectionChanged runs for the new line.
                positonenLb.SelectedItem = null;
                positonenLb.SelectionChanged += PositonenLbSelectionChanged;
                positonenLb.SelectedItem = positonenLb.ItemsSource.Cast<Position>()
                    .FirstOrDefault(x => x.ID == position.ID);
                if (positonenLb.SelectedItem != null)
                {
                    positonenLb.ScrollIntoView(positonenLb.SelectedItem);
                }

                allowReportRefresh = true;
                // The new line was just saved, so the controls hold no unsaved edits.
                isDirty = false;
                RefreshReport();
                Keyboard.Focus(tbPositionName);
                Common.Dbg("BtnPositionNewClick End");
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
            finally
            {
                RestorePositionenSelection();
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Inserts a line built from the current control values at the same place
        /// BtnPositionNewClick would, and adjusts stock. BtnProduktUebernahmeClick also calls it
        /// after MapProdukt.
        /// </summary>
        private void BtnPositionDazuClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.Dbg("Dal BtnPositionDazuClick");
                var currentItem = GetCurrentDokumentViewItem();

                if (currentItem == null)
                {
                    return;
                }

                var positionen = positonenLb.ItemsSource as List<Position>;

                if (positionen == null)
                {
                    return;
                }

                positonenLb.SelectionChanged -= PositonenLbSelectionChanged;
                Mouse.OverrideCursor = Cursors.Wait;
                allowReportRefresh = false;

                var index = positonenLb.SelectedIndex;

                if (index == -1)
                {
                    index = positionen.Count;
                }
                else
                {
                    index++;
                }

                var position = Position.CreatePosition(Guid.NewGuid(), index + 1, currentItem.Id);

                if (tbKeineUSt.IsChecked.GetValueOrDefault(false))
                {
                    cbUst.SelectedIndex = (cbUst.ItemsSource as IEnumerable).Cast<MwSt>().ToList().FindIndex
                        (x => x.Prozent == 0);
                }

                // When MapPostionFromControls returns false, nothing is saved. The list still
                // rebinds and finds no line with this ID, so no selection is made.
                if (MapPostionFromControls(position))
                {
                    using (var dc = new DalContainer())
                    {
                        var dokument = dc.Dokumente.FirstOrDefault(x => x.ID == currentItem.Id);

                        if (dokument == null)
                        {
                            return;
                        }

                        position.Dokumente = dokument;
                        var positionenArr = dokument.Positionen.OrderBy(x => x.Index).ToArray();
                        for (var i = index + 1; i < positionenArr.Length; i++)
                        {
                            positionenArr[i].Index += 1;
                        }

                        dokument.Positionen.Add(position);
                        dokument.Calc();
                        // Stock is subtracted in the same context as the new line, so one
                        // SaveChanges stores both. The product cache is refreshed below for that
                        // reason.
                        if (VersionCache.UsesLager)
                        {
                            DokumentDal.MakeLager(position, dc, DokumentDal.LagerMode.Subtract,
                                currentDokumentTyp);
                        }

                        dc.SaveChanges();
                        EinstellungCache.Refresh(dc, new[]
                        {
                            EinstellungCache.CacheToRefresh.Produkte,
                            EinstellungCache.CacheToRefresh.Dokumente,
                            EinstellungCache.CacheToRefresh.Positionen
                        });
                    }
                }

                DataBindProdukte(_showProdukteDesKunden, produkteListBox.SelectedItem as Produkt);
                DataBind(false, currentItem.Id, false);
                allowReportRefresh = false;
                positonenLb.SelectedItem = null;
                positonenLb.SelectionChanged += PositonenLbSelectionChanged;
                positonenLb.SelectedItem = positonenLb.ItemsSource.Cast<Position>()
                    .FirstOrDefault(x => x.ID == position.ID);
                if (positonenLb.SelectedItem != null)
                {
                    positonenLb.ScrollIntoView(positonenLb.SelectedItem);
                }

                // Passing false leaves the product list selection as it is. The controls are
                // mapped from the new position object itself.
                MapPositionToControls(position, false);
                allowReportRefresh = true;
                isDirty = false;
                RefreshReport();
                Keyboard.Focus(tbPositionName);
                Common.Dbg("BtnPositionDazuClick End");
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
            finally
            {
                RestorePositionenSelection();
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Attaches the line selection handler exactly once and turns report refresh back on, so
        /// an action that detached them leaves them working even when it ends early or fails.
        /// </summary>
        private void RestorePositionenSelection()
        {
            positonenLb.SelectionChanged -= PositonenLbSelectionChanged;
            positonenLb.SelectionChanged += PositonenLbSelectionChanged;
            allowReportRefresh = true;
        }

        /// <summary>
        /// Saves the selected line through SavePosition, then rebinds the document and reselects
        /// the line by ID.
        /// </summary>
        private void BtnPositionSaveClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                var currentItem = GetCurrentDokumentViewItem();

                if (currentItem == null)
                {
                    return;
                }

                var position = positonenLb.SelectedItem as Position;

                if (position == null)
                {
                    return;
                }

                // The handler is detached while saving and rebinding, so neither step runs
                // PositonenLbSelectionChanged.
                positonenLb.SelectionChanged -= PositonenLbSelectionChanged;
                Mouse.OverrideCursor = Cursors.Wait;
                allowReportRefresh = false;
                SavePosition(position);
                DataBind(false, currentItem.Id, false);
                positonenLb.SelectedItem = null;
                positonenLb.SelectionChanged += PositonenLbSelectionChanged;
                // The line is reselected by its ID rather than by object reference, because the
                // list was rebound. Reattaching the handler first lets it run for this selection.
                positonenLb.SelectedItem = positonenLb.ItemsSource.Cast<Position>()
                    .FirstOrDefault(x => x.ID == position.ID);
                // Report refresh is turned back on only after the reselection, then RefreshReport
                // runs once.
                allowReportRefresh = true;
                RefreshReport();
                Keyboard.Focus(tbPositionName);
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
            }
            finally
            {
                RestorePositionenSelection();
                Mouse.OverrideCursor = null;
            }
        }
    }
}
