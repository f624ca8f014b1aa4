/*
 * Builds the fixed input for the topology calculation tests: the shipped calculation configuration
 * and a data accessor holding one collection per kind of polled data. The entries cross-reference
 * each other by IP address, interface index and MAC, so each calculation phase can find its links.
 * MonitoredInterfaces supplies the database interface ids the result processors map those links
 * onto.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Topology.Calculation.Data;
using ValteMex.Orion.Topology.Calculation.Features;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Common.Models;
using ValteMex.Orion.Topology.Data.Models.Topology;

namespace ValteMex.Orion.Topology.Calculation.Tests
{
    /// <summary>
    /// A small network as the product's pollers describe it: router core (node 1), switch sw1
    /// (node 2) with a host behind its port 3 (node 3, a virtualization host), a printer (node 4)
    /// and a guest of the host (node 5).
    /// </summary>
    internal static class Network
    {
        /// <summary>
        /// Calculation.config is read from the test run's base directory, so it must be copied next
        /// to the test assembly. XmlSerializer maps it onto CalculationConfiguration.
        /// </summary>
        public static CalculationConfiguration LoadShippedConfiguration()
        {
            using (var stream = File.OpenRead(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Calculation.config")))
            {
                return (CalculationConfiguration)new XmlSerializer(typeof(CalculationConfiguration)).Deserialize(stream);
            }
        }

        /// <summary>
        /// Each AddDataCollection call adds a collection of a different data type, which the
        /// calculation looks up by that type.
        /// </summary>
        public static CalculationDataAccessor Data()
        {
            var data = new CalculationDataAccessor();
            data.AddDataCollection(new[]
            {
                new NodeTopology { NodeID = 1, IP_Address = "10.0.0.1" },
                new NodeTopology { NodeID = 2, IP_Address = "10.0.0.2" },
                new NodeTopology { NodeID = 3, IP_Address = "10.0.1.10" },
                new NodeTopology { NodeID = 4, IP_Address = "10.0.1.50" },
                new NodeTopology { NodeID = 5, IP_Address = "10.0.1.60" }
            });
            // The host's eth0 MAC 005056AA0010 is the same address the switch's bridge table
            // reports on port 3 in dashed form. That match produces the CAM link 2>3.
            data.AddDataCollection(new[]
            {
                Interfaces("10.0.0.1", Interface(1, "Gi0/1", "0011AA000001"), Interface(2, "Gi0/2", "0011AA000002")),
                Interfaces("10.0.0.2", Interface(3, "Fa0/3", "0011BB000003"), Interface(5, "Fa0/5", "0011BB000005")),
                Interfaces("10.0.1.10", Interface(1, "eth0", "005056AA0010"))
            });
            data.AddDataCollection(new[]
            {
                new AddressTableInfo { IpAddress = "10.0.0.1", Entries = new List<AddressTableInfoEntry>
                {
                    new AddressTableInfoEntry { IpAddress = "10.0.0.1", Mask = "255.255.255.0", IfIndex = 1 },
                    new AddressTableInfoEntry { IpAddress = "10.0.1.1", Mask = "255.255.255.0", IfIndex = 2 }
                } },
                new AddressTableInfo { IpAddress = "10.0.0.2", Entries = new List<AddressTableInfoEntry>
                {
                    new AddressTableInfoEntry { IpAddress = "10.0.0.2", Mask = "255.255.255.0", IfIndex = 5 }
                } },
                new AddressTableInfo { IpAddress = "10.0.1.10", Entries = new List<AddressTableInfoEntry>
                {
                    new AddressTableInfoEntry { IpAddress = "10.0.1.10", Mask = "255.255.255.0", IfIndex = 1 }
                } }
            });
            // Only the switch has a route whose next hop belongs to another node, the router's
            // 10.0.0.1. That gives the single next-hop link 2>1. The router's own routes point at
            // its own addresses.
            data.AddDataCollection(new[]
            {
                new RouteInfo { IpAddress = "10.0.0.1", Entries = new List<RouteInfoEntry>
                {
                    new RouteInfoEntry { IpDest = "10.0.0.0", Mask = "255.255.255.0", NextHopIp = "10.0.0.1", IfIndex = 1, RouteType = 3 },
                    new RouteInfoEntry { IpDest = "10.0.1.0", Mask = "255.255.255.0", NextHopIp = "10.0.1.1", IfIndex = 2, RouteType = 3 }
                } },
                new RouteInfo { IpAddress = "10.0.0.2", Entries = new List<RouteInfoEntry>
                {
                    new RouteInfoEntry { IpDest = "0.0.0.0", Mask = "0.0.0.0", NextHopIp = "10.0.0.1", IfIndex = 5, RouteType = 4 }
                } }
            });
            data.AddDataCollection(new[]
            {
                new CdpInfo { IpAddress = "10.0.0.2", Entries = new List<CdpEntry> { new CdpEntry(2, 5, 1, "10.0.0.1", "core", "Gi0/1", "IOS 15") } }
            });
            // Port "3" is a string here and is matched to interface index 3 through the port map
            // below.
            data.AddDataCollection(new[]
            {
                new BridgeInfo { IpAddress = "10.0.0.2", Entries = new List<BridgeInfoEntry> { new BridgeInfoEntry { Port = "3", MacAddress = "00-50-56-AA-00-10" } } }
            });
            // Bridge port 3 maps to ifIndex 3, the switch's Fa0/3. MonitoredInterfaces gives it id
            // 203, hence the expected 2:203>3:301.
            data.AddDataCollection(new[]
            {
                new PortMapInfo { IPAddress = "10.0.0.2", Entries = new List<PortMapInfoEntry> { new PortMapInfoEntry { Port = 3, InterfaceIndex = 3 } } }
            });
            data.AddDataCollection(new[]
            {
                new VirtualizationNodeInfo { IPAddress = "10.0.1.10", Type = VirtualizationDeviceType.vmWareESX, GuestIPAddresses = new List<string> { "10.0.1.60" } }
            });
            // This /24 covers the host, the printer, the guest and the router's second address.
            data.AddDataCollection(new[] { new Subnet("10.0.1.0", "255.255.255.0") });
            return data;
        }

        /// <summary>
        /// InterfaceID values are the ids the result processors report. Entries are keyed by node
        /// id and interface index, and only the host's interface carries a MAC. The router's Gi0/2
        /// is not listed.
        /// </summary>
        public static List<NodeTopologyInterface> MonitoredInterfaces()
        {
            return new List<NodeTopologyInterface>
            {
                new NodeTopologyInterface { NodeID = 1, InterfaceID = 101, InterfaceIndex = 1, InterfaceName = "Gi0/1" },
                new NodeTopologyInterface { NodeID = 2, InterfaceID = 203, InterfaceIndex = 3, InterfaceName = "Fa0/3" },
                new NodeTopologyInterface { NodeID = 2, InterfaceID = 205, InterfaceIndex = 5, InterfaceName = "Fa0/5" },
                new NodeTopologyInterface { NodeID = 3, InterfaceID = 301, InterfaceIndex = 1, InterfaceName = "eth0", PhysicalAddress = "005056AA0010" }
            };
        }

        private static TopologyInterface Interfaces(string ip, params TopologyInterfaceEntry[] entries)
        {
            return new TopologyInterface { IPAddress = ip, Entries = new List<TopologyInterfaceEntry>(entries) };
        }

        private static TopologyInterfaceEntry Interface(int ifIndex, string name, string mac)
        {
            return new TopologyInterfaceEntry { InterfaceIndex = ifIndex, InterfaceName = name, InterfaceType = 6, PhysicalAddress = mac };
        }
    }
}
