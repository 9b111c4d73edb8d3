/*
 * Implemented by a report that fills itself from the settings (company data, logo) and, when one is
 * given, the document it prints. ReportHelper and WiederholungDal hand these over before a report
 * is shown or exported.
 */
using EasyFirma.Dal;

namespace EasyFirma.Reports
{
    public interface IReportSetData
    {
        void SetData(Einstellung einstellung);

        void SetData(Einstellung einstellung, Dokument dokument);
    }
}
