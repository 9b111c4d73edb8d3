/*
 * Hosts a rich-text editor with a formatting toolbar and exposes its content in two forms with no
 * data binding. RtfText reads and writes the formatted content as an RTF string, and Text reads
 * and writes the plain text. Both pass straight through to the editor, so each read reflects its
 * current content.
 */
using DevExpress.Office;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.RichEdit;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraRichEdit.Views;
using System.Windows;
using System.Windows.Controls;

namespace EasyFirma.SubControls
{
    public partial class RtfTextControlUnbound : UserControl
    {
        public RtfTextControlUnbound()
        {
            InitializeComponent();
        }

        public string RtfText
        {
            get
            {
                return this.rtfControl.RtfText;
            }
            set
            {
                this.rtfControl.RtfText = value;
            }
        }

        public string Text
        {
            get
            {
                return this.rtfControl.Text;
            }
            set
            {
                this.rtfControl.Text = value;
            }
        }
    }
}
