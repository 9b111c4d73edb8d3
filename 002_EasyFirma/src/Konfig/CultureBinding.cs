/*
 * WPF binding that formats and parses values with the current culture instead of the target
 * element's language.
 */
using System.Globalization;
using System.Windows.Data;

namespace EasyFirma.Konfig {
    internal class CultureBinding : Binding {
        public CultureBinding() {
            ConverterCulture = CultureInfo.CurrentCulture;
        }

        public CultureBinding(string str) : base(str) {
            ConverterCulture = CultureInfo.CurrentCulture;
        }
    }
}
