/*
 * Decides whether a discovered node duplicates existing nodes by comparing MAC addresses. Create
 * reads priority and weight from settings, falling back to 60 and 26. It passes in the two static
 * query methods as delegates. The constructor runs the no-MAC query once and keeps its node ids in
 * a set. IsDuplicate returns Unknown when the detector is disabled or the node has no MACs.
 * Otherwise it runs the per-node query, scoring no match with the negated weight and every match
 * with the positive weight.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Contract.Models;

#endregion

namespace ValteMex.Orion.Core.DiscoveryPlugin.Deduplication
{
    internal class MacImportDuplicateDetector : IImportDuplicateDetector
    {
        /// <summary>
        /// These defaults apply when a setting is missing or not an integer.
        /// </summary>
        internal const int DEFAULT_PRIORITY = 60;
        internal const int DEFAULT_WEIGHT = 26;

        private ImportContext importContext;

        public int Priority { get; internal set; }
        internal int Weight { get; set; }
        private HashSet<int> DiscoveredNodesWithoutMACs;
        private Func<int, int, DuplicateNodeInfo[]> getDuplicatesFunc;

        public static IImportDuplicateDetector Create(ImportContext ctx)
        {
            var priorityString = SettingsDAL.Get("Discovery-Import-MacDuplicateDetector-Priority");
            int priority;
            // int.TryParse fails on null or non-numeric text, so a value such as "abc" yields
            // priority 60.
            if (!int.TryParse(priorityString, out priority))
            {
                priority = DEFAULT_PRIORITY;
            }

            var weightString = SettingsDAL.Get("Discovery-Import-MacDuplicateDetector-Weight");
            int weight;
            if (!int.TryParse(weightString, out weight))
            {
                weight = DEFAULT_WEIGHT;
            }

            return new MacImportDuplicateDetector(ctx, priority, weight,
                                                  GetDuplicates,
                                                  GetDiscoveredNodesWithoutMacAddresses);
        }

        /// <summary>
        /// The null check runs before any delegate is called. The no-MAC delegate runs right away,
        /// so nodes that gain MAC rows after construction are still treated as having none.
        /// </summary>
        internal MacImportDuplicateDetector(ImportContext ctx, int priority, int weight, 
            Func<int, int, DuplicateNodeInfo[]> getDuplicatesFunc,
            Func<int, int[]> getDiscoveredNodesWithoutMACs)
        {
            if (ctx == null) throw new ArgumentNullException("ctx");

            Priority = priority;
            Weight = weight;

            this.getDuplicatesFunc = getDuplicatesFunc;
            this.DiscoveredNodesWithoutMACs = new HashSet<int>(
                getDiscoveredNodesWithoutMACs(ctx.ProfileID));

            importContext = ctx;
        }

        private static DuplicateNodeInfo[] GetDuplicates(int discoveredNodeId, int profileId)
        {
            using (var command = SqlHelper.GetTextCommand(queryForNode))
            {
                command.Parameters.AddWithValue("@nodeID", discoveredNodeId);
                command.Parameters.AddWithValue("@profileID", profileId);

                using (var reader = SqlHelper.ExecuteReader(command))
                {
                    var resultNodes = new List<DuplicateNodeInfo>();
                    while (reader.Read())
                    {
                        int orionNodeId = reader.GetInt32(0);
                        // -1 is passed as the fallback for the EngineID column.
                        int engineId = SqlHelper.GetFieldOrDefault(reader, 1, -1);
                        var node = new DuplicateNodeInfo()
                        {
                            OrionNodeID = orionNodeId,
                            EngineID = engineId
                        };
                        resultNodes.Add(node);
                    }

                    return resultNodes.ToArray();
                }
            }
        }

        private static int[] GetDiscoveredNodesWithoutMacAddresses(int profileId)
        {
            using (var command = SqlHelper.GetTextCommand(queryForNodesWithoutDiscoveredMacAddresses))
            {
                command.Parameters.AddWithValue("@profileID", profileId);

                using (var reader = SqlHelper.ExecuteReader(command))
                {
                    var resultNodes = new List<int>();
                    while (reader.Read())
                    {
                        int node = reader.GetInt32(0);
                        resultNodes.Add(node);
                    }

                    return resultNodes.ToArray();
                }
            }
        }

        public DuplicateDetectorResult IsDuplicate(int discoveredNodeID)
        {
            // A weight of zero or less turns the detector off, so every node gets Unknown.
            if (Weight <= 0)
            {
                return DuplicateDetectorResult.Unknown;
            }

            if (DiscoveredNodesWithoutMACs.Contains(discoveredNodeID))
            {
                //nothing to compare, but result is not unique and by default it means unique.
                return DuplicateDetectorResult.Unknown;
            }

            // The delegate must return an array, never null, because Any and Length are used on
            // the result.
            var nodes = getDuplicatesFunc(discoveredNodeID, importContext.ProfileID);
            if (!nodes.Any())
            {
                // no duplicates found
                return new DuplicateDetectorResult(false, (-1 * Weight), Enumerable.Empty<DuplicateNodeInfo>());
            }

            // All nodes found are fully matched
            for (int i = 0; i < nodes.Length; i++)
            {
                // Sets the score on the returned objects themselves, so each listed match carries
                // the full weight, for example 26.
                nodes[i].MatchIndex = Weight;
            }

            return new DuplicateDetectorResult(false, Weight, nodes);
        }

        public override string ToString()
        {
            return "MAC Detector";
        }

        #region SQL queries

        private static string queryForNode = @"
DECLARE @count AS INT

SET @count = 
(
	SELECT 
		COUNT(*)
	FROM [DiscoveredMACAddresses] 
	WHERE 
		ProfileID = @profileID
		AND DiscoveredNodeID = @nodeID
)

SELECT 
	n.NodeID,
	n.EngineID
FROM [DiscoveredMACAddresses] AS dm
INNER JOIN [NodeMACAddresses] AS nm
ON 
    dm.[MACAddress] = nm.[MAC]
INNER JOIN [Nodes] AS n WITH(NOLOCK)
ON 
    n.[NodeID] = nm.[NodeID]
WHERE 
    dm.[ProfileID] = @profileID
    AND dm.DiscoveredNodeID = @nodeID
GROUP BY
	n.NodeID,
	n.EngineID
HAVING
	COUNT(*) >= @count
";

        /// <summary>
        /// This left join keeps only discovered nodes of the profile that have no MAC row with the
        /// same profile id.
        /// </summary>
        private static string queryForNodesWithoutDiscoveredMacAddresses = @"
SELECT DISTINCT
	NOD.NodeID 
FROM DiscoveredNodes AS NOD
LEFT JOIN DiscoveredMACAddresses AS MAC
ON
	MAC.DiscoveredNodeID = NOD.NodeID
	AND MAC.ProfileID = NOD.ProfileID
WHERE
    NOD.ProfileID = @profileID AND
	MAC.DiscoveredNodeID IS NULL
";
        #endregion
    }
}
