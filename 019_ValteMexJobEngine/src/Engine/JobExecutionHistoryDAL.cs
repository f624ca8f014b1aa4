using System;
using System.Data;
using System.Data.SqlServerCe;
using ValteMex.JobEngine.Data;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Engine
{
    /// <summary>
    /// Provides functionality for manipulating with a table of completed or canceled jobs.
    /// </summary>
    internal sealed class JobExecutionHistoryDAL : IJobExecutionHistoryDAL
    {
        #region Member variables
        private readonly static Log log = new Log();
        #endregion

        #region Public methods
        /// <summary>
        /// Inserts a completed or canceled job into a table with completed or canceled jobs.
        /// </summary>
        /// <param name="executionId">An ID of a job to insert.</param>
        /// <param name="status">A status of a job to insert.</param>
        /// <param name="completeTime">An UTC time of a job completion date.</param>
        public void AddJob(Guid executionId, JobState status, DateTime completeTime)
        {
			const string commandText =
				"INSERT INTO JobExecutionHistory (JobID,Status,CompleteTime) VALUES(@JobID,@Status,@CompleteTime)";

            using (SqlCeCommand cmd = SqlCeHelper.GetTextCommand(commandText))
            {
                cmd.Parameters.Add("@JobID", SqlDbType.UniqueIdentifier).Value = executionId;
                // The enum value is stored as a TinyInt, so JobState values must stay within the
                // byte range of 0 to 255.
                cmd.Parameters.Add("@Status", SqlDbType.TinyInt).Value = status;
                // Times are always stored in UTC; a value with an unspecified kind is treated as
                // local time by ToUniversalTime.
                cmd.Parameters.Add("@CompleteTime", SqlDbType.DateTime).Value = completeTime.ToUniversalTime();

                SqlCeHelper.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Deletes jobs executed before the threshold.
        /// </summary>
        /// <param name="threshold">The threshold date.</param>
        public void DeleteJobs(DateTime threshold)
        {
			const string commandText = "DELETE FROM JobExecutionHistory WHERE (CompleteTime < @CompleteTime)";

            using (SqlCeCommand cmd = SqlCeHelper.GetTextCommand(commandText))
            {
                // The threshold is converted the same way as in AddJob so that comparisons are
                // made against UTC values.
                cmd.Parameters.Add("@CompleteTime", SqlDbType.DateTime).Value = threshold.ToUniversalTime();
                int numDeleted = SqlCeHelper.ExecuteNonQuery(cmd);

                if (log.IsDebugEnabled)
                    log.DebugFormat("Deleted {0} executed jobs older than {1}", numDeleted, threshold);
            }
        }
        #endregion
    }
}
