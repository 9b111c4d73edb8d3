/*
 * Code-behind of the licence entry window, which hosts EnterLicenceControl; its constructor only
 * loads the XAML layout.
 */
using System.Windows;

namespace EasyFirma.LicenceForms
{
    /// <summary>
    /// Interaction logic for EnterLicencePage.xaml
    /// </summary>
    public partial class EnterLicencePage : Window
    {
        public EnterLicencePage()
        {
            InitializeComponent();
        }
    }
}
