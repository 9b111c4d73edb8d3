/*
 * Reads an Excel workbook through the Office data provider (Microsoft.ACE.OLEDB.12.0, the download
 * that StartPage links to; OLE DB is there on Windows only). GetSchema lists the worksheets: one
 * row per sheet with its name in TABLE_NAME ("Kunden$"). ReadTable returns all rows of one sheet
 * through OleDbDataAccess, with the first row as column names.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace EasyFirma.Import.Providers
{
    public class ExcelObject
    {
        private readonly string connectionString;

        public ExcelObject(string pFilePath)
        {
            // .xls is the binary format of Excel 97-2003, .xlsx the XML format of later versions.
            var format = string.Equals(Path.GetExtension(pFilePath), ".xls", StringComparison.OrdinalIgnoreCase)
                             ? "Excel 8.0"
                             : "Excel 12.0 Xml";
            var builder = new OleDbConnectionStringBuilder { Provider = "Microsoft.ACE.OLEDB.12.0", DataSource = pFilePath };
            builder["Extended Properties"] = format + ";HDR=YES;IMEX=1";
            connectionString = builder.ConnectionString;
        }

        public DataTable GetSchema()
        {
            using (var connection = new OleDbConnection(connectionString))
            {
                connection.Open();
                return connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            }
        }

        public DataTable ReadTable(string pTableName)
        {
            var access = new OleDbDataAccess(connectionString);
            access.OpenConnection();
            try
            {
                return access.GetDataTable("SELECT * FROM [" + pTableName + "]");
            }
            finally
            {
                access.CloseConnection();
            }
        }
    }
}
