/*
 * Writes, bulk-inserts and purges rows of the ScheduledJobJournal table through SqlCeHelper.
 * Single entries go through a parameterised INSERT, and batches go through an updatable result
 * set. Both write the action as a byte-sized value.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using ValteMex.JobEngine.Data;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Scheduling
{
    internal class ScheduledJobJournalDal : IScheduledJobJournalDal
    {
        #region Implementation of IScheduledJobJournalDal

        /// <summary>
        /// ExecuteNonQuery runs the insert on the shared connection and disposes the command
        /// afterwards.
        /// </summary>
        public void AddJournalEntry(Guid jobId, DateTime timestamp, JournalAction action, string userName)
        {
            const string sql = "INSERT INTO ScheduledJobJournal" +
                               "(JobID,TimeStamp,UserName,Action) " +
                               "VALUES(@JobID,@TimeStamp,@UserName,@Action)";

            var cmd = SqlCeHelper.GetTextCommand(sql);
            cmd.Parameters.Add("@JobID", SqlDbType.UniqueIdentifier).Value = jobId;
            cmd.Parameters.Add("@TimeStamp", SqlDbType.DateTime).Value = timestamp;
            cmd.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = userName;
            cmd.Parameters.Add("@Action", SqlDbType.TinyInt).Value = action;

            SqlCeHelper.ExecuteNonQuery(cmd);
        }

        public void AddJournalEntries(Guid[] jobIds, DateTime timestamp, JournalAction action, string userName)
        {
            if (jobIds == null) throw new ArgumentNullException("jobIds");
            // An empty array returns before any database work.
            if (jobIds.Length == 0)return;

            const string sql = "Select JobID,TimeStamp,Action,UserName FROM ScheduledJobJournal";

            // One updatable result set over the whole table takes every record, instead of running
            // one INSERT command per id.
            using (var cmd = SqlCeHelper.GetTextCommand(sql))
            using (var rs = SqlCeHelper.ExecuteResultSet(cmd, ResultSetOptions.Updatable))
            {
                foreach (var jobId in jobIds)
                {
                    var record = rs.CreateRecord();
                    record["JobID"] = jobId;
                    record["TimeStamp"] = timestamp;
                    record["UserName"] = userName;
                    // The cast stores the same tinyint form that AddJournalEntry sends as its
                    // parameter.
                    record["Action"] = (byte) action;

                    rs.Insert(record);
                }
            }
        }

        public void DeleteJournalEntries(DateTime threshold)
        {
            const string sql = "DELETE FROM ScheduledJobJournal WHERE (TimeStamp < @Threshold)";

            var cmd = SqlCeHelper.GetTextCommand(sql);
            // The threshold is converted to universal time first; at UTC+2, a local 10:00 compares
            // as 08:00. Rows exactly at the threshold are kept.
            cmd.Parameters.Add("@Threshold", SqlDbType.DateTime).Value = threshold.ToUniversalTime();

            SqlCeHelper.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Builds an empty in-memory table with the journal's four columns; Action is typed Int32
        /// here.
        /// </summary>
        private DataTable MakeScheduledJobJournalTable()
        {
            DataTable table = new DataTable("ScheduledJobJournal");
            DataColumn column;

            // jobId
            column = new DataColumn();
            column.DataType = Type.GetType("System.Guid");
            column.ColumnName = "JobID";
            table.Columns.Add(column);

            // Date/Time
            column = new DataColumn();
            column.DataType = Type.GetType("System.DateTime");
            column.ColumnName = "TimeStamp";
            table.Columns.Add(column);

            // Action
            column = new DataColumn();
            column.DataType = Type.GetType("System.Int32");
            column.ColumnName = "Action";
            table.Columns.Add(column);

            // UserName
            column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = "UserName";
            table.Columns.Add(column);

            return table;
        }
        #endregion
    }
}
