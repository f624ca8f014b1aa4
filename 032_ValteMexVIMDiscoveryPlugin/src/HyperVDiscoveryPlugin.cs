/*
 * Connects Hyper-V discovery to the Orion discovery framework and keeps the Hyper-V node records
 * for each profile. It supplies the Hyper-V detection and inventory activities. From a discovery
 * run it picks the endpoints that carry a Hyper-V feature and turns them into per-node records. It
 * stores those records per profile, replacing any earlier ones, and loads them back. On import it
 * matches the records against the core result by discovery NodeID, marks matching WMI nodes as
 * Hyper-V hosts and creates proposed host rows. All database access goes through the process-wide
 * ServiceLocator, which the constructor registers or initializes.
 */
using ValteMex.Logging;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.DiscoveryPlugin;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.PostProcessing;
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.Configuration;
using ValteMex.VIM.Common.Discovery;
using ValteMex.VIM.Common.Notification;
using ValteMex.VIM.Contract.Model;
using ValteMex.VIM.Data;
using ValteMex.VIM.Data.Db;
using ValteMex.VIM.Data.Linq;
using ValteMex.VIM.Data.Notifications;
using ValteMex.VIM.DiscoveryPlugin.Activities;
using ValteMex.VIM.DiscoveryPlugin.Notifications;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Orion = ValteMex.Orion.Core.Models.Discovery;
using Vim = ValteMex.VIM.Common;
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.VIM.DiscoveryPlugin
{
    public class HyperVDiscoveryPlugin : IDiscoveryPlugin, IBussinessLayerPostProcessing, IOneTimeJobSupport, IScheduledResultConvertor, IAgentPluginJobSupport
    {
        private Log log = new Log();

        /// <summary>
        /// Runs the service registration on every construction, so each new plugin instance
        /// re-registers the DAL and notification services in the shared locator.
        /// </summary>
        public HyperVDiscoveryPlugin()
        {
            InitializeServiceLocator();
        }

        public ValteMex.Orion.Core.Models.Discovery.DiscoveryPluginJobDescriptionBase GetJobDescription(DiscoveryConfigurationBase discoveryConfiguration)
        {
            HyperVDiscoveryPluginJobDescription result = new HyperVDiscoveryPluginJobDescription();
            CoreDiscoveryPluginConfiguration coreConfiguration = discoveryConfiguration.GetDiscoveryPluginConfiguration<CoreDiscoveryPluginConfiguration>();
            // When the profile has no core plugin configuration, the job falls back to the enum's
            // default polling method instead of failing.
            result.PreferredPollingMethod = coreConfiguration == null ? default(PreferredPollingMethod) : coreConfiguration.PreferredPollingMethod;
            return result;
        }

        /// <summary>
        /// Returns exactly one detection activity; the Hyper-V checks live in HyperVDetection.
        /// </summary>
        public IList<ValteMex.Orion.Discovery.Contract.Activity> GetDetectionDefinitions()
        {
            return new List<ValteMex.Orion.Discovery.Contract.Activity>() { (ValteMex.Orion.Discovery.Contract.Activity)new HyperVDetection() };
        }

        public IList<InventoryStep> GetInventoryDefinitions()
        {
            return new List<InventoryStep>() { (InventoryStep)new HyperVInventory() };
        }

        /// <summary>
        /// An empty list means this plugin adds no post-processing tasks.
        /// </summary>
        public IList<PostProcessingTask> GetPostProcessingTaskDefinition()
        {
            return new List<PostProcessingTask>();
        }

        /// <summary>
        /// Reads back the Hyper-V rows that StoreDiscoveryResult saved for the profile, so the two
        /// methods round-trip the same node records.
        /// </summary>
        public ValteMex.Orion.Core.Models.Discovery.DiscoveryPluginResultBase LoadResults(int profileID)
        {
            log.DebugFormat("Loading results from profile {0}", profileID);

            HyperVDiscoveryPluginResult result = new HyperVDiscoveryPluginResult();
            result.ProfileId = profileID;

            IEnumerable<VimDiscoveryPluginNode> nodes = ServiceLocator.GetService<IVimDiscoveryDAL>().GetVimDiscoveryPluginNodes(profileID, VirtualizationPlatform.Hyper_V);

            result.Nodes = nodes.ToList();

            return result;
        }

        /// <summary>
        /// Promotes discovered nodes to Hyper-V hosts in the database. It returns quietly when
        /// either the core part or the Hyper-V part of the result is missing, or when no Hyper-V
        /// nodes were found. Each node then has to pass every check in order: a core discovered
        /// node with the same NodeID, an assigned Orion node ID, an existing database row, and the
        /// WMI subtype. A node that fails any check is logged and skipped.
        /// </summary>
        public void ImportResults(DiscoveryResultBase discoveryResult, Action<string, double> logAction)
        {
            CoreDiscoveryPluginResult orionResult = discoveryResult.GetPluginResultOfType<CoreDiscoveryPluginResult>();

            if (orionResult == null)
            {
                log.ErrorFormat("Hyper-V Discovery - result from Core not found.");
                return;
            }

            HyperVDiscoveryPluginResult result = discoveryResult.GetPluginResultOfType<HyperVDiscoveryPluginResult>();

            if (result == null)
            {
                log.ErrorFormat("Hyper-V Discovery - result from Hyper-V not found.");
                return;
            }

            if (result.Nodes.Count == 0)
            {
                return;
            }

            INodeDAL orionDb = ServiceLocator.GetService<INodeDAL>();

            List<int> hyperVOrionNodeIDs = new List<int>();

            foreach (VimDiscoveryPluginNode node in result.Nodes)
            {
                int discoveryNodeId = node.NodeId;
                // The Hyper-V record's NodeId is the discovery-time node ID, so it is matched
                // against the core result's NodeID, not against the Orion database ID.
                var discoveredNode = orionResult.DiscoveredNodes.FirstOrDefault(item => item.NodeID == discoveryNodeId);

                if (discoveredNode == null)
                {
                    log.WarnFormat("Hyper-V Discovery - Orion node {0} not found", discoveryNodeId);
                    continue;
                }

                if (!discoveredNode.OrionNodeId.HasValue)
                {
                    log.WarnFormat("Hyper-V Discovery - provided Orion node {0} has no ID.", discoveryNodeId);
                    continue;
                }

                var orionNode = orionDb.GetNode(discoveredNode.OrionNodeId.Value);
                if (orionNode == null)
                {
                    log.WarnFormat("Hyper-V Discovery - Orion node with NodeID={0} not found in database.", discoveredNode.OrionNodeId.Value);
                    continue;
                }

                // Only WMI-polled nodes are promoted, compared case-insensitively; for example, a
                // node with subtype "SNMP" is skipped here even though Hyper-V was detected.
                if (!orionNode.ObjectSubType.Equals("WMI", StringComparison.OrdinalIgnoreCase))
                {
                    log.InfoFormat("Hyper-V Discovery - skipping node (NodeID={0}) which is not WMI.", discoveredNode.OrionNodeId.Value);
                    continue;
                }

                // The node row is written only when the machine type actually differs, which
                // avoids a database update for nodes already marked as Hyper-V.
                if (string.Compare(orionNode.MachineType, Vim.Strings.HyperVMachineType, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    orionNode.MachineType = Vim.Strings.HyperVMachineType;
                    orionDb.UpdateNode(orionNode);
                }

                // The entity type is set on every node that passes the checks, even when the
                // machine type was already correct.
                orionDb.UpdateEntityType(discoveredNode.OrionNodeId.Value, "Orion.VIM.Hosts");
                hyperVOrionNodeIDs.Add(discoveredNode.OrionNodeId.Value);
            }

            // Host creation and the new-nodes notification both run only when at least one node
            // was promoted; the count sent is the number of promoted nodes.
            if (hyperVOrionNodeIDs.Count > 0)
            {
                ProcessHyperVResults(hyperVOrionNodeIDs);

                ServiceLocator.GetService<INotificationsManager>().UpdateNewNodesFoundNotification(hyperVOrionNodeIDs.Count, VirtualizationPlatform.Hyper_V);
            }
        }

#region IScheduledResultConvertor

        /// <summary>
        /// Builds the Hyper-V part of a run's result from every endpoint that has a
        /// DiscoveredHyperVFeatureModel. Id stays null so the row counts as new. A missing node ID
        /// or profile ID becomes -1; for example, an endpoint without a node ID yields NodeId -1.
        /// </summary>
        public ValteMex.Orion.Core.Models.Discovery.DiscoveryPluginResultBase GetProfileResultFromDiscoveryRun(ValteMex.Orion.Discovery.Contract.DiscoveryRun discoveryRun, DiscoveryJobContext jobContext)
        {
            HyperVDiscoveryPluginResult hyperVPartResult = new HyperVDiscoveryPluginResult();

            hyperVPartResult.ProfileId = jobContext.ProfileId;
            hyperVPartResult.Nodes = new List<VimDiscoveryPluginNode>();

            HyperVDiscoveryPluginResult result = hyperVPartResult;

            result.Nodes.AddRange(
                discoveryRun.Endpoints
                .Where(endpoint => endpoint.GetFirstFeatureOfType<DiscoveredHyperVFeatureModel>() != null)
                .Select(input =>
                {
                    return new VimDiscoveryPluginNode()
                    {
                        Id = null,
                        NodeId = input.GetNodeID() ?? -1,
                        ProfileId = jobContext.ProfileId ?? -1,
                        Platform = (int)VirtualizationPlatform.Hyper_V
                    };
                }));

            log.DebugFormat("Number of Hyper-V nodes: {0}", result.Nodes.Count());

            return result;
        }

#endregion

#region AgentJob

        /// <summary>
        /// Persists the Hyper-V records for later LoadResults calls. It throws if the Hyper-V part
        /// is absent, and it stores nothing when the result carries no profile ID.
        /// </summary>
        public void StoreDiscoveryResult(DiscoveryResultBase result)
        {
            var vimResult = result.GetPluginResultOfType<HyperVDiscoveryPluginResult>();

            if (vimResult == null)
            {
                throw new InvalidOperationException("VIM part of result is missing");
            }

            if (!vimResult.ProfileId.HasValue)
            {
                return;
            }

            int profileId = vimResult.ProfileId.Value;

            log.DebugFormat("Storing results to profile {0} - number of results {1}.", profileId, vimResult.Nodes.Count);

            IVimDiscoveryDAL vimDb = ServiceLocator.GetService<IVimDiscoveryDAL>();

            // Deleting before saving makes the save a full replacement of the profile's Hyper-V
            // rows; without the delete, repeated runs would leave older rows beside the new ones.
            vimDb.DeleteVimDiscoveryPluginNodes(profileId, VirtualizationPlatform.Hyper_V);
            vimDb.SaveVimDiscoveryPluginNodes(vimResult.Nodes);
        }

        /// <summary>
        /// Lists this plugin's configuration, job description, result and discovered-object types.
        /// </summary>
        public List<Type> GetKnownTypes()
        {
            return new List<Type>()
            {
                typeof(Vim.Configuration.HyperVDiscoveryPluginConfiguration),
                typeof(HyperVDiscoveryPluginJobDescription),
                typeof(HyperVDiscoveryPluginResult),
                typeof(DiscoveredHyperV)
            };
        }

        public string GetImportPhaseName()
        {
            return "Node import";
        }

#endregion

#region BusinessLayerPostProcessing

        /// <summary>
        /// No ignore-list filtering is applied; the Hyper-V part is returned unchanged.
        /// </summary>
        public DiscoveryPluginResultBase FilterOutItemsFromIgnoreList(DiscoveryResultBase pluginResultBase)
        {
            return pluginResultBase.GetPluginResultOfType<HyperVDiscoveryPluginResult>();
        }

        /// <summary>
        /// Sets the Hyper-V machine type, in memory only, on each core discovered node that has a
        /// Hyper-V record with the same NodeID. A null result throws ArgumentNullException and a
        /// missing core part throws NullReferenceException. A missing Hyper-V part leaves the
        /// result untouched.
        /// </summary>
        public void ProcessDiscoveryResult(DiscoveryResultBase result)
        {
            if (result == null)
            {
                throw new ArgumentNullException();
            }

            var orionResult = result.GetPluginResultOfType<CoreDiscoveryPluginResult>();
            if (orionResult == null)
            {
                throw new NullReferenceException("core part of result is missing");
            }

            var vimResult = result.GetPluginResultOfType<HyperVDiscoveryPluginResult>();

            if (vimResult == null)
            {
                return;
            }

            foreach (var node in orionResult.DiscoveredNodes)
            {
                var itemToUpdate = vimResult.Nodes.FirstOrDefault(item => item.NodeId == node.NodeID);
                if (itemToUpdate != null)
                {
                    node.MachineType = Vim.Strings.HyperVMachineType;
                }
            }
        }

#endregion

#region IOneTimeJobSupport

        /// <summary>
        /// The node, address and credentials are ignored; every one-time job gets a fresh default
        /// Hyper-V configuration.
        /// </summary>
        public DiscoveryPluginConfigurationBase GetOneTimeJobConfiguration(int? nodeId, IPAddress ip, List<Credential> credentials)
        {
            return new HyperVDiscoveryPluginConfiguration();
        }

        /// <summary>
        /// Pre-selects the first DiscoveredHyperV in the tree only when a host row already exists
        /// for the node, so the selection shows whether the node is already monitored as a host.
        /// </summary>
        public void GetDiscoveredResourcesManagedStatus(DiscoveredObjectTree treeOfSelection, int nodeId)
        {
            var firstHyperV = treeOfSelection.GetAllTreeObjectsOfType<DiscoveredHyperV>().FirstOrDefault();

            if (firstHyperV != null)
            {
                Vim.Models.Host host = ServiceLocator.GetService<IHostDAL>().GetHostByNode(nodeId);
                firstHyperV.IsSelected = host != null;
            }
        }

        /// <summary>
        /// Applies the user's choice for the first DiscoveredHyperV in the tree and always returns
        /// an empty dictionary. When it is selected, the node is marked as a Hyper-V host in the
        /// tree and in the database, and a proposed host is created if none exists. When it is
        /// deselected, any existing Hyper-V host for the node is deleted. A tree with no
        /// DiscoveredHyperV changes nothing.
        /// </summary>
        public Dictionary<string, int> UpdateDiscoveredResourcesManagedStatus(DiscoveredObjectTree treeOfSelection, int nodeId)
        {
            Dictionary<string, int> results = new Dictionary<string, int>();
            var firstHyperV = treeOfSelection.GetAllTreeObjectsOfType<DiscoveredHyperV>().FirstOrDefault();

            if (firstHyperV == null)
            {
                return results;
            }

            if (firstHyperV.IsSelected)
            {
                // The tree's discovered node is found through the Hyper-V object's
                // DiscoveredNodeID. If it is absent, only a warning is logged and the database
                // update below still runs.
                var discoveredNode = treeOfSelection.GetAllTreeObjectsOfType<ValteMex.Orion.Core.Models.DiscoveredObjects.DiscoveredNode>()
                    .FirstOrDefault(item => item.NodeID == firstHyperV.DiscoveredNodeID);
                if (discoveredNode != null)
                {
                    discoveredNode.MachineType = Vim.Strings.HyperVMachineType;
                }
                else
                {
                    log.Warn("Hyper-V One time job - no corresponding Orion node found.");
                }

                var orionDb = ServiceLocator.GetService<INodeDAL>();

                var orionNode = orionDb.GetNode(nodeId);
                orionNode.MachineType = Vim.Strings.HyperVMachineType;
                orionNode.EntityType = "Orion.VIM.Hosts";
                orionDb.UpdateNode(orionNode);

                // The entity type is written both through UpdateNode and through UpdateEntityType,
                // and both run before host creation.
                orionDb.UpdateEntityType(nodeId, "Orion.VIM.Hosts");

                ProcessHyperVResults(new int[] { nodeId });
            }
            else
            {
                IHostDAL hostDb = ServiceLocator.GetService<IHostDAL>();
                var host = hostDb.GetHostByNode(nodeId);
                if (host != null)
                {
                    hostDb.DeleteHost(host.ID, VirtualizationPlatform.Hyper_V);
                }
            }

            return results;
        }

#endregion

#region ICustomSelectionMode

        /// <summary>
        /// No custom groups or selection types are offered; both methods return empty arrays.
        /// </summary>
        public IEnumerable<ValteMex.Orion.Core.Models.Interfaces.IDiscoveredObjectGroup> GetDiscoveredObjectGroups()
        {
            return new ValteMex.Orion.Core.Models.Interfaces.IDiscoveredObjectGroup[0];
        }

        public IEnumerable<ValteMex.Orion.Core.Models.Interfaces.ISelectionType> GetSelectionTypes()
        {
            return new ValteMex.Orion.Core.Models.Interfaces.ISelectionType[0];
        }
#endregion

        /// <summary>
        /// Converts an old-format result by reading the profile's stored Hyper-V records. It keeps
        /// only the records whose NodeId also appears in the old result's DiscoveryNodes.
        /// </summary>
        public DiscoveryPluginResultBase CreatePluginResultFromOldDiscoveryResult(ValteMex.Orion.Core.Models.OldDiscoveryModels.DiscoveryResult oldResult)
        {
            var nodes = ServiceLocator.GetService<IVimDiscoveryDAL>()
                .GetVimDiscoveryPluginNodes(oldResult.ProfileID, VirtualizationPlatform.Hyper_V).Where(n => oldResult.DiscoveryNodes.Any(dn => dn.NodeID == n.NodeId));
            var pluginResult = new HyperVDiscoveryPluginResult();
            pluginResult.Nodes.AddRange(nodes);
            return pluginResult;
        }

        /// <summary>
        /// Fills the shared ServiceLocator. If the locator is already initialized, each service is
        /// replaced under the lock with a new instance and the method returns; the true argument
        /// lets Activator use non-public constructors. Otherwise a container is built outside the
        /// lock. The initialized flag is checked again before use, because another thread may have
        /// initialized the locator in the meantime; in that case the new container is simply not
        /// used.
        /// </summary>
        private void InitializeServiceLocator()
        {
            lock (ServiceLocator.SyncRoot)
            {
                if (ServiceLocator.IsInitialized)
                {
                    ServiceLocator.AddOrReplaceService<IVimDiscoveryDAL>((IVimDiscoveryDAL)Activator.CreateInstance(typeof(VimDiscoveryDAL), true));
                    ServiceLocator.AddOrReplaceService<IHostDAL>((IHostDAL)Activator.CreateInstance(typeof(HostDAL), true));
                    ServiceLocator.AddOrReplaceService<INodeDAL>((INodeDAL)Activator.CreateInstance(typeof(NodeDAL), true));
                    ServiceLocator.AddOrReplaceService<INotificationsManager>((INotificationsManager)Activator.CreateInstance(typeof(NotificationsManager), true));
                    ServiceLocator.AddOrReplaceService<IIndicationPublisher>((IIndicationPublisher)Activator.CreateInstance(typeof(VimIndicationPublisher), true));
                    return;
                }
            }

            var typeMaps = new KeyValuePair<Type, Type>[]
            {
                VimDiscoveryPlugin.GetTypes<IVimDiscoveryDAL, VimDiscoveryDAL>(),
                VimDiscoveryPlugin.GetTypes<IHostDAL, HostDAL>(),
                VimDiscoveryPlugin.GetTypes<INodeDAL, NodeDAL>(),
                VimDiscoveryPlugin.GetTypes<INotificationsManager, NotificationsManager>(),
                VimDiscoveryPlugin.GetTypes<IIndicationPublisher, VimIndicationPublisher>(),
            };

            var container = new ServiceContainer();
            container.Initialize();
            container.Load(typeMaps);

            lock (ServiceLocator.SyncRoot)
            {
                if (!ServiceLocator.IsInitialized)
                {
                    ServiceLocator.Initialize(container, false);
                }
            }
        }

        /// <summary>
        /// Creates a proposed, WMI-polled Hyper-V host for each node ID that has no host yet and
        /// leaves existing hosts untouched. For example, given IDs 5 and 7 where node 5 already has
        /// a host, only one host is inserted, for node 7.
        /// </summary>
        internal void ProcessHyperVResults(IEnumerable<int> hyperVOrionNodeIDs)
        {
            var hostDb = ServiceLocator.GetService<IHostDAL>();

            foreach (var orionNodeId in hyperVOrionNodeIDs)
            {
                var host = hostDb.GetHostByNode(orionNodeId);

                if (host == null)
                {
                    host = new Vim.Models.Host()
                    {
                        NodeID = orionNodeId,
                        HostStatus = Vim.Models.HostStatus.Manageable,
                        ManagedStatus = VimManagedStatus.Proposed,
                        PollingMethod = Vim.Models.HostPollingMethod.WMI,
                        PollingSource = Vim.Models.PollingSource.Discovery,
                        Platform = VirtualizationPlatform.Hyper_V
                    };
                    hostDb.InsertUpdateHost(host);
                }
            }
        }

        public string PluginId
        {
            // The identifier comes from a shared constant, so every instance reports the same
            // plugin ID.
            get { return Vim.Strings.AgentPluginId; }
        }
    }
}
