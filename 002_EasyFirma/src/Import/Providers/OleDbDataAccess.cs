/*
 * Wraps one OLE DB connection for reading data sources. The constructor only stores the connection
 * string. OpenConnection creates and opens the shared Conn. GetDataSet, GetDataTable and
 * ExecuteNonQuery then run text queries against Conn, and CloseConnection closes and disposes it.
 * OpenConnection must be called before any query, because Conn is null until then. Every failure
 * is rethrown as a new Exception that carries only the original message.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace EasyFirma.Import.Providers 
{
    /// <summary>
    /// Konstrukt zum Importieren von Excel Datenquellen.
    /// </summary>
    public class OleDbDataAccess
    {
       /// <summary>
       /// The Connection String
       /// </summary>
       string ConnectionString;

       /// <summary>
       /// This stays null until OpenConnection runs, and each call to OpenConnection replaces it
       /// with a new connection.
       /// </summary>
       private OleDbConnection Conn;

       /// <summary>
       /// Initializes a new instance of the <see cref="OleDbDataAccess" /> class.
       /// </summary>
       /// <param name="connectionString">Connection String</param>
       public OleDbDataAccess(string connectionString)
       {
          ConnectionString = connectionString;
       }

       /// <summary>
       /// Permit to obtain the data rows within a DataSet object.
       /// </summary>
       /// <returns>DataSet that contains the query as a result.</returns>
       /// <param name="Query">The query that will be executed.</param>
       public DataSet GetDataSet(string Query)
       {
          DataSet ds = new DataSet();

          try
          {
              // The adapter uses Conn exactly as it is. Fill opens and closes a closed connection
              // by itself, but a null Conn makes the call fail.
              OleDbDataAdapter da = new OleDbDataAdapter(Query, Conn);
              da.Fill(ds);
          }
          catch (Exception ex)
          {
             throw new Exception(ex.Message);
          }

          return ds;
       }


       /// <summary>
       /// Gets System.Data.DataTable from Query.
       /// </summary>
       /// <returns>System.Data.DataTable that contains the query as a result</returns>
       /// <param name="Query">Query.</param>
       public DataTable GetDataTable(string Query)
       {
          try
          {
             DataSet ds = this.GetDataSet(Query);
             // Only the first result table is returned. If the query yields no result set,
             // Tables[0] throws, and that error is rethrown in the catch below.
             return ds.Tables[0];
          }
          catch (Exception ex)
          {
             throw new Exception(ex.Message);
          }
       }

       /// <summary>
       /// Executes a No Query Command and returns the affected rows.
       /// </summary>
       /// <param name='Query'>
       /// Query.
       /// </param>
       public int ExecuteNonQuery(string Query)
       {
          int AffectedRows = 0;
          try
          {
              OleDbCommand cmd = new OleDbCommand(Query, Conn);
              // Unlike Fill, this call needs Conn to be open already. It returns the row count
              // reported by the provider.
              AffectedRows = cmd.ExecuteNonQuery();
          }
          catch (Exception ex)
          {
             throw new Exception(ex.Message);
          }

          return AffectedRows;
       }

       /// <summary>
       /// Opens the connection.. 
       /// </summary>
       public void OpenConnection()
       {
          Conn = new OleDbConnection(ConnectionString);

           try
           {
               Conn.Open();
           }
           catch (Exception ex)
           {
               throw new Exception(ex.Message);
           }
       }

       /// <summary>
       /// Closes the connection. 
       /// </summary>
       public void CloseConnection()
       {
           // With the null check, CloseConnection can be called before OpenConnection and then
           // does nothing. An open connection is closed before it is disposed.
           if(Conn != null)
            {
                if(Conn.State != ConnectionState.Closed)
                {
               Conn.Close();
                }
            Conn.Dispose();
           }
       }
    }
}
