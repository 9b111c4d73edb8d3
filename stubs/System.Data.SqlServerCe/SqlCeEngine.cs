/*
 * STAND-IN for the SQL Server Compact 4.0 engine class (System.Data.SqlServerCe), which no registry
 * serves. It holds only what the program calls: an engine made from a connection string, Upgrade
 * and Dispose. The engine itself is not rebuilt, so Upgrade cannot convert a database file of an
 * older format; it says so with a NotSupportedException, which DbHelpers.UpdateDB reports as a
 * failed upgrade. On a machine with SQL Server Compact 4.0 the real assembly takes its place.
 */
using System;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string _connectionString;

        public SqlCeEngine(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Would convert the database of the engine's connection string to the 4.0 format at the
        /// destination.
        /// </summary>
        public void Upgrade(string destConnectionString)
        {
            throw new NotSupportedException(string.Format(
                "SQL Server Compact is not available (stand-in): the database \"{0}\" cannot be upgraded to \"{1}\".",
                _connectionString, destConnectionString));
        }

        public void Dispose()
        {
        }
    }
}
