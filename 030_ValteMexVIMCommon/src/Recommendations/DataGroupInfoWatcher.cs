/*
 * Keeps the VIM_Recommendations_DataGroupInfo table in step with all clusters and with unclustered
 * hosts. A QueryChangeNotifier runs the cluster-and-host query on an interval and calls
 * OnEntityChanged through its OnQueryChanged event. Each such call, and Start itself, rebuilds the
 * table in one transaction: it deletes every row, reads the entities, and inserts one row per
 * entity with a guid from DataGroupGuidGenerator. A lock stops rebuilds from overlapping.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common;
using ValteMex.Recommendations.Contract.Models;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.Recommendations
{
    public class DataGroupInfoWatcher
    {
        private static readonly Log Log = new Log();

        /// <summary>
        /// EntityType is 0 for cluster rows and 1 for host rows, and these numbers are later cast
        /// straight to GroupType. The same text is both the notifier's watched query and the
        /// rebuild's data source. Only hosts with no cluster and a PollingSource of 1 are returned,
        /// so a clustered host gets no row of its own.
        /// </summary>
        private static readonly string ClustersAndHostsQuery = string.Format(
           @"SELECT 'C:' + CAST([ClusterID] AS NVARCHAR(10)) AS [Key],
				[ClusterID] AS [EntityID],
				CAST({0} AS INT) AS EntityType
			FROM [dbo].[VIM_Clusters] WITH (NOLOCK)
			UNION ALL
			SELECT 'H:' + CAST([HostID] AS NVARCHAR(10)) AS [Key],
				[HostID] AS [EntityID],
				CAST({1} AS INT) AS EntityType
			FROM [dbo].[VIM_Hosts] WITH (NOLOCK)
			WHERE [ClusterID] IS NULL AND [PollingSource] = {2}",
            0,
            1,
            1);

        private readonly QueryChangeNotifier _notifier;
        private readonly object _syncRoot = new object();

        public DataGroupInfoWatcher()
        {
            int watchInterval;
            // A missing or non-numeric DataGroupInfoChangeWatch setting falls back to one minute.
            // Zero or negative numbers are passed to the notifier unchanged.
            if (!int.TryParse(ConfigurationManager.AppSettings["DataGroupInfoChangeWatch"], out watchInterval))
            {
                watchInterval = 1;
            }

            _notifier = CreateChangeNotifier(watchInterval);
        }

        public void Start()
        {
            // The notifier starts first so that changes are watched, then the table is filled at
            // once instead of waiting for the first change event.
            _notifier.Start();
            ReloadDataGroupInfo();
        }

        public void Stop()
        {
            _notifier.Stop();
        }

        public void CheckNow()
        {
            // The notifier runs its query now. A rebuild follows only if it raises OnQueryChanged.
            _notifier.QueryNow();
        }

        private QueryChangeNotifier CreateChangeNotifier(int minutes)
        {
            // Events may fire asynchronously, so a reload from the notifier can coincide with the
            // one in Start; the lock in ReloadDataGroupInfo serializes them.
            var notifier = new QueryChangeNotifier
            {
                SqlQuery = ClustersAndHostsQuery,
                PollingInterval = TimeSpan.FromMinutes(minutes),
                FireEventsAsynchronously = true,
            };
            notifier.OnQueryChanged += OnEntityChanged;
            return notifier;
        }

        private void OnEntityChanged(object sender, QueryChangedEventArgs e)
        {
            ReloadDataGroupInfo();
        }

        private void ReloadDataGroupInfo()
        {
            // Only one delete-and-reinsert pass runs at a time in this instance.
            lock (_syncRoot)
            {
                // With integration off, the table is left as it is, neither cleared nor refreshed.
                if (!IntegrationStatusHelper.IsVManIntegrationEnabled)
                {
                    Log.Debug("DataGroupInfoWatcher not processed since integration is not enabled.");
                    return;
                }

                Log.Debug("Refreshing VIM data group info");

                try
                {
                    // The delete, the read and all inserts share one transaction. If any step
                    // throws, the transaction is disposed without Commit and rolled back, so the
                    // delete is undone.
                    using (var conn = DatabaseFunctions.CreateConnection())
                    using (var transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted))
                    {
                        using (var cmd = SqlHelper.GetTextCommand("DELETE FROM [dbo].[VIM_Recommendations_DataGroupInfo]"))
                        {
                            SqlHelper.ExecuteNonQuery(cmd, conn, transaction);
                        }

                        // Entities are buffered in full before any insert, because the open reader
                        // must be closed before another command can run on the same connection and
                        // transaction.
                        var entities = new List<Tuple<int, int>>();
                        using (var cmd = SqlHelper.GetTextCommand(ClustersAndHostsQuery))
                        using (var dr = SqlHelper.ExecuteReader(cmd, conn, transaction))
                        {
                            int? entityIdIndex = null;
                            int? entityTypeIndex = null;
                            while (dr.Read())
                            {
                                // Column ordinals are looked up on the first row and reused for
                                // every later row.
                                entityIdIndex = entityIdIndex ?? dr.GetOrdinal("EntityID");
                                entityTypeIndex = entityTypeIndex ?? dr.GetOrdinal("EntityType");
                                var entity = new Tuple<int, int>(dr.GetInt32(entityIdIndex.Value), dr.GetInt32(entityTypeIndex.Value));
                                entities.Add(entity);
                            }
                        }

                        using (var cmd = SqlHelper.GetTextCommand(
                            @"INSERT INTO [dbo].[VIM_Recommendations_DataGroupInfo] (DataGroupID, EntityID, EntityType)
									VALUES (@DataGroupID, @EntityID, @EntityType)"))
                        {
                            // The parameters are declared once, and only their values change per
                            // row, so one command serves every insert.
                            cmd.Parameters.Add("@DataGroupID", SqlDbType.UniqueIdentifier);
                            cmd.Parameters.Add("@EntityID", SqlDbType.Int);
                            cmd.Parameters.Add("@EntityType", SqlDbType.Int);

                            foreach (var e in entities)
                            {
                                // EntityType values 0 and 1 from the query are cast straight to
                                // GroupType, so they must match GetIdFromGuid's Cluster and
                                // EsxHost.
                                var guid = DataGroupGuidGenerator.GenerateGuid(e.Item1, (GroupType)e.Item2);
                                // For cluster 42, the row gets the guid from GenerateGuid(42,
                                // (GroupType)0), EntityID 42 and EntityType 0.
                                cmd.Parameters["@DataGroupID"].Value = guid;
                                cmd.Parameters["@EntityID"].Value = e.Item1;
                                cmd.Parameters["@EntityType"].Value = e.Item2;
                                SqlHelper.ExecuteNonQuery(cmd, conn, transaction);
                            }
                        }

                        // Commit is reached only after every insert has succeeded.
                        transaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged and swallowed, so the watcher keeps running and a later
                    // change event triggers a fresh rebuild.
                    Log.Error("Error occured during refreshing VIM data group info", ex);
                }
            }
        }
    }
}
