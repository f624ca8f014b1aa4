/*
 * Records which MAC address belongs to each interface index of a node, held in a BidirectionalMap.
 * It can be filled one pair at a time through a null-checked Add, or in bulk with AddRange using
 * caller-supplied selectors. When the engine finds two nodes to be the same device, Merge pulls
 * feature 252 from both and moves the duplicate's pairs into the survivor. If the survivor has
 * none, Merge gives it a new PhysicalAddressMap built from the duplicate's pairs. Text and
 * property-grid output come straight from the map.
 */
namespace ValteMex.Orion.Topology.Framework.Features
{
    using System;
    using System.Collections.Generic;
    using ValteMex.Orion.Topology.Framework.Common;
    using ValteMex.Orion.Topology.Framework.Common.Collections;
    using ValteMex.Orion.Topology.Framework.Engine;

    public class PhysicalAddressMap : IFeature, IFeatureMerge, IFeatureFormatter
    {
        /// <summary>
        /// Readonly reference assigned in exactly one constructor; every later change goes through
        /// the map's add methods.
        /// </summary>
        private readonly BidirectionalMap<IfIndex, MacAddress> ifIndexToMac;

        public PhysicalAddressMap()
        {
            this.ifIndexToMac = new BidirectionalMap<IfIndex, MacAddress>();
        }

        public PhysicalAddressMap(IReadOnlyBidirectionalMap<IfIndex, MacAddress> ifIndexToMac)
        {
            this.ifIndexToMac = new BidirectionalMap<IfIndex, MacAddress>(ifIndexToMac, Lambdas.Identity, Lambdas.Identity);
        }

        public void Add(IfIndex ifIndex, MacAddress macAddress)
        {
            ParameterCheck.IsNotNull(ifIndex, "ifIndex");
            ParameterCheck.IsNotNull(macAddress, "macAddress");

            this.ifIndexToMac.AddSourceToDestination(ifIndex, macAddress);
        }

        /// <summary>
        /// The result compares counts before and after, e.g. a count of 3 growing to 5 gives true,
        /// and 3 staying 3 gives false.
        /// </summary>
        public bool AddRange<T>(IEnumerable<T> items, Func<T, IfIndex> getIfIndex, Func<T, MacAddress> getIfMac)
        {
            int countBefore = this.ifIndexToMac.GetCount();

            foreach (var item in items)
            {
                this.ifIndexToMac.AddSrcToDestWithNullCheck(getIfIndex(item), getIfMac(item));
            }

            return countBefore != this.ifIndexToMac.GetCount();
        }

        /// <summary>
        /// Returns the same map object this feature mutates, viewed through the read-only
        /// interface.
        /// </summary>
        public IReadOnlyBidirectionalMap<IfIndex, MacAddress> GetMapIfIndexToIfMac()
        {
            return this.ifIndexToMac;
        }

        public override string ToString()
        {
            return this.ifIndexToMac.ToString();
        }

        /// <summary>
        /// Must match the 252 passed to GetFeature in Merge.
        /// </summary>
        public int FeatureID => 252;

        public bool Merge(INode existingNode, INode duplicate)
        {
            var existingMap = existingNode.GetFeature<PhysicalAddressMap>(252);
            var duplicateMap = duplicate.GetFeature<PhysicalAddressMap>(252);

            if (existingMap.IsNone && duplicateMap.IsNone)
            {
                return false;
            }

            if (duplicateMap.IsNone)
            {
                return false;
            }

            // Only the duplicate has addresses, so a new feature object is attached to the
            // existing node and true is returned without counting.
            if (existingMap.IsNone)
            {
                var newMap = new PhysicalAddressMap(duplicateMap.Value.GetMapIfIndexToIfMac());
                existingNode.SetFeature(newMap);
                return true;
            }

            // The true or false result depends solely on whether GetCount changed across the copy
            // loop.
            int countBefore = existingMap.Value.ifIndexToMac.GetCount();

            foreach (var kv in duplicateMap.Value.GetMapIfIndexToIfMac().EnumeratePairs())
            {
                existingMap.Value.ifIndexToMac.AddSourceToDestination(kv.Key, kv.Value);
            }

            int countAfter = existingMap.Value.ifIndexToMac.GetCount();

            return countBefore != countAfter;
        }

        object IFeatureFormatter.FormatForPropertyGrid()
        {
            return this.ifIndexToMac.FormatForPropertyGrid();
        }

        public IEnumerable<string> FormatForLog()
        {
            return this.ifIndexToMac.FormatForLog();
        }
    }
}
