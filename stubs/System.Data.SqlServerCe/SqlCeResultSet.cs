// Stands in for SQL Server Compact's SqlCeResultSet: an updatable cursor over one table. Seek
// finds the row by the named index (or the primary key), and updates and deletes act on that row.
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeResultSet : IDisposable
    {
        private readonly SQLiteConnection connection;
        private readonly string table;
        private readonly List<string> columns = new List<string>();
        private readonly List<string> keyColumns = new List<string>();
        private readonly Dictionary<int, object> changes = new Dictionary<int, object>();
        private object[] soughtRow;
        private object[] currentRow;
        private long currentRowId;
        private long soughtRowId;

        internal SqlCeResultSet(SqlCeConnection connection, string table, string indexName)
        {
            this.connection = connection.Connection;
            this.table = table;

            lock (this.connection)
            {
                var primaryKey = new SortedDictionary<int, string>();
                using (var command = new SQLiteCommand(string.Format("PRAGMA table_info([{0}])", table), this.connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string name = Convert.ToString(reader["name"]);
                        columns.Add(name);
                        int pk = Convert.ToInt32(reader["pk"]);
                        if (pk > 0)
                            primaryKey.Add(pk, name);
                    }
                }
                // A missing table raises InvalidOperationException here, where SQL Server Compact
                // throws SqlCeException.
                if (columns.Count == 0)
                    throw new InvalidOperationException(string.Format("Table {0} does not exist.", table));

                if (!string.IsNullOrEmpty(indexName))
                {
                    using (var command = new SQLiteCommand(string.Format("PRAGMA index_info([{0}])", indexName), this.connection))
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            keyColumns.Add(Convert.ToString(reader["name"]));
                    }
                }
                if (keyColumns.Count == 0)
                    keyColumns.AddRange(primaryKey.Values);
            }
        }

        public int GetOrdinal(string name)
        {
            int ordinal = columns.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (ordinal < 0) throw new IndexOutOfRangeException(name);
            return ordinal;
        }

        public SqlCeUpdatableRecord CreateRecord()
        {
            return new SqlCeUpdatableRecord(columns);
        }

        public void Insert(SqlCeUpdatableRecord record)
        {
            var ordinals = record.Values.Keys.ToList();
            string sql = string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})", table,
                string.Join(",", ordinals.Select(n => "[" + columns[n] + "]")),
                string.Join(",", ordinals.Select(n => "@p" + n)));
            lock (connection)
            {
                using (var command = new SQLiteCommand(sql, connection))
                {
                    foreach (int ordinal in ordinals)
                        command.Parameters.AddWithValue("@p" + ordinal, SqlCeCommand.ToDbValue(record.Values[ordinal]));
                    command.ExecuteNonQuery();
                }
            }
        }

        public bool Seek(DbSeekOptions options, params object[] keys)
        {
            string where = string.Join(" AND ", keyColumns.Take(keys.Length).Select((n, i) => "[" + n + "] = @k" + i));
            return Load("WHERE " + where + " LIMIT 1", keys, out soughtRow, out soughtRowId);
        }

        /// <summary>
        /// Moves to the row found by the last Seek.
        /// </summary>
        public bool Read()
        {
            // Gives only the row found by Seek, once; a second Read returns false, where SQL
            // Server Compact's Read goes on to the following rows in index order.
            if (soughtRow == null)
                return false;
            currentRow = soughtRow;
            currentRowId = soughtRowId;
            soughtRow = null;
            changes.Clear();
            return true;
        }

        /// <summary>
        /// Moves to the last row in index order.
        /// </summary>
        public bool ReadLast()
        {
            changes.Clear();
            string order = string.Join(",", keyColumns.Select(n => "[" + n + "] DESC"));
            return Load("ORDER BY " + (order.Length > 0 ? order : "rowid DESC") + " LIMIT 1", new object[0], out currentRow, out currentRowId);
        }

        public int GetInt32(int ordinal)
        {
            // Convert.ToInt32 turns any convertible value, such as a long or a numeric string,
            // into an int, where SQL Server Compact throws InvalidCastException unless the column
            // is an int.
            return Convert.ToInt32(CurrentRow[ordinal]);
        }

        public void SetValue(int ordinal, object value)
        {
            if (CurrentRow == null) throw new InvalidOperationException("No current row.");
            changes[ordinal] = value;
        }

        public void Update()
        {
            if (changes.Count == 0)
                return;
            string sql = string.Format("UPDATE [{0}] SET {1} WHERE rowid = @rowid", table,
                string.Join(",", changes.Keys.Select(n => "[" + columns[n] + "] = @p" + n)));
            lock (connection)
            {
                using (var command = new SQLiteCommand(sql, connection))
                {
                    foreach (var change in changes)
                    {
                        command.Parameters.AddWithValue("@p" + change.Key, SqlCeCommand.ToDbValue(change.Value));
                        CurrentRow[change.Key] = change.Value;
                    }
                    command.Parameters.AddWithValue("@rowid", currentRowId);
                    command.ExecuteNonQuery();
                }
            }
            changes.Clear();
        }

        public void Delete()
        {
            if (CurrentRow == null) throw new InvalidOperationException("No current row.");
            lock (connection)
            {
                using (var command = new SQLiteCommand(string.Format("DELETE FROM [{0}] WHERE rowid = @rowid", table), connection))
                {
                    command.Parameters.AddWithValue("@rowid", currentRowId);
                    command.ExecuteNonQuery();
                }
            }
            currentRow = null;
            changes.Clear();
        }

        private object[] CurrentRow
        {
            get { return currentRow; }
        }

        private bool Load(string clause, object[] keys, out object[] row, out long rowId)
        {
            string sql = string.Format("SELECT rowid, {0} FROM [{1}] {2}", string.Join(",", columns.Select(n => "[" + n + "]")), table, clause);
            lock (connection)
            {
                using (var command = new SQLiteCommand(sql, connection))
                {
                    for (int i = 0; i < keys.Length; i++)
                        command.Parameters.AddWithValue("@k" + i, SqlCeCommand.ToDbValue(keys[i]));
                    using (var reader = command.ExecuteReader())
                    {
                        if (!reader.Read())
                        {
                            row = null;
                            rowId = 0;
                            return false;
                        }
                        rowId = Convert.ToInt64(reader.GetValue(0));
                        row = new object[columns.Count];
                        for (int i = 0; i < columns.Count; i++)
                            row[i] = reader.GetValue(i + 1);
                        return true;
                    }
                }
            }
        }

        public void Dispose()
        {
            currentRow = null;
            soughtRow = null;
        }
    }
}
