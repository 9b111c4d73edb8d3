/*
 * Builds the importable fields of a type from its writable public properties, using the property's
 * non-empty text in the given resource manager as display name. When pAlwaysAddProperty is set,
 * properties without such a text are added too, using their own name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;

namespace EasyFirma.Konfig {
    internal class ImportHelper {
        public static List<ImportFieldsMappingItem> GetProperties(System.Type pType, ResourceManager pManger, bool pAlwaysAddProperty = false) {
            var loX = new List<ImportFieldsMappingItem>();
            foreach (var lofInfo in pType.GetProperties().Reverse()) {
                if (lofInfo.CanWrite) {
                    var lsStr = pManger.GetString(lofInfo.Name);
                    if (!string.IsNullOrEmpty(lsStr)) {
                        loX.Add(new ImportFieldsMappingItem {Name = lofInfo.Name, DisplayName = lsStr});
                    } else if (pAlwaysAddProperty) {
                        loX.Add(new ImportFieldsMappingItem {Name = lofInfo.Name, DisplayName = lofInfo.Name});
                    }
                }
            }

            // The result is sorted by display name with the current culture's comparer; entries
            // with equal display names keep the reversed reflection order.
            return loX.OrderBy(pX => pX.DisplayName).ToList();
        }
    }

}
