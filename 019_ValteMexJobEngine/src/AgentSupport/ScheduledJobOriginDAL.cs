using System;
using System.Data;
using System.Data.SQLite;
using ValteMex.Data.SQL;
using ValteMex.JobEngine.Data;
using ValteMex.Logging;
using ValteMex.Serialization;

namespace ValteMex.JobEngine.AgentSupport
{
    /// <summary>
    /// Keeps track of jobs that originate in Orion, but whose workers may be executing on agent nodes. 
    /// We need to be able to relay status updates, outputs, and completion/failure 
    /// messages from agents back to Orion's job engine. 
    /// All of the traffic between engines should be done through the router, so we can ignore that here.
    /// This will only have entries in it for external jobs initiated by Orion, not agents.
    /// </summary>
    public sealed class ScheduledJobOriginDAL : IScheduledJobOriginDAL, IDisposable
    {
        private static readonly Log log = new Log();

        private SQLiteDataReader resultSetScheduleJobOrigin;

        /// <summary>
        /// Returns the index of the JobID column.
        /// </summary>
        /// <returns>the index of the JobID column</returns>
        private int ColumnJobID { get; set; }
        /// <summary>
        /// Returns the index of the OriginAddress column.
        /// </summary>
        /// <returns>the index of the OriginAddress column</returns>

        private int ColumnOriginAddress { get; set; }

        public ScheduledJobOriginDAL()
        {
            Intialize();
        }

        private void Intialize()
        {
            //Open a shared connection
            using (SQLiteCommand cmd = new SQLiteCommand())
            {
                cmd.Connection = SQLiteHelper.OpenNewDatabaseConnection();

                cmd.CommandText = "SELECT * FROM ScheduledJobOrigin";

                // This reader stays open for the object's lifetime to hold the shared connection.
                // It also serves as the lock object, so it must be non-null before any register or
                // remove call.
                resultSetScheduleJobOrigin = cmd.ExecuteReader();

                // Obtain Ordinal for columns
                ColumnJobID = resultSetScheduleJobOrigin.GetOrdinal("JobID");
                ColumnOriginAddress = resultSetScheduleJobOrigin.GetOrdinal("OriginAddress");
            }

            // logging database values that may get behind and mask other issues
            using (var cmd = SQLiteHelper.GetTextCommand("SELECT COUNT([ScheduledJobOrigin].[JobID]) FROM [ScheduledJobOrigin]"))
            {
                object result = SQLiteHelper.ExecuteScalar(cmd);
                log.InfoFormat("ScheduledJobOrigin count: {0}", result);
            }
        }

        public void RegisterJobOrigin(Guid jobId, string originAddress)
        {
            // Null and empty addresses are both rejected, and both raise ArgumentNullException.
            if (string.IsNullOrEmpty(originAddress)) throw new ArgumentNullException(nameof(originAddress));

            // Inserts and deletes are serialized on the reader object. Reads in GetJobOrigin take
            // no lock.
            lock (resultSetScheduleJobOrigin)
            {
                using (var cmd = SQLiteHelper.GetTextCommand(@"INSERT INTO ScheduledJobOrigin (JobID, OriginAddress) VALUES (@JobID, @OriginAddress)"))
                {
                    cmd.Parameters.AddWithValue("@JobID", jobId);
                    cmd.Parameters.AddWithValue("@OriginAddress", originAddress);
                    // Registering the same job twice runs a second insert, and whether that fails
                    // depends on the table's key constraints.
                    SQLiteHelper.ExecuteNonQuery(cmd);
                }
            }
        }

        public string GetJobOrigin(Guid jobId)
        {
            var command = @"SELECT OriginAddress FROM ScheduledJobOrigin
                                   WHERE JobID = @JobID";

            // This command is not wrapped in using; only the reader is disposed.
            SQLiteCommand cmd = SQLiteHelper.GetTextCommand(command);
            cmd.Parameters.Add("@JobID", DbType.Guid).Value = jobId;

            using (IDataReader reader = SQLiteHelper.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    return reader.GetString("OriginAddress");
                }
            }
            // Null means no origin was recorded, so the job was not started externally.
            return null;
        }

        public void RemoveJobOrigin(Guid jobId)
        {
            lock (resultSetScheduleJobOrigin)
            {
                using (var cmd = SQLiteHelper.GetTextCommand(@"DELETE FROM ScheduledJobOrigin WHERE JobID = @JobID"))
                {
                    cmd.Parameters.AddWithValue("@JobID", jobId);
                    var result = SQLiteHelper.ExecuteNonQuery(cmd);

                    // A missing row is logged but not thrown, so removal is idempotent for
                    // callers.
                    if (result == 0)
                    {
                        log.ErrorFormat("Job with jobId {0} was not found during removing job origin", jobId);
                    }
                }
            }
        }

        /// <summary>
        /// Each ID is deleted in its own statement with no transaction, so a failure partway leaves
        /// earlier removals applied.
        /// </summary>
        public void RemoveJobsOrigin(Guid[] jobIds)
        {
            foreach (var jobId in jobIds)
            {
                RemoveJobOrigin(jobId);
            }
        }

        public void Dispose()
        {
            // Disposing the reader is the only cleanup this class performs.
            resultSetScheduleJobOrigin?.Dispose();
        }
    }
}
