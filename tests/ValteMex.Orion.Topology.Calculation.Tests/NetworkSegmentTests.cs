/*
 * Checks NetworkSegment overlap and merge: a subnet and an address range intersect when their
 * address spans share any address. Merging two intersecting segments on nodes leaves the existing
 * node with one range spanning both.
 */
using ValteMex.Orion.Topology.Calculation.Features;
using ValteMex.Orion.Topology.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using Xunit;
using Subnet = ValteMex.Orion.Core.Models.Discovery.Subnet;

namespace ValteMex.Orion.Topology.Calculation.Tests
{
    public class NetworkSegmentTests
    {
        [Fact]
        public void TouchingSegmentsIntersectAndMergeIntoTheCoveringRange()
        {
            var subnet = new NetworkSegment(new Subnet("10.0.1.0", "255.255.255.0"));
            var overlapping = new NetworkSegment(new IpAddressRange("10.0.1.200", "10.0.2.10"));
            var apart = new NetworkSegment(new IpAddressRange("10.0.3.1", "10.0.3.9"));

            Assert.True(subnet.IsIntersected(overlapping));
            Assert.False(subnet.IsIntersected(apart));

            var factory = NodeFactory.Create();
            var existing = factory.Create();
            var duplicate = factory.Create();
            existing.SetFeature(subnet);
            duplicate.SetFeature(overlapping);

            Assert.True(subnet.Merge(existing, duplicate));
            var merged = existing.GetFeature<NetworkSegment>(NtmKnownTopologyFeatures.NetworkSegment).Value;
            Assert.Equal(NetworkSegmentType.Range, merged.Type);
            Assert.Equal("10.0.1.0", merged.Range.Start);
            Assert.Equal("10.0.2.10", merged.Range.End);
        }
    }
}
