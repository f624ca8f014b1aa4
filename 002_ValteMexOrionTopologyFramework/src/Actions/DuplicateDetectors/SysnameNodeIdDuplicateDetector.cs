using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using System.Collections.Generic;
using ValteMex.Logging;

namespace ValteMex.Orion.Topology.Framework.Actions.DuplicateDetectors
{
    /// <summary>
    /// As SysnameDuplicateDetector, but priorizes NodeId: a tested node carrying a node ID is
    /// never matched by sysname.
    /// </summary>
    public sealed class SysnameNodeIdDuplicateDetector : IDuplicateDetector
    {
        private static readonly Log log = new Log();

        private readonly Dictionary<Sysname, NID> nodesBySysname = new Dictionary<Sysname, NID>();

        public Maybe<NID> DetectDuplicate(INode testedNode)
        {
            // A node carrying a node ID is never matched here, even when its sysname is already
            // registered.
            if (testedNode.HasFeature(FeatureID.NODE_ID))
                return Maybe.None<NID>();

            var sysname = testedNode.GetFeature(FeatureID.SYSNAME);
            if (sysname.IsNone) return Maybe.None<NID>();

            NID existing;
            if (nodesBySysname.TryGetValue(sysname.Value, out existing))
            {
                return Maybe.Some(existing);
            }

            return Maybe.None<NID>();
        }

        /// <summary>
        /// Unlike the lookup, registration ignores NODE_ID, so nodes with a node ID still claim
        /// their sysname and a later node without one can match them. A clash here is only a
        /// warning.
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
                    log.WarnFormat("Sysname '{0}' already registered for node {1}. Proposed node {2} rejected.", sysname.Value, existing, node.Id);
                }
            }
            else
            {
                nodesBySysname[sysname.Value] = node.Id;
            }
        }

        public override string ToString()
        {
            return "Sysname and NodeID duplicate detector";
        }
    }
}
