/*
 * Exposes AusgabenViewItem entries as a report data source shown as "Einnahmen-Ausgaben", built on
 * SolmeRelList. Field labels use the last segment of each accessor path.
 */
using System.Collections.Generic;
using DevExpress.Data;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.Reports.DataSources
{
    class ReportEaDataSource : SolmeRelList<AusgabenViewItem>, IDisplayNameProvider
    {
        #region IDisplayNameProvider Members

        /// <summary>
        /// The source sequence is handed straight to the SolmeRelList base constructor. This class
        /// does not filter or copy it.
        /// </summary>
        public ReportEaDataSource(IEnumerable<AusgabenViewItem> pSource)
            : base(pSource)
        { }

        public string GetFieldDisplayName(string[] pFieldAccessors)
        {
            if (pFieldAccessors.Length > 0)
                return pFieldAccessors[pFieldAccessors.Length - 1];
            return null; // return null to use the Data Member name
        }

        public string GetDataSourceDisplayName()
        {
            return "Einnahmen-Ausgaben";
        }
        #endregion
    }
}
