/*
 * Turns discovered nodes and volumes into Orion Node and Volume models and writes them, their
 * pollers and community strings through the data layer. The model builders copy discovered values
 * and fill gaps with empty strings, unknown-icon constants or localized defaults. The credential
 * helpers switch a node model to SNMP or WMI. AddNode and AddVolume stamp polling schedules and
 * status on whatever model they receive before writing it. MatchNodes and
 * GetAlreadyManagedCoreElements relate a discovery result to what is already managed, the first by
 * IP address and the second by engine-scoped group keys. State shared across calls is the static
 * logger and one PollersDAL instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ValteMex.Orion.Core.BusinessLayer.DAL;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.DALs;
using ValteMex.Orion.Core.Common.i18n;
using ValteMex.Orion.Core.Common.Indications;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.DiscoveryPlugin.DAL;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Common.Snmp;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Strings;
using CoreCredentials = ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Logging;

namespace ValteMex.Orion.Core.DiscoveryPlugin
{
    public static class ImportHelper
    {
        /// <summary>
        /// Keys of the dictionary returned by GetAlreadyManagedCoreElements.
        /// </summary>
        private static readonly string NODES_DISCOVERED_OBJECT_NAME = "Nodes";
        private static readonly string VOLUMES_DISCOVERED_OBJECT_NAME = "Volumes";
        private static readonly Log log = new Log();

        /// <summary>
        /// Written into every response time, loss, load, memory and buffer statistic of a model
        /// built by GetNodeModel.
        /// </summary>
        internal const int NO_VALUE = -2;
        /// <summary>
        /// One instance serves all AddPoller calls.
        /// </summary>
        private static PollersDAL pollersDal = new PollersDAL();

        /// <summary>
        /// Builds an unsaved Node for the given engine and throws on a null node or an engine ID
        /// below 1. A missing SysName, DNS or SysObjectID becomes an empty string, while Contact,
        /// Description and Location are copied as they are, null included.
        /// </summary>
        public static Node GetNodeModel(DiscoveredNode node, int engineId)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            if (engineId < 1)
            {
                throw new ArgumentOutOfRangeException("engineId");
            }

            // IpAddress is the text form of the discovered IPAddress. SNMPPort starts at the
            // standard 161 and 64-bit counters are allowed; UpdateNodesSnmpCredential may later
            // overwrite the port.
            Node ret = new Node
                        {
                            EngineID = engineId,
                            IpAddress = node.IP.ToString(),
                            DynamicIP = false,
                            Caption = node.DisplayName,
                            NodeSubType = node.SubType,
                            ObjectSubType = node.SubType.ToString(),
                            Name = node.DisplayName,
                            SysName = node.SysName ?? String.Empty,
                            Status = NodeStatus.UP.ToString(),
                            GroupStatus = CoreConstants.UnknownStatusIcon,
                            StatusLED = CoreConstants.UnknownStatusIcon,
                            DNS = node.DNS ?? String.Empty,
                            SysObjectID = node.SysObjectId ?? String.Empty,
                            Contact = node.Contact,
                            Description = node.SysDescription,
                            Location = node.Location,

                            PercentLoss = NO_VALUE,
                            PercentMemoryUsed = NO_VALUE,
                            ResponseTime = NO_VALUE,
                            CPULoad = NO_VALUE,
                            MemoryUsed = NO_VALUE,
                            MinResponseTime = NO_VALUE,
                            MaxResponseTime = NO_VALUE,
                            AvgResponseTime = NO_VALUE,
                            BufferBgMissThisHour = NO_VALUE,
                            BufferBgMissToday = NO_VALUE,
                            BufferHgMissThisHour = NO_VALUE,
                            BufferHgMissToday = NO_VALUE,
                            BufferLgMissThisHour = NO_VALUE,
                            BufferLgMissToday = NO_VALUE,
                            BufferMdMissThisHour = NO_VALUE,
                            BufferMdMissToday = NO_VALUE,
                            BufferNoMemThisHour = NO_VALUE,
                            BufferNoMemToday = NO_VALUE,
                            BufferSmMissThisHour = NO_VALUE,
                            BufferSmMissToday = NO_VALUE,

                            Allow64BitCounters = true,
                            SNMPPort = 161,
                        };

            if (String.IsNullOrEmpty(node.Vendor))
            {
                // The fallback resource is read inside an EnsurePrimaryLocale scope that is
                // disposed right after the assignment; MachineType below uses the same pattern.
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    ret.Vendor = Resources.DISCOVERYPLUGIN_TMR001_Unknown_Vendor;
                }
            }
            else
            {
                ret.Vendor = node.Vendor;
            }
            if (String.IsNullOrEmpty(node.VendorIcon))
            {
                // Unlike Vendor and MachineType, a missing icon falls back to the unknown status
                // icon constant rather than a localized string.
                ret.VendorIcon = CoreConstants.UnknownStatusIcon;
            }
            else
            {
                ret.VendorIcon = node.VendorIcon;
            }
            if (String.IsNullOrEmpty(node.MachineType))
            {
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    ret.MachineType = Resources.DISCOVERYPLUGIN_TMR002_Unknown_MachineType;
                }
            }
            else
            {
                ret.MachineType = node.MachineType;
            }
            return ret;
        }

        /// <summary>
        /// Stamps scheduling fields on the model, then inserts it when insertOrUpdate is true or
        /// updates it otherwise, and publishes a created or modified indication. polInterval is
        /// taken as seconds, but topologyCollection and statCollection are taken as minutes. For
        /// example, 120, 30 and 10 give a poll interval of 00:02:00, a topology interval of
        /// 00:30:00 and a stat interval of 00:10:00.
        /// </summary>
        public static bool AddNode(Node node, int polInterval, int topologyCollection, int statCollection, int rediscoveryInterval, bool insertOrUpdate)
        {
            // NextPoll and NextRediscovery are set to the current local time, and Status "1"
            // replaces the "UP" text that GetNodeModel set.
            node.NextPoll = DateTime.Now;
            node.NextRediscovery = DateTime.Now;
            node.Status = "1";
            node.PollInterval = new TimeSpan(0, 0, polInterval);
            node.TopologyPollInterval = new TimeSpan(0, topologyCollection, 0);
            node.StatCollection = new TimeSpan(0, statCollection, 0);
            node.RediscoveryInterval = rediscoveryInterval;
            IndicationType indicationType;

            // Only the insert path can report an existing node and return false; the update path
            // always goes on to publishing.
            if (insertOrUpdate)
            {
                log.DebugFormat("Inserting node. EngineID: {0}, IP: {1}", node.EngineID, node.IpAddress);
                NodeBLDAL.InsertNode(node);
                // InsertNode reports an existing node by leaving ID at -1; no indication is sent
                // in that case.
                if (node.ID == -1)
                {
                    log.DebugFormat("Node already exits. EngineID: {0}, IP: {1}", node.EngineID, node.IpAddress);
                    return false;
                }

                indicationType = IndicationType.System_InstanceCreated;
            }
            else
            {
                log.DebugFormat("Updating node. EngineID: {0}, IP: {1}", node.EngineID, node.IpAddress);
                NodeBLDAL.UpdateNode(node);
                log.DebugFormat("Node updated. EngineID: {0}, IP: {1}", node.EngineID, node.IpAddress);

                indicationType = IndicationType.System_InstanceModified;
            }

            // Publishing is best effort. Any failure here is logged and the method still returns
            // true, since the node has already been written above.
            try
            {
                NodeIndication indication = new NodeIndication(indicationType, node, string.Format("{0}.Core.Discovery", NodeIndication.DEFAULT_ORIGIN));
                IndicationPublisher indicationPublisher = IndicationPublisher.CreateV3();
                indicationPublisher.ReportIndication(indication);

            }
            catch (Exception instanceCreatedException)
            {
                // ToString("F") gives the enum member name, and the underscore becomes a dot, so
                // System_InstanceCreated is logged as System.InstanceCreated.
                log.ErrorFormat("Cannot publish {0} for {1}. {2}", indicationType.ToString("F").Replace('_','.'), node, instanceCreatedException);
            }

            return true;
        }

        /// <summary>
        /// Builds an unsaved Volume for a node; discoveredVolume is not checked for null. The icon
        /// name is the volume type followed by ".gif", so type 4 gives "4.gif". The type text is
        /// localized under the primary locale.
        /// </summary>
        public static Volume GetOrionVolumeModel(DiscoveredVolume discoveredVolume, int orionNodeId, string nodeCaption)
        {
            Volume vol = new Volume
            {
                NodeID = orionNodeId,
                VolumeIndex = discoveredVolume.VolumeIndex,
                VolumeTypeID = discoveredVolume.VolumeType,
                VolumeTypeIcon = String.Format("{0}.gif", discoveredVolume.VolumeType),
                VolumeDescription = discoveredVolume.VolumeDescription,
            };

            using (LocaleThreadState.EnsurePrimaryLocale())
            {
                vol.VolumeType = VolumeTypeHelper.GetLocalizedVolumeType(discoveredVolume.VolumeType);
            }

            string summaryName, partitionName, partitionSpaceId;
            // When the description decodes into summary, partition and partition space parts, the
            // caption is their short encoding; otherwise the raw description is used. FullName is
            // then built from the node caption and this caption.
            if (VolumePropertiesHelper.Decode(discoveredVolume.VolumeDescription, out summaryName, out partitionName, out partitionSpaceId))
            {
                vol.Caption = VolumePropertiesHelper.EncodeShortEdition(summaryName, partitionName, partitionSpaceId);
            }
            else
            {
                vol.Caption = discoveredVolume.VolumeDescription;
            }

            vol.FullName = VolumePropertiesHelper.GetFullName(nodeCaption, vol.Caption);

            return vol;
        }

        /// <summary>
        /// Sets schedule fields and status 0, inserts the volume and passes the returned ID out. A
        /// return of -1 from InsertVolume gives false, with volumeId also set to -1. Intervals here
        /// are stored as plain integers, not as TimeSpans as in AddNode.
        /// </summary>
        public static bool AddVolume(Volume vol, int polInterval, int statCollection, int rediscoveryInterval, out int volumeId)
        {
            vol.NextPoll = DateTime.Now;
            vol.NextRediscovery = DateTime.Now;
            vol.PollInterval = polInterval;
            vol.StatCollection = statCollection;
            vol.RediscoveryInterval = rediscoveryInterval;
            vol.Status = 0;
            int ret = VolumeDAL.InsertVolume(vol);
            volumeId = ret;
            if (ret == -1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Inserts one poller assignment. Any exception from the insert is logged with the poller
        /// type and target and turned into false, but a null poller still throws.
        /// </summary>
        public static bool AddPoller(PollerAssignment poller)
        {
            if (poller == null)
            {
                throw new ArgumentNullException("poller");
            }
            try
            {
                pollersDal.Insert(poller);
                log.DebugFormat("Added poller {0} to {1}:{2}", poller.PollerType, poller.NetObjectType, poller.NetObjectID);

                return true;
            }
            catch (Exception ex)
            {
                log.Error(String.Format("Exception occured when adding poller [{0}] to net object {1}:{2}", poller.PollerType, poller.NetObjectType, poller.NetObjectID), ex);

                return false;
            }
        }

        public static Dictionary<DiscoveredNode, List<Node>> MatchNodes(List<DiscoveredNode> discoveredNodes, Nodes orionNodes)
        {
            if (discoveredNodes == null)
            {
                throw new ArgumentNullException("nodes");
            }
            if (orionNodes == null)
            {
                throw new ArgumentNullException("orionNodes");
            }

            Dictionary<DiscoveredNode, List<Node>> ret = new Dictionary<DiscoveredNode, List<Node>>();
            // IPAddress :: List<Node> pairs to store OrionCore.Nodes for certain IPAddress
            Dictionary<IPAddress, List<Node>> mapIPaddressToOrionNode = new Dictionary<IPAddress, List<Node>>();

            IPAddress nodeIpAddress;
            List<Node> temporaryOrionNodes;

            // gather all core nodes IP adresses and create map of those
            foreach (Node orionNode in orionNodes)
            {
                try
                {
                    // IPAddress compares by value, so the same address text in two rows yields
                    // equal keys; a malformed string throws and that row is skipped.
                    nodeIpAddress = IPAddress.Parse(orionNode.IpAddress);
                }
                catch (Exception exception)
                {
                    // invalid IP address. invalid nodes is possible in current Nodes table
                    log.Warn(string.Format("Can't parse node IpAddress:'{0}', NodeId:'{1}'", orionNode.IpAddress, orionNode.ID), exception);
                    continue;
                }

                if (!mapIPaddressToOrionNode.ContainsKey(nodeIpAddress))
                {
                    // if IP address is contained for first time, create new list for all nodes with this IP
                    mapIPaddressToOrionNode.Add(nodeIpAddress, temporaryOrionNodes = new List<Node>());
                }
                else
                {
                    // if address already contained, load previously created alist
                    temporaryOrionNodes = mapIPaddressToOrionNode[nodeIpAddress];
                }

                // add node to list, which can also contains other nodes with same IP address
                temporaryOrionNodes.Add(orionNode);
            }

            // process discovered nodes
            foreach (DiscoveredNode discoveredNode in discoveredNodes)
            {
                // Discovered nodes with the same IP receive the same list instance from the map,
                // so a change to one list shows under both. A discovered node listed twice makes
                // Add throw ArgumentException.
                if (!mapIPaddressToOrionNode.ContainsKey(discoveredNode.IP))
                {
                    ret.Add(discoveredNode, new List<Node>());
                }
                else
                {
                    ret.Add(discoveredNode, mapIPaddressToOrionNode[discoveredNode.IP]);
                }
            }

            return ret;
        }

        /// <summary>
        /// returns list of engine id's for all unique profile ids in discovery result
        /// so each discovered NODE has its engine assigned
        /// </summary>
        public static Dictionary<DiscoveredNode, int> GetEengineIdsMappingForDiscoveredNodes(List<DiscoveredNode> discoveredNodes)
        {
            // Each node is looked up by its ProfileID in a mapping loaded once per call; a node
            // listed twice makes Add throw ArgumentException.
            var result = new Dictionary<DiscoveredNode, int>();

            ImportDAL discoveryDal = new ImportDAL();

            var profileToEngineMapping = discoveryDal.GetEngineIDsForProfiles();

            discoveredNodes.ForEach(n => result.Add(n, profileToEngineMapping[n.ProfileID]));

            return result;
        }

        /// <summary>
        /// Switches a node model to SNMP and replaces its read-only credentials with a fresh object
        /// filled from the credential. The V2 cast is tested first, so a credential that would also
        /// pass the V3 cast takes the V2 path. A credential that passes neither cast throws
        /// NotSupportedException.
        /// </summary>
        public static void UpdateNodesSnmpCredential(Node orionNode, CoreCredentials.SnmpCredentials credential, uint snmpPort, CoreCredentials.SNMPVersion discoveredNodeSnmpVersion)
        {
            if (orionNode == null)
            {
                throw new ArgumentNullException("orionNode");
            }
            if (credential == null)
            {
                throw new ArgumentNullException("credential");
            }
            orionNode.NodeSubType = DiscoveredNodeSubType.SNMP;
            orionNode.ObjectSubType = DiscoveredNodeSubType.SNMP.ToString();

            var snmpCredV2 = credential as CoreCredentials.SnmpCredentialsV2;
            var snmpCredV3 = credential as CoreCredentials.SnmpCredentialsV3;

            if(snmpCredV2 != null)
            {
                orionNode.SNMPPort = snmpPort;
                // A V2 credential yields SNMP1 only when the node was discovered as SNMP1; any
                // other discovered version, SNMP3 included, is stored as SNMP2c.
                if (discoveredNodeSnmpVersion == CoreCredentials.SNMPVersion.SNMP1)
                {
                    orionNode.SNMPVersion = CoreCredentials.SNMPVersion.SNMP1;
                }
                else
                {
                    orionNode.SNMPVersion = CoreCredentials.SNMPVersion.SNMP2c;
                }
                orionNode.ReadOnlyCredentials = new SnmpCredentials();
                orionNode.ReadOnlyCredentials.CommunityString = snmpCredV2.Community;

                return;
            }

            if(snmpCredV3 != null)
            {
                orionNode.SNMPPort = snmpPort;
                orionNode.SNMPVersion = CoreCredentials.SNMPVersion.SNMP3;
                orionNode.ReadOnlyCredentials = new SnmpCredentials();
                orionNode.ReadOnlyCredentials.SNMPv3UserName = snmpCredV3.UserName;            
                orionNode.ReadOnlyCredentials.SNMPV3PrivKeyIsPwd = snmpCredV3.PrivacyKeyIsPassword;
                orionNode.ReadOnlyCredentials.SNMPv3PrivacyPassword = snmpCredV3.PrivacyPassword;
                orionNode.ReadOnlyCredentials.SnmpV3Context = snmpCredV3.Context;
                orionNode.ReadOnlyCredentials.SNMPv3AuthPassword = snmpCredV3.AuthenticationPassword;
                orionNode.ReadOnlyCredentials.SNMPV3AuthKeyIsPwd = snmpCredV3.AuthenticationKeyIsPassword;

                // Privacy and authentication types are copied case by case, and any value not
                // listed in a switch becomes None.
                switch (snmpCredV3.PrivacyType)
                {
                    case CoreCredentials.SNMPv3PrivacyType.DES56:
                        orionNode.ReadOnlyCredentials.SNMPv3PrivacyType = CoreCredentials.SNMPv3PrivacyType.DES56;
                        break;
                    case CoreCredentials.SNMPv3PrivacyType.AES128:
                        orionNode.ReadOnlyCredentials.SNMPv3PrivacyType = CoreCredentials.SNMPv3PrivacyType.AES128;
                        break;
                    case CoreCredentials.SNMPv3PrivacyType.AES192:
                        orionNode.ReadOnlyCredentials.SNMPv3PrivacyType = CoreCredentials.SNMPv3PrivacyType.AES192;
                        break;
                    case CoreCredentials.SNMPv3PrivacyType.AES256:
                        orionNode.ReadOnlyCredentials.SNMPv3PrivacyType = CoreCredentials.SNMPv3PrivacyType.AES256;
                        break;
                    default:
                        orionNode.ReadOnlyCredentials.SNMPv3PrivacyType = CoreCredentials.SNMPv3PrivacyType.None;
                        break;
                }
                switch (snmpCredV3.AuthenticationType)
                {
                    case CoreCredentials.SNMPv3AuthType.MD5:
                        orionNode.ReadOnlyCredentials.SNMPv3AuthType = CoreCredentials.SNMPv3AuthType.MD5;
                        break;
                    case CoreCredentials.SNMPv3AuthType.SHA1:
                        orionNode.ReadOnlyCredentials.SNMPv3AuthType = CoreCredentials.SNMPv3AuthType.SHA1;
                        break;
                    default:
                        orionNode.ReadOnlyCredentials.SNMPv3AuthType = CoreCredentials.SNMPv3AuthType.None;
                        break;
                }
                return;
            }
            throw new NotSupportedException("unsuported version of SNMP credentails");
        }

        /// <summary>
        /// Switches a node model to WMI and records the credential ID in the node settings, so ID
        /// 42 is stored as the string "42". A credential without an ID throws before the model is
        /// changed.
        /// </summary>
        public static void UpdateNodesWmiCredential(Node orionNode, UsernamePasswordCredential credential)
        {
            if (orionNode == null)
            {
                throw new ArgumentNullException("orionNode");
            }
            if (credential == null)
            {
                throw new ArgumentNullException("credential");
            }
            if (credential.ID == null)
            {
                throw new NullReferenceException("credential ID has no value");
            }

            orionNode.NodeSubType = DiscoveredNodeSubType.WMI;
            orionNode.ObjectSubType = DiscoveredNodeSubType.WMI.ToString();
            orionNode.NodeSettings[NodeSettingsNames.WmiCredentialSettingName] = credential.ID.Value.ToString();
        }


        /// <summary>
        /// Reads six default intervals from settings. int.Parse throws if a stored value is null or
        /// not a whole number, so no partly filled Intervals object is returned.
        /// </summary>
        public static Intervals GetSettingsPollingIntervals()
        {
            Intervals intervals = new Intervals()
            {
                RediscoveryInterval = int.Parse(SettingsDAL.Get("SWNetPerfMon-Settings-Default Rediscovery Interval")),
                NodePollInterval    = int.Parse(SettingsDAL.Get("SWNetPerfMon-Settings-Default Node Poll Interval")),
                NodeStatPollInterval = int.Parse(SettingsDAL.Get("SWNetPerfMon-Settings-Default Node Stat Poll Interval")),
                VolumePollInterval = int.Parse(SettingsDAL.Get("SWNetPerfMon-Settings-Default Volume Poll Interval")),
                VolumeStatPollInterval = int.Parse(SettingsDAL.Get("SWNetPerfMon-Settings-Default Volume Stat Poll Interval")),
                NodeTopologyPollInterval = int.Parse(SettingsDAL.Get("SWNetPerfMon-Settings-Default Node Topology Poll Interval")),
            };


            return intervals;
        }

        public static void AddWebCommunityStrings(IEnumerable<string> comStrings)
        {
            // An empty sequence returns before any command is created. A null sequence throws from
            // Count, and the loop enumerates the sequence a second time.
            if(comStrings.Count() == 0)
	        {
		        return;
	        }

            // The IF NOT EXISTS guard keeps repeated calls from inserting a string already in the
            // table; each value is passed as a parameter, with one command per string.
            string sql = @"IF NOT EXISTS (SELECT * FROM WebCommunityStrings WHERE CommunityString = @Comm)
  INSERT INTO WebCommunityStrings (CommunityString) VALUES (@Comm)";

            foreach( string comm in comStrings)
            {
                using (var cmdAddWebCommunityString = SqlHelper.GetTextCommand(sql))
                {
                    cmdAddWebCommunityString.Parameters.AddWithValue("@Comm", comm);
                    SqlHelper.ExecuteNonQuery(cmdAddWebCommunityString);
                }
            }
        }

        /// <summary>
        /// Counts the selected discovered nodes and volumes whose group keys are already managed,
        /// and returns the totals under "Nodes" and "Volumes". Results without a core plugin result
        /// are skipped, and a core result without a profile ID throws.
        /// </summary>
        public static Dictionary<string, int> GetAlreadyManagedCoreElements(List<DiscoveryResultBase> results)
        {
            var discoveryDAL = new ImportDAL();
            List<string> managedNodesGroups = new List<string>();
            List<string> managedVolumesGroups =  new List<string>();;
            int managedNodesCount = 0;
            int managedVolumesCount = 0;
            foreach (var result in results)
            {
                var coreResult = result.GetPluginResultOfType<CoreDiscoveryPluginResult>();
                if (coreResult != null && coreResult.ProfileId == null)
                {
                    throw new ArgumentNullException("profile id is null");
                }
                if (coreResult != null)
                {
                    // Keys are gathered without duplicates across all results, so keys loaded for
                    // an earlier result still match nodes of later results.
                    foreach (var managedNodesGroup in discoveryDAL.GetManagedNodesGroupKeys((int) coreResult.ProfileId, result.EngineId))
                    {
                        if (!managedNodesGroups.Contains(managedNodesGroup))
                        {
                            managedNodesGroups.Add(managedNodesGroup);
                        }
                    }

                    foreach (var discoveredNode in coreResult.DiscoveredNodes)
                    {
                        var nodeGroupKey = string.Format("{0}_{1}", result.EngineId, discoveredNode.IP);
                        if (discoveredNode.IsSelected && managedNodesGroups.Contains(nodeGroupKey))
                        {
                            managedNodesCount++;
                        }
                    }

                    foreach (var managedVolumesGroup in discoveryDAL.GetManagedVolumesGroupKeys((int) coreResult.ProfileId, result.EngineId))
                    {
                        if (!managedVolumesGroups.Contains(managedVolumesGroup))
                        {
                            managedVolumesGroups.Add(managedVolumesGroup);
                        }
                    }
                    foreach (var volume in coreResult.DiscoveredVolumes)
                    {
                        var volumeGroupKey = string.Format("{0}_{1}_{2}",
                                                           result.EngineId,
                                                           coreResult.DiscoveredNodes.Where(
                                                               n => n.NodeID == volume.DiscoveredNodeID).FirstOrDefault().IP,
                                                           volume.VolumeIndex);
                        if (volume.IsSelected && managedVolumesGroups.Contains(volumeGroupKey))
                        {
                            managedVolumesCount++;
                        }
                    }
                }
            }

            var alreadyManagedElements = new Dictionary<string, int>()
                                             {
                                                 {NODES_DISCOVERED_OBJECT_NAME, managedNodesCount},
                                                 {VOLUMES_DISCOVERED_OBJECT_NAME, managedVolumesCount}
                                             };
            return alreadyManagedElements;
        }
    }
}
