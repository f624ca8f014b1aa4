/*
 * Stores and reads scheduled-job result records in the JobResults table through SqlCeHelper. Each
 * row ties a job id to a result file, its kind, an optional password and a creation time. The
 * service adds a row after saving a file, reads rows back as typed result objects, and removes
 * rows by age, getting their files back to delete. All database calls of one instance run under
 * one lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using ValteMex.JobEngine.Data;
using ValteMex.NTM.JobSchedulingService.Contract;
using ValteMex.NTM.JobSchedulingService.Contract.Enums;

namespace ValteMex.NTM.JobSchedulingService
{
    /// <summary>
    /// The results of the scheduled jobs, kept in the JobResults table of the job engine's store:
    /// one row per result file, with the kind of result the job's client asked for.
    /// </summary>
    internal class JobResultsDAL
    {
        /// <summary>
        /// The table has no key, so a job can have many rows. Rows are told apart by CreationDate,
        /// which the reads use for ordering and for removal by age.
        /// </summary>
        private const string CreateTableSql = @"CREATE TABLE IF NOT EXISTS [JobResults] (
  [JobId] UNIQUEIDENTIFIER NOT NULL,
  [ResultType] TINYINT NOT NULL,
  [FileName] NVARCHAR(512) NOT NULL,
  [Password] NVARCHAR(256) NULL,
  [CreationDate] DATETIME NOT NULL)";

        /// <summary>
        /// Serialises the statements of this instance, so the select and the following delete in
        /// RemoveJobResults see the same rows with respect to other calls on this instance.
        /// </summary>
        private readonly object dalLock = new object();

        public void CreateTable()
        {
            lock (dalLock)
            {
                SqlCeHelper.ExecuteNonQuery(SqlCeHelper.GetTextCommand(CreateTableSql));
            }
        }

        public void AddJobResult(Guid jobId, ScheduledJobResultType resultType, string fileName, string password, DateTime creationDate)
        {
            SqlCeCommand cmd = SqlCeHelper.GetTextCommand("INSERT INTO [JobResults] ([JobId],[ResultType],[FileName],[Password],[CreationDate]) VALUES (@JobId,@ResultType,@FileName,@Password,@CreationDate)");
            cmd.Parameters.Add("@JobId", SqlDbType.UniqueIdentifier).Value = jobId;
            // The enum is stored in a TINYINT column, so ScheduledJobResultType values must fit in
            // a byte.
            cmd.Parameters.Add("@ResultType", SqlDbType.TinyInt).Value = resultType;
            cmd.Parameters.Add("@FileName", SqlDbType.NVarChar).Value = fileName;
            cmd.Parameters.Add("@Password", SqlDbType.NVarChar).Value = password;
            cmd.Parameters.Add("@CreationDate", SqlDbType.DateTime).Value = creationDate;
            lock (dalLock)
            {
                SqlCeHelper.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// The job's results, oldest first. A direct result is read from its file here; a remote
        /// result still lacks the endpoint it is fetched from.
        /// </summary>
        public List<ScheduledJobResultBase> GetJobResults(Guid jobId)
        {
            SqlCeCommand cmd = SqlCeHelper.GetTextCommand("SELECT [ResultType],[FileName],[Password],[CreationDate] FROM [JobResults] WHERE [JobId]=@JobId ORDER BY [CreationDate] ASC");
            cmd.Parameters.Add("@JobId", SqlDbType.UniqueIdentifier).Value = jobId;
            DataSet results;
            lock (dalLock)
            {
                results = SqlCeHelper.ExecuteDataSet(cmd);
            }

            var jobResults = new List<ScheduledJobResultBase>();
            // Rows come oldest first, so the last result in the list is the latest one.
            foreach (DataRow row in results.Tables[0].Rows)
            {
                string fileName = (string)row["FileName"];
                // The as cast turns a DBNull password into null.
                string password = row["Password"] as string;
                ScheduledJobResultBase result;
                // Convert.ToInt32 accepts whatever numeric type the column comes back as. Any kind
                // other than Local or Remote, Direct included, takes the default branch.
                switch ((ScheduledJobResultType)Convert.ToInt32(row["ResultType"]))
                {
                    case ScheduledJobResultType.Local:
                        result = new ScheduledJobLocalResult { FileName = fileName, Password = password };
                        break;
                    case ScheduledJobResultType.Remote:
                        // A remote result keeps only the file path. The service fills in its
                        // Endpoint before handing it out.
                        result = new ScheduledJobRemoteResult { JobId = jobId, FilePath = fileName, Password = password };
                        break;
                    default:
                        // A direct result carries the file's bytes, so its file must still exist.
                        // A missing file throws here and fails the whole read.
                        result = new ScheduledJobDirectResult { Output = File.ReadAllBytes(fileName) };
                        break;
                }
                result.CreationDate = Convert.ToDateTime(row["CreationDate"]);
                jobResults.Add(result);
            }
            return jobResults;
        }

        /// <summary>
        /// Removes the job's results created before the given time and returns their files.
        /// </summary>
        public List<string> RemoveJobResults(Guid jobId, DateTime createdBefore)
        {
            // The select and the delete share the same condition, so the returned files match the
            // deleted rows. The comparison is strict: a result created exactly at createdBefore is
            // kept. Passing DateTime.MaxValue removes every result of the job.
            SqlCeCommand select = SqlCeHelper.GetTextCommand("SELECT [FileName] FROM [JobResults] WHERE [JobId]=@JobId AND [CreationDate]<@CreationDate");
            select.Parameters.Add("@JobId", SqlDbType.UniqueIdentifier).Value = jobId;
            select.Parameters.Add("@CreationDate", SqlDbType.DateTime).Value = createdBefore;
            SqlCeCommand delete = SqlCeHelper.GetTextCommand("DELETE FROM [JobResults] WHERE [JobId]=@JobId AND [CreationDate]<@CreationDate");
            delete.Parameters.Add("@JobId", SqlDbType.UniqueIdentifier).Value = jobId;
            delete.Parameters.Add("@CreationDate", SqlDbType.DateTime).Value = createdBefore;

            var fileNames = new List<string>();
            lock (dalLock)
            {
                foreach (DataRow row in SqlCeHelper.ExecuteDataSet(select).Tables[0].Rows)
                {
                    fileNames.Add((string)row["FileName"]);
                }
                SqlCeHelper.ExecuteNonQuery(delete);
            }
            return fileNames;
        }
    }
}
