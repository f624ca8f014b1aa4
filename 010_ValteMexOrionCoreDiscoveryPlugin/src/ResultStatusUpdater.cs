/*
 * Works out an import status for each discovered node in a profile result and replaces the
 * profile's stored node statuses with them. For each node, an identity finder decides whether it
 * matches an existing managed node, may be created new, or is a duplicate to skip. Scheduled
 * profiles also get a NeedUpdate flag on every status. The three providers are set by the public
 * constructor or assigned by internal callers.
 */
using System;
using System.Collections.Generic;
using ValteMex.Common.Utility;
using ValteMex.Logging;
using ValteMex.Orion.Core.Discovery.DAL;
using ValteMex.Orion.Core.DiscoveryPlugin.Deduplication;
using ValteMex.Orion.Core.DiscoveryPlugin.DAL;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.Orion.Core.DiscoveryPlugin
{
    public class ResultStatusUpdater
    {
        public static readonly Log log = new Log();

        internal IDiscoveredNodeIdentityFinder DiscoveredNodeIdentityFinderProvider { get; set; }
        internal DiscoveredNetObjectStatusesDAL DiscoveredNetObjectStatusDALProvider { get; set; }
        internal IDiscoveryDAL DiscoveryDALProvider { get; set; }

        /// <summary>
        /// With false, the providers stay null and must be assigned before Update is called.
        /// </summary>
        internal ResultStatusUpdater(bool createDefaultObjects)
        {
            if (createDefaultObjects)
            {
                DiscoveredNodeIdentityFinderProvider = new DiscoveredNodeIdentityFinder();
                DiscoveredNetObjectStatusDALProvider = new DiscoveredNetObjectStatusesDAL();
                DiscoveryDALProvider = new DiscoveryProfileDAL();
            }
        }

        public ResultStatusUpdater()
            : this(true)
        { }

        /// <summary>
        /// Throws when the node list or progress delegate is null or the result has no profile ID,
        /// before any lookups or writes.
        /// </summary>
        public void Update(int engineID,
            IImportDuplicateDetector primaryDuplicateDetector,
            IDiscoveryImportDeDuplicateManager deduplicationManager,
            CoreDiscoveryPluginResult coreResult, 
            Action<string, double> resultLog, 
            bool allowImportWhenSameIpOnAnotherEngine,
            bool allowCrossEngineNodeUpdates)
        {
            List<DiscoveredNode> discoveredNodes = coreResult.DiscoveredNodes;
            ParameterCheck.IsNotNull(discoveredNodes, "discoveredNodes", "List of discovered nodes must be provided.");
            ParameterCheck.IsNotNull(resultLog, "resultLog", "Delegate for progress must be provided.");
            if (!coreResult.ProfileId.HasValue)
                throw new ArgumentException("Can't update discovered net object statuses for profile which has no ProfileID");
            // Create result statuses for discovered objects
            bool profileIsScheduled = DiscoveryDALProvider.IsProfileScheduled(coreResult.ProfileId.Value);
            // Each status starts from this base flag, so scheduled profiles keep NeedUpdate
            // whichever branch follows.
            NetObjectStatus requeue = profileIsScheduled ? NetObjectStatus.NeedUpdate : NetObjectStatus.Nothing;
            double progress = 0.0;
            // Each node adds an equal share of 100, for example 4 nodes give 25 each; with no
            // nodes the double division gives Infinity, but the loop never runs.
            double progressStep = 100.0 / discoveredNodes.Count;
            List<DiscoveredNetObjectStatus> netObjectStatuses = new List<DiscoveredNetObjectStatus>();
            foreach (DiscoveredNode node in discoveredNodes)
            {
                int netObjectID = node.NodeID;
                DiscoveredNodeIdentityResultResult matchIdentity = 
                    DiscoveredNodeIdentityFinderProvider.Match(
                    engineID, 
                    primaryDuplicateDetector, 
                    deduplicationManager, 
                    allowImportWhenSameIpOnAnotherEngine,
                    allowCrossEngineNodeUpdates, 
                    node);

                DiscoveredNetObjectStatus status = new DiscoveredNetObjectStatus
                {
                    ProfileID = coreResult.ProfileId.Value,
                    NetObjectID = netObjectID,
                    NetObjectType = "N",
                    ImportStatus = requeue,
                    ManagedNetObjectID = matchIdentity.BestOrionNodeIdMatch
                };

                // A matched existing node gets its Orion ID copied onto the discovered node and is
                // flagged Managed.
                if (matchIdentity.BestOrionNodeIdMatch.HasValue) //this node exists in Orion and should be updated
                {
                    node.OrionNodeId = matchIdentity.BestOrionNodeIdMatch.Value;
                    status.ImportStatus |= NetObjectStatus.Managed;
                }
                else if (matchIdentity.AllowedToCreateNewNode) //this is a new node and should be created
                {
                    // ORing the value with itself leaves it unchanged, so a new node keeps only
                    // the base flag.
                    status.ImportStatus |= status.ImportStatus;
                }
                else //this duplicate node already existed in Orion and should be skipped
                {
                    // Neither matched nor allowed to be created, so the node is flagged as a
                    // duplicate.
                    status.ImportStatus |= NetObjectStatus.Duplicate;
                }
            
                // Progress is truncated to a whole number and appears only in debug logging.
                if (log.IsDebugEnabled)
                    log.DebugFormat("Import Status determined: Progress: {0}/100: {1}", (int)progress, status);

                netObjectStatuses.Add(status);
                progress += progressStep;
            }

            // All stored node ("N") statuses for the profile are deleted first, so the insert
            // below fully replaces them.
            DiscoveredNetObjectStatusDALProvider.DeleteDiscoveredNetObjectStatuses(coreResult.ProfileId.Value, "N");
            DiscoveredNetObjectStatusDALProvider.InsertDiscoveredNetObjectStatuses(netObjectStatuses, coreResult.ProfileId.Value);
        }
    }
}
