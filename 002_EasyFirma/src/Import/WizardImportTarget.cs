/*
 * What a CSV file is read into or written from: customers and products for the import wizard
 * (ImportWizard), the bookings of the BMD export (ExportBmdWindow through Helpers.CsvExporter).
 */
namespace EasyFirma.Import
{
    public enum WizardImportTarget
    {
        Kunden,
        Produkte,
        BMDExport
    }
}
