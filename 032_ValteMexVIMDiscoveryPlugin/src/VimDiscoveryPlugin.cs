/*
 * Connects vSphere detection to the generic discovery framework, with the class's methods serving
 * as callbacks the framework invokes at each stage. A job description is built from the selected
 * credentials and all stored service URIs. Endpoints that connected are turned into plugin nodes,
 * and those nodes are stored and loaded per profile with a delete-then-save. The core result's
 * nodes and pollers are adjusted to match. On import, the matching Orion nodes are updated and an
 * indication is published for the poller. Every data access goes through DAL services that the
 * constructor registers in the shared ServiceLocator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Indications;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.SharedCredentials;
using Credential = ValteMex.Orion.Core.SharedCredentials.Credential;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.DiscoveryPlugin;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Contract.PostProcessing;
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.Configuration;
using ValteMex.VIM.Common.Discovery;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.Notification;
using ValteMex.VIM.Contract;
using ValteMex.VIM.Contract.Model;
using ValteMex.VIM.Data;
using ValteMex.VIM.Data.Db;
using ValteMex.VIM.Data.Linq;
using ValteMex.VIM.DiscoveryPlugin.Activities;
using ValteMex.VIM.DiscoveryPlugin.Deduplication;
using VMWareVSphereServiceModel = ValteMex.VIM.Contract.Model.VMwareVSphereServiceModel;
using VMWareVSphereDeviceModel = ValteMex.VIM.Contract.Model.VMwareVSphereDeviceModel;

namespace ValteMex.VIM.DiscoveryPlugin
{
    /// <summary>
    /// Each public or explicit interface member is a framework callback; several return empty or
    /// fixed values because this plugin has nothing to add at that stage.
    /// </summary>
    public class VimDiscoveryPlugin : IDiscoveryPlugin, IResultManagement, IDuplicateDetectorProvider, IDiscoveryMigration, IBussinessLayerPostProcessing,
        IScheduledResultConvertor, IDuplicateMergeProvider, IOneTimeJobSupport, IAgentPluginJobSupport
    {
        /// <summary>
        /// Shared logger for all methods; ImportResults has a parameter also named log, so inside
        /// that method the field must be reached as this.log.
        /// </summary>
        private Log log = new Log();

        /// <summary>
        /// Key of the global setting holding the probe timeout that GetJobDescription passes to
        /// detection.
        /// </summary>
        private const string ESX_TIMEOUT_SETTING_NAME = "SWNetPerfMon-Settings-ESX API Timeout";

        /// <summary>
        /// Every construction registers the DAL services again, so the most recently created
        /// plugin's DAL instances are the ones the locator hands out.
        /// </summary>
        public VimDiscoveryPlugin()
        {
            InitializeServiceLocator();
        }

        /// <summary>
        /// Pairs an interface with its implementation for the container's section list; the generic
        /// constraint rejects, at compile time, an implementation that does not implement the
        /// interface.
        /// </summary>
        internal static KeyValuePair<Type, Type> GetTypes<TInterface, TImplementation>()
            where TImplementation: TInterface
        {
            return new KeyValuePair<Type, Type>(typeof (TInterface), typeof (TImplementation));
        }

        private void InitializeServiceLocator()
        {
            lock (ServiceLocator.SyncRoot)
            {
                // Fast path: when another component already set the locator up, only the three DAL
                // registrations are replaced and no container is built.
                if (ServiceLocator.IsInitialized)
                {
                    ServiceLocator.AddOrReplaceService<IVimDiscoveryDAL>(new VimDiscoveryDAL());
                    ServiceLocator.AddOrReplaceService<IServiceURIDAL>(new ServiceURIDAL());
                    ServiceLocator.AddOrReplaceService<IMigrationDAL>(new MigrationDAL());
                    return;
                }
            }

            // The container is built outside the lock, so two threads may each build one. The
            // second check under the lock makes sure only the first to arrive is installed. A
            // container that loses that race is discarded, and this plugin's DAL services are
            // added to the installed one instead.
            var sections = new KeyValuePair<Type, Type>[]
            {
                GetTypes<IVimDiscoveryDAL, VimDiscoveryDAL>(),
                GetTypes<IServiceURIDAL, ServiceURIDAL>(),
                GetTypes<IMigrationDAL, MigrationDAL>()
            };

            var container = new ServiceContainer();
            container.Initialize();
            container.Load(sections);

            lock (ServiceLocator.SyncRoot)
            {
                if (!ServiceLocator.IsInitialized)
                {
                    ServiceLocator.Initialize(container, false);
                }
                else
                {
                    ServiceLocator.AddOrReplaceService<IVimDiscoveryDAL>(new VimDiscoveryDAL());
                    ServiceLocator.AddOrReplaceService<IServiceURIDAL>(new ServiceURIDAL());
                    ServiceLocator.AddOrReplaceService<IMigrationDAL>(new MigrationDAL());
                }
            }
        }

        public IList<Activity> GetDetectionDefinitions()
        {
            return new List<Activity>() { new VimDetection() };
        }

        public string GetImportPhaseName()
        {
            return "Node import";
        }

        public IList<InventoryStep> GetInventoryDefinitions()
        {
            return new List<InventoryStep>() { new VimInventory() };
        }

        /// <summary>
        /// int.TryParse fails on null or non-numeric text, so a missing setting or a value such as
        /// "abc" yields defValue, while "5000" yields 5000.
        /// </summary>
        private static int GetESXTimeoutSetting(int defValue)
        {
            int num;
            return (!int.TryParse(SettingsDAL.Get(ESX_TIMEOUT_SETTING_NAME), out num) ? defValue : num);
        }

        /// <summary>
        /// Throws when the discovery configuration has no vSphere part. Otherwise it fills the
        /// probe timeout, the enabled flag, the resolved credentials and the service URIs.
        /// </summary>
        public DiscoveryPluginJobDescriptionBase GetJobDescription(DiscoveryConfigurationBase discoveryConfiguration)
        {
            log.Debug("VIM GetJobDescription started.");
            var vimDiscoveryPluginConfiguration =
                discoveryConfiguration.GetDiscoveryPluginConfiguration<VimDiscoveryPluginConfiguration>();
            if (vimDiscoveryPluginConfiguration == null)
            {
                throw new InvalidOperationException("Unable to get VIM configuration part.");
            }

            var vimDiscoveryPluginJobDescription = new VimDiscoveryPluginJobDescription();
            // The timeout falls back to 3000 when the setting cannot be parsed.
            vimDiscoveryPluginJobDescription.ProbeTimeout = GetESXTimeoutSetting(3000);
            vimDiscoveryPluginJobDescription.IsDiscoveryForVimEnabled = vimDiscoveryPluginConfiguration.IsDiscoveryForVimEnabled;
                
            var credentialManager = new CredentialManager();
            log.DebugFormat("Selected {0} credentials.", vimDiscoveryPluginConfiguration.SelectedVmWareCredentials.Count);
            // Credential IDs that no longer resolve are logged and skipped, so the job may carry
            // fewer credentials than were selected; an empty selection gives an empty list.
            foreach (var credId in vimDiscoveryPluginConfiguration.SelectedVmWareCredentials)
            {
                var cred = credentialManager.GetCredential<UsernamePasswordCredential>("VIM", (int)credId);
                if (cred != null)
                {
                    vimDiscoveryPluginJobDescription.SelectedVmWareCredentials.Add(new VimCredentials()
                    {
                        Id = cred.ID.Value,
                        Login = cred.Username,
                        Password = cred.Password
                    });
                }
                else
                {
                    log.Error("Credentials with ID = " + credId + " not found.");
                }
            }

            // Every stored service URI goes into the job, not only ones tied to the selected
            // credentials; each is copied into a VimServiceUri with its Id and address.
            var service_uris = ServiceLocator.GetService<IServiceURIDAL>().GetVMServiceURIs();

            vimDiscoveryPluginJobDescription.WebServiceURIs = service_uris.Select(
                uri => new VimServiceUri() {Id = uri.Id, Uri = uri.URI}).ToList();

            log.Debug("VIM GetJobDescription finished.");

            return vimDiscoveryPluginJobDescription;
        }

        /// <summary>
        /// The four plugin types that travel inside configurations and job descriptions, handed to
        /// the framework so it can recognise them.
        /// </summary>
        public List<Type> GetKnownTypes()
        {
            return new List<Type>()
            {
                typeof (VimDiscoveryPluginConfiguration),
                typeof (VimDiscoveryPluginJobDescription),
                typeof(VimCredentials),
                typeof(VimServiceUri)
            };
        }

        /// <summary>
        /// No post-processing tasks are contributed.
        /// </summary>
        public IList<PostProcessingTask> GetPostProcessingTaskDefinition()
        {
            return new List<PostProcessingTask>();
        }

        /// <summary>
        /// Builds one plugin node per endpoint that has vSphere protocol information and connected
        /// successfully; endpoints lacking either are dropped.
        /// </summary>
        public DiscoveryPluginResultBase GetProfileResultFromDiscoveryRun(DiscoveryRun discoveryRun,
            DiscoveryJobContext jobContext)
        {
            log.Debug("Loading result from discovery run");


            // validItems is a lazy query, so Count() below and the Select that follows each
            // enumerate the endpoints and inspect their protocols and features again.
            var validItems =
                discoveryRun.Endpoints.Select(
                    endpoint =>
                        new
                        {
                            EndPoint = endpoint,
                            ProtocolInfo = endpoint.GetFirstProtocolOfType<VMWareVSphereServiceModel>(),
                            FeatureInfo = endpoint.GetFirstFeatureOfType<VMWareVSphereDeviceModel>()
                        })
                    .Where(item => item.ProtocolInfo != null && item.ProtocolInfo.SuccessfullyConnected);

            log.DebugFormat("Number of valid devices: {0}", validItems.Count());

            // An endpoint can have protocol info but no device feature; substituting an empty
            // model lets the initializer read default property values instead of dereferencing
            // null.
            var dummyDevice = new VMWareVSphereDeviceModel();
            Func<VMWareVSphereDeviceModel, VMWareVSphereDeviceModel> valid = (orig) => orig ?? dummyDevice;

            var pluginResult = new VimDiscoveryPluginResult() { ProfileId = jobContext.ProfileId };

            pluginResult.Nodes = new List<VimDiscoveryPluginNode>();
            // Id stays null because these nodes are not yet stored; NodeId becomes -1 when the
            // endpoint has no node ID, and ProfileId becomes -1 when the job context has none.
            var convertedDevices = validItems.Select(input => new VimDiscoveryPluginNode()
            {
                Id = (int?)null,
                ServiceUriId = input.ProtocolInfo.UriId,
                CredentialId = input.ProtocolInfo.CredentialId,
                IsVMWareEsx = valid(input.FeatureInfo).IsESX,
                ParentVCenterIp = valid(input.FeatureInfo).ParentVcenterIP,
                ProductName = valid(input.FeatureInfo).ProductName,
                ProductVersion = valid(input.FeatureInfo).ProductVersion,
                IpAddresses = valid(input.FeatureInfo).IpAddresses,
                NodeId = input.EndPoint.GetNodeID() ?? -1,
                ProfileId = jobContext.ProfileId ?? -1,
                Platform = (int)VirtualizationPlatform.VMware
            });

            pluginResult.Nodes.AddRange(convertedDevices);
            return pluginResult;
        }

        /// <summary>
        /// The log parameter is not used here. The method stops early, with an error logged, when
        /// either the core or the plugin result part is missing.
        /// </summary>
        public void ImportResults(DiscoveryResultBase discoveryResult, Action<string, double> log)
        {
            //get core part of the result - containing information about discovered nodes
            var coreResult = discoveryResult.GetPluginResultOfType<CoreDiscoveryPluginResult>();
            if (coreResult == null)
            {
                this.log.ErrorFormat("VIM Discovery - result from Core not found.");
                return;
            }

            //get plugin part of the result - containing information about ESX devices found by our plugin. 
            var vimResult = discoveryResult.GetPluginResultOfType<VimDiscoveryPluginResult>();
            if (vimResult == null)
            {
                this.log.ErrorFormat("VIM Discovery - result from VIM not found.");
                return;
            }

            var foundVmNodes = new Dictionary<int, int>();
            // A plugin node is skipped with a warning when its discovery node is absent from the
            // core result, has no Orion ID, or that ID is no longer in the database; skipped nodes
            // stay out of foundVmNodes.
            foreach (var resultNode in vimResult.Nodes)
            {
                //obtain discovered node identifier
                var discoveryNodeId = resultNode.NodeId;

                //obtain node details from discoveryId
                var discNode = coreResult.DiscoveredNodes.FirstOrDefault(item => item.NodeID == discoveryNodeId);
                if (discNode == null)
                {
                    this.log.WarnFormat("VIM Discovery - Orion node {0} not found", discoveryNodeId);
                    continue;
                }

                //nothing more to do if the node has been deleted in the meantime
                if (!discNode.OrionNodeId.HasValue)
                {

                    this.log.WarnFormat("VIM Discovery - provided Orion node {0} has no ID.", discoveryNodeId);
                    continue;
                }

                var node = NodeDAL.GetNode(discNode.OrionNodeId.Value);
                if (node == null)
                {
                    this.log.WarnFormat("VIM Discovery - provided Orion node {0} not found in database.", discNode.OrionNodeId);
                    continue;
                }

                node.VendorIcon = "6876.gif";
                node.Vendor = "VMware Inc.";

                // Vendor and icon are written before the entity type, so a node whose product name
                // maps to no entity type still gets them.
                NodeDAL.UpdateNode(node, false);

                if (!string.IsNullOrEmpty(resultNode.ProductName))
                {
                    string entityType = VimHelper.GetVmwareEntityType(resultNode.ProductName);
                    if (!string.IsNullOrEmpty(entityType))
                    {
                        NodeDAL.UpdateEntityType(node.ID, entityType);
                    }
                }

                // Keys are discovery node IDs, so each may appear only once among the plugin
                // nodes; a repeated ID makes Add throw before the indication is published.
                foundVmNodes.Add(discoveryNodeId, discNode.OrionNodeId.Value);
            }

            //publish report to let VIM poller know about discovered network node
            if (vimResult.Nodes.Count != 0)
            {
                try
                {
                    var indication = new DiscoveryImportVimIndication(
                        IndicationType.CustomPoller_DiscoveryImportVIM,
                        vimResult.ProfileId.GetValueOrDefault(-1),
                        foundVmNodes);
                    var svc = IndicationPublisher.CreateV3();
                    svc.ReportIndication(indication);
                    this.log.DebugFormat("DiscoveryImportVimIndication published with profile {0}.", vimResult.ProfileId);
                }
                catch (Exception ex)
                {
                    this.log.Error("Exception occured when publishing found VMNodes.", ex);
                    return;
                }
            }
        }

        /// <summary>
        /// Rebuilds the plugin result for a profile from the nodes saved by StoreDiscoveryResult.
        /// </summary>
        public DiscoveryPluginResultBase LoadResults(int profileID)
        {
            log.DebugFormat("Loading results from profile {0}", profileID);
            
            var result = new VimDiscoveryPluginResult();

            result.ProfileId = profileID;

            var dbNodes = ServiceLocator.GetService<IVimDiscoveryDAL>().GetVimDiscoveryPluginNodes(profileID, VirtualizationPlatform.VMware);
            result.Nodes = dbNodes.ToList();
            return result;
        }

        /// <summary>
        /// Throws when the plugin part is missing. It does nothing when that part has no profile
        /// ID, because stored rows are keyed by profile.
        /// </summary>
        public void StoreDiscoveryResult(DiscoveryResultBase result)
        {
            var pluginPart = result.GetPluginResultOfType<VimDiscoveryPluginResult>();
            if (pluginPart == null)
            {
                throw new InvalidOperationException("VIM part of result is missing");
            }

            if (!pluginPart.ProfileId.HasValue)
            {
                return;
            }

            var profileId = pluginPart.ProfileId.Value;

            log.DebugFormat("Storing results to profile {0} - number of results {1}.", profileId, pluginPart.Nodes.Count);

            var dal = ServiceLocator.GetService<IVimDiscoveryDAL>();

            //delete old data from this profile
            dal.DeleteVimDiscoveryPluginNodes(profileId, VirtualizationPlatform.VMware);

            //and save new data into the database
            dal.SaveVimDiscoveryPluginNodes(pluginPart.Nodes);
        }

        /// <summary>
        /// Removes this plugin's stored nodes when the framework deletes a profile; being an
        /// explicit implementation, it is reachable only through IResultManagement.
        /// </summary>
        void IResultManagement.DeleteResultsForProfile(int profileId)
        {
            log.DebugFormat("VIM Discovery plugin - delete information for profile {0}.", profileId);

            ServiceLocator.GetService<IVimDiscoveryDAL>().DeleteVimDiscoveryPluginNodes(profileId, VirtualizationPlatform.VMware);
        }

        public IEnumerable<IDuplicateDetector> CreateDetectors()
        {
            return new IDuplicateDetector[] { new VimDuplicateDetector() };
        }

        /// <summary>
        /// Builds a configuration from a profile's older settings. The enabled flag comes from
        /// whether ESX polling was on, and the credential list comes from the profile's stored
        /// credentials. The result is then serialized for this plugin.
        /// </summary>
        string IDiscoveryMigration.GetDiscoveryConfiguration(int profileID)
        {
            log.InfoFormat("Migrate VIM configuration for profile {0}", profileID);
            var result = new VimDiscoveryPluginConfiguration();
            result.IsDiscoveryForVimEnabled = false;
            result.SelectedVmWareCredentials = new List<long>();

            var dal = ServiceLocator.GetService<IMigrationDAL>();
            var vim = dal.IsPollEsxEnabled(profileID);
            result.IsDiscoveryForVimEnabled = vim;

            var credIds = dal.GetCredentials(profileID);
            result.SelectedVmWareCredentials.AddRange(credIds);
            return DiscoveryPluginConfigurationSerializer.Serialize(this, result);
        }

        /// <summary>
        /// Rewrites core discovered nodes using the plugin's findings. A null result throws
        /// ArgumentNullException and a missing core part throws NullReferenceException, while a
        /// missing plugin part leaves everything unchanged.
        /// </summary>
        public void ProcessDiscoveryResult(DiscoveryResultBase result)
        {
            if (result == null)
            {
                throw new ArgumentNullException();
            }

            var coreResult = result.GetPluginResultOfType<CoreDiscoveryPluginResult>();
            if (coreResult == null)
            {
                throw new NullReferenceException("core part of result is missing");
            }

            var vimResult = result.GetPluginResultOfType<VimDiscoveryPluginResult>();
            if (vimResult == null)
            {
                return;
            }

            foreach (var coreDiscoveredNode in coreResult.DiscoveredNodes)
            {
                var actualNode = coreDiscoveredNode.NodeID;
                // A linear search per core node, so the cost grows with the product of the two
                // node counts; only the first plugin node with a matching ID is used.
                var foundItem = vimResult.Nodes.FirstOrDefault(item => item.NodeId == actualNode);
                if (foundItem == null)
                {
                    continue;
                }

                // A null IsVMWareEsx leaves the machine type, vendor and icon untouched; true
                // marks the node as ESX and false marks it as vCenter.
                if (foundItem.IsVMWareEsx.HasValue)
                {
                    //based on our information set this node as either esx, or vcenter
                    if (foundItem.IsVMWareEsx.Value)
                    {
                        coreDiscoveredNode.MachineType = "VMware ESX Server";
                    }
                    else
                    {
                        coreDiscoveredNode.MachineType = "VMware vCenter Server";
                    }

                    coreDiscoveredNode.Vendor = "VMware Inc.";
                    coreDiscoveredNode.VendorIcon = "6876.gif";
                }

                //remove pollers which we are saving in database for this node
                if (string.Compare(VimHelper.GetVmwareEntityType(foundItem.ProductName), "Orion.VIM.Hosts", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Only pollers of this node whose object type is "N" and whose poller type the
                    // helper rejects are removed; pollers of other nodes or other object types
                    // stay.
                    coreResult.DiscoveredPollers.RemoveAll(poller => poller.NetObjectID == actualNode &&
                                                                       string.Compare(poller.NetObjectType, "N",
                                                                           StringComparison.OrdinalIgnoreCase) == 0 &&
                                                                       OrionNodeHelper.IsInvalidPollerTypeForEsx(
                                                                           poller.PollerType));
                }
            }
        }

        /// <summary>
        /// Rebuilds a plugin result for an older result format by loading the profile's stored
        /// nodes and keeping those whose NodeId appears in the old result. For example, stored
        /// nodes 1, 2 and 5 against old nodes 2, 5 and 7 keep 2 and 5.
        /// </summary>
        public DiscoveryPluginResultBase CreatePluginResultFromOldDiscoveryResult(ValteMex.Orion.Core.Models.OldDiscoveryModels.DiscoveryResult oldResult)
        {
            var coreResult = oldResult;
            var vimResult = new VimDiscoveryPluginResult();

            // The DAL is created directly here rather than taken from the ServiceLocator.
            var dal = new VimDiscoveryDAL();
            var nodes = dal.GetVimDiscoveryPluginNodes(oldResult.ProfileID, VirtualizationPlatform.VMware);

            //filter out all nodes that does not exists in supplied DiscoveryResult
            //Array.Contains leads to O(n^2) algorithm, that can be quite slow O(n*m)
            var map = new HashSet<int>(
                coreResult.DiscoveryNodes.Select(item => item.NodeID)
                );
            var intersection = nodes.Where(item => map.Contains(item.NodeId));
            vimResult.Nodes.AddRange(intersection);

            return vimResult;
        }

        /// <summary>
        /// Returns the plugin part unchanged, with no items removed.
        /// </summary>
        public DiscoveryPluginResultBase FilterOutItemsFromIgnoreList(DiscoveryResultBase pluginResultBase)
        {
            return pluginResultBase.GetPluginResultOfType<VimDiscoveryPluginResult>();
        }


        /// <summary>
        /// Supplies the single merge object used when duplicates are combined.
        /// </summary>
        public IEnumerable<IDuplicateMerge> CreateMergeObjects()
        {
            return new IDuplicateMerge[] { new VimDuplicationMerge() };
        }

        /// <summary>
        /// No discovered object groups and, further down, no selection types are exposed, so the
        /// framework receives empty arrays.
        /// </summary>
        public IEnumerable<IDiscoveredObjectGroup> GetDiscoveredObjectGroups()
        {
            return new IDiscoveredObjectGroup[] { };
        }

        /// <summary>
        /// Intentionally left empty.
        /// </summary>
        public void GetDiscoveredResourcesManagedStatus(DiscoveredObjectTree treeOfSelection, int nodeId)
        {
            
        }

        /// <summary>
        /// The node, address and credentials passed in are not used. The configuration carries an
        /// empty credential list, and its enabled flag keeps the type's default.
        /// </summary>
        public DiscoveryPluginConfigurationBase GetOneTimeJobConfiguration(int? nodeId, IPAddress ip,
            List<Credential> credentials)
        {
            return new VimDiscoveryPluginConfiguration()
            {
                SelectedVmWareCredentials = new List<long>() { },
            };
        }

        public IEnumerable<ISelectionType> GetSelectionTypes()
        {
            return new ISelectionType[] { };
        }


        /// <summary>
        /// Deletes the pollers the helper considers invalid for a host, for the node fetched by ID.
        /// It always returns an empty dictionary, so no managed-status counts are reported.
        /// </summary>
        public Dictionary<string, int> UpdateDiscoveredResourcesManagedStatus(
            DiscoveredObjectTree treeOfSelection, int nodeId)
        {
            OrionNodeHelper.DeleteInvalidPollersForEsxHost(NodeDAL.GetNode(nodeId));
            
            return new Dictionary<string, int>();
        }

        /// <summary>
        /// The identifier comes from the shared strings class and serves the agent plugin job
        /// support.
        /// </summary>
        public string PluginId
        {
            get { return Common.Strings.AgentPluginId; }
        }
    }
}
