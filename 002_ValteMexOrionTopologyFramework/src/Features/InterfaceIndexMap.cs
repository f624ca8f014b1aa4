/*
 * Keeps a node's interface index to interface name pairs in a BidirectionalMap and lets the
 * topology engine fold a duplicate node's pairs into an existing node. Callers fill it through
 * Add, which rejects null arguments via ParameterCheck, or through AddRange, which reports whether
 * the pair count moved. Merge looks up feature 251 on both nodes and copies the duplicate's pairs
 * into the existing node's map. If the existing node has no map yet, Merge creates a fresh
 * InterfaceIndexMap there instead. ToString and both formatter methods delegate to the map.
 */
namespace ValteMex.Orion.Topology.Framework.Features
{
    using System;
    using System.Collections.Generic;
    using ValteMex.Orion.Topology.Framework.Common;
    using ValteMex.Orion.Topology.Framework.Common.Collections;
    using ValteMex.Orion.Topology.Framework.Engine;

    public class InterfaceIndexMap : IFeature, IFeatureMerge, IFeatureFormatter
    {
        /// <summary>
        /// The only state; readonly, so it is set once in a constructor and afterwards changed only
        /// through the map's own add calls.
        /// </summary>
        private readonly BidirectionalMap<IfIndex, IfName> ifIndexToName;

        public InterfaceIndexMap()
        {
            this.ifIndexToName = new BidirectionalMap<IfIndex, IfName>();
        }

        public InterfaceIndexMap(IReadOnlyBidirectionalMap<IfIndex, IfName> ifIndexToName)
        {
            this.ifIndexToName = new BidirectionalMap<IfIndex, IfName>(ifIndexToName, Lambdas.Identity, Lambdas.Identity); 
        }

        public void Add(IfIndex ifIndex, IfName ifName)
        {
            ParameterCheck.IsNotNull(ifIndex, "ifIndex");
            ParameterCheck.IsNotNull(ifName, "ifName");

            this.ifIndexToName.AddSourceToDestination(ifIndex, ifName);
        }

        /// <summary>
        /// Returns true only when GetCount differs before and after the loop, so a batch that
        /// leaves the count unchanged reports false whatever the individual calls did.
        /// </summary>
        public bool AddRange<T>(IEnumerable<T> items, Func<T, IfIndex> getIfIndex, Func<T, IfName> getIfName)
        {
            int countBefore = this.ifIndexToName.GetCount();

            foreach (var item in items)
            {
                this.ifIndexToName.AddSrcToDestWithNullCheck(getIfIndex(item), getIfName(item));
            }

            return countBefore != this.ifIndexToName.GetCount();
        }

        /// <summary>
        /// Hands out the live internal map typed as read-only, not a snapshot, so later Add or
        /// Merge calls show through it.
        /// </summary>
        public IReadOnlyBidirectionalMap<IfIndex, IfName> GetMapIfIndexToIfName()
        {
            return this.ifIndexToName;
        }

        public override string ToString()
        {
            return this.ifIndexToName.ToString();
        }

        /// <summary>
        /// Merge hard-codes 251 in its GetFeature calls, so this value and those literals must stay
        /// equal.
        /// </summary>
        public int FeatureID => 251;
        public bool Merge(INode existingNode, INode duplicate)
        {
            var existingMap = existingNode.GetFeature<InterfaceIndexMap>(251);
            var duplicateMap = duplicate.GetFeature<InterfaceIndexMap>(251);

            if (existingMap.IsNone && duplicateMap.IsNone)
            {
                return false;
            }

            // A missing duplicate map means there is nothing to copy, whether or not the existing
            // node has one.
            if (duplicateMap.IsNone)
            {
                return false;
            }

            if (existingMap.IsNone)
            {
                // The existing node gets its own new InterfaceIndexMap object rather than sharing
                // the duplicate's feature instance.
                var newMap = new InterfaceIndexMap(duplicateMap.Value.GetMapIfIndexToIfName());
                existingNode.SetFeature(newMap);
                return true;
            }

            // Reading the private field of another instance is allowed because it is the same
            // class; the count comparison below again reflects only whether the size changed.
            int countBefore = existingMap.Value.ifIndexToName.GetCount();

            foreach (var kv in duplicateMap.Value.GetMapIfIndexToIfName().EnumeratePairs())
            {
                existingMap.Value.ifIndexToName.AddSourceToDestination(kv.Key, kv.Value);
            }

            int countAfter = existingMap.Value.ifIndexToName.GetCount();

            return countBefore != countAfter;
        }

        object IFeatureFormatter.FormatForPropertyGrid()
        {
            return this.ifIndexToName.FormatForPropertyGrid();
        }

        public IEnumerable<string> FormatForLog()
        {
            return this.ifIndexToName.FormatForLog();
        }
    }
}
