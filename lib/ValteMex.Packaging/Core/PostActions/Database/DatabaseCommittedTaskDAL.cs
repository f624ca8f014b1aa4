/*
 * Reads and writes the record of database tasks whose scripts have run, one row per task ID. Each
 * method takes a connection from the factory and disposes it at the end. Commands run on it
 * without Open being called here, so the factory must return an open connection. GetCommittedTasks
 * returns all rows, Commit replaces the row of a task, and Remove deletes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ValteMex.Packaging.Core.PostActions.Database
{
    /// <summary>
    /// The database post actions done so far, in table Packaging_DatabaseCommittedTask.
    /// </summary>
    public class DatabaseCommittedTaskDAL
    {
        private readonly Func<SqlConnection> connectionFactory;

        public DatabaseCommittedTaskDAL(Func<SqlConnection> connectionFactory)
        {
            this.connectionFactory = connectionFactory;
        }

        public List<DatabaseTask> GetCommittedTasks()
        {
            var tasks = new List<DatabaseTask>();
            using (SqlConnection connection = connectionFactory())
            using (var command = new SqlCommand("SELECT [ID], [PackageID], [Order], [BeforeActionSqlScript], [UninstallActionSqlScript] FROM [dbo].[Packaging_DatabaseCommittedTask]", connection))
            using (IDataReader reader = command.ExecuteReader())
            {
                // GetString throws on a NULL column, so the script columns must hold text, if only
                // an empty string.
                while (reader.Read())
                {
                    tasks.Add(new DatabaseTask
                    {
                        Id = reader.GetGuid(0),
                        PackageId = reader.GetString(1),
                        Order = reader.GetInt32(2),
                        BeforeActionSqlScript = reader.GetString(3),
                        UninstallActionSqlScript = reader.GetString(4)
                    });
                }
            }
            return tasks;
        }

        public void Commit(DatabaseTask task)
        {
            // DELETE followed by INSERT in one batch makes Commit an upsert by ID: committing a
            // task whose script changed leaves one row holding the new script.
            using (SqlConnection connection = connectionFactory())
            using (var command = new SqlCommand(@"DELETE FROM [dbo].[Packaging_DatabaseCommittedTask] WHERE [ID] = @ID
INSERT INTO [dbo].[Packaging_DatabaseCommittedTask] ([ID], [PackageID], [Order], [BeforeActionSqlScript], [UninstallActionSqlScript])
VALUES (@ID, @PackageID, @Order, @BeforeActionSqlScript, @UninstallActionSqlScript)", connection))
            {
                command.Parameters.AddWithValue("@ID", task.Id);
                command.Parameters.AddWithValue("@PackageID", task.PackageId);
                command.Parameters.AddWithValue("@Order", task.Order);
                command.Parameters.AddWithValue("@BeforeActionSqlScript", task.BeforeActionSqlScript);
                command.Parameters.AddWithValue("@UninstallActionSqlScript", task.UninstallActionSqlScript);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removing an ID that has no row changes nothing.
        /// </summary>
        public void Remove(Guid id)
        {
            using (SqlConnection connection = connectionFactory())
            using (var command = new SqlCommand("DELETE FROM [dbo].[Packaging_DatabaseCommittedTask] WHERE [ID] = @ID", connection))
            {
                command.Parameters.AddWithValue("@ID", id);
                command.ExecuteNonQuery();
            }
        }
    }
}
