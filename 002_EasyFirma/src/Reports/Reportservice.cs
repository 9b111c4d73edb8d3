/*
 * Designer service that hands out the default invoice report and passes requested report types
 * through unchanged. Each GetDefaultReport call builds a new RechnungReport, names it from a
 * counter shared by all instances, and loads its data source before returning it.
 */
using System;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;


namespace EasyFirma.Reports
{
    public class ReportService : ReportTypeService
    {
        /// <summary>
        /// Static, so the numbering continues across all ReportService instances for the life of
        /// the process.
        /// </summary>
        static int counter = 0;

        // Summary:
        //     Gets an instance of a default report type - RechnungReport type.
        //
        // Returns:
        //     An DevExpress.XtraReports.UI.XtraReport representing a report instance.
        public XtraReport GetDefaultReport()
        {
            // Incremented before use, so the first report is named PersonReport1 and the second
            // PersonReport2.
            counter++;
            var report = new RechnungReport();
            report.Name = string.Format("PersonReport{0}", counter);
            report.DisplayName = report.Name;

            //Datasource zuweisen
            report.LoadDataSource();

            return report;
        }
        //
        // Summary:
        //     Gets a report type corresponding to a specified type.
        //
        // Parameters:
        //   reportType:
        //     A System.Type of the report to retrieve.
        //
        // Returns:
        //     A System.Type of the requested report type.
        public Type GetType(Type reportType)
        {
            return reportType;
        }

    }
}
