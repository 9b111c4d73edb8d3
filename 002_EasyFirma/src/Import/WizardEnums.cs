/*
 * The choices of the import wizard: what it fills (WizardImportTarget; BMDExport names the
 * journal's BMD export for Helpers.CsvExporter, ExportBmdWindow), where the rows come from
 * (WizardImportSource: StartPage's first choice is a delimited text file, the second an Excel
 * workbook) and how a run ended (WizardResult, carried by WizardReturnEventArgs).
 */
namespace EasyFirma.Import
{
    public enum WizardImportTarget
    {
        Kunden,
        Produkte,
        BMDExport
    }

    public enum WizardImportSource
    {
        Csv,
        Excel
    }

    public enum WizardResult
    {
        Finished,
        Canceled
    }
}
