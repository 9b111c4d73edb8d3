/*
 * Code-behind of the licence entry window, which hosts EnterLicenceControl: once the control has
 * validated and saved a licence, the program goes on to the main window as the start window does.
 */
using System.ComponentModel;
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

        private void EnterLicenceControlLicenceValidated(object sender, PropertyChangedEventArgs e)
        {
            StartPage.StartMainApp(this);
        }
    }
}
