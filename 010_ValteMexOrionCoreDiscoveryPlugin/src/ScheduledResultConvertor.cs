/*
 * Builds a CoreDiscoveryPluginResult from an old-style DiscoveryResult by reloading the stored
 * nodes, volumes and pollers for the same profile. All lookups are loaded once per call: node
 * ("N") and volume ("V") pollers grouped by NetObjectID, nodes keyed by NodeID, and volumes
 * grouped by DiscoveredNodeID. The old result's nodes then drive which stored records are copied
 * into the new result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Core.DiscoveryPlugin.DAL;
using ValteMex.Orion.Core.Discovery.DAL;
using ValteMex.Orion.Core.Models;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.OldDiscoveryModels;

namespace ValteMex.Orion.Core.DiscoveryPlugin
{
    internal class ScheduledResultConvertor
    {
        public CoreDiscoveryPluginResult Convert(DiscoveryResult oldResult)
        {
            var discoveryResult = new CoreDiscoveryPluginResult();

            DiscoveredNodesDAL discoveredNodesDal = new DiscoveredNodesDAL();
            DiscoveredVolumesDAL discoveredVolumesDal = new DiscoveredVolumesDAL();
            DiscoveredPollersDAL discoveredPollersDal = new DiscoveredPollersDAL();

            // Each dictionary value is an IGrouping holding all pollers for one NetObjectID, so
            // AddRange below adds every poller in that group.
            var nodePollers =
                (discoveredPollersDal.GetDiscoveredPollers(oldResult.ProfileID, "N"))
                    .GroupBy(item => item.NetObjectID)
                    .ToDictionary(item => item.Key);

            var volumePollers =
                (discoveredPollersDal.GetDiscoveredPollers(oldResult.ProfileID, "V"))
                    .GroupBy(item => item.NetObjectID)
                    .ToDictionary(item => item.Key);

            var profileID = oldResult.ProfileID;

            // ToDictionary throws on a duplicate key, so the stored nodes of one profile must have
            // distinct NodeIDs.
            var nodesByIdIndex = discoveredNodesDal.GetDiscoveredNodesByProfile(profileID)
                .ToDictionary(item => item.NodeID);

            var volumesByNodeIdIndex = discoveredVolumesDal.GetDiscoveredVolumesByProfile(profileID)
                .GroupBy(item => item.DiscoveredNodeID)
                .ToDictionary(item => item.Key);

            foreach (var discoveryNode in oldResult.DiscoveryNodes)
            {
                // The indexer throws KeyNotFoundException if an old node's ID is not among the
                // stored nodes for the profile. Every old node must therefore be stored.
                var newDiscoveredNode = nodesByIdIndex[discoveryNode.NodeID];
                discoveryResult.DiscoveredNodes.Add(newDiscoveredNode);

                if (nodePollers.ContainsKey(discoveryNode.NodeID))
                {
                    discoveryResult.DiscoveredPollers.AddRange(nodePollers[discoveryNode.NodeID]);
                }

                if (volumePollers.ContainsKey(discoveryNode.NodeID))
                {
                    discoveryResult.DiscoveredPollers.AddRange(volumePollers[discoveryNode.NodeID]);
                }

                // The index lookup below throws if the old node lists volumes but none are stored
                // for it, so it runs only when both old and stored volumes exist.
                if (discoveryNode.Volumes != null && discoveryNode.Volumes.Any()
                    && volumesByNodeIdIndex.ContainsKey(discoveryNode.NodeID))
                {
                    var discoveredVolumes = volumesByNodeIdIndex[discoveryNode.NodeID];
                    foreach (var volume in discoveryNode.Volumes)
                    {
                        // The old volume's VolumeID is matched against the stored VolumeIndex. For
                        // example, VolumeID 3 picks the first stored volume of this node whose
                        // VolumeIndex is 3, and an old volume with no match is silently dropped.
                        int volumeIndex = volume.VolumeID;
                        var discoveredVolume = discoveredVolumes.FirstOrDefault(item => item.VolumeIndex == volumeIndex);
                        if (discoveredVolume != null)
                        {
                            discoveryResult.DiscoveredVolumes.Add(discoveredVolume);
                        }
                    }
                }
            }

            return discoveryResult;
        }
    }
}
