/*
 * Implements the core discovery plugin: it turns a profile configuration into a job description,
 * converts raw discovery runs into node, volume, poller, MAC address and VLAN results, stores and
 * reloads those results per profile, and imports them with duplicate detection. Credentials travel
 * two ways: on save, the inline credentials of the configuration are written to the shared
 * credential store and replaced by an ordered map of credential IDs; on load, that map is resolved
 * back into credential objects. Import and status updates share one deduplication setup: a primary
 * IP-based detector plus detectors gathered from the plugin chain. Results are stored through a
 * replaceable storage object that defaults to a database-backed one. It also reports and rewrites
 * which discovered resources of an existing node are polled.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using ValteMex.Logging;
using ValteMex.Orion.Core.BusinessLayer.DAL;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.DALs;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Discovery;
using ValteMex.Orion.Core.Discovery.DAL;
using ValteMex.Orion.Core.Discovery.DataAccess;
using ValteMex.Orion.Core.Discovery.Migration;
using ValteMex.Orion.Core.Discovery.PolledEntities;
using ValteMex.Orion.Core.DiscoveryPlugin.Activities;
using ValteMex.Orion.Core.DiscoveryPlugin.DAL;
using ValteMex.Orion.Core.DiscoveryPlugin.Deduplication;
using ValteMex.Orion.Core.DiscoveryPlugin.Features;
using ValteMex.Orion.Core.DiscoveryPlugin.InternalImplementations;
using ValteMex.Orion.Core.DiscoveryPlugin.Migration;
using ValteMex.Orion.Core.Models;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Models.OldDiscoveryModels;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Orion.Core.Strings;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.DiscoveryPlugin;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Models;
using ValteMex.Orion.Discovery.Contract.PostProcessing;
using ValteMex.Orion.Discovery.Framework.Deduplication;
using IPAddressRange = ValteMex.Orion.Core.Models.Discovery.IPAddressRange;

namespace ValteMex.Orion.Core.DiscoveryPlugin
{
    /// <summary>
    /// Its only instance state is StorageManagerOutput; every other method works on its arguments,
    /// the settings and the database through the DAL classes.
    /// </summary>
    public class CoreDiscoveryPlugin : IScheduledDiscoveryPlugin, IDiscoveryPlugin, IBussinessLayerPostProcessing, IDiscoveryPluginConfigurationStoreExtension, IResultManagement, IDuplicateDetectorProvider, IOneTimeJobSupport, IDiscoveryMigration, IScheduledResultConvertor, IGetManagedElements, IImportDuplicateDetectorProvider
    {
        /// <summary>
        /// Shared logger, used where exceptions are caught and swallowed, so those failures show up
        /// only in the log.
        /// </summary>
        private static readonly ValteMex.Logging.Log log = new ValteMex.Logging.Log();
        /// <summary>
        /// Owner name passed to every CredentialManager call in this class, so credentials written
        /// by one method are found by the others.
        /// </summary>
        public const string CoreCredentialOwner = "Orion";

        /// <summary>
        /// Abstraction for persisting a core result; StoreDiscoveryResult calls it through
        /// StorageManagerOutput, so another store can replace the database default.
        /// </summary>
        public interface IStoreDiscoveryResult
        {
            void StoreCoreResult(CoreDiscoveryPlugin.StoredDiscoveryResult result);
        }

        /// <summary>
        /// Database store: for each result table it deletes the profile's previous rows before
        /// inserting the new ones, so a stored result replaces the last one rather than adding to
        /// it.
        /// </summary>
        private class MsSqlStoreDiscoveryResult : IStoreDiscoveryResult
        {
            public void StoreCoreResult(CoreDiscoveryPlugin.StoredDiscoveryResult result)
            {
                var discoveredNodesDAL = new DiscoveredNodesDAL();
                discoveredNodesDAL.DeleteDiscoveredNodes(result.ProfileID);
                discoveredNodesDAL.InsertDiscoveredNodes(result.DiscoveredNodes, result.ProfileID);

                var volumesDAL = new DiscoveredVolumesDAL();
                volumesDAL.DeleteDiscoveredVolumes(result.ProfileID);
                volumesDAL.InsertDiscoveredVolumes(result.DiscoveredVolumes, result.ProfileID);

                var discoveredPollersDAL = new DiscoveredPollersDAL();
                // Only pollers whose type matches these patterns are deleted, the same set
                // DeleteResultsForProfile removes, so pollers of other types stored under the
                // profile are kept.
                discoveredPollersDAL.DeleteDiscoveredPollersByProfileAndPollerTypes(result.ProfileID, new[] {"N.%", "V.%", "Poller_RT"});
                // Unlike the other inserts, no profile ID is passed here; the poller objects are
                // inserted as given.
                discoveredPollersDAL.InsertDiscoveredPollers(result.DiscoveredPollers);

                var discoveredMACAddressesDAL = new DiscoveredMACAddressesDAL();
                discoveredMACAddressesDAL.DeleteDiscoveredMACAddresses(result.ProfileID);
                discoveredMACAddressesDAL.InsertDiscoveredMACAddresses(result.DiscoveredMACAddresses, result.ProfileID);

                var vlansDAL = new DiscoveredVlansDAL();
                vlansDAL.DeleteDiscoveredVlans(result.ProfileID);
                vlansDAL.InsertDiscoveredVlans(result.DiscoveredVlans, result.ProfileID);
            }
        }

        /// <summary>
        /// Snapshot handed to IStoreDiscoveryResult; its lists are the result's own list instances,
        /// not copies, so changes made to them later are visible through it.
        /// </summary>
        public sealed class StoredDiscoveryResult
        {
            public int ProfileID { get; private set; }
            public List<DiscoveredNode> DiscoveredNodes { get; private set; }
            public List<DiscoveredVolume> DiscoveredVolumes { get; private set; }
            public List<DiscoveredPoller> DiscoveredPollers { get; private set; }
            public List<DiscoveredMACAddress> DiscoveredMACAddresses { get; private set; }
            public List<DiscoveredVLANs> DiscoveredVlans { get; private set; }

            /// <summary>
            /// Internal, so only this assembly builds snapshots; no argument is checked for null.
            /// </summary>
            internal StoredDiscoveryResult(int profileID, List<DiscoveredNode> nodes, List<DiscoveredVolume> volumes, List<DiscoveredPoller> pollers, List<DiscoveredMACAddress> macAddresses, List<DiscoveredVLANs> vlans)
            {
                this.ProfileID = profileID;
                this.DiscoveredNodes = nodes;
                this.DiscoveredVolumes = volumes;
                this.DiscoveredPollers = pollers;
                this.DiscoveredMACAddresses = macAddresses;
                this.DiscoveredVlans = vlans;
            }
        }

        /// <summary>
        /// Set to the database store in the constructor; assigning another implementation redirects
        /// every later StoreDiscoveryResult call.
        /// </summary>
        public CoreDiscoveryPlugin.IStoreDiscoveryResult StorageManagerOutput
        {
            get;
            set;
        }

        public CoreDiscoveryPlugin()
        {
            this.StorageManagerOutput = new CoreDiscoveryPlugin.MsSqlStoreDiscoveryResult();
        }

        /// <summary>
        /// Builds the job description an engine runs: targets enumerated from the configuration by
        /// NetworkHelper, the configuration's credentials in list order, and WMI retry settings. A
        /// configuration without a core part throws ArgumentNullException.
        /// </summary>
        public DiscoveryPluginJobDescriptionBase GetJobDescription(DiscoveryConfigurationBase discoveryConfiguration)
        {
            CoreDiscoveryPluginConfiguration coreConfiguration = discoveryConfiguration.GetDiscoveryPluginConfiguration<CoreDiscoveryPluginConfiguration>();
            if(coreConfiguration == null)
            {
                throw new ArgumentNullException("Unable to get Core configuration part.");
            }

            var coreJobDescription = new CoreDiscoveryPluginJobDescription();

            coreJobDescription.Targets = NetworkHelper.EnumerateNetworkTargets(coreConfiguration);

            // Credentials must not be null here; StoreDiscoveryConfiguration sets it to null on
            // success and only LoadDiscoveryConfiguration rebuilds it.
            coreConfiguration.Credentials.ForEach(c => coreJobDescription.Credentials.Add(c));

            coreJobDescription.WmiRetries = coreConfiguration.WmiRetries;
            coreJobDescription.WmiRetryInterval =  coreConfiguration.WmiRetryInterval;
            // A global setting, not a profile value; false when the setting is absent.
            coreJobDescription.WmiAutoCorrectRDNSInconsistency =
                SettingsDAL.GetCurrent("SWNetPerfMon-Settings-WMI Auto Correct Reverse DNS", false);

            return coreJobDescription;
        }

        /// <summary>
        /// No detection activities; this plugin contributes only the inventory steps below.
        /// </summary>
        public IList<ValteMex.Orion.Discovery.Contract.Activity> GetDetectionDefinitions()
        {
            return new List<ValteMex.Orion.Discovery.Contract.Activity>();
        }

        /// <summary>
        /// A new list on each call, covering ICMP, SNMP and WMI status and response time, node
        /// details, volumes, CPU and memory, router and switch data, and layer 2 and layer 3
        /// topology.
        /// </summary>
        public IList<InventoryStep> GetInventoryDefinitions()
        {
            return new List<InventoryStep>()
                       {
                           new IcmpNodeInventoryStep(),
                           new StatusResponseTimeIcmpInventoryStep(),
                           new StatusResponseTimeSnmpInventoryStep(),
                           new NodeDetailsSnmpInventoryStep(),
                           new NodeDetailsWmiInventoryStep(),
                           new VolumesSnmpInventoryStep(),
                           new VolumesWmiInventoryStep(),
                           new CpuMemorySnmpInventoryStep(),
                           new CpuMemoryWmiInventoryStep(),
                           new RouterSnmpInventoryStep(),
                           new SwitchSnmpInventoryStep(),
                           new Layer2TopologyInventoryStep(),
                           new Layer3TopologyInventoryStep()
                       };
        }

        public IList<PostProcessingTask> GetPostProcessingTaskDefinition()
        {
            return new List<PostProcessingTask>();
        }

        /// <summary>
        /// Rebuilds a result for one profile by reading each stored table back through its DAL, the
        /// reverse of MsSqlStoreDiscoveryResult; each DAL list is copied item by item into the
        /// result's own collections.
        /// </summary>
        public DiscoveryPluginResultBase LoadResults(int profileID)
        {
            var pluginResult = new CoreDiscoveryPluginResult()
                                   {
                                       ProfileId = profileID
                                   };

            List<DiscoveredNode> discoveredNodes = (new DiscoveredNodesDAL()).GetDiscoveredNodesByProfile(profileID);
            discoveredNodes.ForEach(n => pluginResult.DiscoveredNodes.Add(n));

            List<DiscoveredVolume> discoveredVolumes = (new DiscoveredVolumesDAL()).GetDiscoveredVolumesByProfile(profileID);
            discoveredVolumes.ForEach(v => pluginResult.DiscoveredVolumes.Add(v));

            List<DiscoveredPoller> discoveredPollers = new DiscoveredPollersDAL().GetDiscoveredPollersByProfile(profileID);
            discoveredPollers.ForEach(p => pluginResult.DiscoveredPollers.Add(p));

            List<DiscoveredMACAddress> discoveredMACs = new DiscoveredMACAddressesDAL().GetDiscoveredMACAddressesByProfile(profileID);
            discoveredMACs.ForEach(m => pluginResult.DiscoveredMACAddresses.Add(m));

            List<DiscoveredVLANs> discoveredVlans = new DiscoveredVlansDAL().GetDiscoveredVlansByProfile(profileID);
            discoveredVlans.ForEach(v => pluginResult.DiscoveredVlans.Add(v));

            CredentialManager cm = new CredentialManager();
            var credsV2 = new List<SnmpCredentialsV2>(cm.GetCredentials<SnmpCredentialsV2>(CoreCredentialOwner));
            var credsV3 = new List<SnmpCredentialsV3>(cm.GetCredentials<SnmpCredentialsV3>(CoreCredentialOwner));

            return pluginResult;
        }

        /// <summary>
        /// Validates that the core part, each of its collections and resultLog exist, resolves the
        /// shared credentials the nodes reference, sets up deduplication and hands everything to
        /// ResultImporter.
        /// </summary>
        public void ImportResults(DiscoveryResultBase discoveryResult, Action<string, double> resultLog)
        {
            CoreDiscoveryPluginResult coreResult = discoveryResult.GetPluginResultOfType<CoreDiscoveryPluginResult>();
            if (coreResult == null)
            {
                throw new ArgumentNullException("core part of result is missing");
            }

            if (coreResult.DiscoveredNodes == null)
            {
                throw new NullReferenceException("coreResult.DiscoveredNodes");
            }
            if (coreResult.DiscoveredVolumes == null)
            {
                throw new NullReferenceException("coreResult.DiscoveredVolumes");
            }
            if (coreResult.DiscoveredPollers == null)
            {
                throw new NullReferenceException("coreResult.DiscoveredPollers");
            }
            if (coreResult.DiscoveredMACAddresses == null)
            {
                throw new NullReferenceException("coreResult.DiscoveredMACAddresses");
            }
            if (coreResult.DiscoveredVlans == null)
            {
                throw new NullReferenceException("coreResult.DiscoveredVlans");
            }
            if (resultLog == null)
            {
                throw new ArgumentNullException("resultLog");
            }


            // Keys are consecutive indexes over nodes that have a credential; values are
            // credential IDs and may repeat. For nodes with IDs 7, none, 3, 7 the list becomes
            // {0:7, 1:3, 2:7}.
            SortedList<int, int> credentialIds = new SortedList<int, int>();
            int i = 0;
            // The lambda increments the captured i only when a node has a credential, which keeps
            // the keys consecutive.
            coreResult.DiscoveredNodes.ForEach(n => { if(n.CredentialId.HasValue){credentialIds.Add(i++, n.CredentialId.Value);} });

            Dictionary<int, Credential> credentials = new Dictionary<int, Credential>();
            // Keyed by credential ID so the importer can find each node's credential; each found
            // credential appears once, at the position of the first reference to its ID.
            foreach(var cred in LoadSharedCredentialsByIds(credentialIds))
            {
                credentials.Add(cred.ID.Value, cred);
            }

            IImportDuplicateDetector primaryDetector;
            IDiscoveryImportDeDuplicateManager dedupManager;
            // When the result has no ProfileId both outputs are null and are passed on to the
            // importer as null.
            this.InitializeDeduplication(discoveryResult, out primaryDetector, out dedupManager);

            new ResultImporter()
                .Import(discoveryResult.EngineId, primaryDetector, dedupManager, 
                    coreResult, credentials, resultLog,
                    discoveryResult.DuplicateNodesFromOtherPollingEngines,
                    this.GetAllowCrossEngineNodeUpdates());
        }

        /// <summary>
        /// Shared by ImportResults and UpdateImportStatuses: builds an import context from the
        /// engine and profile, an IP-based primary detector, and a manager over the detectors from
        /// the plugin chain.
        /// </summary>
        private void InitializeDeduplication(
            DiscoveryResultBase discoveryResult, 
            out IImportDuplicateDetector primaryDetector, 
            out IDiscoveryImportDeDuplicateManager dedupManager)
        {
            if (discoveryResult == null)
            {
                throw new ArgumentNullException("discoveryResult");
            }

            var coreResult = discoveryResult.GetPluginResultOfType<CoreDiscoveryPluginResult>();
            if (coreResult == null)
            {
                throw new ArgumentNullException("discoveryResult", "core part of result is missing");
            }

            if (coreResult.ProfileId != null)
            {
                var context = new ImportContext(discoveryResult.EngineId, coreResult.ProfileId.Value);

                // primary detector
                primaryDetector = IpAddressImportDuplicateDetector.Create(context);

                // secondary detectors and deduplication manager
                dedupManager = DiscoveryImportDeDuplicateManager.Create(
                    this.InitializeDeDuplicators(context));
            }
            else
            {
                primaryDetector = null;
                dedupManager = null;
            }
        }

        /// <summary>
        /// Always true; passed to both the importer and the status updater as the cross-engine
        /// update switch.
        /// </summary>
        private bool GetAllowCrossEngineNodeUpdates()
        {
            return true;
        }

        /// <summary>
        /// Asks each plugin in the ordered chain that implements IImportDuplicateDetectorProvider,
        /// this class among them when it is in the chain, for detectors; the list keeps chain
        /// order, then each provider's own order.
        /// </summary>
        private List<IImportDuplicateDetector> InitializeDeDuplicators(ImportContext context)
        {
            // load whole discovery plugin chain to get detectors from all plugins
            var plugins = DiscoveryHelper.GetOrderedDiscoveryPlugins();

            // return detectors from plugin chain
            var result = new List<IImportDuplicateDetector>();
            // ToArray materializes the filtered plugins before any provider is called.
            foreach (var provider in plugins.OfType<IImportDuplicateDetectorProvider>().ToArray())
            {
                result.AddRange(provider.CreateDetectors(context));
            }
            return result;
        }

        /// <summary>
        /// Parsing is delegated to ResultParser, using the job's technology preference and profile
        /// ID.
        /// </summary>
        public DiscoveryPluginResultBase GetProfileResultFromDiscoveryRun(DiscoveryRun discoveryRun, DiscoveryJobContext jobContext)
        {
            if (discoveryRun == null)
            {
                throw new ArgumentNullException("discoveryRun");
            }

            if (jobContext == null)
            {
                throw new ArgumentNullException("jobContext");
            }

            var resultParser = new ResultParser();
            return resultParser.ParseResultFromDiscoveryRun(discoveryRun, jobContext.TechnologyPreference, jobContext.ProfileId);
        }

        /// <summary>
        /// Persists the core part through StorageManagerOutput; a missing core part or ProfileId
        /// throws ArgumentNullException before anything is written.
        /// </summary>
        public void StoreDiscoveryResult(DiscoveryResultBase result)
        {
            CoreDiscoveryPluginResult coreResult = result.GetPluginResultOfType<CoreDiscoveryPluginResult>();
            if (coreResult == null)
            {
                throw new ArgumentNullException("core part of result is missing");
            }

            if (coreResult.ProfileId == null)
            {
                throw new ArgumentNullException("coreResult.ProfileId");
            }
            int profileId = coreResult.ProfileId.Value;

            StoredDiscoveryResult sdr = new StoredDiscoveryResult(profileId, coreResult.DiscoveredNodes, coreResult.DiscoveredVolumes, coreResult.DiscoveredPollers, coreResult.DiscoveredMACAddresses, coreResult.DiscoveredVlans);

            this.StorageManagerOutput.StoreCoreResult(sdr);
        }

        /// <summary>
        /// Lists the concrete result, configuration and job description types this plugin exchanges
        /// through the base contract types.
        /// </summary>
        public List<Type> GetKnownTypes()
        {
            return new List<Type>
                       {
                           typeof(CoreDiscoveryPluginResult),
                           typeof(CoreDiscoveryPluginConfiguration),
                           typeof(CoreDiscoveryPluginJobDescription)
                       };
        }

        public string GetImportPhaseName()
        {
            return Resources.LIBCODE_VB0_37;
        }

        /// <summary>
        /// Resolves credential IDs to stored credentials in the order of the map's keys. Every
        /// SNMPv2, SNMPv3 and username/password credential of the owner is loaded and placed at the
        /// index of the first entry holding its ID; IDs with no stored credential are skipped.
        /// Example: {0:7, 1:3, 2:7} places credential 7 at index 0 and credential 3 at index 1,
        /// giving [7, 3].
        /// </summary>
        internal List<Credential> LoadSharedCredentialsByIds(SortedList<int, int> ids)
        {
            SortedList<int, Credential> resultCredentials = new SortedList<int, Credential>();
            try
            {
                CredentialManager cm = new CredentialManager();

                var snmpV2s = cm.GetCredentials<SnmpCredentialsV2>(CoreCredentialOwner);
                var snmpV3s = cm.GetCredentials<SnmpCredentialsV3>(CoreCredentialOwner);
                var usernamePasswords = cm.GetCredentials<UsernamePasswordCredential>(CoreCredentialOwner);

                int orderIdx;
                foreach (var cred in snmpV2s)
                {
                    // IndexOfValue returns the first matching index or -1, so a repeated ID maps
                    // only to its earliest position.
                    orderIdx = ids.IndexOfValue(cred.ID.Value);
                    if (orderIdx > -1)
                    {
                        resultCredentials.Add(orderIdx, cred);
                    }
                }

                foreach (var cred in snmpV3s)
                {
                    orderIdx = ids.IndexOfValue(cred.ID.Value);
                    if (orderIdx > -1)
                    {
                        resultCredentials.Add(orderIdx, cred);
                    }
                }

                foreach (var cred in usernamePasswords)
                {
                    orderIdx = ids.IndexOfValue(cred.ID.Value);
                    if (orderIdx > -1)
                    {
                        resultCredentials.Add(orderIdx, cred);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including an index added twice to resultCredentials, is logged
                // and swallowed; the credentials collected before it are still returned.
                log.Error("Unhandled exception occured when loading shared credentials.", ex);
            }

            // SortedList values come out in key order, which restores the order of the requested
            // IDs.
            return resultCredentials.Values.ToList();
        }

        /// <summary>
        /// Returns null when the result has no core part; otherwise IgnoreListFilter builds the
        /// filtered core result.
        /// </summary>
        public DiscoveryPluginResultBase FilterOutItemsFromIgnoreList(DiscoveryResultBase pluginResultBase)
        {
            var coreDiscoveryPluginResult = pluginResultBase.GetPluginResultOfType<CoreDiscoveryPluginResult>();

            if (coreDiscoveryPluginResult != null)
            {
                var filter = new IgnoreListFilter();
                return filter.Filter(coreDiscoveryPluginResult);
            }

            return null;
        }

        /// <summary>
        /// The conversion of an old-style result is delegated to ScheduledResultConvertor.
        /// </summary>
        public DiscoveryPluginResultBase CreatePluginResultFromOldDiscoveryResult(DiscoveryResult oldResult)
        {
            var convertor = new ScheduledResultConvertor();
            return convertor.Convert(oldResult);
        }

        /// <summary>
        /// Fills in vendor and icon, and for SNMP also machine type, on each discovered node in
        /// place. DiscoveredNodes must not be null.
        /// </summary>
        public void ProcessDiscoveryResult(DiscoveryResultBase result)
        {
            if (result == null)
            {
                throw new ArgumentNullException();
            }

            CoreDiscoveryPluginResult coreResult = result.GetPluginResultOfType<CoreDiscoveryPluginResult>();
            if (coreResult == null)
            {
                throw new NullReferenceException("core part of result is missing");
            }

            foreach (var node in coreResult.DiscoveredNodes)
            {
                if (node.SubType == DiscoveredNodeSubType.WMI)
                {
                    // WMI nodes use this fixed OID prefix instead of their own SysObjectId, so all
                    // of them get the same vendor and icon.
                    string oid = "1.3.6.1.4.1.311.";
                    node.Vendor = NodeDetailHelper.GetSWDiscoveryVendor(oid);
                    node.VendorIcon = NodeDetailHelper.GetVendorIconByOID(oid);
                }
                else if (node.SubType == DiscoveredNodeSubType.SNMP && !string.IsNullOrEmpty(node.SysObjectId))
                {
                    string oid;
                    // GetDeviceType also returns through oid the value used by the two lookups
                    // that follow. Nodes of other subtypes, and SNMP nodes without SysObjectId,
                    // are left unchanged.
                    node.MachineType = NodeDetailHelper.GetDeviceType(node.SysObjectId, node.SysDescription, out oid);
                    node.Vendor = NodeDetailHelper.GetSWDiscoveryVendor(oid);
                    node.VendorIcon = NodeDetailHelper.GetVendorIconByOID(oid);
                }
            }
        }

        /// <summary>
        /// Moves the inline credentials of the core configuration into the shared credential store
        /// and replaces them with SharedCredentials, a map from order to credential ID that
        /// LoadDiscoveryConfiguration later resolves. Returns the IDs produced by comparing already
        /// stored credentials with the database, or an empty list when there is nothing to store or
        /// storing fails. A configuration without a core part throws NullReferenceException at the
        /// first access.
        /// </summary>
        public List<int> StoreDiscoveryConfiguration(DiscoveryConfigurationBase configuration)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            CoreDiscoveryPluginConfiguration coreConfiguration = configuration.GetDiscoveryPluginConfiguration<CoreDiscoveryPluginConfiguration>();
            if(coreConfiguration.Credentials == null || coreConfiguration.Credentials.Count == 0)
            {
                log.DebugFormat("Core configuration for ptofile {0} does not contain any new credentials that could be converted to shared credentials.", configuration.ProfileId);
                return new List<int>();
            }

            int i = 0;
            // Numbers the SNMP credentials of both versions in list order; the captured i keeps
            // counting afterwards and supplies the keys of username/password credentials. For [v3,
            // v2, userpass] the orders are 0 and 1 and the username/password entry gets key 2.
            coreConfiguration.Credentials.OfType<SnmpCredentials>().ToList().ForEach(c => { c.Order = i++; });
            
            List<SnmpCredentialsV2> snmpV2s = coreConfiguration.Credentials.OfType<SnmpCredentialsV2>().ToList();
            List<SnmpCredentialsV3> snmpV3s = coreConfiguration.Credentials.OfType<SnmpCredentialsV3>().ToList();
            List<UsernamePasswordCredential> unamePwds = coreConfiguration.Credentials.OfType<UsernamePasswordCredential>().ToList();

            // Each credential lands in at most one typed list, so the sum falls short only when
            // some credential is of another type; nothing has been stored yet at that point.
            if(snmpV2s.Count + snmpV3s.Count+ unamePwds.Count != coreConfiguration.Credentials.Count)
            {
                throw new NotSupportedException("Configuration contains not supported credentials.");
            }

            // The inline list is cleared once its entries are captured in the typed lists, so a
            // successfully stored configuration holds only references through SharedCredentials.
            var inlineCredentials = coreConfiguration.Credentials;
            coreConfiguration.Credentials = null;

            try
            {
                List<int> credIds = new List<int>();
                var cm = new CredentialManager();

                // Cleared before refilling so IDs from an earlier save do not remain.
                coreConfiguration.SharedCredentials.Clear();

                // Only lists holding already stored credentials (non-null ID) are compared; the
                // returned IDs decide which existing credentials are updated below and form the
                // return value.
                if (snmpV2s.Any(c => c.ID != null))
                {
                    credIds.AddRange(CredentialHelper.CompareCredentialsWithDB(snmpV2s));
                }
                if (snmpV3s.Any(c => c.ID != null))
                {
                    credIds.AddRange(CredentialHelper.CompareCredentialsWithDB(snmpV3s));
                }
                if (unamePwds.Any(c => c.ID != null))
                {
                    credIds.AddRange(CredentialHelper.CompareCredentialsWithDB(unamePwds));
                }

                // New credentials (null ID) are added; existing ones are updated only when their
                // ID is in credIds, and are otherwise left as stored but still referenced.
                foreach (SnmpCredentialsV2 credV2 in snmpV2s)
                {
                    if (credV2.ID == null)
                    {
                        cm.AddCredential(CoreCredentialOwner, credV2);
                    }
                    else if (credIds.Contains(credV2.ID.Value))
                    {
                        cm.UpdateCredential(CoreCredentialOwner, credV2);
                    }

                    // ID.Value is read after AddCredential; a credential still without an ID here
                    // throws InvalidOperationException, which the catch below handles.
                    coreConfiguration.SharedCredentials.Add(credV2.Order, credV2.ID.Value);
                }

                foreach (SnmpCredentialsV3 credV3 in snmpV3s)
                {
                    if (credV3.ID == null)
                    {
                        cm.AddCredential(CoreCredentialOwner, credV3);
                    }
                    else if (credIds.Contains(credV3.ID.Value))
                    {
                        cm.UpdateCredential(CoreCredentialOwner, credV3);
                    }

                    coreConfiguration.SharedCredentials.Add(credV3.Order, credV3.ID.Value);
                }


                foreach(UsernamePasswordCredential up in unamePwds)
                {
                    if(up.ID == null)
                    {
                        cm.AddCredential(CoreCredentialOwner, up);
                    }
                    else if(credIds.Contains(up.ID.Value))
                    {
                        cm.UpdateCredential(CoreCredentialOwner, up);
                    }

                    // Key taken from i, continuing after the last SNMP order, so these keys never
                    // collide with SNMP keys.
                    coreConfiguration.SharedCredentials.Add(i++, up.ID.Value);
                }

                return credIds;
            }
            catch(Exception ex)
            {
                // On any failure the inline list is put back so the configuration keeps its
                // credentials; SharedCredentials may be partly filled and some credentials may
                // already be written to the store.
                log.Error("Unhandled exception occured when storing shared credentials.", ex);
                coreConfiguration.Credentials = inlineCredentials;
            }

            return new List<int>();
        }

        /// <summary>
        /// Inverse of StoreDiscoveryConfiguration: resolves SharedCredentials into credential
        /// objects in key order and sets them as the inline list; IDs with no stored credential are
        /// dropped.
        /// </summary>
        public void LoadDiscoveryConfiguration(DiscoveryConfigurationBase configuration)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            var coreConfiguration = configuration.GetDiscoveryPluginConfiguration<CoreDiscoveryPluginConfiguration>();

            var credentials = LoadSharedCredentialsByIds(coreConfiguration.SharedCredentials);
            coreConfiguration.Credentials = new SerializableCredentialList(credentials);
        }



        /// <summary>
        /// Builds the duplicate detectors for discovered results, each kind switched off by its own
        /// setting, with the two MAC detectors sharing one switch. They are added in a fixed order
        /// with increasing constructor arguments, the IP detector first.
        /// </summary>
        IEnumerable<IDuplicateDetector> IDuplicateDetectorProvider.CreateDetectors()
        {
            var result = new List<IDuplicateDetector>(4);

            if (!Settings.DisableIpAddressDuplicateDetector)
                result.Add(new IpAddressDuplicateDetector(-1000000));
            
            if (!Settings.DisableMacDuplicateDetector)
            {
                result.Add(
                    new GenericMacDuplicateDetector<DiscoveredSnmpMacAddresses>(100));
                
                result.Add(
                    new GenericMacDuplicateDetector<DiscoveredWmiMacAddresses>(200));
            }

            if (!Settings.DisableSysNameDuplicateDetector)
                result.Add(new SysNameDuplicateDetector(300));
            
            if (!Settings.DisableDNSDuplicateDetector)
                result.Add(new DNSDuplicateDetector(400));

            log.DebugFormat("Duplicates detectors count {0}", result.Count());

            return result;            
        }

        /// <summary>
        /// Removes every stored result for a profile: the tables written by
        /// MsSqlStoreDiscoveryResult plus discovered net object statuses of kinds "N" and "V". Each
        /// block scopes its own DAL instance.
        /// </summary>
        public void DeleteResultsForProfile(int profileId)
        {
            {
                DiscoveredNodesDAL dal = new DiscoveredNodesDAL();
                dal.DeleteDiscoveredNodes(profileId);
            }

            {
                DiscoveredVolumesDAL dal = new DiscoveredVolumesDAL();
                dal.DeleteDiscoveredVolumes(profileId);
            }

            {
                DiscoveredPollersDAL dal = new DiscoveredPollersDAL();
                dal.DeleteDiscoveredPollersByProfileAndPollerTypes(profileId, new[] {"N.%", "V.%", "Poller_RT"});
            }

            {
                DiscoveredMACAddressesDAL dal = new DiscoveredMACAddressesDAL();
                dal.DeleteDiscoveredMACAddresses(profileId);
            }

            {
                DiscoveredNetObjectStatusesDAL dal = new DiscoveredNetObjectStatusesDAL();
                dal.DeleteDiscoveredNetObjectStatuses(profileId, "N");
                dal.DeleteDiscoveredNetObjectStatuses(profileId, "V");
            }

            {
                DiscoveredVlansDAL dal = new DiscoveredVlansDAL();
                dal.DeleteDiscoveredVlans(profileId);
            }
        }

        /// <summary>
        /// Builds a configuration for a single-address job. Without nodeId the given credentials
        /// are used; with nodeId they are ignored and the credential parsed from the existing node,
        /// if any, is used instead. Any failure, such as a null ip, is logged and an empty
        /// configuration without the address is returned.
        /// </summary>
        public DiscoveryPluginConfigurationBase GetOneTimeJobConfiguration(int? nodeId, IPAddress ip, List<Credential> credentials)
        {
            try
            {
                CoreDiscoveryPluginConfiguration coreConfiguration = new CoreDiscoveryPluginConfiguration();
                coreConfiguration.BulkList.Add(ip.ToString());

                if (!nodeId.HasValue)
                {
                    if (credentials != null && credentials.Count > 0)
                    {
                        credentials.ForEach(c => coreConfiguration.Credentials.Add(c));
                    }
                }
                else
                {
                    Node orionNode = NodeBLDAL.GetNode(nodeId.Value);
                    if (orionNode != null)
                    {
                        Credential cred = CredentialHelper.ParseCredentialsFromNode(orionNode);
                        if (cred != null)
                        {
                            coreConfiguration.Credentials.Add(cred);
                        }
                    }
                }

                // One-time jobs use their own settings, defaulting to 1 retry and 10000 ms, that
                // is 10 seconds.
                coreConfiguration.WmiRetries = SettingsDAL.GetCurrentInt("SWNetPerfMon-Settings-WMI Retries One Time Job", 1);
                coreConfiguration.WmiRetryInterval = TimeSpan.FromMilliseconds(SettingsDAL.GetCurrentInt("SWNetPerfMon-Settings-WMI Retry Interval One Time Job", 10000));
                return coreConfiguration;
            }
            catch (Exception ex)
            {
                log.Error("Unhandled exception occured when trying to get one time job configuration.", ex);
            }

            return new CoreDiscoveryPluginConfiguration();
        }

        public IEnumerable<IDiscoveredObjectGroup> GetDiscoveredObjectGroups()
        {
            return new IDiscoveredObjectGroup[] { new DiscoveredVolumesGroup(Resources.LIBCODE_TM0_22) };
        }

        /// <summary>
        /// Marks each item of the selection tree as selected when the node already polls it. Errors
        /// are logged, which can leave the tree partly marked.
        /// </summary>
        public void GetDiscoveredResourcesManagedStatus(DiscoveredObjectTree treeOfSelection, int nodeId)
        {
            try
            {
                Common.Models.Pollers nodePollers = PollerDAL.GetAllPollersForNode(nodeId, false);

                // Only logged; the lookups below search the whole tree and take the first object
                // of each type.
                if (treeOfSelection.RootObjects.Count > 1)
                {
                    log.Error("More than one root node is contained in result tree, picking the first one.");
                }

                var cpuAndMemory = treeOfSelection.GetAllTreeObjectsOfType<DiscoveredCpuAndMemory>().FirstOrDefault();
                if (cpuAndMemory != null)
                {
                    // Selected only when both CPU and memory are polled.
                    cpuAndMemory.IsSelected = new PolledCpu().IsPolledBy(nodePollers) && new PolledMemory().IsPolledBy(nodePollers);
                }

                var layer2 = treeOfSelection.GetAllTreeObjectsOfType<DiscoveredLayer2>().FirstOrDefault();
                if (layer2 != null)
                {
                    layer2.IsSelected = new PolledTopologyLayer2Minimal().IsPolledBy(nodePollers);
                }

                var layer3 = treeOfSelection.GetAllTreeObjectsOfType<DiscoveredLayer3>().FirstOrDefault();
                if (layer3 != null)
                {
                    layer3.IsSelected = new PolledTopologyLayer3().IsPolledBy(nodePollers);
                }

                var vlans = treeOfSelection.GetAllTreeObjectsOfType<DiscoveredVLANs>().FirstOrDefault();
                if (vlans != null)
                {
                    vlans.IsSelected = new PolledVlans().IsPolledBy(nodePollers);
                }

                foreach (DiscoveredNodeFeature node in treeOfSelection.GetAllTreeObjectsOfType<DiscoveredNodeFeature>())
                {
                    // A feature is selected when each poller type it lists has an enabled poller
                    // on the node; a feature with no poller types counts as selected, since All is
                    // true on an empty sequence.
                    node.IsSelected = node.PollerTypes.All(p => nodePollers.FirstOrDefault(n => (p == n.PollerType && n.Enabled)) != null);
                }

                //Get Select Status for Volumes
                List<int> managedVols = (new ImportDAL().GetManagedVolumesIndexes(nodeId));
                foreach (DiscoveredVolume vol in treeOfSelection.GetAllTreeObjectsOfType<DiscoveredVolume>())
                {
                    // Matched by VolumeIndex against the indexes of volumes already managed for
                    // the node.
                    vol.IsSelected = managedVols.Contains(vol.VolumeIndex);
                }
            }
            catch (Exception ex)
            {
                log.Error("Unhandled exception occured when getting discovered object tree managed status.", ex);
            }
        }

        public Dictionary<string, int> UpdateDiscoveredResourcesManagedStatus(DiscoveredObjectTree treeOfSelection, int nodeId)
        {
            // Applies a selection tree to an existing node: clears the needs-inventory setting and
            // the node's pollers, reassigns pollers from the selection and imports volumes. The
            // pollers are cleared before any assignment below runs.
            ResourceManager rm = new ResourceManager(treeOfSelection, nodeId);

            //Delete from NeedsInventory Setting
            NodeSettingsDAL.DeleteSpecificSettingForNode(nodeId, CoreConstants.NeedsInventoryFlag);

            rm.DeleteNodePollers();
            
            //Enable Node Status, Node Response Time, Node Details and Node Uptime always.
            rm.UpdatePolledEntityAssigmentNodeFeature<PolledNodeStatus>();
            rm.UpdatePolledEntityAssigmentNodeFeature<PolledNodeResponseTime>();
            rm.ChangePolledEntityAssigment<PolledNodeDetails>(true);
            rm.ChangePolledEntityAssigment<PolledNodeUptime>(true);

            // CPU and memory both follow the single DiscoveredCpuAndMemory selection.
            rm.UpdatePolledEntityAssigment<DiscoveredCpuAndMemory, PolledCpu>();
            rm.UpdatePolledEntityAssigment<DiscoveredCpuAndMemory, PolledMemory>();
            rm.UpdatePolledEntityAssigment<DiscoveredLayer2, PolledTopologyLayer2>();
            rm.UpdatePolledEntityAssigment<DiscoveredLayer3, PolledTopologyLayer3>();
            rm.UpdatePolledEntityAssigment<DiscoveredVLANs, PolledVlans>();

            int volumesImported = rm.UpdateVolumes();

            Dictionary<string, int> returnDict = new Dictionary<string, int>();
            // Reports the volume count under one resource string when more than one volume was
            // imported and another when exactly one was; with none the dictionary stays empty.
            if (volumesImported > 1)
                returnDict.Add(Resources.LIBCODE_TP0_4, volumesImported);
            else if (volumesImported > 0)
                returnDict.Add(Resources.LIBCODE_TP0_3, volumesImported);

            return returnDict;
        }

        public IEnumerable<ISelectionType> GetSelectionTypes()
        {
            // Selection actions offered for the tree: two tag-based actions that select and
            // unselect any item, and one that selects volumes.
            return new ISelectionType[]
                      {
                         new TagSelectionType(Resources.LIBCODE_TM0_15, "ANY", 1u, SelectActionType.Select),                          
                         new TagSelectionType(Resources.LIBCODE_TM0_16, "ANY", 1u, SelectActionType.Unselect),
                         new SelectionType<DiscoveredVolume>(Resources.LIBCODE_TM0_17, 2u, SelectActionType.Select)
                      };
        }

        /// <summary>
        /// Converts a stored profile into a serialized core configuration: bulk hosts, search
        /// ranges and subnets are copied, and migrated SNMP credentials become SharedCredentials
        /// entries.
        /// </summary>
        public string GetDiscoveryConfiguration(int profileID)
        {
            var coreConfiguration = new CoreDiscoveryPluginConfiguration();
            
            ICollection<DiscoveryProfileIPBulkEntry> ipBulks = DiscoveryProfileIPBulkEntry.GetIPBulkByProfile(profileID);
            foreach (DiscoveryProfileIPBulkEntry ipBulkEntry in ipBulks)
            {
                coreConfiguration.BulkList.Add(ipBulkEntry.Host);
            }

            ICollection<DiscoveryProfileSearchRangeEntry> searchRanges = DiscoveryProfileSearchRangeEntry.GetSearchRangesByProfile(profileID);
            foreach (DiscoveryProfileSearchRangeEntry searchRange in searchRanges)
            {
                coreConfiguration.AddressRange.Add(new IPAddressRange {RangeBegin = searchRange.StartAddress, RangeEnd = searchRange.EndAddress});
            }

            ICollection<DiscoveryProfileSubnetEntry> subnets = DiscoveryProfileSubnetEntry.GetSubnetsByProfile(profileID);
            foreach (DiscoveryProfileSubnetEntry subnet in subnets)
            {
                coreConfiguration.SubnetList.Add(new Subnet(subnet.SubnetAddress, subnet.SubnetMask));
            }

            coreConfiguration.SharedCredentials = new SortedList<int, int>();
            var v2 = MigrateCredential.MigrateSnmpV2(profileID).OrderBy(item => item.Order).ToList().Cast<SnmpCredentials>();
            var v3 = MigrateCredential.MigrateSnmpV3(profileID).OrderBy(item => item.Order).ToList().Cast<SnmpCredentials>();
            // Merges v2 and v3 by Order; OrderBy is stable, so on equal Order a v2 entry comes
            // first. Keys are then positions, not Order values: v2 orders {2, 5} and v3 order {3}
            // give keys 0, 1, 2 for orders 2, 3, 5.
            var allCreds = v2.Concat(v3).OrderBy(item => item.Order).ToArray();

            for (int listItemIdx = 0; listItemIdx < allCreds.Length; listItemIdx++)
            {
                var cred = allCreds[listItemIdx];
                // Each migrated credential must have an ID; ID.Value throws otherwise.
                coreConfiguration.SharedCredentials.Add(listItemIdx, cred.ID.Value);
            }

            return MigrateHelper.Serialize(this, coreConfiguration);
        }

        /// <summary>
        /// A null list throws; otherwise the work is delegated to ImportHelper.
        /// </summary>
        public Dictionary<string, int> GetAlreadyManagedElements(List<DiscoveryResultBase> results)
        {
            if (results == null)
            {
                throw new ArgumentNullException("results");
            }

            return ImportHelper.GetAlreadyManagedCoreElements(results);
        }

        // DiscoveryPluginChain callback
        public IEnumerable<IImportDuplicateDetector> CreateDetectors(ImportContext context)
        {
            // Contributes DNS, sysName and MAC import detectors, in that order, to the chain
            // collected by InitializeDeDuplicators; the IP-based primary detector is created
            // separately in InitializeDeduplication.
            IImportDuplicateDetector ipDetector = DnsImportDuplicateDetector.Create(context);
            IImportDuplicateDetector sysNameDetector = SysNameImportDuplicateDetector.Create(context);
            IImportDuplicateDetector macDetector = MacImportDuplicateDetector.Create(context);

            var result = new List<IImportDuplicateDetector>(3)
                             {
                                 ipDetector,
                                 sysNameDetector,
                                 macDetector
                             };

            return result;
        }

        #region IScheduledDiscoveryPlugin Members

        /// <summary>
        /// Updates all status flags for import based on object IP and name
        /// </summary>
        /// <param name="discoveryResult">Discovered and already imported objects</param>
        /// <param name="resultLog">Log writer</param>
        public void UpdateImportStatuses(DiscoveryResultBase discoveryResult, Action<string, double> resultLog)
        {
            // Same checks as ImportResults except that only DiscoveredNodes must exist and no
            // credentials are resolved; it shares the deduplication setup, so both use the same
            // detectors.
            CoreDiscoveryPluginResult coreResult = discoveryResult.GetPluginResultOfType<CoreDiscoveryPluginResult>();
            if (coreResult == null)
            {
                throw new ArgumentNullException("discoveryResult", "core part of result is missing");
            }

            if (coreResult.DiscoveredNodes == null)
            {
                throw new NullReferenceException("coreResult.DiscoveredNodes");
            }

            if (resultLog == null)
            {
                throw new ArgumentNullException("resultLog");
            }

            IImportDuplicateDetector primaryDetector;
            IDiscoveryImportDeDuplicateManager dedupManager;
            this.InitializeDeduplication(discoveryResult, out primaryDetector, out dedupManager);

            // ResultStatusUpdater receives the same arguments as the importer, without
            // credentials.
            new ResultStatusUpdater()
                .Update(discoveryResult.EngineId, primaryDetector, dedupManager, coreResult, resultLog, 
                    discoveryResult.DuplicateNodesFromOtherPollingEngines,
                    this.GetAllowCrossEngineNodeUpdates());
        }

        #endregion
    }
}
