/*
 * The handlers that DokumenteUserControl.xaml wires and that the other parts of the documents
 * screen do not hold. UserControlLoaded restores the layout, gives the search timers their delay
 * and subscribes what the markup does not: the split buttons' own clicks, the events of both
 * previews and of the customer and product lists. The unbound "Selected" column of the grid keeps
 * its ticks in selectedValues by document Id, which GetSelectedItems reads. An edit typed into an
 * editor marks the document as changed (isDirty); one in the position editor also queues an undo
 * step, and a new quantity, price, VAT rate, discount or markup recomputes the position's prices.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using EasyFirma.Konfig;
using EasyFirma.Properties;

namespace EasyFirma.UserControls
{
    public partial class DokumenteUserControl
    {
        /// <summary>
        /// Does nothing in the designer. SendMail of both previews is subscribed before their Init,
        /// which hides the mail entry of a preview that nobody answers.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            RestoreLayout();

            // The setting is read as milliseconds: 500 starts a search half a second after the
            // last keystroke.
            var verzoegerung = new TimeSpan(0, 0, 0, 0, Settings.Default.InputTimerDeleay);
            kundenTimer.Interval = verzoegerung;
            produkteTimer.Interval = verzoegerung;
            dokumenteTimer.Interval = verzoegerung;
            kundenTimer.Tick += KundenTimerTick;
            produkteTimer.Tick += ProdukteTimerTick;
            dokumenteTimer.Tick += DokumenteTimerTick;

            spStatus.Click += SpDokumentStatusClick;
            spPdfDruckEmail.Click += SpPdfDruckEmailClick;
            spKopieren.Click += BtnCopyClick;
            sbKundenNr.Click += BtnKundeZuordnungClick;
            SpKundenSearch.Click += BtnKundenSearchClick;
            sbProduktNr.Click += BtnProduktZuordnungClick;
            SpProdukteSearch.Click += BtnAlleProdukteClick;

            detailsVorschau.SendMail += SendMailClick;
            detailsVorschau.EditVorlage += EditVorlageClick;
            detailsVorschau.NotifyPdf += DetailsVorschauNotifyPdf;
            detailsVorschau.NotifyPrint += DetailsVorschauNotifyPrint;
            reportVorschau.SendMail += SendMailClickVorschau;
            reportVorschau.EditVorlage += BtnEditVorlageClick;
            reportVorschau.Init();

            kundenListBox.OpenKunde += kundenListBox_OpenKunde;
            produkteListBox.OpenProdukt += ProdukteListBox_OnOpenProdukt;
            kundenListBox.MouseDoubleClick += KundenListBoxMouseDoubleClick;
            produkteListBox.MouseDoubleClick += ProdukteListBox_OnMouseDoubleClick;
        }

        /// <summary>
        /// Shortcuts, as on the expenses screen: Ctrl+S saves, Ctrl+N creates, Ctrl+L deletes.
        /// </summary>
        private void MainMangerPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control)
            {
                return;
            }
            if (e.Key == Key.S)
            {
                BtnSaveClick(sender, e);
            }
            if (e.Key == Key.N)
            {
                BtnNewClick(sender, e);
            }
            if (e.Key == Key.L)
            {
                BtnDeleteClick(sender, e);
            }
        }

        /// <summary>
        /// The Start tab leaves for the start screen; Details and Berichte show the current document
        /// in their preview. The first event, from the initial selection, is skipped through
        /// _panelsCounter.
        /// </summary>
        private void PanelsDocumentGroupSelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            ++_panelsCounter;
            if (_panelsCounter <= 1)
            {
                return;
            }
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                if (PanelsDocumentGroup.SelectedTabIndex == 0)
                {
                    NavigateHome();
                }
                // RefreshReport itself renders only for the tabs 2 and 3.
                RefreshReport();
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// A double-click on a document opens it in the details at its positions, as ActionOpen
        /// does.
        /// </summary>
        private void MainDataGridMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (GetCurrentDokumentViewItem() != null)
            {
                SetPanel(2, 1);
            }
        }

        /// <summary>
        /// Backs the unbound "Selected" column with selectedValues, keyed by the row's Id. Only
        /// ticked rows keep their key, since GetSelectedItems takes every key as selected.
        /// </summary>
        private void MainDataGridCustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this) || e.Column.FieldName != "Selected")
            {
                return;
            }
            var id = (Guid)e.GetListSourceFieldValue("Id");
            if (e.IsGetData)
            {
                e.Value = GetIsSelected(id);
            }
            if (e.IsSetData)
            {
                if (Equals(e.Value, true))
                {
                    selectedValues[id] = true;
                }
                else
                {
                    selectedValues.Remove(id);
                }
            }
        }

        private bool GetIsSelected(Guid pId)
        {
            bool selected;
            return selectedValues.TryGetValue(pId, out selected) && selected;
        }

        /// <summary>
        /// A position is saved only while its step is shown (BtnSaveClick), so leaving that step
        /// with unsaved edits asks to save them.
        /// </summary>
        private void DgStepsSelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            if (e.OldItem == dpStepProdukte && isDirty)
            {
                AskSaveIfDirty(false);
            }
        }

        /// <summary>
        /// Only a change the user types counts; values set by the screen itself come with the
        /// focus elsewhere.
        /// </summary>
        private void MarkAsDirtyEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            var editor = sender as UIElement;
            if (editor != null && editor.IsKeyboardFocusWithin)
            {
                isDirty = true;
            }
        }

        /// <summary>
        /// Before the user changes a field of the position editor, its state is queued for undo;
        /// as when a product is picked, only a position of the list becomes unsaved.
        /// </summary>
        private void MarkAsDirtyEditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            var editor = sender as UIElement;
            if (editor == null || !editor.IsKeyboardFocusWithin)
            {
                return;
            }
            QueuePositionUnDo();
            if (positonenLb.SelectedItem != null)
            {
                isDirty = true;
            }
        }

        private void TbMengeEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            RenewPositionDisplayTextOnInput(tbMenge);
        }

        private void TbPreisEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            RenewPositionDisplayTextOnInput(tbPreis);
        }

        private void TbUstEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            RenewPositionDisplayTextOnInput(cbUst);
        }

        private void TbRabattEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            RenewPositionDisplayTextOnInput(tbRabatt);
        }

        /// <summary>
        /// With "Einkaufspreis + Aufschlag" ticked, a new markup sets the price from the purchase
        /// price of the position's product, as MapProdukt does: 80 with 25 % gives 100.
        /// </summary>
        private void TbAufschlagEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            try
            {
                if (!tbAufschlag.IsKeyboardFocusWithin || ckKalkulation.IsChecked != true || PositionEinkaufspreis == null)
                {
                    return;
                }
                var aufschlag = Common.GetDecimalFromPercent(tbAufschlag.DisplayText);
                tbPreis.Text = SetPreis(PositionEinkaufspreis * (aufschlag.GetValueOrDefault() + 1));
                RenewPositionDisplayText();
                if (positonenLb.SelectedItem != null)
                {
                    isDirty = true;
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }

        /// <summary>
        /// Recomputes the position's prices when the user changed one of its inputs; the values
        /// that this writes back into the editors start no second round.
        /// </summary>
        private void RenewPositionDisplayTextOnInput(UIElement pEditor)
        {
            try
            {
                if (pEditor.IsKeyboardFocusWithin)
                {
                    RenewPositionDisplayText();
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex, true, true);
            }
        }
    }
}
