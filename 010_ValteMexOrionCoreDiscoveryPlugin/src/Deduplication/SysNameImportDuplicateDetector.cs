using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Contract.Models;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Deduplication
{
    /// <summary>
    /// Condition:
    /// There is an attempt to import a node with a SysName into the node database of Orion
    /// </summary>
    /// <remarks>
    /// For a detailed description please look at the <see cref="IImportDuplicateDetector">general Interface</see>
    /// </remarks>
    internal class SysNameImportDuplicateDetector : IImportDuplicateDetector
    {
        /// <summary>
        /// Injected so tests can supply matches without a database; called once per discovered
        /// node.
        /// </summary>
        private Func<int, int, DuplicateNodeInfo[]> getDuplicatesFunc;
        /// <summary>
        /// Loaded once at construction for the whole profile, so nodes added later are not
        /// reflected.
        /// </summary>
        private HashSet<int> DiscoveredNodesWithoutSysname;
        private ImportContext importContext;

        public int Priority { get; internal set; }
        internal int Weight { get; set; }

        //Testability
        /// <summary>
        /// Factory Method for normal code.
        /// Takes data from DB and other dependencies and delegates the construction to the testable constructor.
        /// </summary>
        /// <param name="ctx">Import Context with ProfileID and DiscoveryEngineID for the Detector</param>
        /// <returns>A new Detector Instance</returns>
        public static IImportDuplicateDetector Create(ImportContext ctx)
        {
            int priority;
            // A missing or non-numeric setting falls back to the default, e.g. priority 70 and
            // weight 25.
            if (!int.TryParse(SettingsDAL.Get("Discovery-Import-SysNameDeDuplicator-Priority"), out priority))
            {
                priority = DEFAULT_PRIORITY;
            }

            int weight;
            if (!int.TryParse(SettingsDAL.Get("Discovery-Import-SysNameDeDuplicator-Weight"), out weight))
            {
                weight = DEFAULT_WEIGHT;
            }

            var det = new SysNameImportDuplicateDetector(
                ctx,
                priority,
                weight,
                GetDuplicates,
                GetDiscoveredNodesWithoutSysname
                );
            return det;
        }

        #region Testable Dependencies

        //Testability
        /// <summary>
        /// Constructor
        /// Only Take basic data.
        /// This allows fast and simple tests for all possible varaitions outside of the system without any dependencies to e.g. DB Access
        /// </summary>
        /// <param name="ctx">Import Context with ProfileID and DiscoveryEngineID for the Detector</param>
        /// <param name="priority">Priority is used for precedence over other Import Detectors</param>
        /// <param name="weight">Weight is used to raise or lower the overall score a detector has</param>
        /// <param name="getDuplicatesFunc">Function to find the Orion nodes sharing the SysName of a Discovered Node</param>
        /// <param name="getDiscoveredNodesWithoutSysnameFunc">Function to determine, which Discovered Nodes do not have a Sysname</param>
        internal SysNameImportDuplicateDetector(ImportContext ctx, int priority, int weight, Func<int, int, DuplicateNodeInfo[]> getDuplicatesFunc, Func<int,int[]> getDiscoveredNodesWithoutSysnameFunc)
        {
            if (ctx == null)
                throw new ArgumentNullException(nameof(ctx));

            Priority = priority;
            Weight = weight;
            this.getDuplicatesFunc = getDuplicatesFunc;
            // Runs the query immediately, so constructing the detector needs database access
            // unless a test function is passed.
            DiscoveredNodesWithoutSysname = new HashSet<int>(getDiscoveredNodesWithoutSysnameFunc(ctx.ProfileID));
            this.importContext = ctx;
        }

        /// <summary>
        /// Treats both NULL and empty SysName as missing; LIKE N'' with no wildcard matches only
        /// the empty string.
        /// </summary>
        private const string queryForZeroSysnameNodes = @"
SELECT
	NodeID
FROM DiscoveredNodes 
WHERE 
	ProfileID = @profileID AND
	(SysName IS NULL OR SysName LIKE N'')
";

        /// <summary>
        /// Returns the IDs of the profile's discovered nodes that have no SysName.
        /// </summary>
        private static int[] GetDiscoveredNodesWithoutSysname(int profileId)
        {
            using (var cmd = SqlHelper.GetTextCommand(queryForZeroSysnameNodes))
            {
                cmd.Parameters.AddWithValue("@profileID", profileId);

                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    var withoutSysName = new List<int>();
                    while (reader.Read())
                    {
                        var nodeId = reader.GetInt32(0);

                        withoutSysName.Add(nodeId);
                    }

                    return withoutSysName.ToArray();
                }
            }
        }
        
        #region Database calls

        /// <summary>
        /// Joins on SysName, so every monitored node sharing the name is returned, possibly several
        /// across engines.
        /// </summary>
        private const string queryForNode = @"
SELECT 	
	n.[NodeID] AS OrionNodeID,
    n.[EngineID]
FROM [DiscoveredNodes] dn
INNER JOIN [Nodes] n WITH(NOLOCK)
ON 
	dn.[SysName] = n.[SysName]
WHERE 
	dn.NodeID = @nodeID AND
	dn.[ProfileID] = @profileID
";

        private static DuplicateNodeInfo[] GetDuplicates(int discoveredNodeId, int profileId)
        {
            using (var cmd = SqlHelper.GetTextCommand(queryForNode))
            {
                cmd.Parameters.AddWithValue("@nodeID", discoveredNodeId);
                cmd.Parameters.AddWithValue("@profileID", profileId);

                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    var duplicates = new List<DuplicateNodeInfo>();
                    while (reader.Read())
                    {
                        var orionNodeId = reader.GetInt32(0);
                        // A NULL EngineID is reported as -1.
                        var engineId = SqlHelper.GetFieldOrDefault(reader, 1, -1);

                        var dni = new DuplicateNodeInfo()
                        {
                            EngineID = engineId,
                            OrionNodeID = orionNodeId
                        };

                        duplicates.Add(dni);
                    }

                    return duplicates.ToArray();
                }
            }
        }
        #endregion

        #endregion

        public DuplicateDetectorResult IsDuplicate(int discoveredNodeID)
        {
            //if the weight is set to zero, no detection is done, no query is run and we just say Unknown
            if (Weight <= 0)
            {
                return DuplicateDetectorResult.Unknown;
            }

            //if the discovered node does not have a sysname
            if (DiscoveredNodesWithoutSysname.Contains(discoveredNodeID))
            {
                return DuplicateDetectorResult.Unknown;
            }

            var foundDuplicates = getDuplicatesFunc(discoveredNodeID, this.importContext.ProfileID);

            //if the foundduplicates is empty
            if (!foundDuplicates.Any())
            {
                //we know, that we found no duplicate and say, that the index is minus the weight
                return new DuplicateDetectorResult(
                    false,
                    -1 * Weight,
                    Enumerable.Empty<DuplicateNodeInfo>());
            }

            //iterate all found duplicates
            for (int i = 0; i < foundDuplicates.Length; i++)
            {
                // Every match gets the same index, equal to the weight, e.g. 25 for each found
                // node.
                foundDuplicates[i].MatchIndex = Weight;
            }

            // The first argument stays false even with matches; the decision is left to the
            // combined score.
            return new DuplicateDetectorResult(false, Weight, foundDuplicates);
        }

        #region Constants

        internal const int DEFAULT_PRIORITY = 70;
        internal const int DEFAULT_WEIGHT = 25;

        #endregion

        #region Formatting

        public override string ToString()
        {
            return "SysName Detector";
        }
        #endregion
    }
}
