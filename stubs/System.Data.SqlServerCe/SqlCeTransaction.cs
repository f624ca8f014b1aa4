// Stands in for SQL Server Compact's SqlCeTransaction: an SQLite transaction.
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeTransaction : IDisposable
    {
        internal SqlCeTransaction(SQLiteTransaction transaction)
        {
            Transaction = transaction;
        }

        internal SQLiteTransaction Transaction { get; private set; }

        public void Dispose()
        {
            Transaction.Dispose();
        }
    }
}
