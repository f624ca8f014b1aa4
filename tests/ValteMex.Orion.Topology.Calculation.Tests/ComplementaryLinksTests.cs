/*
 * Checks the two clean-up passes that ComplementaryLinksProcessor runs over a list of layer-2
 * connections, both changing the list in place. One pass removes a link that knows only one
 * interface when a link with both interfaces covers the same node pair in either direction. The
 * other merges two half-known links whose known ends are opposite into one full link. Both are
 * expected to report a change for these inputs.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Calculation.ResultProcessors;
using ValteMex.Orion.Topology.Common.Interfaces;
using ValteMex.Orion.Topology.Common.Models;
using Xunit;

namespace ValteMex.Orion.Topology.Calculation.Tests
{
    public class ComplementaryLinksTests
    {
        /// <summary>
        /// A null interface id marks an end whose interface is unknown.
        /// </summary>
        private static ITopologyConnection Edge(int source, int? sourceInterface, int mapped, int? mappedInterface)
        {
            return new TopologyConnection { SourceNodeID = source, SourceInterfaceID = sourceInterface, MappedNodeID = mapped, MappedInterfaceID = mappedInterface, LayerType = "L2" };
        }

        private static string[] Text(IEnumerable<ITopologyConnection> edges)
        {
            // A null interface prints as an empty string, as in "3:30>4:". Sorting makes the
            // assertion independent of list order.
            return edges.Select(it => it.SourceNodeID + ":" + it.SourceInterfaceID + ">" + it.MappedNodeID + ":" + it.MappedInterfaceID).OrderBy(it => it).ToArray();
        }

        [Fact]
        public void HalfKnownLinksCoveredByAFullLinkAreRemovedInEitherDirection()
        {
            // The second edge is covered by the first in the same direction, and the third is
            // covered by it in reverse. The fourth has no full counterpart and must survive.
            var edges = new List<ITopologyConnection> { Edge(1, 10, 2, 20), Edge(1, 10, 2, null), Edge(2, 20, 1, null), Edge(3, 30, 4, null) };

            Assert.True(ComplementaryLinksProcessor.RemoveComplementaryLinks(edges, new TopologyConnectionBuilder()));

            Assert.Equal(new[] { "1:10>2:20", "3:30>4:" }, Text(edges));
        }

        [Fact]
        public void LinksKnowingOppositeEndsAreMergedIntoOneInEitherDirection()
        {
            // Pair 1–2 knows interface 10 from one edge and 20 from the other. Pair 5–6 is given
            // in opposite directions and still becomes the single link 5:50>6:60.
            var edges = new List<ITopologyConnection> { Edge(1, 10, 2, null), Edge(1, null, 2, 20), Edge(5, 50, 6, null), Edge(6, 60, 5, null) };

            Assert.True(ComplementaryLinksProcessor.MergeComplementaryLinks(edges));

            Assert.Equal(new[] { "1:10>2:20", "5:50>6:60" }, Text(edges));
        }
    }
}
