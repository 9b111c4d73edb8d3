/*
 * Carries the chosen mail template text along with a bubbled SendMail event.
 */
using System.Windows;

namespace EasyFirma.SubControls
{
    public class SendMailRoutedEventArgs : RoutedEventArgs
    {
        public string Text { get; set; }
    }
}
