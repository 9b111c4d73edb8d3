/*
 * Holds customer view items as a report data source shown as "Kunden". Each field is labelled with
 * the last part of its accessor path.
 */
using System;
using System.Collections.Generic;
using EasyFirma.UserControls.ViewItems;
using DevExpress.XtraReports.UI;
using DevExpress.Data;

namespace EasyFirma.Reports.DataSources
{
    [Serializable]
    public class KundenReportDataSource : List<KundenViewItem>, IDisplayNameProvider
    {
        #region IDisplayNameProvider Members

        /// <summary>
        /// Only the last accessor is returned, so a nested field shows its own name without its
        /// parent path.
        /// </summary>
        public string GetFieldDisplayName(string[] fieldAccessors)
        {
            if (fieldAccessors.Length > 0)
                return fieldAccessors[fieldAccessors.Length - 1];
            return null; // return null to use the Data Member name
        }

        public string GetDataSourceDisplayName()
        {
            return "Kunden";
        }
        #endregion
    }
}
