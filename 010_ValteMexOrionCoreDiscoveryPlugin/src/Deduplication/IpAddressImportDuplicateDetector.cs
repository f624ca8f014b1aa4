/*
 * Duplicate detector that judges a discovered node by whether existing nodes share its IP address.
 * Create reads the priority and weight from settings, falls back to the constants, and injects the
 * static SQL lookup. IsDuplicate passes the node id with the import context's profile and engine
 * to that lookup. Any match returns the positive weight, no match returns its negative, and a
 * weight of zero or less returns Unknown so other detectors decide.
 */
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Contract.Models;
using ValteMex.Orion.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Deduplication
{
    internal class IpAddressImportDuplicateDetector : IImportDuplicateDetector
    {
        //Priority default
        internal const int DEFAULT_PRIORITY = 1;
        //In case detection of duplicated nodes, how much
        //suspicious are these nodes. Zero means disabling
        //deduplication by its IP address
        internal int weight;

        // Delegate to get duplicated nodes
        private readonly Func<int, int, int, DuplicateNodeInfo[]> getDuplicates;


        /// <summary>
        /// Supplies the ProfileID and EngineID passed to the lookup on every IsDuplicate call.
        /// </summary>
        private ImportContext importContext;

        /// <summary>
        /// Filled from the "Priority" setting in Create, or from the constructor argument when
        /// built directly.
        /// </summary>
        public int Priority
        { get; internal set; }

        /// <summary>
        /// Matches the one discovered node of the profile against nodes with the same IP text on
        /// any engine; NOLOCK reads Nodes without taking shared locks.
        /// </summary>
        private const string queryAcrossAllEngines = @"
SELECT 
	NOD.NodeID,
	NOD.EngineID	
FROM DiscoveredNodes AS DN
INNER JOIN Nodes AS NOD WITH(NOLOCK)
ON
	NOD.IP_Address = DN.IPAddress
WHERE
	DN.ProfileID = @profileID	
	AND DN.NodeID = @nodeID
";


        public static IImportDuplicateDetector Create(ImportContext ctx)
        {
            //get priority from config
            int priority;
            // A missing or non-numeric setting leaves priority at DEFAULT_PRIORITY (1).
            if (!int.TryParse(SettingsDAL.Get("Discovery-Import-IpAddressDeDuplicator-Priority"), out priority))
            {
                priority = DEFAULT_PRIORITY;
            }

            //get weight from config
            int weight;
            // A missing or non-numeric weight falls back to 100.
            if (!int.TryParse(SettingsDAL.Get("Discovery-Import-IpAddressDeDuplicator-Weight"), out weight))
            {
                //Default in case of no settings
                weight = DEFAULT_WEIGHT;
            }

            // The SQL-backed GetDuplicates is injected here; the internal constructor accepts any
            // delegate with the same shape.
            var d = new IpAddressImportDuplicateDetector(ctx, priority, weight, GetDuplicates);
            return d;
        }

        //Weight constatnts
        internal const int DEFAULT_WEIGHT = 100;



        internal IpAddressImportDuplicateDetector(ImportContext ctx,
                                         int priority,
                                         int weight,
                                         Func<int, int, int, DuplicateNodeInfo[]> getDuplicates)
        {
            // Only ctx is checked; a null delegate would fail at the first IsDuplicate call.
            if (ctx == null)
                throw new ArgumentNullException("ctx");


            Priority = priority;
            this.weight = weight;

            importContext = ctx;
            this.getDuplicates = getDuplicates;
        }

        /// <summary>
        /// Returns one DuplicateNodeInfo per matching managed node, possibly an empty array.
        /// </summary>
        private static DuplicateNodeInfo[] GetDuplicates(int discoveredNodeId, int profileId, int parEngineId)
        {
            //Determine, which query to run
            var query = queryAcrossAllEngines;


            // Execute query and parse result
            using (var cmd = SqlHelper.GetTextCommand(query))
            {
                {
                    cmd.Parameters.AddWithValue("@nodeID", discoveredNodeId);
                    cmd.Parameters.AddWithValue("@profileID", profileId);
                    cmd.Parameters.AddWithValue("@engineID", parEngineId);
                    using (var sr = SqlHelper.ExecuteReader(cmd))
                    {
                        var res = new List<DuplicateNodeInfo>();
                        while (sr.Read())
                        {
                            int id = sr.GetInt32(0);
                            // A NULL EngineID is read as -1.
                            int eid = SqlHelper.GetFieldOrDefault<int>(sr, 1, -1);

                            var s = new DuplicateNodeInfo()
                            {
                                EngineID = eid,
                                OrionNodeID = id
                            };
                            res.Add(s);
                        }

                        return res.ToArray();

                    }
                }
            }
        }


        /// <summary>
        /// With weight 100, one or more matches give (false, 100, matches) and none gives (false,
        /// -100, empty array); the first argument is false in both cases.
        /// </summary>
        public DuplicateDetectorResult IsDuplicate(int discoveredNodeID)
        {
            //Is zero weights, returns, that we cannot decide,
            //so any other deduction must be taken.
            if (weight <= 0)
                return DuplicateDetectorResult.Unknown;

            // Get list of IDs for duplicated nodes
            var duplPairs = getDuplicates(discoveredNodeID, importContext.ProfileID, importContext.EngineID);

            if (duplPairs.Any())
                return new DuplicateDetectorResult(false, weight, duplPairs);

            return new DuplicateDetectorResult(false, -1 * weight, duplPairs);
        }

        public override string ToString()
        {
            return "IP Detector";
        }
    }
}
