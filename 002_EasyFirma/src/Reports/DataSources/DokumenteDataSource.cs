/*
 * Serves as a report data source made of document rows, supplying display names for fields and the
 * date range of the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data;

namespace EasyFirma.Reports.DataSources
{
    [Serializable]
    public class DokumenteDataSource : List<DokumenteReportDataSourceItem>, IDisplayNameProvider, IDateSource
    {
        public string GetFieldDisplayName(string[] fieldAccessors)
        {
            // Shows only the last accessor, so ["Kunde", "Name"] becomes "Name"; an empty array
            // gives null.
            return fieldAccessors.Length > 0 ? fieldAccessors[fieldAccessors.Length - 1] : null;
        }

        public string GetDataSourceDisplayName()
        {
            return "DokumentListe";
        }

        /// <summary>
        /// Rows with no Datum are ignored, and an empty list gives null rather than throwing.
        /// </summary>
        public DateTime? GetMaxDate()
        {
            return this.Max(x => x.Datum);
        }

        public DateTime? GetMinDate()
        {
            return this.Min(x => x.Datum);
        }
    }
}
