/*
 * Wraps a DevExpress rich-text editor driven by its toolbar, passing RTF and plain text straight
 * through, and can re-pull font bindings on demand.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace EasyFirma.SubControls
{
    public partial class RtfTextControl : UserControl
    {
        public RtfTextControl()
        {
            InitializeComponent();
        }

        public string RtfText
        {
            get { return rtfControl.RtfText; }
            set { rtfControl.RtfText = value; }
        }

        public string Text
        {
            get { return rtfControl.Text; }
            set { rtfControl.Text = value; }
        }


        /// <summary>
        /// Outside the designer, re-reads the editor's FontFamily and FontSize from their binding
        /// sources; properties without a binding stay untouched.
        /// </summary>
        public void RefreshBindings()
        {
            if(DesignerProperties.GetIsInDesignMode(this))
                return;

            BindingExpression be1 = rtfControl.GetBindingExpression(Control.FontFamilyProperty);
            if (be1 != null)
                be1.UpdateTarget();

            BindingExpression be2 = rtfControl.GetBindingExpression(Control.FontSizeProperty);
            if (be2 != null)
                be2.UpdateTarget();
        }
    }
}
