/*
 * A bare ListBox subclass whose markup only gives it a name; it adds no behaviour.
 */
using System.Windows.Controls;

namespace EasyFirma.SubControls
{
    public partial class DokumenteListBox : ListBox
    {
        public DokumenteListBox()
        {
            InitializeComponent();
        }
    }
}
