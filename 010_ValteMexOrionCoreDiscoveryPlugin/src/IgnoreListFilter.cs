/*
 * Removes ignored nodes, and the volumes of ignored nodes or ignored volumes, from a discovery
 * plugin result. Filter builds a new result from the input and loads per-node ignore info for the
 * profile into a dictionary keyed by node id. It filters nodes first, then volumes, and both steps
 * use that same dictionary. An IIgnoreInfoLoader supplies the info; the default IgnoreInfoLoader
 * reads it from the database, and the second constructor lets another loader be passed in. Nodes
 * and volumes with no ignore info are always kept.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.DiscoveredObjects;

namespace ValteMex.Orion.Core.DiscoveryPlugin
{
    /// <summary>
    /// Helper class for filtering out ignored nodes and volumes identified by first import source:
    /// via discovery or orion import.
    /// </summary>
    internal class IgnoreListFilter
    {
        /// <summary>
        /// Source of node and volume ignore info. The parameterless constructor uses
        /// IgnoreInfoLoader.
        /// </summary>
        private readonly IIgnoreInfoLoader infoLoader;

        /// <summary>
        /// Initializes a new instance of the <see cref="IgnoreListFilter"/> class.
        /// </summary>
        public IgnoreListFilter() : this(new IgnoreInfoLoader())
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="IgnoreListFilter"/> class.
        /// </summary>
        /// <param name="infoLoader">The info loader.</param>
        public IgnoreListFilter(IIgnoreInfoLoader infoLoader)
        {
            this.infoLoader = infoLoader;
        }

        /// <summary>
        /// Filers out ignored nodes and volumes.
        /// </summary>
        /// <param name="input">The input discovery plugin result.</param>
        public CoreDiscoveryPluginResult Filter(CoreDiscoveryPluginResult input)
        {
            // Works on a result built from the input, and that built result is returned. ProfileId
            // must have a value, or reading Value throws.
            var inClone = new CoreDiscoveryPluginResult(input);
            // ToDictionary throws if the loader returns the same NodeID twice, so node ids must be
            // unique within a profile.
            var infoForNodes = GetNodeStatusesForProfile(input.ProfileId.Value);
            var resultNodes = FilterNodes(inClone, infoForNodes);
			inClone.DiscoveredNodes = resultNodes;

            var resultVolumes = FilterVolumes(inClone, infoForNodes);
			inClone.DiscoveredVolumes = resultVolumes;

            return inClone;
        }

        /// <summary>
		/// Filers ignored volumes.
        /// </summary>
        /// <param name="res">The <see cref="CoreDiscoveryPluginResult"/> which contains volumes.</param>
        /// <param name="nodeStatusInfo">status info for the nodes, that contain volumes.</param>
        /// <returns></returns>
        private List<DiscoveredVolume> FilterVolumes(CoreDiscoveryPluginResult res,
            Dictionary<int, NodeIgnoreInfo> nodeStatusInfo)
        {
            var result = new List<DiscoveredVolume>();
            var profileId = res.ProfileId.Value;
            var infoForVolumesOfProfile = infoLoader.GetVolumeIgnoreInfoForProfile(profileId);

            // Indexes volume ignore info by parent node, so each group of discovered volumes can
            // find its own entries.
            var statuesGroupedByNodeId = infoForVolumesOfProfile.GroupBy(item => item.DiscoveredNodeID)
                                    .ToDictionary(item => item.Key);

            // For each parent node: unknown node keeps all its volumes, ignored node drops all,
            // known non-ignored node with volume info drops only ignored ones, and a node without
            // volume info keeps all. Example: node 5 not ignored, ignore info marks index 2
            // ignored, so volumes 1 and 3 are kept.
            foreach (var volumeGroup in res.DiscoveredVolumes.GroupBy(item => item.DiscoveredNodeID))
            {
                var nodeId = volumeGroup.Key;
                NodeIgnoreInfo nodeInfo;
                if (!nodeStatusInfo.TryGetValue(nodeId, out nodeInfo))
                {
                    result.AddRange(volumeGroup);
                    continue;
                }
                if (nodeInfo.IsIgnored)
                {
                    continue;   //parent node is ignored. No need to return it's volumes
                }
                if(statuesGroupedByNodeId.ContainsKey(nodeId))
                {
                    //nodes info is contained within volume results. Filter ignored volumes.
                    var volumeStatusByIndex = statuesGroupedByNodeId[nodeId].ToList().ToDictionary(item=>item.VolumeIndex);
                    foreach (var volume in volumeGroup)
                    {
                        VolumeIgnoreInfo volumeInfo;
                        // A volume with no ignore entry for its index is kept.
                        if (!volumeStatusByIndex.TryGetValue(volume.VolumeIndex, out volumeInfo))
                        {
                            result.Add(volume);
                            continue;
                        }
                        if (!volumeInfo.IsIgnored)
                        {
                            result.Add(volume);
                        }
                    }
                }
                else
                {
                    result.AddRange(volumeGroup);
                }
            }

            return result;
        }

        /// <summary>
        /// Filters ignored nodes.
        /// </summary>
		/// <param name="res">The <see cref="CoreDiscoveryPluginResult"/> which contains nodes.</param>
        /// <param name="statusForProfile">Node status info for profile.</param>
        private List<DiscoveredNode> FilterNodes(CoreDiscoveryPluginResult res, Dictionary<int,NodeIgnoreInfo> statusForProfile)
        {
            var result = new List<DiscoveredNode>();
            var profileId = res.ProfileId.Value;

            foreach (var node in res.DiscoveredNodes)
            {
                NodeIgnoreInfo info;
                // Nodes without ignore info are kept unchanged.
                var hasNodeInfo = statusForProfile.TryGetValue(node.NodeID, out info); 
                if (hasNodeInfo)
                {
                    if (!info.IsIgnored)
                    {
                        result.Add(node);
                    }

                    // Copies the ignore-list link onto the node whether or not the node is
                    // ignored, so kept nodes also carry IgnoredNodeId.
                    node.IgnoredNodeId = info.IgnoredNodeID;                    
                }
                else
                {
                    result.Add(node);    
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the nodes ignoreInfo for profile.
        /// </summary>
        /// <param name="profileId">The profile id.</param>
        private Dictionary<int, NodeIgnoreInfo> GetNodeStatusesForProfile(int profileId)
        {
            return infoLoader.GetNodeIgnoreInfoForProfile(profileId).ToDictionary(item => item.NodeID);
        }
		
		#region Loaders

        /// <summary>
        /// One row of node ignore info: the node id, whether it is ignored, and its ignore-list
        /// link, which may be null.
        /// </summary>
        internal class NodeIgnoreInfo
        {
            public readonly int NodeID;
            public readonly bool IsIgnored;
            public readonly int? IgnoredNodeID;

            public NodeIgnoreInfo(int nodeID, bool isIgnored, int? ignoredNodeID)
            {
                this.NodeID = nodeID;
                this.IsIgnored = isIgnored;
                this.IgnoredNodeID = ignoredNodeID;
            }
        }

        /// <summary>
        /// One row of volume ignore info, identified by parent node id and volume index.
        /// </summary>
        internal class VolumeIgnoreInfo
        {
            public readonly int DiscoveredNodeID;
            public readonly int VolumeIndex;
            public readonly bool IsIgnored;

            public VolumeIgnoreInfo(int discoveredNodeID, int volumeIndex, bool isIgnored)
            {
                this.DiscoveredNodeID = discoveredNodeID;
                this.VolumeIndex = volumeIndex;
                this.IsIgnored = isIgnored;
            }
        }

        /// <summary>
        /// Lets the filter be used with ignore info from a source other than the database.
        /// </summary>
        internal interface IIgnoreInfoLoader
        {
            List<NodeIgnoreInfo> GetNodeIgnoreInfoForProfile(int profileId);
            List<VolumeIgnoreInfo> GetVolumeIgnoreInfoForProfile(int profileId);
        }

        internal class IgnoreInfoLoader : IIgnoreInfoLoader
        {
            /// <summary>
            /// Retrieves the ignore op status for nodes that have been discovered with specified <paramref name="profileId"/>.
            /// </summary>
            /// <param name="profileId">The profile id.</param>
            public List<NodeIgnoreInfo> GetNodeIgnoreInfoForProfile(int profileId)
            {
                // The LEFT JOIN plus ISNULL gives IsIgnored 0 to nodes with no matching ignore
                // row, and any nonzero value becomes 1. IgnoredNodeID is returned as stored even
                // when no ignore row matches.
                var query = @"
SELECT	
	NODE.NodeID,
	CASE CAST(ISNULL(IGNORED.IsIgnored, 0) AS int)
		WHEN 0 THEN 
			CAST(0 AS BIT) 
		ELSE 
			CAST(1 AS BIT)
	END AS IsIgnored,
    NODE.IgnoredNodeID
FROM dbo.DiscoveredNodes AS NODE
LEFT JOIN dbo.DiscoveryIgnoredNodes AS IGNORED ON NODE.IgnoredNodeID = IGNORED.ID
WHERE
	NODE.ProfileID = @profileId";

                List<NodeIgnoreInfo> result = new List<NodeIgnoreInfo>();

                using (var cmd = SqlHelper.GetTextCommand(query))
                {
                    cmd.Parameters.AddWithValue("@profileId", profileId);

                    using (var reader = SqlHelper.ExecuteReader(cmd))
                    {
                        while (reader.Read())
                        {
                            var nodeId = reader.GetInt32(0);
                            // GetBoolean works here because the CASE expression casts its result
                            // to BIT.
                            var isIgnored = reader.GetBoolean(1);
                            int? ignoreNodeId = null;
                            if (!reader.IsDBNull(2))
                            {
                                ignoreNodeId = reader.GetInt32(2);
                            }

                            var item = new NodeIgnoreInfo(nodeId, isIgnored, ignoreNodeId);
                            result.Add(item);
                        }
                    }
                }

                return result;
            }

            /// <summary>
            /// Retrieves the ignore op status for volumes that have been discovered with specified <paramref name="profileId"/>.
            /// </summary>
            /// <param name="profileId">The profile id.</param>
            public List<VolumeIgnoreInfo> GetVolumeIgnoreInfoForProfile(int profileId)
            {
                // A (VolumeIndex, DiscoveredNodeID) group counts as ignored if any of its rows has
                // a non-null IgnoredVolumeID. For example, two rows for index 3 of node 10, one
                // with IgnoredVolumeID 7, give 1. The joined ignore table does not affect the
                // value.
                var query = @"
SELECT 
	VOLUME.VolumeIndex,
	VOLUME.DiscoveredNodeID,
	CASE SUM(CASE WHEN VOLUME.IgnoredVolumeID IS NULL THEN 0 ELSE 1 END) 
		WHEN 0 THEN CAST(0 AS BIT)
		ELSE CAST(1 AS BIT) END
	AS IsIgnored
FROM DiscoveredVolumes AS VOLUME
LEFT JOIN dbo.DiscoveryIgnoredVolumes AS IGNORED
ON
	VOLUME.IgnoredVolumeID = IGNORED.ID
WHERE
	VOLUME.ProfileID = @profileId
GROUP BY
	VOLUME.VolumeIndex,
	VOLUME.DiscoveredNodeID
";

                List<VolumeIgnoreInfo> result = new List<VolumeIgnoreInfo>();

                using (var cmd = SqlHelper.GetTextCommand(query))
                {
                    cmd.Parameters.AddWithValue("@profileId", profileId);

                    using (var reader = SqlHelper.ExecuteReader(cmd))
                    {
                        while (reader.Read())
                        {
                            // The query returns the volume index before the node id, while the
                            // VolumeIgnoreInfo constructor takes the node id first.
                            var volumeIndex = reader.GetInt32(0);
                            var nodeId = reader.GetInt32(1);
                            var isIgnored = reader.GetBoolean(2);

                            var item = new VolumeIgnoreInfo(nodeId, volumeIndex, isIgnored);
                            result.Add(item);
                        }
                    }
                }

                return result;
            }
        }

        #endregion
    }
}
