/*
 * Shows a modal adjustment calculator. Init stores the caller's total, its signed percent factor,
 * its signed fixed amount and their labels, sets the sign buttons and label lists, then runs Calc
 * and MapToControls. Every later user edit follows the same path: the handler updates a property,
 * Calc derives Zwischensumme and Endsumme from the properties, and MapToControls writes all values
 * back to the controls. The properties are the shared state, and the controls only display them.
 * After OK the caller reads the properties; a label is returned only for an adjustment that has a
 * value.
 */
using System;
using System.ComponentModel;
using System.Windows;
using DevExpress.Xpf.Editors;
using EasyFirma.Konfig;

namespace EasyFirma.Forms
{
    internal partial class RabattWindow
    {
        #region Init

        internal RabattWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Dialog state shared by all handlers. Prozent and Fixbetrag carry their sign, so a
        /// checked minus button means a negative stored value.
        /// </summary>
        internal decimal? Artikelsumme { get; set; }
        internal decimal? Prozent { get; set; }
        internal decimal? Zwischensumme { get; set; }
        internal decimal? Fixbetrag { get; set; }
        internal decimal? Endsumme { get; set; }
        internal string FixbetragText { get; set; }
        internal string ProzentText { get; set; }

        /// <summary>
        /// Must be called before the dialog is shown, because the controls and sums stay empty
        /// until it runs.
        /// </summary>
        internal void Init(decimal? pArtikelsumme, decimal? pProzent, decimal? pFixbetrag, string pProzentText,
            string pFixbetragText)
        {
            Artikelsumme = pArtikelsumme;
            Fixbetrag = pFixbetrag;
            Prozent = pProzent;
            FixbetragText = pFixbetragText;
            ProzentText = pProzentText;

            // A value of zero or below checks the minus button, so 0 starts as a deduction. A null
            // value leaves both buttons of its group unchecked, and the edit handlers then treat
            // that as plus.
            if (Prozent != null)
            {
                if (Prozent > 0)
                {
                    rbProzentPlus.IsChecked = true;
                }
                else
                {
                    rbProzentMinus.IsChecked = true;
                }
            }
            if (Fixbetrag != null)
            {
                if (Fixbetrag > 0)
                {
                    rbFixbetragPlus.IsChecked = true;
                    
                }
                else
                {
                    rbFixbetragMinus.IsChecked = true;
                    
                }
            }

            // The label choices come from EinstellungCache. The fixed default text is used only
            // when no non-blank label was passed in.
            tbProzentText.ItemsSource = EinstellungCache.GetZuAbSchlagProzent(
                EinstellungCache.DokumentenListe);
            if (string.IsNullOrWhiteSpace(ProzentText))
            {
                tbProzentText.Text = "Rabatt";
            }
            else
            {
                tbProzentText.Text = ProzentText;
            }


            tbFixbetragText.ItemsSource = EinstellungCache.GetZuAbSchlagBetrag(
                EinstellungCache.DokumentenListe);
            if (string.IsNullOrWhiteSpace(FixbetragText))
            {
                tbFixbetragText.Text = "Abschlag";
            }
            else
            {
                tbFixbetragText.Text = FixbetragText;
            }

            // Calc has to run before MapToControls, since only Calc sets the derived sums shown
            // there.
            Calc();

            MapToControls();

            // The handlers react only to focused controls, so typing into this editor is handled
            // at once.
            tbProzent.Focus();
        }

        /// <summary>
        /// Writes every property to its control on each call and formats the sums as currency with
        /// two decimals; a null sum is formatted as an empty string.
        /// </summary>
        private void MapToControls()
        {
            tbArtikelsumme.Text = string.Format("{0:c2}", Artikelsumme);
            tbProzent.EditValue = Prozent;
            tbZwischensumme.Text = string.Format("{0:c2}", Zwischensumme);
            tbFixbetrag.EditValue = Fixbetrag;
            tbEndsumme.Text = string.Format("{0:c2}", Endsumme);
        }

        #endregion

        #region Events

        #region Methods

        internal void Calc()
        {
            // Prozent is applied as a factor of Artikelsumme. With Artikelsumme 200 and Prozent
            // -0.1, Zwischensumme is 200 + 200 * -0.1 = 180, and Fixbetrag -5 then gives Endsumme
            // 175. A null adjustment counts as zero, but a null Artikelsumme makes both sums null
            // through lifted decimal arithmetic.
            Zwischensumme = Artikelsumme + (Artikelsumme*(Prozent ?? 0));

            Endsumme = Zwischensumme + (Fixbetrag ?? 0);
        }

        #endregion

        #region Click

        private void BtnExitClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                // The label properties are filled after DialogResult is set and are still readable
                // by the caller once the dialog has closed. A null value also clears its label, so
                // a removed adjustment returns no text.
                DialogResult = true;
                if (Prozent != null)
                {
                    ProzentText = tbProzentText.Text;
                }
                else
                {
                    ProzentText = null;
                }
                if (Fixbetrag != null)
                {
                    FixbetragText = tbFixbetragText.Text;
                }
                else
                {
                    FixbetragText = null;
                }
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
                Common.ShowExcpeptionMessageBox(exp);
            }
        }

        private void BtnAbbruchClick(object pSender, RoutedEventArgs pE)
        {
            try
            {
                // Cancel leaves the properties as last edited, so the caller has to rely on the
                // false result to discard them.
                DialogResult = false;
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
                Common.ShowExcpeptionMessageBox(exp);
            }
        }

        #endregion

        #region PropertyChanged

        private void rb_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only interaction with a control that holds keyboard focus is handled. Value
                // changes written from code while focus is elsewhere, such as those from
                // MapToControls, return here without recalculating.
                if (DesignerProperties.GetIsInDesignMode(this))
                    return;
                var ui = sender as UIElement;
                if (ui != null)
                {
                    if (!ui.IsKeyboardFocusWithin)
                        return;
                }

                // Both groups are re-evaluated whichever button was clicked. Math.Abs keeps the
                // magnitude and only the sign is forced, so switching 10 to minus gives -10 and a
                // second click leaves it at -10. Null values stay null.
                if (rbProzentMinus.IsChecked == true)
                {
                    if (Prozent != null)
                    {
                        Prozent = -Math.Abs(Convert.ToDecimal(Prozent));
                    }
                }
                else
                {
                    if (Prozent != null)
                    {
                        Prozent = Math.Abs(Convert.ToDecimal(Prozent));
                    }
                }

                if (rbFixbetragMinus.IsChecked == true)
                {
                    if (Fixbetrag != null)
                    {
                        Fixbetrag = -Math.Abs(Convert.ToDecimal(Fixbetrag));
                    }
                }
                else
                {
                    if (Fixbetrag != null)
                    {
                        Fixbetrag = Math.Abs(Convert.ToDecimal(Fixbetrag));
                    }
                }

                // The sums are recalculated before display so that the shown totals match the new
                // signs.
                Calc();

                MapToControls();
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
                Common.ShowExcpeptionMessageBox(exp);
            }
        }

        private void tbProzent_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            try
            {
                if (DesignerProperties.GetIsInDesignMode(this))
                    return;
                var ui = sender as UIElement;
                if (ui != null)
                {
                    if (!ui.IsKeyboardFocusWithin)
                        return;
                }

                // The typed text replaces Prozent after conversion through Common.GetDecimal. The
                // sign is then forced to match the radio group, so typing 5 with minus checked
                // stores -5, and with neither button checked the else branch makes the value
                // positive.
                Prozent = Common.GetDecimal(e.NewValue.ToNullString());

                if (rbProzentMinus.IsChecked == true)
                {
                    if (Prozent > 0 && Prozent != null)
                    {
                        Prozent = -Prozent;
                    }
                }
                else
                {
                    if (Prozent < 0 && Prozent != null)
                    {
                        Prozent = -Prozent;
                    }
                }
                // The editor is rewritten with the signed value, so an entry of 5 under minus is
                // displayed as -5.
                Calc();
                MapToControls();
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
                Common.ShowExcpeptionMessageBox(exp);
            }
        }

        private void tbFixbetrag_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            try
            {
                if (DesignerProperties.GetIsInDesignMode(this))
                    return;
                var ui = sender as UIElement;
                if (ui != null)
                {
                    if (!ui.IsKeyboardFocusWithin)
                        return;
                }

                // The fixed amount follows the same steps as the percent editor: the typed value
                // is converted and then signed by its own radio group.
                Fixbetrag = Common.GetDecimal(e.NewValue.ToNullString());

                if (rbFixbetragMinus.IsChecked == true)
                {
                    if (Fixbetrag > 0 && Fixbetrag != null)
                    {
                        Fixbetrag = -Fixbetrag;
                    }
                }
                else
                {
                    if (Fixbetrag < 0 && Fixbetrag != null)
                    {
                        Fixbetrag = -Fixbetrag;
                    }
                }
                Calc();
                MapToControls();
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
                Common.ShowExcpeptionMessageBox(exp);
            }
        }

        private void tbProzentText_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (DesignerProperties.GetIsInDesignMode(this))
                    return;
                var ui = sender as UIElement;
                if (ui != null)
                {
                    if (!ui.IsKeyboardFocusWithin)
                        return;
                }
                // Clearing the label removes the percent adjustment. Prozent becomes null, Calc
                // treats it as zero, and MapToControls empties the editor. Picking a different
                // non-blank label keeps the current value.
                if (string.IsNullOrWhiteSpace(tbProzentText.Text))
                {
                    Prozent = null;
                }

                Calc();
                MapToControls();
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
                Common.ShowExcpeptionMessageBox(exp);
            }
        }

        private void tbFixbetragText_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (DesignerProperties.GetIsInDesignMode(this))
                    return;
                var ui = sender as UIElement;
                if (ui != null)
                {
                    if (!ui.IsKeyboardFocusWithin)
                        return;
                }

                // Clearing this label likewise sets Fixbetrag to null, so Endsumme falls back to
                // Zwischensumme and the amount editor is emptied.
                if (string.IsNullOrWhiteSpace(tbFixbetragText.Text))
                {
                    Fixbetrag = null;
                }
                
                Calc();
                MapToControls();
            }
            catch (Exception exp)
            {
                Common.HandleException(exp);
                Common.ShowExcpeptionMessageBox(exp);
            }
        }

        #endregion
        #endregion
    }
}
