// Stands in for SQL Server Compact's SqlCeConnection: an open SQLite connection to the same data source.
using System.Data;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : IDisposable
    {
        public SqlCeConnection(string connectionString)
        {
            Connection = new SQLiteConnection(connectionString);
        }

        internal SQLiteConnection Connection { get; private set; }

        public ConnectionState State
        {
            get { return Connection.State; }
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
