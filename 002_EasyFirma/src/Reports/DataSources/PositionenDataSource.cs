/*
 * Holds product-position history items as a report data source named "Positionen". It also reports
 * the earliest and latest document date of its items.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using EasyFirma.UserControls.ViewItems;
using DevExpress.Data;

namespace EasyFirma.Reports.DataSources
{
    [Serializable]
    public class PositionenDataSource : List<ProduktPositionHistorieViewItem>, IDateSource, IDisplayNameProvider
    {
        #region constructor
        public PositionenDataSource()
        {

        }

        /// <summary>
        /// Null entries in the given sequence are skipped, so the list never holds null items.
        /// </summary>
        public PositionenDataSource(IEnumerable<ProduktPositionHistorieViewItem> pList)
        {
            foreach (var item in pList)
            {
                if (item != null)
                {
                    Add(item);
                }
            }
        }
        #endregion

        #region IDisplayNameProvider Members

        public string GetFieldDisplayName(string[] fieldAccessors)
        {
            if (fieldAccessors.Length > 0)
                return fieldAccessors[fieldAccessors.Length - 1];
            return null; // return null to use the Data Member name
        }

        public string GetDataSourceDisplayName()
        {
            return "Positionen";
        }
        #endregion

        #region IDateSource
        /// <summary>
        /// Enumerable.Max over DateTime? ignores null dates and returns null for an empty list, so
        /// an empty source gives no date range instead of an exception. GetMinDate behaves the same
        /// way.
        /// </summary>
        public Nullable<DateTime> GetMaxDate()
        {
            return this.Max(x => x.DokumentDatum);
        }

        public Nullable<DateTime> GetMinDate()
        {
            return this.Min(x => x.DokumentDatum);
        }
        #endregion
    }
}
