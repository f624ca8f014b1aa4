// Stands in for SQL Server Compact's SqlCeEngine: Verify runs SQLite's integrity check.
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public bool Verify()
        {
            using (var connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                using (var command = new SQLiteCommand("PRAGMA integrity_check", connection))
                {
                    // True only if SQLite answers ok; SQL Server Compact checks page checksums
                    // instead.
                    return string.Equals(Convert.ToString(command.ExecuteScalar()), "ok", StringComparison.OrdinalIgnoreCase);
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
