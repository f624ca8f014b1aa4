/*
 * Tracks which router holds each job in two SQL Server Compact tables: RoutedJob maps job ids to
 * router ids, and RegisteredRouter maps router ids to URIs. Inserts and deletes go through two
 * updatable, scrollable TableDirect cursors that the constructor opens once and that are
 * positioned by primary-key seeks, while lookups run parameterised SQL. A router is registered to
 * obtain its id, jobs are tracked against that id, and a job's router URI is found by joining both
 * tables.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Collections.Generic;

using ValteMex.Data.SQL;
using ValteMex.JobEngine.Data;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Routing
{
    class RouterDAL : IRouterDAL
    {
        private readonly object dalLock = new object();
        private int ColumnJobID { get; set; }
        private int ColumnRouterID { get; set; }
        private int ColumnRegisteredRouterID { get; set; }
        private int ColumnRegisteredRouterUri { get; set; }
        /// <summary>
        /// Long-lived cursors over the two tables, each on its own connection. Each cursor is
        /// locked while it is moved or changed, because Seek, Read, Insert and Delete all act on
        /// its shared current position.
        /// </summary>
        SqlCeResultSet resultSetRoutedJob;
        SqlCeResultSet resultSetRegistered;


        public RouterDAL()
        {
            Intialize();
        }

        /// <summary>
        /// Opens each table through its primary-key index so later Seek calls can find rows by key.
        /// Column ordinals are read once here and reused for every record.
        /// </summary>
        void Intialize()
        {
            using (var command = new SqlCeCommand())
            {
                command.Connection = SqlCeHelper.OpenNewDatabaseConnection();
                command.CommandText = "RoutedJob";
                command.IndexName = "PK_RoutedJob";
                command.CommandType = System.Data.CommandType.TableDirect;
                resultSetRoutedJob = command.ExecuteResultSet(ResultSetOptions.Updatable | ResultSetOptions.Scrollable);
                ColumnJobID = resultSetRoutedJob.GetOrdinal("JobID");
                ColumnRouterID = resultSetRoutedJob.GetOrdinal("RouterID");
            }

            using (var command = new SqlCeCommand())
            {
                command.Connection = SqlCeHelper.OpenNewDatabaseConnection();
                command.CommandText = "RegisteredRouter";
                command.IndexName = "PK_RegisteredRouter";
                command.CommandType = System.Data.CommandType.TableDirect;
                resultSetRegistered = command.ExecuteResultSet(ResultSetOptions.Updatable | ResultSetOptions.Scrollable);
                ColumnRegisteredRouterID = resultSetRegistered.GetOrdinal("RouterID");
                ColumnRegisteredRouterUri = resultSetRegistered.GetOrdinal("RouterUri");
            }
        }

        /// <summary>
        /// Throws ArgumentException for router id 0 and otherwise adds a RoutedJob row; only the
        /// insert itself runs under the lock.
        /// </summary>
        public void TrackAddedJob(Guid jobId, int routerId)
        {
            if (routerId == 0)
                throw new ArgumentException("rotuerId");

            //NOTE: At one time such operations had Serializable transactions.  Not sure if they are needed anymore.
            var record = resultSetRoutedJob.CreateRecord();
            record.SetGuid(ColumnJobID, jobId);
            record.SetInt32(ColumnRouterID, routerId);

            lock (resultSetRoutedJob)
                resultSetRoutedJob.Insert(record);

        }

        /// <summary>
        /// Returns null when the job has no RoutedJob row, or when its router row no longer exists,
        /// because the join is inner.
        /// </summary>
        public Uri GetJobRouterUri(Guid jobId)
        {
            string sqlRouterUri = @"SELECT R.RouterUri FROM RegisteredRouter R
                                   INNER JOIN RoutedJob J ON R.RouterID = J.RouterID
                                   WHERE J.JobID = @JobID";

            SqlCeCommand command = SqlCeHelper.GetTextCommand(sqlRouterUri);
            command.Parameters.Add("@JobID", SqlDbType.UniqueIdentifier).Value = jobId;

            using (var reader = SqlCeHelper.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    return new Uri(DatabaseFunctions.GetString(reader, "RouterUri"));
                }
            }
            return null;
        }

        /// <summary>
        /// A job that isn't found is logged as an error rather than thrown. Seek only positions the
        /// cursor, so Read must also succeed before Delete removes that row.
        /// </summary>
        public void RemoveTrackedJob(Guid jobId)
        {
            lock (resultSetRoutedJob)
            {
                if (resultSetRoutedJob.Seek(DbSeekOptions.FirstEqual, new object[] { jobId })
                    && resultSetRoutedJob.Read())
                {
                    resultSetRoutedJob.Delete();
                }
                else
                {
                    log.ErrorFormat("Tracked job with jobId {0} was not found during removing tracked jobs", jobId);
                }
            }
        }

        /// <summary>
        /// Removes each id in turn under one lock, so no other caller moves the cursor between
        /// them; ids that aren't found are logged and skipped.
        /// </summary>
        public void RemoveTrackedJobs(Guid[] jobIds)
        {
            lock (resultSetRoutedJob)
            {
                foreach (Guid jobId in jobIds)
                {
                    if (resultSetRoutedJob.Seek(DbSeekOptions.FirstEqual, new object[] { jobId })
                        && resultSetRoutedJob.Read())
                    {
                        resultSetRoutedJob.Delete();
                    }
                    else
                    {
                        log.ErrorFormat("Tracked job with jobId {0} was not found during removing tracked jobs", jobId);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a row with only the URI set, then reads back the last row in key order to return
        /// the RouterID the table generated. Both steps share the lock, so no other insert through
        /// this cursor can land between them.
        /// </summary>
        public int RegisterRouter(string uri)
        {
            if (string.IsNullOrEmpty(uri))
                throw new ArgumentNullException("uri");
            var record = resultSetRegistered.CreateRecord();
            record.SetString(ColumnRegisteredRouterUri, uri);

            int registeredRouterId;
            lock (resultSetRegistered)
            {
                resultSetRegistered.Insert(record);
                resultSetRegistered.ReadLast();
                registeredRouterId = resultSetRegistered.GetInt32(ColumnRegisteredRouterID);
            }
            return registeredRouterId;
        }

        /// <summary>
        /// Throws ApplicationException when no router has exactly this URI; if several rows share
        /// the URI, the first row read wins.
        /// </summary>
        public int GetRegisteredRouter(string uri)
        {
            if (string.IsNullOrEmpty(uri))
                throw new ArgumentNullException("uri");
            string sql = @"SELECT RouterID FROM RegisteredRouter
                                   WHERE RouterUri = @RouterUri";

            SqlCeCommand command = SqlCeHelper.GetTextCommand(sql);
            command.Parameters.Add("@RouterUri", SqlDbType.NVarChar).Value = uri;

            using (var reader = SqlCeHelper.ExecuteReader(command))
            {
                if (!reader.Read())
                {
                    throw new ApplicationException(string.Format("Registered router with URI {0} not found!", uri));
                }
                return DatabaseFunctions.GetInt32(reader, "RouterID");
            }
        }

        /// <summary>
        /// The id is resolved first, so an unknown URI throws before anything is deleted; RoutedJob
        /// rows for this router are left untouched.
        /// </summary>
        public void RemoveRegisteredRouter(string uri)
        {
            if (string.IsNullOrEmpty(uri))
                throw new ArgumentNullException("uri");
            int rotuerId = GetRegisteredRouter(uri);
            lock (resultSetRegistered)
            {
                if (resultSetRegistered.Seek(DbSeekOptions.FirstEqual, new object[] { rotuerId })
                    && resultSetRegistered.Read())
                {
                    resultSetRegistered.Delete();
                }
                else
                {
                    log.ErrorFormat("Tracked router with URI {0} was not found during removing tracked router", uri);
                }
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if two rows share a URI; an empty table yields
        /// an empty map.
        /// </summary>
        public IDictionary<string, int> GetAllRegisteredRouters()
        {
            IDictionary<string, int> registeredRouters = new Dictionary<string, int>(10);
            string sql = @"SELECT RouterUri,RouterID FROM RegisteredRouter";

            SqlCeCommand command = SqlCeHelper.GetTextCommand(sql);

            using (var reader = SqlCeHelper.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    registeredRouters.Add(DatabaseFunctions.GetString(reader, "RouterUri"), DatabaseFunctions.GetInt32(reader, "RouterID"));
                }
            }
            return registeredRouters;
        }
        private static readonly Log log = new Log();
    }
}
