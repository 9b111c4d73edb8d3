/*
 * Carries one progress report from the import worker to the UI: rows done, total rows and the
 * message text. A TotalRows of 0 marks a message without a percentage.
 */
namespace EasyFirma.Import
{
    internal class ImportState
    {
        public ImportState(int pInsertedRows, int pTotalRows, string pMessage)
        {
            this.InsertedRows = pInsertedRows;
            this.TotalRows = pTotalRows;
            this.Message = pMessage;
        }

        public int InsertedRows { get; set; }

        public int TotalRows { get; set; }

        public string Message { get; set; }
    }
}
