/*
 * WPF binding that formats prices with the current culture and the price format read from
 * EinstellungCache.PreisMask when the binding is constructed.
 */
using System.Globalization;
using System.Windows.Data;

namespace EasyFirma.Konfig {
    internal class PreisBinding : Binding {
        public PreisBinding() {
            ConverterCulture = CultureInfo.CurrentCulture;
            StringFormat = EinstellungCache.PreisMask;
        }

        public PreisBinding(string str) : base(str) {
            ConverterCulture = CultureInfo.CurrentCulture;
            StringFormat = EinstellungCache.PreisMask;
        }
    }
}
