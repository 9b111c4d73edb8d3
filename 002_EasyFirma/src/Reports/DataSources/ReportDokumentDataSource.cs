/*
 * Holds complete ReportDokument objects as a report data source shown as "Dokumente". Fields are
 * labelled with the last part of their accessor path.
 */
using System.Collections.Generic;
using DevExpress.Data;

namespace EasyFirma.Reports.DataSources
{
    class ReportDokumentDataSource : List<ReportDokument>, IDisplayNameProvider
    {
        #region IDisplayNameProvider Members

        public string GetFieldDisplayName(string[] fieldAccessors)
        {
            if (fieldAccessors.Length > 0)
                return fieldAccessors[fieldAccessors.Length - 1];
            return null; // return null to use the Data Member name
        }

        public string GetDataSourceDisplayName()
        {
            return "Dokumente";
        }
        #endregion
    }
}
