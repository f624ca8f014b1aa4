/*
 * Maps each port number of a node to its interface index in a BidirectionalMap keyed by PortID.
 * Add rejects null arguments, and AddRange takes selectors and reports whether the pair count
 * changed. Merge reads feature 250 from both nodes. It either attaches a new PortInterfaceMap
 * built from the duplicate's pairs, or adds those pairs into the existing node's map. Formatting
 * and ToString delegate to the map.
 */
namespace ValteMex.Orion.Topology.Framework.Features
{
    using System;
    using System.Collections.Generic;
    using ValteMex.Orion.Topology.Framework.Common;
    using ValteMex.Orion.Topology.Framework.Common.Collections;
    using ValteMex.Orion.Topology.Framework.Engine;

    public sealed class PortInterfaceMap : IFeature, IFeatureMerge, IFeatureFormatter
    {
        /// <summary>
        /// Readonly; created by one of the constructors and mutated afterwards only through the
        /// map's add methods.
        /// </summary>
        private readonly BidirectionalMap<PortID, IfIndex> portToIfIndex;

        public PortInterfaceMap()
        {
            this.portToIfIndex = new BidirectionalMap<PortID, IfIndex>();
        }

        public PortInterfaceMap(IReadOnlyBidirectionalMap<PortID, IfIndex> portToifIndex)
        {
            this.portToIfIndex = new BidirectionalMap<PortID, IfIndex>(portToifIndex, Lambdas.Identity, Lambdas.Identity);
        }

        public void Add(PortID port, IfIndex ifIndex)
        {
            ParameterCheck.IsNotNull(port, "port");
            ParameterCheck.IsNotNull(ifIndex, "ifIndex");

            this.portToIfIndex.AddSourceToDestination(port, ifIndex);
        }

        /// <summary>
        /// True only when the pair count after the loop differs from the count before it.
        /// </summary>
        public bool AddRange<T>(IEnumerable<T> items, Func<T, PortID> getPort, Func<T, IfIndex> getIfIndex)
        {
            int countBefore = this.portToIfIndex.GetCount();

            foreach (var item in items)
            {
                this.portToIfIndex.AddSrcToDestWithNullCheck(getPort(item), getIfIndex(item));
            }

            return countBefore != this.portToIfIndex.GetCount();
        }

        /// <summary>
        /// Exposes the live map behind a read-only interface, so callers see later additions.
        /// </summary>
        public IReadOnlyBidirectionalMap<PortID, IfIndex> GetMapPortToIfIndex()
        {
            return this.portToIfIndex;
        }

        public override string ToString()
        {
            return this.portToIfIndex.ToString();
        }

        object IFeatureFormatter.FormatForPropertyGrid()
        {
            return this.portToIfIndex.FormatForPropertyGrid();
        }

        public IEnumerable<string> FormatForLog()
        {
            return this.portToIfIndex.FormatForLog();
        }

        /// <summary>
        /// The 250 literals inside Merge must stay equal to this ID.
        /// </summary>
        public int FeatureID => 250;
        public bool Merge(INode existingNode, INode duplicate)
        {
            var existingMap = existingNode.GetFeature<PortInterfaceMap>(250);
            var duplicateMap = duplicate.GetFeature<PortInterfaceMap>(250);

            if (existingMap.IsNone && duplicateMap.IsNone)
            {
                return false;
            }

            if (duplicateMap.IsNone)
            {
                return false;
            }

            // Existing node lacks the feature, so it receives its own new PortInterfaceMap object
            // rather than the duplicate's instance.
            if (existingMap.IsNone)
            {
                var newMap = new PortInterfaceMap(duplicateMap.Value.GetMapPortToIfIndex());
                existingNode.SetFeature(newMap);
                return true;
            }
            // From here the method reports only whether GetCount moved while copying the
            // duplicate's pairs.
            int countBefore = existingMap.Value.portToIfIndex.GetCount();

            foreach (var kv in duplicateMap.Value.GetMapPortToIfIndex().EnumeratePairs())
            {
                existingMap.Value.portToIfIndex.AddSourceToDestination(kv.Key, kv.Value);
            }

            int countAfter = existingMap.Value.portToIfIndex.GetCount();

            return countBefore != countAfter;
        }
    }
}
