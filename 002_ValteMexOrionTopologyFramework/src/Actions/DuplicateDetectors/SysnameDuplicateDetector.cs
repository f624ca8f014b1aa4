using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using System.Collections.Generic;
using ValteMex.Logging;

namespace ValteMex.Orion.Topology.Framework.Actions.DuplicateDetectors
{
    /// <summary>
    /// Matches a tested node to an already registered node with the same sysname; the first node
    /// to claim a sysname keeps it.
    /// </summary>
    public sealed class SysnameDuplicateDetector : IDuplicateDetector
    {
        private static readonly Log log = new Log();

        private readonly Dictionary<Sysname, NID> nodesBySysname = new Dictionary<Sysname, NID>();

        /// <summary>
        /// Only reads the map; nodes are registered in Actualize, so a tested node can match only
        /// nodes actualized before it.
        /// </summary>
        public Maybe<NID> DetectDuplicate(INode testedNode)
        {
            var sysname = testedNode.GetFeature(FeatureID.SYSNAME);
            // A node without a sysname never matches.
            if (sysname.IsNone) return Maybe.None<NID>();

            NID existing;
            if (nodesBySysname.TryGetValue(sysname.Value, out existing))
            {
                return Maybe.Some(existing);
            }

            return Maybe.None<NID>();
        }

        /// <summary>
        /// The first node to bring a sysname keeps it. A later, different node is logged as an
        /// error and left out, the same node again is a no-op, and nodes without a sysname are
        /// never registered.
        /// </summary>
        public void Actualize(INode node)
        {
            var sysname = node.GetFeature(FeatureID.SYSNAME);
            if (sysname.IsNone) return;

            NID existing;
            if (nodesBySysname.TryGetValue(sysname.Value, out existing))
            {
                if (!existing.IsEqual(node.Id))
                {
                    log.ErrorFormat("Sysname '{0}' already registered for node {1}. Proposed node {2} rejected.", sysname.Value, existing, node.Id);
                }
            }
            else
            {
                nodesBySysname[sysname.Value] = node.Id;
            }
        }

        public override string ToString()
        {
            return "Sysname duplicate detector";
        }
    }
}
