/*
 * Runs the full topology calculation with the shipped configuration over the Network test data. It
 * checks which links each phase produces, with links compared by the nodes' NodeID feature rather
 * than internal ids. It then feeds the same result through the result processors and checks that
 * links land on the monitored interface ids.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Calculation.Features;
using ValteMex.Orion.Topology.Calculation.Links;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Common.CodeStructures;
using ValteMex.Orion.Topology.Common.Interfaces;
using ValteMex.Orion.Topology.Common.Models;
using ValteMex.Orion.Topology.Common.ResultProcessors;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Links;
using Xunit;

namespace ValteMex.Orion.Topology.Calculation.Tests
{
    public class TopologyCalculationTests
    {
        /// <summary>
        /// The configuration is handed back so the result-processing test can register its
        /// DataProviderConfig as a service.
        /// </summary>
        private static Result Calculate(out CalculationConfiguration config)
        {
            config = Network.LoadShippedConfiguration();
            return new TopologyCalculation(config, new TopologyLoggingConfiguration()).Calculate(Network.Data());
        }

        /// <summary>
        /// Internal node ids are mapped to the NodeID values from the test data, so expectations
        /// use Network's node numbers. Sorting removes any dependence on node or link order.
        /// </summary>
        private static string[] Links<T>(Result result) where T : class, ILinkTo
        {
            var nodeIds = result.Nodes.ToDictionary(it => it.Id, it => it.GetFeature<NodeID>(FeatureId.NodeID).Value.Value);
            return result.Nodes.SelectMany(it => it.GetLinksOfType<T>())
                .Select(it => nodeIds[it.SourceNodeId] + ">" + nodeIds[it.TargetNodeId])
                .OrderBy(it => it).ToArray();
        }

        [Fact]
        public void CalculationFromTheShippedConfigurationFindsTheLinksOfEveryPhase()
        {
            CalculationConfiguration config;
            var result = Calculate(out config);

            Assert.Equal(new[] { "1>2", "2>1" }, Links<Layer2DirectLinkTo>(result));
            Assert.Equal(new[] { "1>2", "2>1" }, Links<Layer2PortToPortLinkTo>(result));
            // The CAM link runs one way only, from the switch to the host seen behind its port.
            Assert.Equal(new[] { "2>3" }, Links<Layer2CamBasedLinkTo>(result));
            Assert.Equal(new[] { "2>1" }, Links<Layer3NextHopLinkTo>(result));
            Assert.Equal(new[] { "1>2", "1>3", "2>1", "3>1" }, Links<Layer3SubnetLinkTo>(result));
            Assert.Equal(new[] { "3>5", "5>3" }, Links<VirtualizationLink>(result));
            // The segment node is created before its NodeID is taken, one above the highest node
            // id, its own; only the printer has no other link.
            Assert.Equal(new[] { "4>7", "7>4" }, Links<NetworkSegmentMembershipLink>(result));
        }

        [Fact]
        public void EveryVirtualizationRoleOfAHostLinksItsGuests()
        {
            var data = Network.Data();
            // Node 6 is a second guest, listed by a second virtualization record for the same host
            // IP with another device type.
            data.AddDataCollection(new[] { new NodeTopology { NodeID = 6, IP_Address = "10.0.1.61" } });
            data.AddDataCollection(new[]
            {
                new VirtualizationNodeInfo { IPAddress = "10.0.1.10", Type = VirtualizationDeviceType.hyperVHost, GuestIPAddresses = new List<string> { "10.0.1.61" } }
            });

            var result = new TopologyCalculation(Network.LoadShippedConfiguration(), new TopologyLoggingConfiguration()).Calculate(data);

            // Guests from both records are linked both ways, so a host with two roles keeps all
            // its guests.
            Assert.Equal(new[] { "3>5", "3>6", "5>3", "6>3" }, Links<VirtualizationLink>(result));
        }

        [Fact]
        public void ResultProcessorsMapTheLinksOntoMonitoredInterfaces()
        {
            CalculationConfiguration config;
            var result = Calculate(out config);
            // Processors take their inputs from this container: configuration, monitored
            // interfaces, and the collection they write results into under their own keys.
            var services = new GenericServiceContainer();
            var results = new NodesProcessorPropertiesCollection();
            services.AddService(config.DataProviderConfig);
            services.AddService<IList<INodeTopologyInterface>>(Network.MonitoredInterfaces().Cast<INodeTopologyInterface>().ToList());
            services.AddService(results);

            new TopologyCalculation(config, new TopologyLoggingConfiguration()).ProcessResult(result, services);

            var l2 = results.Get<List<ITopologyConnection>>(KnownCalculationResultProcessors.L2LinksProcessor)
                .Select(it => it.SourceNodeID + ":" + it.SourceInterfaceID + ">" + it.MappedNodeID + ":" + it.MappedInterfaceID).OrderBy(it => it).ToArray();
            Assert.Equal(2, l2.Length);
            Assert.Contains("2:203>3:301", l2);
            // Either direction of the router–switch link is accepted, since the assertion does not
            // fix which one is kept.
            Assert.True(l2.Contains("1:101>2:205") || l2.Contains("2:205>1:101"));
            Assert.Equal(2, results.Get<List<ITopologyConnection>>(KnownCalculationResultProcessors.L3LinksProcessor).Count);
            Assert.Single(results.Get<List<ITopologyConnection>>(KnownCalculationResultProcessors.VmLinksProcessor));
            Assert.Single(results.Get<List<ITopologyConnection>>(KnownCalculationResultProcessors.NetworkSegmentLinksProcessor));
            // Only the host, node 3, gets a virtualization role.
            var role = Assert.Single(results.Get<List<KeyValuePair<int, VirtualizationRole>>>(KnownCalculationResultProcessors.VirtualizationRolesProcessor));
            Assert.Equal(3, role.Key);
        }
    }
}
