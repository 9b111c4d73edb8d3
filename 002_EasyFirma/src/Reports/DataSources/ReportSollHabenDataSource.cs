/*
 * Exposes SollHabenViewItem entries as a report data source shown as "Soll-Haben", built on
 * SolmeRelList. Field labels are the last segment of each accessor path.
 */
using DevExpress.Data;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.Reports.DataSources
{
    class ReportSollHabenDataSource : SolmeRelList<SollHabenViewItem>, IDisplayNameProvider
    {
        #region IDisplayNameProvider Members

        public string GetFieldDisplayName(string[] pFieldAccessors)
        {
            if (pFieldAccessors.Length > 0)
                return pFieldAccessors[pFieldAccessors.Length - 1];
            return null; // return null to use the Data Member name
        }

        public string GetDataSourceDisplayName()
        {
            return "Soll-Haben";
        }
        #endregion
    }
}
