/*
 * Runs SQL scripts against SQL Server. Create wraps a connection factory, and each ExecuteSQL call
 * takes one connection from it. The script is split into batches at lines holding only GO, and the
 * batches run in order. An error stops the remaining batches, while earlier ones stay done.
 */
using System;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using ValteMex.Packaging.Contract.PostActions.Database;

namespace ValteMex.Packaging.Core.PostActions.Database
{
    /// <summary>
    /// Runs a script on a new connection, batch by batch (batches end at GO lines).
    /// </summary>
    public class SqlDatabaseExecutor : IDatabaseExecutor
    {
        /// <summary>
        /// Multiline makes ^ and $ match at each line, so GO inside other text, such as GOTO or "--
        /// GO here", does not split the script.
        /// </summary>
        private static readonly Regex batchSeparator = new Regex(@"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private readonly Func<SqlConnection> connectionFactory;

        private SqlDatabaseExecutor(Func<SqlConnection> connectionFactory)
        {
            this.connectionFactory = connectionFactory;
        }

        public static IDatabaseExecutor Create(Func<SqlConnection> connectionFactory)
        {
            return new SqlDatabaseExecutor(connectionFactory);
        }

        public void ExecuteSQL(string text)
        {
            using (SqlConnection connection = connectionFactory())
            {
                foreach (string batch in batchSeparator.Split(text))
                {
                    // Splitting yields empty pieces around leading, trailing or adjacent GO lines;
                    // sending them would be pointless.
                    if (string.IsNullOrWhiteSpace(batch))
                    {
                        continue;
                    }

                    using (var command = new SqlCommand(batch, connection))
                    {
                        // Zero removes the time limit, so long batches are not cut off.
                        command.CommandTimeout = 0;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
