using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Common.Utility;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.DiscoveryPlugin.Deduplication;
using ValteMex.Orion.Core.DiscoveryPlugin.InternalImplementations;
using ValteMex.Orion.Core.DiscoveryPlugin.InternalInterfaces;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using CoreCredentials = ValteMex.Orion.Core.Models.Credentials;

namespace ValteMex.Orion.Core.DiscoveryPlugin
{
    /// <summary>
    /// Turns the selected nodes of a core discovery result into managed nodes with their pollers
    /// and volumes, or updates the managed node a discovered node was matched to.
    /// </summary>
    public class ResultImporter
    {
        private static readonly Log log = new Log();

        internal IAddNode AddNodeProvider { get; set; }
        internal IAddVolume AddVolumeProvider { get; set; }
        internal IPollerImporter PollerImporterProvider { get; set; }
        internal IUpdateNodeCredentials UpdateNodeCredentialsProvider { get; set; }
        internal IDiscoveredNodeToEngine DiscoveredNodeToEngineProvider { get; set; }
        internal IAddWebCommunityStrings AddWebCommunityStringsProvider { get; set; }
        internal INodeBLDAL NodeBLDALProvider { get; set; }
        internal IDiscoveredNodeIdentityFinder DiscoveredNodeIdentityFinderProvider { get; set; }

        /// <summary>
        /// With false, no providers are created and the caller must assign them before importing.
        /// </summary>
        internal ResultImporter(bool createDefaultObjects)
        {
            // With false every provider stays null, and the first call that uses one throws.
            if (createDefaultObjects)
            {
                AddNodeProvider = new AddNodeViaImportHelper();
                AddVolumeProvider = new AddVolumeViaImportHelper();
                PollerImporterProvider = new PollerImporterViaImportHelper();
                UpdateNodeCredentialsProvider = new UpdateNodeCredentialsViaImportHelper();
                DiscoveredNodeToEngineProvider = new DiscoveredNodeToEngineViaImportHelper();
                AddWebCommunityStringsProvider = new AddWebCommunityStringsViaImportHelper();
                NodeBLDALProvider = new NodeBLDALViaStatic();
                DiscoveredNodeIdentityFinderProvider = new DiscoveredNodeIdentityFinder();
            }
        }

        public ResultImporter()
            : this(true)
        { }

        /// <summary>
        /// Imports every selected node; a node that fails is logged as Failed and the import goes
        /// on with the next one. Without an engine id each node goes to the engine of its profile.
        /// </summary>
        public void Import(int engineId,
            IImportDuplicateDetector primaryDuplicateDetector,
            IDiscoveryImportDeDuplicateManager deduplicationManager,
            CoreDiscoveryPluginResult coreResult,
            Dictionary<int, Credential> credentials,
            Action<string, double> resultLog,
            bool allowImportWhenSameIpOnAnotherEngine,
            bool allowCrossEngineNodeUpdates)
        {
            ParameterCheck.IsNotNull(coreResult, "coreResult", "Discovery result must be provided.");
            ParameterCheck.IsNotNull(credentials, "credentials", "Credentials must be provided.");
            ParameterCheck.IsNotNull(resultLog, "resultLog", "Delegate for progress must be provided.");

            Intervals intervals = ImportHelper.GetSettingsPollingIntervals();
            // Only selected nodes are imported, and progress is divided among them alone.
            List<DiscoveredNode> nodes = coreResult.DiscoveredNodes.Where(n => n.IsSelected).ToList();
            // Any engineId of 0 or less counts as none. A node that the mapping leaves out makes
            // nodeEngines[node] throw inside the try below, so that node is reported as Failed.
            IDictionary<DiscoveredNode, int> nodeEngines = engineId > 0
                ? nodes.ToDictionary(n => n, n => engineId)
                : DiscoveredNodeToEngineProvider.MapNodesToEngine(nodes);

            var communities = new List<string>();
            double progress = 0.0;
            // Math.Max keeps the divisor at least 1. Four nodes give 25 per node and 100 after the
            // last one; with no nodes the loop never runs.
            double progressStep = 100.0 / Math.Max(nodes.Count, 1);
            foreach (DiscoveredNode node in nodes)
            {
                ImportStatus status;
                try
                {
                    status = ImportNode(node, nodeEngines[node], primaryDuplicateDetector, deduplicationManager,
                        allowImportWhenSameIpOnAnotherEngine, allowCrossEngineNodeUpdates, coreResult, credentials, intervals, communities);
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("Import of discovered node {0}:{1} failed.", node.NodeID, node.IP), ex);
                    status = ImportStatus.Failed;
                }

                // Progress also advances for a failed node, so it reaches 100 once the last node
                // is done.
                progress += progressStep;
                log.DebugFormat("Import of discovered node {0}:{1}: {2}", node.NodeID, node.IP, status);
                resultLog(string.Format("{0} ({1}): {2}", node.DisplayName, node.IP, status), progress);
            }

            // Called once after all nodes, even with an empty list. Distinct drops a community
            // collected from several nodes, and an exception here is not caught by the per-node
            // handler.
            AddWebCommunityStringsProvider.AddWebCommunityStrings(communities.Distinct());
        }

        public bool ImportPoller(DiscoveredPoller poller)
        {
            // Returns whatever the poller provider reports for the assignment.
            return PollerImporterProvider.AddPoller(new PollerAssignment(poller.NetObjectType, poller.NetObjectID, poller.PollerType));
        }

        /// <summary>
        /// volumeId gets the id of the new volume, -1 when the volume was not added.
        /// </summary>
        public void ImportVolume(DiscoveredVolume volume, int nodeId, string nodeCaption, Intervals intervals, out int volumeId)
        {
            Volume orionVolume = ImportHelper.GetOrionVolumeModel(volume, nodeId, nodeCaption);
            if (!AddVolumeProvider.AddVolume(orionVolume, intervals.VolumePollInterval, intervals.VolumeStatPollInterval, intervals.RediscoveryInterval, out volumeId))
            {
                log.DebugFormat("Volume {0} of node {1} was not added.", volume.VolumeIndex, nodeId);
            }
        }

        private ImportStatus ImportNode(DiscoveredNode node, int nodeEngineId,
            IImportDuplicateDetector primaryDuplicateDetector,
            IDiscoveryImportDeDuplicateManager deduplicationManager,
            bool allowImportWhenSameIpOnAnotherEngine,
            bool allowCrossEngineNodeUpdates,
            CoreDiscoveryPluginResult coreResult,
            Dictionary<int, Credential> credentials,
            Intervals intervals,
            List<string> communities)
        {
            // The match decides everything that follows: update a matched managed node, refuse, or
            // add a new one.
            DiscoveredNodeIdentityResultResult identity = DiscoveredNodeIdentityFinderProvider.Match(nodeEngineId, primaryDuplicateDetector,
                deduplicationManager, allowImportWhenSameIpOnAnotherEngine, allowCrossEngineNodeUpdates, node);
            log.DebugFormat("Discovered node {0}:{1} identity: {2}", node.NodeID, node.IP, identity);

            Credential credential = null;
            // The credential stays null when the node has no credential id or the id is missing
            // from the dictionary.
            if (node.CredentialId.HasValue)
            {
                credentials.TryGetValue(node.CredentialId.Value, out credential);
            }

            if (identity.BestOrionNodeIdMatch.HasValue)
            {
                // Volumes are loaded because ImportVolumes skips every index the managed node
                // already has.
                Node orionNode = NodeBLDALProvider.GetNodeWithOptions(identity.BestOrionNodeIdMatch.Value, false, true);
                // OrionNodeId is set before the update, so it records the match even if a later
                // step throws.
                node.OrionNodeId = orionNode.ID;

                // UpdateNode changes only the in-memory model; the row is written below, and only
                // for an update type that says so.
                NodeUpdateType updateType = UpdateNode(orionNode, node, credential);
                if (updateType.IsUpdate())
                {
                    NodeBLDALProvider.UpdateNode(orionNode);
                }
                if (updateType.IsImportOfPollersAllowed())
                {
                    ImportNodePollers(coreResult, node, orionNode.ID);
                }
                if (updateType.IsImportOfSubelementsAllowed())
                {
                    ImportVolumes(coreResult, node, orionNode, intervals);
                }
                // Pollers and volumes may be imported even when nothing was written, and the
                // status then stays AlreadyManaged.
                return updateType.IsUpdate() ? ImportStatus.Updated : ImportStatus.AlreadyManaged;
            }

            if (!identity.AllowedToCreateNewNode)
            {
                // Reached only without a match; the flag chooses which kind of duplicate to
                // report.
                return identity.SameNodeOnDifferentEngine ? ImportStatus.AlreadyManagedOnDifferentEngine : ImportStatus.AlreadyManaged;
            }

            Node newNode = ImportHelper.GetNodeModel(node, nodeEngineId);
            // Credentials go on the model before AddNode, so the inserted node already carries
            // them.
            ApplyCredential(newNode, node, credential);
            // A false result is reported as AlreadyManaged, and no pollers, volumes or community
            // are added.
            if (!AddNodeProvider.AddNode(newNode, intervals.NodePollInterval, intervals.NodeTopologyPollInterval, intervals.NodeStatPollInterval, intervals.RediscoveryInterval, true))
            {
                return ImportStatus.AlreadyManaged;
            }

            // The new ID comes from AddNode, so pollers and volumes can only be imported after it.
            node.OrionNodeId = newNode.ID;
            ImportNodePollers(coreResult, node, newNode.ID);
            ImportVolumes(coreResult, node, newNode, intervals);

            // Only newly added nodes contribute, and only with an SnmpCredentialsV2 credential,
            // whatever the node's sub type.
            var community = credential as CoreCredentials.SnmpCredentialsV2;
            if (community != null)
            {
                communities.Add(community.Community);
            }
            return ImportStatus.Success;
        }

        /// <summary>
        /// An ICMP result or a node without credential brings nothing to update. A managed SNMP or
        /// WMI node keeps its technology; only an ICMP node may take the other one.
        /// </summary>
        internal NodeUpdateType UpdateNode(Node orionNode, DiscoveredNode node, Credential credential)
        {
            if (node.SubType == DiscoveredNodeSubType.ICMP || credential == null)
            {
                return NodeUpdateType.UpdateNotNeeded;
            }

            // A managed WMI node stays WMI when discovered over SNMP; a managed ICMP node may
            // become SNMP or WMI.
            if (orionNode.NodeSubType != DiscoveredNodeSubType.ICMP && orionNode.NodeSubType != node.SubType)
            {
                return NodeUpdateType.UpdateForbiddenIncompatibleTechnology;
            }

            ApplyCredential(orionNode, node, credential);
            // Each discovered value is copied only when it is non-empty, so an empty value never
            // clears a stored one. VendorIcon follows Vendor even when the icon is empty.
            if (!string.IsNullOrEmpty(node.Vendor))
            {
                orionNode.Vendor = node.Vendor;
                orionNode.VendorIcon = node.VendorIcon;
            }
            if (!string.IsNullOrEmpty(node.MachineType))
            {
                orionNode.MachineType = node.MachineType;
            }
            if (!string.IsNullOrEmpty(node.SysObjectId))
            {
                orionNode.SysObjectID = node.SysObjectId;
            }
            // Updated is returned even when ApplyCredential found no credential of a fitting type.
            return NodeUpdateType.Updated;
        }

        private void ApplyCredential(Node orionNode, DiscoveredNode node, Credential credential)
        {
            // SNMP takes only SnmpCredentials and WMI only UsernamePasswordCredential; any other
            // pairing leaves the node unchanged.
            var snmpCredential = credential as CoreCredentials.SnmpCredentials;
            var wmiCredential = credential as UsernamePasswordCredential;
            if (node.SubType == DiscoveredNodeSubType.SNMP && snmpCredential != null)
            {
                // The managed node's own SNMP port is kept, while the SNMP version comes from
                // discovery.
                UpdateNodeCredentialsProvider.UpdateNodesSnmpCredential(orionNode, snmpCredential, orionNode.SNMPPort, node.SnmpVersion);
            }
            else if (node.SubType == DiscoveredNodeSubType.WMI && wmiCredential != null)
            {
                UpdateNodeCredentialsProvider.UpdateNodesWmiCredential(orionNode, wmiCredential);
            }
        }

        private void ImportNodePollers(CoreDiscoveryPluginResult coreResult, DiscoveredNode node, int orionNodeId)
        {
            // Pollers are matched by discovered node id, and each is passed on as a new
            // DiscoveredPoller carrying the managed node id.
            foreach (DiscoveredPoller poller in coreResult.DiscoveredPollers.Where(p => p.NetObjectType == DiscoveredPoller.DiscoveredNodeNetObjectType && p.NetObjectID == node.NodeID))
            {
                ImportPoller(new DiscoveredPoller(poller) { NetObjectID = orionNodeId });
            }
        }

        /// <summary>
        /// Adds the node's selected volumes that the managed node does not have yet, each with the
        /// volume pollers discovered for the node.
        /// </summary>
        private void ImportVolumes(CoreDiscoveryPluginResult coreResult, DiscoveredNode node, Node orionNode, Intervals intervals)
        {
            // Volume pollers are keyed by the discovered node id, not by a volume, so every added
            // volume gets the same set. ToList runs the filter only once.
            var volumePollers = coreResult.DiscoveredPollers.Where(p => p.NetObjectType == DiscoveredPoller.DiscoveredVolumeNetObjectType && p.NetObjectID == node.NodeID).ToList();
            foreach (DiscoveredVolume volume in coreResult.DiscoveredVolumes.Where(v => v.DiscoveredNodeID == node.NodeID && v.IsSelected))
            {
                // orionNode.Volumes is not extended in this loop, so two selected volumes with one
                // index both reach ImportVolume.
                if (orionNode.Volumes.Any(v => v.VolumeIndex == volume.VolumeIndex))
                {
                    continue;
                }

                int volumeId;
                ImportVolume(volume, orionNode.ID, orionNode.Caption, intervals, out volumeId);
                // -1 means the volume was not added, so it gets no pollers.
                if (volumeId == -1)
                {
                    continue;
                }

                foreach (DiscoveredPoller poller in volumePollers)
                {
                    ImportPoller(new DiscoveredPoller(poller) { NetObjectID = volumeId });
                }
            }
        }
    }
}
