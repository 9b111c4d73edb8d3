/*
 * Runs a page-based import wizard inside a navigation window. The constructor builds one
 * WizardParameters object for the chosen import target and hands it to the start page. Each page
 * passes that same object on to the next page, so the source type, file path, delimiter and
 * worksheet name chosen on earlier pages are still there for later ones.
 */
namespace EasyFirma.Import
{
    public partial class ImportWizard
    {
        /// <summary>
        /// This is the only parameters object for one wizard run, and every page holds a reference
        /// to it rather than a copy.
        /// </summary>
        WizardParameters parameters;

        public ImportWizard(WizardImportTarget importTarget)
        {
            this.InitializeComponent();
            parameters = new WizardParameters(importTarget);
            var startPage = new StartPage(parameters);
            this.Navigate(startPage);
        }
    }

    public class WizardParameters
    {
        public WizardParameters(WizardImportTarget pImportType, WizardImportSource pImportSource)
        {
            ImportType = pImportType;
            ImportSource = pImportSource;
        }

        public WizardParameters(WizardImportTarget pImportType)
        {
            ImportType = pImportType;
        }



        /// <summary>
        /// This is set once by the constructor, while the other properties are filled in by the
        /// pages as the user moves forward.
        /// </summary>
        public WizardImportTarget ImportType { get; set; }
        public WizardImportSource ImportSource { get; set; }
        public string FilePath { get; set; }
        public string Delimiter { get; set; }
        public string ExcelTabName { get; set; }      

    }

    public class WizardReturnEventArgs 
    {
        public WizardResult Result;

        public WizardReturnEventArgs(WizardResult wizardResult)
        {
            Result = wizardResult;
        }
    }

}
