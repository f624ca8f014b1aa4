/*
 * Turns the endpoints of a discovery run into one plugin result of nodes, pollers, volumes, MAC
 * addresses and VLANs. For each endpoint the protocols are tried in the order set by the
 * technology preference, and the first one whose node-details feature is present yields the node;
 * the remaining protocols are skipped. That node receives the next number from a counter shared
 * across the whole run, and everything attached to it (pollers, volumes, MACs, VLANs) refers back
 * to that number. Poller types from the endpoint features are kept only when one of a fixed set of
 * polled entities for that protocol is polled by them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Core.DiscoveryPlugin.Devices;
using ValteMex.Orion.Core.DiscoveryPlugin.Features;
using ValteMex.Orion.Core.Discovery.PolledEntities;
using ValteMex.Orion.Core.Models;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Contract.Protocols;
using StringComparison = System.StringComparison;

namespace ValteMex.Orion.Core.DiscoveryPlugin
{

    public class ResultParser
    {
        private static readonly Log log = new Log();

        public DiscoveryPluginResultBase ParseResultFromDiscoveryRun(DiscoveryRun discoveryRun, TechnologyPreferenceHelper technologyPreference, int? profileId)
        {
            var result = new CoreDiscoveryPluginResult { ProfileId = profileId };
            // Incremented before each use, so the first node of a run gets 1, the next 2, and so
            // on across all endpoints; a protocol that yields no node leaves it untouched, so
            // numbers stay gap-free.
            var newNodeId = 0;
            foreach (var endpoint in discoveryRun.Endpoints)
            {

                // An endpoint with no protocols adds nothing to the result.
                if (endpoint.Protocols.Count > 0)
                {
                    foreach (var protocol in technologyPreference.OrderProtocols(endpoint.Protocols.Cast<IDiscoveredProtocol>()))
                    {
                        if (ProcessDiscoveredProtocol(protocol, endpoint, ref newNodeId, result))
                        {
                            break;
                        }
                    }
                }
            }

            return result;

        }
        /// <summary>
        /// Returns true when an SNMP, WMI or ICMP node was added, which stops the caller trying
        /// further protocols, so each endpoint produces at most one node.
        /// </summary>
        private bool ProcessDiscoveredProtocol(IDiscoveredProtocol protocol, DiscoveredEndpoint endpoint, ref int nodeId, CoreDiscoveryPluginResult result)
        {
            // Looked up once up front because each of the three protocol branches may use it for
            // node-level pollers.
            var nodeStatusPollerType = endpoint.GetFirstFeatureOfType<DiscoveredNodePollers>();
            if (protocol is DiscoveredSnmpContext)
            {
                var context = protocol as DiscoveredSnmpContext;

                var nodeDetailsFeature = endpoint.GetFirstFeatureOfType<DiscoveredSnmpNodeDetails>();
                // Returning false without touching nodeId lets the caller fall through to the next
                // preferred protocol.
                if (nodeDetailsFeature == null)
                    return false;

                UpdateNodeFromEndpoint(nodeDetailsFeature.Node, endpoint);
                // The ID must be set before the pollers, volumes, MACs and VLANs below, since all
                // of them copy it.
                nodeDetailsFeature.Node.NodeID = ++nodeId;
                nodeDetailsFeature.Node.CredentialId = context.Credentials.ID;
                result.DiscoveredNodes.Add(nodeDetailsFeature.Node);

                var volumes = endpoint.GetFirstFeatureOfType<DiscoveredSnmpVolumes>();
                if (volumes != null)
                {
                    // Pollers come from the feature's poller types, filtered to those an SNMP
                    // volume is polled by; they are added whether or not any volume survives the
                    // description check below.
                    result.DiscoveredPollers.AddRange(
                        GetPollersFromPollerTypes(
                            "V",
                            nodeDetailsFeature.Node.NodeID,
                            result.ProfileId,
                            volumes.PollerTypes,
                            new List<PolledEntityBase>{new PolledSnmpVolume()}));

                    // Only volumes with a non-empty description are linked to the node and kept;
                    // e.g. three volumes with one blank description yield two volumes and one
                    // warning.
                    volumes.Volumes.ForEach(v =>
                    {
                        if (string.IsNullOrEmpty(v.VolumeDescription))
                        {
                            log.WarnFormat("Volume [{0}] on node [{1}] excluded, description is empty.", v.VolumeIndex, nodeDetailsFeature.Node.DisplayName);
                            return; // skip volumes without description
                        }

                        v.DiscoveredNodeID = nodeDetailsFeature.Node.NodeID;
                        result.DiscoveredVolumes.Add(v);
                    });

                }

                // The SNMP filter admits node-status, SNMP, ICMP and layer 2 and 3 topology
                // pollers; poller types none of these entities is polled by are dropped.
                if (nodeStatusPollerType != null)
                {
                    result.DiscoveredPollers.AddRange(
                        GetPollersFromPollerTypes(
                            "N", 
                            nodeDetailsFeature.Node.NodeID, 
                            result.ProfileId, 
                            nodeStatusPollerType.PollerTypes, 
                            new List<PolledEntityBase>
                            {
                                new PolledNodeStatus(),
                                new PolledSnmpNode(),
                                new PolledIcmpNode(), 
                                new PolledTopologyLayer2(),
                                new PolledTopologyLayer3()
                            })
                            );
                }

                // Get the MAC's for the node from the SnmpMacAddresses feature.  This will add any SNMP IP addresses for the box as well.
                var snmpMacAddressesFeature = endpoint.Features.OfType<DiscoveredSnmpMacAddresses>().FirstOrDefault();
                // A null feature is accepted here; the helper then adds nothing.
                AddMacAddressesFromEndpoint(snmpMacAddressesFeature, nodeDetailsFeature.Node.NodeID, result);

                // Add Vlans and PortMaps for the node from the DiscoveredNodeVlans feature.  This only records that there are 
                // Vlans available, we are not collecting the state at this time.
                var discoveredNodeVlans = endpoint.GetFirstFeatureOfType<DiscoveredNodeVlans>();
                if (discoveredNodeVlans != null)
                {
                    // The VLAN set is tied to the node by its run-local ID before being added.
                    discoveredNodeVlans.Vlans.ParentNodeId = nodeDetailsFeature.Node.NodeID;
                    result.DiscoveredVlans.Add(discoveredNodeVlans.Vlans);
                }

                return true;
            }
            
            if (protocol is DiscoveredWmiContext)
            {
                var wmiNodeDetails = endpoint.GetFirstFeatureOfType<DiscoveredWmiNodeDetails>();
                // As with SNMP, a missing WMI node-details feature returns false so the next
                // protocol gets a chance.
                if (wmiNodeDetails == null)
                    return false;

                UpdateNodeFromEndpoint(wmiNodeDetails.Node, endpoint);
                wmiNodeDetails.Node.NodeID = ++nodeId;
                wmiNodeDetails.Node.CredentialId = (protocol as DiscoveredWmiContext).Credentials.ID;
                result.DiscoveredNodes.Add(wmiNodeDetails.Node);
                
                // The WMI filter admits node-status, WMI and ICMP pollers, with no topology
                // pollers, unlike the SNMP branch.
                if (nodeStatusPollerType != null)
                {
                    result.DiscoveredPollers.AddRange(
                        GetPollersFromPollerTypes(
                            "N", 
                            wmiNodeDetails.Node.NodeID,
                            result.ProfileId,
                            nodeStatusPollerType.PollerTypes,
                            new List<PolledEntityBase>
                            {
                                new PolledNodeStatus(),
                                new PolledWmiNode(),
                                new PolledIcmpNode()
                            }));
                }

                var volumes = endpoint.GetFirstFeatureOfType<DiscoveredWmiVolumes>();
                if (volumes != null)
                {
                    result.DiscoveredPollers.AddRange(
                        GetPollersFromPollerTypes(
                            "V", 
                            wmiNodeDetails.Node.NodeID, 
                            result.ProfileId,
                            volumes.PollerTypes, 
                            new List<PolledEntityBase>{new PolledWmiVolume()})
                            );

                    volumes.Volumes.ForEach(v =>
                    {
                        if (string.IsNullOrEmpty(v.VolumeDescription))
                        {
                            log.WarnFormat("Volume [{0}] on node [{1}] excluded, description is empty.", v.VolumeIndex, wmiNodeDetails.Node.DisplayName);
                            return; // skip volumes without description
                        }

                        v.DiscoveredNodeID = wmiNodeDetails.Node.NodeID;
                        result.DiscoveredVolumes.Add(v);
                    });
                }

                // Get the MAC's for the node from the DiscoveredWmiMacAddresses feature.  This will add any WMI IP addresses for the box as well.
                var wmiMacAddressesFeature = endpoint.Features.OfType<DiscoveredWmiMacAddresses>().FirstOrDefault();
                AddMacAddressesFromEndpoint(wmiMacAddressesFeature, wmiNodeDetails.Node.NodeID, result);

                return true;
            } 
            
            if (protocol is DiscoveredIcmpContext)
            {
                var icmpNodeDetails = endpoint.GetFirstFeatureOfType<DiscoveredIcmpNodeDetails>();
                // The ICMP branch can only fall through; without a node-details feature no node,
                // counter increment or pollers are produced.
                if (icmpNodeDetails != null)
                {
                    UpdateNodeFromEndpoint(icmpNodeDetails.Node, endpoint);
                    icmpNodeDetails.Node.NodeID = ++nodeId;
                    result.DiscoveredNodes.Add(icmpNodeDetails.Node);
                }

                if (nodeStatusPollerType != null && icmpNodeDetails != null)
                {
                    result.DiscoveredPollers.AddRange(
                        GetPollersFromPollerTypes(
                            "N", 
                            icmpNodeDetails.Node.NodeID,
                            result.ProfileId,
                            nodeStatusPollerType.PollerTypes,
                            new List<PolledEntityBase>
                            {
                                new PolledNodeStatus(),
                                new PolledIcmpNode()
                            }));
                }

                // True only when a node was added, so the caller stops trying protocols for this
                // endpoint.
                return icmpNodeDetails != null;
            }
            // Any other protocol type yields no node here, so the caller moves on to the next
            // protocol.
            return false;
        }

        private void UpdateNodeFromEndpoint(DiscoveredNode node, DiscoveredEndpoint endpoint)
        {
            node.IP = endpoint.IPAddress;
            // A null hostname becomes an empty string, so the node never carries null there.
            node.HostName = string.IsNullOrEmpty(endpoint.Hostname) ? String.Empty : endpoint.Hostname;
            // Only the first FQDN is used; with none, DNS is left with whatever value the node
            // already held.
            if (endpoint.FQDNs.Count() > 0)
            {
                node.DNS = endpoint.FQDNs.First().FQDN;
            }
        }

        private List<DiscoveredPoller> GetPollersFromPollerTypes(string netObjectType, int netObjectId, int? profileId, List<string> pollerTypes, List<PolledEntityBase> polledEntitiesFilter)
        {
            // A poller type is kept if at least one entity in the filter is polled by it, in its
            // original order and with any repeats; e.g. four types of which one matches no entity
            // give three pollers.
            var filteredPollerTypes = pollerTypes.Where(pt => polledEntitiesFilter.Any(e => 
                e.IsPolledBy(pt))).ToList();
            return GetPollersFromPollerTypes(netObjectType, netObjectId, filteredPollerTypes, profileId);
        }

        private List<DiscoveredPoller> GetPollersFromPollerTypes(string netObjectType, int netObjectId, List<string> pollerTypes, int? profileId)
        {
            var pollers = new List<DiscoveredPoller>();

            // One poller per type, each tagged with the same object ID, object type and profile;
            // an empty list yields an empty list.
            foreach (var pollerType in pollerTypes)
            {
                pollers.Add(new DiscoveredPoller
                {
                    NetObjectID = netObjectId,
                    NetObjectType = netObjectType,
                    PollerType = pollerType,
                    ProfileID = profileId
                });
            }

            return pollers;
        }

        /// <summary>
        /// The distinct pass ignores case, so two spellings of a MAC differing only in letter case
        /// are stored once, keeping the first spelling seen; a null provider adds nothing.
        /// </summary>
        private void AddMacAddressesFromEndpoint(IMacProvider macProvider, int discoveredNodeId, CoreDiscoveryPluginResult result)
        {
            if (macProvider == null)
            {
                return;
            }

            // Some switches report the same MAC address for several entries of the ipNetToMediaTable,
            // so duplicate MAC addresses discovered on the node are filtered out.
            macProvider
                .MacList
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList()
                .ForEach(macAddress => result.DiscoveredMACAddresses.Add(
                    new DiscoveredMACAddress
                    {
                        DiscoveredNodeID = discoveredNodeId,
                        MACAddress = macAddress,
                    }));
        }
    }
}
