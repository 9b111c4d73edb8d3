/*
 * Implemented by a report that loads its own data source. ReportHelper calls LoadDataSource before
 * a report is shown or exported, and ReportService after it has made the default report.
 */
namespace EasyFirma.Reports
{
    public interface IReport
    {
        void LoadDataSource();
    }
}
