/*
 * Checks two layer-3 link providers. Each test builds nodes with the Topology helpers, gives them
 * route, membership or gateway features, runs one engine phase and compares the sorted
 * "source>target" link strings. The first test shows the next-hop provider linking a router to its
 * next hops in both directions, and creating a node for an address that no node had. The second
 * test shows a subnet member being linked to one of the two gateways of its subnet.
 */
using System.Linq;
using ValteMex.Orion.Topology.Framework.Actions.L3;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Links;
using Xunit;

namespace ValteMex.Orion.Topology.Framework.Tests
{
    public class Layer3LinkTests
    {
        private static Subnet Subnet(string ip, int prefix)
        {
            return Features.Subnet.Create(IpAddress.TryCreate(ip), CidrMask.Create(prefix));
        }

        [Fact]
        public void RoutesLinkTheRouterToItsNextHopsAndUnknownNextHopsBecomeNodes()
        {
            var factory = NodeFactory.Create();
            var r1 = Topology.Node(factory, "10.0.0.1");
            Topology.Node(factory, "10.0.0.2");
            var routes = new RouteTableEntryList
            {
                RouteTableEntry.Create(Subnet("192.168.5.0", 24), IpAddress.TryCreate("10.0.0.2"), IfIndex.TryCreate(3), false),
                RouteTableEntry.Create(Subnet("192.168.6.0", 24), IpAddress.TryCreate("10.0.0.3"), IfIndex.TryCreate(3), false),
                RouteTableEntry.Create(Subnet("10.0.0.0", 24), IpAddress.TryCreate("10.0.0.1"), IfIndex.TryCreate(3), true)
            };
            // The first two routes point at other addresses. The third, flagged true, points at
            // this router's own address and produces no link in the expected results.
            r1.SetFeature(routes);

            // The provider created with true is the only direct-link provider of the single phase.
            // The engine runs over the nodes the factory created.
            var result = Topology.Run(factory, new[] { Topology.Phase("Layer3", new[] { Layer3NextHopLinkProvider.Create(true) }) });

            // The run must have created a node carrying the unknown next hop 10.0.0.3. It gets id
            // 3, the next id after the two input nodes.
            var nextHop = result.Nodes.Single(it => it.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value.Contains(IpAddress.TryCreate("10.0.0.3")));
            Assert.Equal(3, nextHop.Id.Value);
            // Forward links run from router 1 to next hops 2 and 3. The reverse link type checked
            // below mirrors them from each next hop back to 1.
            Assert.Equal(new[] { "1>2", "1>3" }, Topology.Links<Layer3NextHopLinkTo>(result));
            Assert.Equal(new[] { "2>1", "3>1" }, Topology.Links<Layer3NextHopFromLinkTo>(result));
        }

        [Fact]
        public void SubnetMembersAreLinkedToTheGatewayThatRoutesTheSubnet()
        {
            var factory = NodeFactory.Create();
            var host = Topology.Node(factory, "10.1.1.20");
            var router = Topology.Node(factory, "10.1.1.1");
            var otherRouter = Topology.Node(factory, "10.1.1.2");
            host.SetFeature(new SubnetMembership { Subnet("10.1.1.0", 24) });
            router.SetFeature(new SubnetGateway { Subnet("10.1.1.0", 24) });
            otherRouter.SetFeature(new SubnetGateway { Subnet("10.1.1.0", 24) });
            // The second router has a next hop towards the subnet, so it is preferred.
            otherRouter.AddLinkTo(new Layer3NextHopFromLinkTo(otherRouter.Id, router.Id, Subnet("10.1.1.0", 24)));

            // The predicate passed here accepts every node, so only the features and the prepared
            // next-hop link decide the outcome.
            var result = Topology.Run(factory, new[] { Topology.Phase("Layer3Subnets", new[] { Layer3SubnetLinkProvider.Create(it => true, false) }) });

            // Host 1 and gateway 3 are linked both ways, in the subnet link type and the direct
            // link type alike. Router 2 gets no link.
            Assert.Equal(new[] { "1>3", "3>1" }, Topology.Links<Layer3SubnetLinkTo>(result));
            Assert.Equal(new[] { "1>3", "3>1" }, Topology.Links<Layer3DirectLinkTo>(result));
        }
    }
}
