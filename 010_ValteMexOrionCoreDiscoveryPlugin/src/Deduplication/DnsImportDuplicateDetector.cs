/*
 * Scores discovered nodes of an import profile as possible duplicates of existing nodes that have
 * the same DNS value. Create reads priority and weight from settings and wires in two SQL-backed
 * lookups. The constructor loads, once, the IDs of the profile's discovered nodes that have no
 * DNS. IsDuplicate skips those nodes; for any other ID it queries matching nodes and turns the
 * result into a score of plus or minus Weight.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Contract.Models;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Deduplication
{
    internal class DnsImportDuplicateDetector : IImportDuplicateDetector
    {
        /// <summary>
        /// Joins on exact DNS equality within one profile, so one discovered node can match several
        /// existing nodes; Nodes is read under NOLOCK, so rows from uncommitted changes can appear.
        /// </summary>
        private const string queryForNode = @"
SELECT 	
	n.[NodeID] AS OrionNodeID,
    n.[EngineID]
FROM [DiscoveredNodes] dn
INNER JOIN [Nodes] n WITH(NOLOCK)
ON 
	dn.[DNS] = n.[DNS]
WHERE 
	dn.NodeID = @nodeID AND
	dn.[ProfileID] = @profileID
";
        /// <summary>
        /// Both NULL and empty DNS values count as having no DNS.
        /// </summary>
        private const string queryForZeroDnsNodes = @"
SELECT
	NodeID
FROM DiscoveredNodes 
WHERE 
	ProfileID = @profileID AND
	(DNS IS NULL OR DNS LIKE N'')
";


        /// <summary>
        /// Fallback values used by Create when a setting is missing or is not an integer.
        /// </summary>
        internal const int DEFAULT_PRIORITY = 50;
        internal const int DEFAULT_WEIGHT = 27;

        /// <summary>
        /// Takes (discovered node ID, profile ID) and returns the matching existing nodes. Create
        /// passes GetDuplicates here, while the internal constructor accepts any lookup.
        /// </summary>
        private Func<int, int, DuplicateNodeInfo[]> getDuplicatesFunc;

        /// <summary>
        /// Filled once in the constructor from the profile in the context; IsDuplicate only reads
        /// it.
        /// </summary>
        private HashSet<int> DiscoveredNodesWithoutDns;
        private ImportContext importContext;

        public int Priority { get; internal set; }
        internal int Weight { get; set; }
        
        
        /// <summary>
        /// Creates a detector for the specified importer context.
        /// </summary>
        /// <param name="ctx">The importer context.</param>
        /// <returns>DnsImportDuplicateDetector instance</returns>
        public static IImportDuplicateDetector Create(ImportContext ctx)
        {
            int priority;
            // TryParse fails on a missing value as well as on non-numeric text, so either case
            // falls back to the default.
            if (!int.TryParse(SettingsDAL.Get("Discovery-Import-DNSDeDuplicator-Priority"), out priority))
                priority = DEFAULT_PRIORITY;

            int weight; 
            if (!int.TryParse(SettingsDAL.Get("Discovery-Import-DNSDeDuplicator-Weight"), out weight))
                weight = DEFAULT_WEIGHT;

            var dnsDeduplicator = new DnsImportDuplicateDetector(ctx, priority, weight, GetDuplicates, GetDiscoveredNodesWithoutDns );

            return dnsDeduplicator;
        }


        internal DnsImportDuplicateDetector(ImportContext ctx, int priority, int weight, Func<int, int, DuplicateNodeInfo[]> getDuplicatesFunc, Func<int, int[]> getDiscoveredNodesWithoutDnsFunc)
        {
            if (ctx == null) 
                throw new ArgumentNullException("ctx");

            Priority = priority;           
            Weight = weight;
            this.getDuplicatesFunc = getDuplicatesFunc;

            // The lookup runs here, so building a detector costs one query for the profile before
            // any node is tested.
            DiscoveredNodesWithoutDns = new HashSet<int>(getDiscoveredNodesWithoutDnsFunc(ctx.ProfileID));
            importContext = ctx;
        }

        private static int[] GetDiscoveredNodesWithoutDns(int profileId)
        {
            using (var cmd = SqlHelper.GetTextCommand(queryForZeroDnsNodes))
            {
                cmd.Parameters.AddWithValue("@profileID", profileId);
  
                using (IDataReader dr = SqlHelper.ExecuteReader(cmd)) {

                    List<int> retVal = new List<int>();
                    
                    while (dr.Read()) {
                        int id = dr.GetInt32(0);
                        retVal.Add(id);
                    }

                    return retVal.ToArray();
                }
            }
        }

        private static DuplicateNodeInfo[] GetDuplicates(int discoveredNodeId, int profileId)
        {
            using (var cmd = SqlHelper.GetTextCommand(queryForNode)) 
            {
                cmd.Parameters.AddWithValue("@nodeID", discoveredNodeId);
                cmd.Parameters.AddWithValue("@profileID", profileId);

                using (IDataReader dr = SqlHelper.ExecuteReader(cmd)) {
					
                    List<DuplicateNodeInfo> retVal = new List<DuplicateNodeInfo>();

                    while (dr.Read()) {
                        int orionNodeId = dr.GetInt32(0);
                        // The EngineID column is read with -1 as the default value.
                        int engineId = SqlHelper.GetFieldOrDefault(dr, 1, -1);
						
                        DuplicateNodeInfo duplicate = new DuplicateNodeInfo
                        {
                            EngineID = engineId,
                            OrionNodeID = orionNodeId,
                        };
						
                        retVal.Add(duplicate);
                    }

                    return retVal.ToArray();
                }
            }
        }

        public DuplicateDetectorResult IsDuplicate(int discoveredNodeID)
        {
            // A weight of zero or below turns the detector off: every node gets Unknown.
            if (Weight <= 0)
                return DuplicateDetectorResult.Unknown;

            // A node without DNS cannot be compared by DNS, so it is left undecided instead of
            // being scored against.
            if(DiscoveredNodesWithoutDns.Contains(discoveredNodeID))
                return DuplicateDetectorResult.Unknown;

            var duplicates = getDuplicatesFunc(discoveredNodeID, importContext.ProfileID);

            // No match counts against a duplicate; with the default weight 27 the score is -27.
            if (!duplicates.Any())
                return new DuplicateDetectorResult(false, -1 * this.Weight, Enumerable.Empty<DuplicateNodeInfo>());

            // Each match gets the detector's weight as its MatchIndex, and the overall score is
            // +Weight; e.g. with weight 27 and two matching nodes, both get MatchIndex 27 and the
            // score is 27.
            for (int pos = 0; pos < duplicates.Length; pos++)
                duplicates[pos].MatchIndex = this.Weight;

            return new DuplicateDetectorResult(false, this.Weight, duplicates);
        }

        public override string ToString()
        {
            return "DNS Detector";
        }
    }
}
