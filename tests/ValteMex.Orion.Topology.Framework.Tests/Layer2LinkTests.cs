/*
 * Checks the layer-2 link providers, CAM link filters and transitive link lookup by running
 * single-phase topology calculations over small hand-built node sets. Neighbour reports (CDP, STP,
 * LLDP by sysname) are expected to give links in both directions and to create nodes for
 * neighbours that match no existing node. CAM tables link bridge ports to the nodes owning the
 * seen MACs. The filters then drop links to bridges, route shared ports through a proxy node, or
 * keep only the lowest source. Expected link strings name nodes by id, and nodes made here get ids
 * in creation order.
 */
using System.Linq;
using ValteMex.Orion.Topology.Framework.Actions.LinkFilters;
using ValteMex.Orion.Topology.Framework.Actions.LinkProviders;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Links;
using Xunit;

namespace ValteMex.Orion.Topology.Framework.Tests
{
    public class Layer2LinkTests
    {
        [Fact]
        public void CdpNeighbourIsLinkedBothWaysAndUnknownNeighbourBecomesNode()
        {
            var factory = NodeFactory.Create();
            var a = Topology.Node(factory, "10.0.0.1");
            var b = Topology.Node(factory, "10.0.0.2");
            // Only b carries the CDP device id, so "switch-b" matches b and "switch-c" matches no
            // node.
            b.SetFeature(HashSetBasedFeature<CdpDeviceID>.FromItem<CdpDeviceIDList>(CdpDeviceID.TryCreate("switch-b")));
            // Both reports come from a, so a ends up linked to b and to a newly created node for
            // switch-c.
            var reported = new[] { new { Ip = "10.0.0.1", Device = "switch-b" }, new { Ip = "10.0.0.1", Device = "switch-c" } };
            var provider = CdpDirectLinkProvider.CreateByIpAddress("cdp", true, factory, reported, it => IpAddress.TryCreate(it.Ip), it => CdpDeviceID.TryCreate(it.Device));

            var result = Topology.Run(factory, new[] { Topology.Phase("Layer2", new[] { provider }) });

            var c = result.Nodes.Single(it => it.Id != a.Id && it.Id != b.Id);
            // The new node takes the reported device id as its sysname.
            Assert.Equal("switch-c", c.GetFeature<Sysname>(FeatureId.Sysname).Value.ToString());
            Assert.Equal(new[] { "1>2", "1>3", "2>1", "3>1" }, Topology.Links<Layer2DirectLinkTo>(result));
        }

        [Fact]
        public void StpBridgePairLinksBridges()
        {
            var factory = NodeFactory.Create();
            var a = Topology.Node(factory, "10.0.0.1");
            var b = Topology.Node(factory, "10.0.0.2");
            a.SetFeature(HashSetBasedFeature<StpBridgeID>.FromItem<StpBridgeIDList>(StpBridgeID.Create("8000-0011-2233-4401")));
            b.SetFeature(HashSetBasedFeature<StpBridgeID>.FromItem<StpBridgeIDList>(StpBridgeID.Create("8000-0011-2233-4402")));
            // The pair lists b's bridge id first and writes the ids without dashes. It still
            // matches the dashed ids set above and links a and b both ways.
            var pairs = new[] { new[] { "8000001122334402", "8000001122334401" } };
            var provider = StpDirectLinkProvider.CreateByBridgeId("stp", false, factory, pairs, it => StpBridgeID.Create(it[0]), it => StpBridgeID.Create(it[1]));

            var result = Topology.Run(factory, new[] { Topology.Phase("Layer2", new[] { provider }) });

            Assert.Equal(new[] { "1>2", "2>1" }, Topology.Links<Layer2DirectLinkTo>(result));
        }

        [Fact]
        public void SysnameNeighbourAddressGoesToTheNewNode()
        {
            var factory = NodeFactory.Create();
            var a = Topology.Node(factory, "10.0.0.1");
            a.SetFeature(Sysname.TryCreate("access-1"));
            // Only the sysname matches a. The neighbour IP belongs to no node, so a new node is
            // made to carry it.
            var lldp = new[] { new { Sysname = "access-1", Ip = "10.0.0.9" } };
            var provider = SysnameDirectLinkProvider.CreateByIpAddress("lldp", true, factory, lldp, it => Sysname.TryCreate(it.Sysname), it => IpAddress.TryCreate(it.Ip));

            var result = Topology.Run(factory, new[] { Topology.Phase("Layer2", new[] { provider }) });

            var neighbour = result.Nodes.Single(it => it.Id != a.Id);
            Assert.Equal(new[] { "10.0.0.9" }, neighbour.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value.Select(it => it.ToString()).ToArray());
            // a keeps only its own address, so the neighbour IP is not merged into the matched
            // node.
            Assert.Equal(new[] { "10.0.0.1" }, a.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value.Select(it => it.ToString()).ToArray());
            Assert.Equal(new[] { "1>2", "2>1" }, Topology.Links<Layer2DirectLinkTo>(result));
        }

        private static INode Bridge(INodeFactory factory, string ip, params string[] portMacs)
        {
            var bridge = Topology.Node(factory, ip);
            var camTable = new CamTable();
            // Each entry is "port=mac". Splitting at '=' leaves the colons inside the MAC intact.
            camTable.AddRange(portMacs, it => PortID.TryCreate(it.Split('=')[0]), it => MacAddress.TryCreate(it.Split('=')[1]));
            bridge.SetFeature(camTable);
            return bridge;
        }

        private static INode Host(INodeFactory factory, string ip, string mac)
        {
            var host = Topology.Node(factory, ip);
            // The MAC list feature is expected to exist already on a node made by Topology.Node;
            // only an address is added here.
            host.GetFeature<MacAddressList>(FeatureId.MacAddressList).Value.Add(MacAddress.TryCreate(mac));
            return host;
        }

        [Fact]
        public void CamTableLinksPortsToOwnersOfTheAddressesExceptBridges()
        {
            var factory = NodeFactory.Create();
            Bridge(factory, "10.0.0.1", "1=00:50:56:00:00:01", "2=00:50:56:00:00:02");
            Host(factory, "10.0.0.2", "00:50:56:00:00:01");
            var otherBridge = Bridge(factory, "10.0.0.3");
            otherBridge.GetFeature<MacAddressList>(FeatureId.MacAddressList).Value.Add(MacAddress.TryCreate("00:50:56:00:00:02"));

            // Without a filter, port 1 links to host 2 and port 2 links to bridge 3, which owns
            // the MAC seen there.
            var withoutFilter = Topology.Run(factory, new[] { Topology.Phase("Layer2CAM", new[] { CamLinkProvider.Create("cam") }) });
            Assert.Equal(new[] { "1>2", "1>3" }, Topology.Links<Layer2CamBasedLinkTo>(withoutFilter));

            // The nodes are built again on a new factory so the filtered run does not start from
            // links added by the first run.
            factory = NodeFactory.Create();
            Bridge(factory, "10.0.0.1", "1=00:50:56:00:00:01", "2=00:50:56:00:00:02");
            Host(factory, "10.0.0.2", "00:50:56:00:00:01");
            Bridge(factory, "10.0.0.3").GetFeature<MacAddressList>(FeatureId.MacAddressList).Value.Add(MacAddress.TryCreate("00:50:56:00:00:02"));

            // Bridge 3 has a CAM table, so the filter drops the link 1>3 and keeps the link to the
            // host.
            var filtered = Topology.Run(factory, new[] { Topology.Phase("Layer2CAM", new[] { CamLinkProvider.Create("cam") }, Layer2CamBasedLinksFilter.CreateByRemoveLinksToBridge()) });
            Assert.Equal(new[] { "1>2" }, Topology.Links<Layer2CamBasedLinkTo>(filtered));
        }

        [Fact]
        public void SeveralAddressesOnOnePortHangOffAVirtualNode()
        {
            var factory = NodeFactory.Create();
            // Both MACs are seen on the same port 7, which is the case the filter moves behind one
            // proxy node.
            Bridge(factory, "10.0.0.1", "7=00:50:56:00:00:01", "7=00:50:56:00:00:02");
            Host(factory, "10.0.0.2", "00:50:56:00:00:01");
            Host(factory, "10.0.0.3", "00:50:56:00:00:02");

            var result = Topology.Run(factory, new[] { Topology.Phase("Layer2CAM", new[] { CamLinkProvider.Create("cam") }, Layer2CamBasedLinksFilter.CreateMovingLinksToVirtualNode(factory)) });

            var proxy = result.Nodes.Single(it => it.HasFeature(FeatureId.ProxyNode));
            // The bridge links to the proxy, and the proxy links to each host.
            Assert.Equal(new[] { "1>" + proxy.Id, proxy.Id + ">2", proxy.Id + ">3" }, Topology.Links<Layer2CamBasedLinkTo>(result));
        }

        [Fact]
        public void OnlyTheLowestSourceKeepsItsLinkToATarget()
        {
            var factory = NodeFactory.Create();
            // Both bridges see the host's MAC. The filter keeps the link from the lower source id,
            // 1, and drops 2>3.
            Bridge(factory, "10.0.0.1", "1=00:50:56:00:00:09");
            Bridge(factory, "10.0.0.2", "5=00:50:56:00:00:09");
            Host(factory, "10.0.0.3", "00:50:56:00:00:09");

            var result = Topology.Run(factory, new[] { Topology.Phase("Layer2CAM", new[] { CamLinkProvider.Create("cam") }, Layer2CamBasedLinksFilter.CreateByLowestId()) });

            Assert.Equal(new[] { "1>3" }, Topology.Links<Layer2CamBasedLinkTo>(result));
        }

        [Fact]
        public void TransitiveConnectionsFollowPortLinksAwayFromTheStart()
        {
            var factory = NodeFactory.Create();
            var a = Topology.Node(factory);
            var b = Topology.Node(factory);
            var c = Topology.Node(factory);
            // Both ends use the same port, since only the node ids matter for the transitive
            // lookup.
            var port = Layer2PortInfo.MakeFromIfIndex(IfIndex.TryCreate(1));
            // Builds the chain a–b–c with a link in each direction for each pair.
            foreach (var pair in new[] { new[] { a, b }, new[] { b, c } })
            {
                pair[0].AddLinkTo(new Layer2PortToPortLinkTo(pair[0].Id, pair[1].Id, port, port));
                pair[1].AddLinkTo(new Layer2PortToPortLinkTo(pair[1].Id, pair[0].Id, port, port));
            }

            var manager = TransitiveLinkManagerFactory.Create<Layer2PortToPortLinkTo>(factory);

            // Starting at a and moving to b, c is reached onward from b.
            Assert.True(manager.AreTransitivelyConnected(a.Id, b.Id, c.Id));
            // Starting at b and moving to a, nothing leads on from a except back to b, so c is not
            // reached.
            Assert.False(manager.AreTransitivelyConnected(b.Id, a.Id, c.Id));
        }
    }
}
