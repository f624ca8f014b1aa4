/*
 * Test helpers that create nodes with addresses, wrap link providers and filters into a phase, run
 * a TopologyEngine over a factory's nodes and read the resulting links back as sorted strings.
 * Tests call Node and SetFeature first, then Run with phases made by Phase, then Links on the
 * result.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Tests
{
    /// <summary>
    /// Builds input nodes as the feature providers would leave them, and runs the engine.
    /// </summary>
    internal static class Topology
    {
        public static INode Node(INodeFactory factory, params string[] ips)
        {
            var node = factory.Create();
            foreach (var ip in ips)
            {
                // Relies on a new node already holding an IpAddressList feature. Each address is
                // added to that list, so a node given no addresses keeps an empty list.
                node.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value.Add(IpAddress.TryCreate(ip));
            }
            return node;
        }

        public static Result Run(INodeFactory factory, IEnumerable<ITopologyPhase> phases, IEnumerable<IDuplicateDetector> detectors = null, IEnumerable<IFeatureProvider> featureProviders = null)
        {
            // Null detectors or feature providers become empty arrays, so the engine is given none
            // of them.
            var configuration = new TopologyConfiguration(factory, phases, detectors ?? new IDuplicateDetector[0], featureProviders ?? new IFeatureProvider[0]);
            return new TopologyEngine(configuration).Run();
        }

        public static TopologyPhase Phase(string name, IEnumerable<ILinkProvider> providers, params INewLinksFilter[] filters)
        {
            // Every provider becomes a direct-link provider of the phase and every filter a
            // new-link filter, in the order given.
            var phase = TopologyPhase.Create(name, 0);
            foreach (var provider in providers)
            {
                phase.AddDirectLinkProviders(provider);
            }
            foreach (var filter in filters)
            {
                phase.AddNewLinkFilter(filter);
            }
            return phase;
        }

        public static string[] Links<T>(Result result) where T : class, ILinkTo
        {
            // Collects the links of type T from every node as "source>target" and sorts them, so
            // assertions do not depend on node or link order. For example, a link from node 1 to
            // node 3 reads "1>3".
            return result.Nodes.SelectMany(it => it.GetLinksOfType<T>()).Select(it => it.SourceNodeId + ">" + it.TargetNodeId).OrderBy(it => it).ToArray();
        }
    }
}
