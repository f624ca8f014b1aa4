// Stands in for SQL Server Compact's SqlCeDataAdapter: fills a DataSet through SQLite.
using System.Data;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataAdapter : IDisposable
    {
        private readonly SqlCeCommand command;

        public SqlCeDataAdapter(SqlCeCommand command)
        {
            this.command = command;
        }

        public int Fill(DataSet dataSet)
        {
            lock (command.Connection.Connection)
            {
                using (SQLiteCommand sqliteCommand = command.CreateCommand())
                using (var adapter = new SQLiteDataAdapter(sqliteCommand))
                {
                    return adapter.Fill(dataSet);
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
