/*
 * Keeps scheduled jobs in a SQL Server Compact table named ScheduledJob, which it reaches in two
 * ways. Updates, single-row removals and inserts go through one updatable table-direct result set
 * that Initialize opens lazily. Bulk removal, enumeration and lookup by ID use text commands
 * through SqlCeHelper. Every public method that touches the shared result set calls Initialize
 * first. Schedule fields that are DateTime.MinValue or have a null time zone are written as
 * DBNull. MakeScheduledJobInfo turns a row back into a ScheduledJobInfo when reading.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using ValteMex.Data.SQL;
using ValteMex.JobEngine.Data;
using ValteMex.JobEngine.Diagnostics;
using ValteMex.JobEngine.Throttling;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Scheduling
{
    internal class ScheduledJobDAL : IScheduledJobDAL
    {
        /// <summary>
        /// Marked volatile for the double-checked null test in Initialize. A thread that sees a
        /// non-null value also sees the column ordinals, because they are set before this field is
        /// assigned.
        /// </summary>
        private volatile SqlCeResultSet resultset = null;

        /// <summary>
        /// Guards the one-time opening of the result set and each text-command query or delete.
        /// Lock(resultset) guards Seek, Read, Insert, Update and Delete on the shared result set.
        /// </summary>
        private readonly object dalLock = new object();

        private static readonly Log log = new Log();
        /// <summary>
        /// Opens the result set at most once. The outer null check skips the lock once the set
        /// exists, and the inner check stops a second thread that waited on the lock from opening
        /// another set.
        /// </summary>
        private void Initialize()
        {
            if (resultset == null)
            {
                lock (dalLock)
                {
                    if (resultset == null)
                    {
                        using (SqlCeCommand cmd = new SqlCeCommand())
                        {
                            cmd.Connection = SqlCeHelper.OpenNewDatabaseConnection();
                            cmd.CommandText = "ScheduledJob";
                            // The Seek calls in the update and remove methods pass a single Guid
                            // key, so they rely on this index being keyed on JobID.
                            cmd.IndexName = "PK__ScheduledJob__0000000000000076";
                            cmd.CommandType = CommandType.TableDirect;
                            SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Updatable);

                            // These ordinals belong to this result set only. MakeScheduledJobInfo
                            // reads from a SELECT with a different column order and looks up its
                            // own ordinals.
                            ColumnJobID = rs.GetOrdinal("JobID");
                            ColumnNotificationAddress = rs.GetOrdinal("NotificationAddress");
                            ColumnJobDescription = rs.GetOrdinal("JobDescription");
                            ColumnFrequency = rs.GetOrdinal("Frequency");
                            ColumnLastExecuted = rs.GetOrdinal("LastExecuted");
                            ColumnNextExecution = rs.GetOrdinal("NextExecution");
                            ColumnState = rs.GetOrdinal("State");
                            ColumnRunAtTime = rs.GetOrdinal("RunAtTime");
                            ColumnCronExpression = rs.GetOrdinal("CronExpression");
                            ColumnTimeZone = rs.GetOrdinal("TimeZone");
                            ColumnStart = rs.GetOrdinal("Start");
                            ColumnEnd = rs.GetOrdinal("End");
                            // Assigned last so other threads never see a set whose ordinal
                            // properties are still zero.
                            resultset = rs;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Column positions in the table-direct result set, filled once by Initialize and read by
        /// the insert and update methods.
        /// </summary>
        private int ColumnJobID { get; set; }

        private int ColumnNotificationAddress { get; set; }

        private int ColumnJobDescription { get; set; }

        private int ColumnFrequency { get; set; }

        private int ColumnLastExecuted { get; set; }

        private int ColumnNextExecution { get; set; }

        private int ColumnState { get; set; }

        private int ColumnRunAtTime { get; set; }

        private int ColumnCronExpression { get; set; }

        private int ColumnTimeZone { get; set; }

        private int ColumnStart { get; set; }

        private int ColumnEnd { get; set; }

        public void AddScheduledJob(ScheduledJobInfo jobInfo)
        {
            if (jobInfo == null)
                throw new ArgumentNullException("jobInfo");

            Initialize();

            //Create a new SqlCeUpdatableRecord based on the structure of the result set.
            SqlCeUpdatableRecord rec = resultset.CreateRecord();
            rec.SetGuid(ColumnJobID, jobInfo.Id);
            rec.SetString(ColumnNotificationAddress, jobInfo.ScheduledJob.NotificationAddress);
            rec.SetValue(ColumnJobDescription, JobDescription.ToXml(jobInfo.ScheduledJob.Job));
            // Frequency is stored as TimeSpan ticks. One hour is stored as 36,000,000,000, and
            // MakeScheduledJobInfo turns it back with TimeSpan.FromTicks.
            rec.SetInt64(ColumnFrequency, jobInfo.ScheduledJob.Frequency.Ticks);
            // DateTime.MinValue means RunAtTime is not set, and it is stored as NULL.
            // MakeScheduledJobInfo treats a non-null RunAtTime as the first choice of schedule
            // kind.
            if (jobInfo.ScheduledJob.RunAtTime == DateTime.MinValue)
            {
                rec.SetValue(ColumnRunAtTime, DBNull.Value);
            }
            else
            {
                rec.SetDateTime(ColumnRunAtTime, jobInfo.ScheduledJob.RunAtTime);
            }
            rec.SetDateTime(ColumnLastExecuted, jobInfo.LastExecution);
            rec.SetDateTime(ColumnNextExecution, jobInfo.NextExecution);
            rec.SetValue(ColumnState, jobInfo.ScheduledJob.State);
            rec.SetValue(ColumnCronExpression, jobInfo.ScheduledJob.CronExpression);

            if (jobInfo.ScheduledJob.TimeZoneInfo == null)
            {
                rec.SetValue(ColumnTimeZone, DBNull.Value);
            }
            else
            {
                // Only the time zone Id is stored. MakeScheduledJobInfo restores it with
                // FindSystemTimeZoneById, so the Id must exist on the machine that reads the row
                // back.
                rec.SetValue(ColumnTimeZone, jobInfo.ScheduledJob.TimeZoneInfo.Id);
            }

            if (jobInfo.ScheduledJob.Start == DateTime.MinValue)
            {
                rec.SetValue(ColumnStart, DBNull.Value);
            }
            else
            {
                rec.SetValue(ColumnStart, jobInfo.ScheduledJob.Start);
            }

            if (jobInfo.ScheduledJob.End == DateTime.MinValue)
            {
                rec.SetValue(ColumnEnd, DBNull.Value);
            }
            else
            {
                rec.SetValue(ColumnEnd, jobInfo.ScheduledJob.End);
            }

            // Insert is done under the result-set lock so it cannot interleave with another
            // thread's Seek, Read and Update on the same set.
            lock (resultset)
            {
                resultset.Insert(rec);
            }
        }

        public void UpdateScheduledJobExecution(ScheduledJobInfo jobInfo)
        {
            Initialize();

            lock (resultset)
            {
                // Seek places the cursor on the first row whose JobID equals the key, and Read
                // makes that row current. The Update then changes only LastExecuted and
                // NextExecution.
                if (resultset.Seek(DbSeekOptions.FirstEqual, jobInfo.Id) && resultset.Read())
                {
                    resultset.SetValue(ColumnLastExecuted, jobInfo.LastExecution);
                    resultset.SetValue(ColumnNextExecution, jobInfo.NextExecution);
                    resultset.Update();
                }
                else
                {
                    throw new JobNotFoundException(jobInfo.Id);
                }
            }
        }

        /// <summary>
        /// Returns false when no row matches, where the update methods throw JobNotFoundException
        /// instead.
        /// </summary>
        public bool RemoveScheduledJob(Guid jobId)
        {
            Initialize();

            lock (resultset)
            {
                if (resultset.Seek(DbSeekOptions.FirstEqual, jobId) && resultset.Read())
                {
                    resultset.Delete();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes all listed jobs in one statement and returns the number of rows the database
        /// reports as deleted. An empty array returns 0 without running a query. Two IDs produce
        /// "WHERE JobID IN ('id1','id2')".
        /// </summary>
        public int RemoveScheduledJobs(Guid[] jobIds)
        {
            if (jobIds == null)
                throw new ArgumentNullException("jobIds");

            if (jobIds.Length == 0)
                return 0;

            StringBuilder sb = new StringBuilder("DELETE FROM ScheduledJob WHERE JobID IN (");

            bool first = true;
            foreach (Guid jobId in jobIds)
            {
                if (!first) sb.Append(",");
                sb.AppendFormat("'{0}'", jobId);
                first = false;
            }
            sb.Append(")");

            SqlCeCommand cmd = SqlCeHelper.GetTextCommand(sb.ToString());
            int result = 0;

            lock (dalLock)
            {
                result = SqlCeHelper.ExecuteNonQuery(cmd);
            }

            return result;
        }

        /// <summary>
        /// Replaces every stored schedule field of an existing row but leaves LastExecuted alone.
        /// NextExecution is written only when updateNextExecution is true; otherwise the stored
        /// value is kept and the nextExecution argument is ignored.
        /// </summary>
        public void UpdateScheduledJob(Guid jobId, ScheduledJob scheduledJob, DateTime nextExecution, bool updateNextExecution)
        {

            if (scheduledJob == null)
                throw new ArgumentNullException("scheduledJob");

            Initialize();

            lock (resultset)
            {
                if (resultset.Seek(DbSeekOptions.FirstEqual, jobId) && resultset.Read())
                {
                    resultset.SetValue(ColumnNotificationAddress, scheduledJob.NotificationAddress);
                    resultset.SetValue(ColumnJobDescription, JobDescription.ToXml(scheduledJob.Job));
                    resultset.SetValue(ColumnFrequency, scheduledJob.Frequency.Ticks);

                    if (scheduledJob.RunAtTime == DateTime.MinValue)
                    {
                        resultset.SetValue(ColumnRunAtTime, DBNull.Value);
                    }
                    else
                    {
                        resultset.SetValue(ColumnRunAtTime, scheduledJob.RunAtTime);
                    }

                    resultset.SetValue(ColumnState, scheduledJob.State);

                    if (updateNextExecution)
                    {
                        resultset.SetValue(ColumnNextExecution, nextExecution);
                    }

                    resultset.SetValue(ColumnCronExpression, scheduledJob.CronExpression);

                    if (scheduledJob.TimeZoneInfo == null)
                    {
                        resultset.SetValue(ColumnTimeZone, DBNull.Value);
                    }
                    else
                    {
                        resultset.SetValue(ColumnTimeZone, scheduledJob.TimeZoneInfo.Id);
                    }

                    if (scheduledJob.Start == DateTime.MinValue)
                    {
                        resultset.SetValue(ColumnStart, DBNull.Value);
                    }
                    else
                    {
                        resultset.SetValue(ColumnStart, scheduledJob.Start);
                    }

                    if (scheduledJob.End == DateTime.MinValue)
                    {
                        resultset.SetValue(ColumnEnd, DBNull.Value);
                    }
                    else
                    {
                        resultset.SetValue(ColumnEnd, scheduledJob.End);
                    }

                    resultset.Update();
                }
                else
                {
                    throw new JobNotFoundException(jobId);
                }
            }
        }

        /// <summary>
        /// Returns jobs ordered by NextExecution, earliest first. A row whose job description XML
        /// fails with SerializationException is logged and skipped, so the array can hold fewer
        /// jobs than the table. Any other exception from MakeScheduledJobInfo stops the
        /// enumeration.
        /// </summary>
        public ScheduledJobInfo[] EnumerateScheduledJobs()
        {
            string sqlText = "SELECT [JobID],[NotificationAddress],[Frequency],[RunAtTime],[LastExecuted],[NextExecution],[JobDescription],[State],[CronExpression],[TimeZone],[Start],[End] FROM ScheduledJob ORDER BY NextExecution ASC";

            SqlCeCommand cmd = SqlCeHelper.GetTextCommand(sqlText);
            var jobInfos = new List<ScheduledJobInfo>();
            lock (dalLock)
            {
                using (IDataReader reader = SqlCeHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        try
                        {
                            var jobInfo = MakeScheduledJobInfo(reader);
                            jobInfos.Add(jobInfo);
                        }
                        catch (SerializationException ex)
                        {
                            // this happens if the there is a problem deserializing the job description xml
                            // log this as a warning.
                            log.Warn("Error deserializing a previously serialized job description", ex);
                        }
                    }
                }
            }

            return jobInfos.ToArray();
        }

        public IEnumerable<ThrottleJobDescription> GetThrottleJobDescriptions()
        {
            // ToList runs the query at call time rather than when the caller iterates.
            return EnumerateScheduledJobs().Select(n => ThrottleJobDescription.FromScheduledJob(n.Id, n.ScheduledJob)).ToList();
        }

        /// <summary>
        /// Throws JobNotFoundException when no row has the ID. Unlike EnumerateScheduledJobs, it
        /// does not catch deserialization errors.
        /// </summary>
        public ScheduledJobInfo FindJobByJobId(Guid jobId)
        {
            string sqlText = "SELECT [JobID],[NotificationAddress],[Frequency],[RunAtTime],[LastExecuted],[NextExecution],[JobDescription],[State],[CronExpression],[TimeZone],[Start],[End] FROM ScheduledJob WHERE JobID=@JobID";

            SqlCeCommand cmd = SqlCeHelper.GetTextCommand(sqlText);
            cmd.Parameters.Add("@JobID", SqlDbType.UniqueIdentifier).Value = jobId;
            lock (dalLock)
            {
                using (IDataReader reader = SqlCeHelper.ExecuteReader(cmd))
                {
                    if (!reader.Read())
                    {
                        throw new JobNotFoundException(jobId);
                    }

                    return MakeScheduledJobInfo(reader);
                }
            }
        }

        /// <summary>
        /// Chooses the ScheduledJob constructor by which column is non-null. RunAtTime comes first,
        /// then CronExpression, and Frequency is used otherwise. For example, a row with NULL
        /// RunAtTime and a cron expression set gets the cron constructor, and its Frequency value
        /// is not read.
        /// </summary>
        private static ScheduledJobInfo MakeScheduledJobInfo(IDataReader reader)
        {
            var jobDescription = JobDescription.FromXml(DatabaseFunctions.GetString(reader, "JobDescription"));

            var columnRunAtTime = reader.GetOrdinal("RunAtTime");
            var columnCronExpression = reader.GetOrdinal("CronExpression");
            var columnTimeZone = reader.GetOrdinal("TimeZone");
            var columnStart = reader.GetOrdinal("Start");
            var columnEnd = reader.GetOrdinal("End");

            ScheduledJob scheduledJob;
            if (!reader.IsDBNull(columnRunAtTime))
            {
                scheduledJob = new ScheduledJob(jobDescription,
                    DatabaseFunctions.GetDateTime(reader, columnRunAtTime),
                    DatabaseFunctions.GetString(reader, "NotificationAddress"),
                    DatabaseFunctions.GetString(reader, "State"));
            }
            else if (!reader.IsDBNull(columnCronExpression))
            {
                scheduledJob = new ScheduledJob(jobDescription,
                    DatabaseFunctions.GetString(reader, columnCronExpression),
                    DatabaseFunctions.GetString(reader, "NotificationAddress"),
                    DatabaseFunctions.GetString(reader, "State"));
            }
            else
            {
                scheduledJob = new ScheduledJob(jobDescription,
                    TimeSpan.FromTicks(DatabaseFunctions.GetLong(reader, "Frequency")),
                    DatabaseFunctions.GetString(reader, "NotificationAddress"),
                    DatabaseFunctions.GetString(reader, "State"));
            }

            // A NULL TimeZone leaves TimeZoneInfo as ScheduledJob sets it. An Id unknown on this
            // machine makes FindSystemTimeZoneById throw TimeZoneNotFoundException, which
            // EnumerateScheduledJobs does not catch.
            if (!reader.IsDBNull(columnTimeZone))
            {
                scheduledJob.TimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(DatabaseFunctions.GetString(reader, columnTimeZone));
            }

            scheduledJob.Start = DatabaseFunctions.GetDateTime(reader, columnStart);
            scheduledJob.End = DatabaseFunctions.GetDateTime(reader, columnEnd);

            var ret = new ScheduledJobInfo(
                DatabaseFunctions.GetGuid(reader, "JobID"),
                scheduledJob,
                DatabaseFunctions.GetDateTime(reader, "LastExecuted"),
                DatabaseFunctions.GetDateTime(reader, "NextExecution"),
                0);

            return ret;
        }
    }
}
