/*
 * Runs the topology calculation once over hand-built polled data for three nodes and shows what it
 * produces. Main reads a CalculationConfiguration from XML and passes PolledData's collections to
 * Calculate. It then prints each link, using NodeId to turn internal node ids into NodeID values.
 * Finally it hands the same result and a service container to ProcessResult. The interface list in
 * that container and the polled interface entries share pairs of node and interface index, so both
 * must be changed together.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ValteMex.Orion.Topology.Calculation;
using ValteMex.Orion.Topology.Calculation.Data;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Calculation.ResultProcessors.Persist;
using ValteMex.Orion.Topology.Common.CodeStructures;
using ValteMex.Orion.Topology.Common.Interfaces;
using ValteMex.Orion.Topology.Common.Models;
using ValteMex.Orion.Topology.Common.ResultProcessors;
using ValteMex.Orion.Topology.Data.Models.Topology;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace TopologyCalculationExample
{
    /// <summary>
    /// Plays the business layer: hands the polled data of a router (node 1), a switch (node 2)
    /// and a host behind the switch (node 3) to the calculation, prints the links it finds and
    /// lets the result processors store them.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // The first argument, when given, replaces Calculation.config in the program's folder;
            // if that file is missing, File.OpenRead throws before anything is calculated.
            var configPath = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Calculation.config");
            CalculationConfiguration config;
            using (var stream = File.OpenRead(configPath))
            {
                config = (CalculationConfiguration)new XmlSerializer(typeof(CalculationConfiguration)).Deserialize(stream);
            }

            var calculation = new TopologyCalculation(config, new TopologyLoggingConfiguration());
            var result = calculation.Calculate(PolledData());

            foreach (var node in result.Nodes)
            {
                foreach (var link in node.GetLinks())
                {
                    // Both endpoints go through NodeId, which needs each id to belong to a node in
                    // result.Nodes.
                    Console.WriteLine("{0} node {1} -> node {2}", link.GetType().Name, NodeId(result, link.SourceNodeId), NodeId(result, link.TargetNodeId));
                }
            }

            var services = new GenericServiceContainer();
            services.AddService(config.DataProviderConfig);
            // Maps each (NodeID, InterfaceIndex) pair of the polled data to an InterfaceID: node 1
            // index 1 is 101, node 2 index 3 is 203, and node 2 index 5 is 205; the host's eth0
            // has no entry.
            services.AddService<IList<INodeTopologyInterface>>(new List<INodeTopologyInterface>
            {
                new NodeTopologyInterface { NodeID = 1, InterfaceID = 101, InterfaceIndex = 1, InterfaceName = "Gi0/1" },
                new NodeTopologyInterface { NodeID = 2, InterfaceID = 203, InterfaceIndex = 3, InterfaceName = "Fa0/3" },
                new NodeTopologyInterface { NodeID = 2, InterfaceID = 205, InterfaceIndex = 5, InterfaceName = "Fa0/5" }
            });
            services.AddService(new NodesProcessorPropertiesCollection());
            // The connection string named ValteMexOrion is read from the application's config
            // file.
            services.AddService(new TopologyResultStorage(ConfigurationManager.ConnectionStrings["ValteMexOrion"].ConnectionString));

            // Only database failures are caught, so without a reachable database the links are
            // still printed and Main still returns 0.
            try
            {
                calculation.ProcessResult(result, services);
            }
            catch (System.Data.Common.DbException ex)
            {
                Console.WriteLine("Storing the result failed: {0}", ex.Message);
            }

            return 0;
        }

        private static string NodeId(Result result, NID id)
        {
            // First throws if the id names no node in the result.
            var node = result.Nodes.First(it => it.Id == id);
            // Takes the first NodeID feature value as text; a node without one prints as its
            // internal id in parentheses.
            return node.GetFeature<NodeID>(FeatureId.NodeID).Select(it => it.ToString()).FirstOrDefault() ?? "(" + id + ")";
        }

        private static ICalculationDataAccessor PolledData()
        {
            // Each AddDataCollection call adds one kind of polled data; apart from NodeTopology,
            // the collections name their node only by the IP address given here.
            var data = new CalculationDataAccessor();
            data.AddDataCollection(new[]
            {
                new NodeTopology { NodeID = 1, IP_Address = "10.0.0.1" },
                new NodeTopology { NodeID = 2, IP_Address = "10.0.0.2" },
                new NodeTopology { NodeID = 3, IP_Address = "10.0.1.10" }
            });
            data.AddDataCollection(new[]
            {
                new TopologyInterface { IPAddress = "10.0.0.1", Entries = new List<TopologyInterfaceEntry> { new TopologyInterfaceEntry { InterfaceIndex = 1, InterfaceName = "Gi0/1", InterfaceType = 6 } } },
                new TopologyInterface { IPAddress = "10.0.0.2", Entries = new List<TopologyInterfaceEntry> { new TopologyInterfaceEntry { InterfaceIndex = 3, InterfaceName = "Fa0/3", InterfaceType = 6 }, new TopologyInterfaceEntry { InterfaceIndex = 5, InterfaceName = "Fa0/5", InterfaceType = 6 } } },
                new TopologyInterface { IPAddress = "10.0.1.10", Entries = new List<TopologyInterfaceEntry> { new TopologyInterfaceEntry { InterfaceIndex = 1, InterfaceName = "eth0", InterfaceType = 6, PhysicalAddress = "005056AA0010" } } }
            });
            data.AddDataCollection(new[] { new CdpInfo { IpAddress = "10.0.0.2", Entries = new List<CdpEntry> { new CdpEntry(2, 5, 1, "10.0.0.1", "core", "Gi0/1", "IOS 15") } } });
            // The switch learned the host's MAC 005056AA0010, the PhysicalAddress of its eth0, on
            // bridge port 3.
            data.AddDataCollection(new[] { new BridgeInfo { IpAddress = "10.0.0.2", Entries = new List<BridgeInfoEntry> { new BridgeInfoEntry { Port = "3", MacAddress = "005056AA0010" } } } });
            // Bridge port 3 maps to ifIndex 3, which is Fa0/3 in the switch's interface entries
            // and InterfaceID 203 in the service list.
            data.AddDataCollection(new[] { new PortMapInfo { IPAddress = "10.0.0.2", Entries = new List<PortMapInfoEntry> { new PortMapInfoEntry { Port = 3, InterfaceIndex = 3 } } } });
            data.AddDataCollection(new[] { new RouteInfo { IpAddress = "10.0.0.2", Entries = new List<RouteInfoEntry> { new RouteInfoEntry { IpDest = "0.0.0.0", Mask = "0.0.0.0", NextHopIp = "10.0.0.1", IfIndex = 5, RouteType = 4 } } } });
            return data;
        }
    }
}
