/*
 * Collects a node's route entries as feature 270 on top of HashSetBasedFeature. Merge reads
 * feature 270 from both nodes and adds the duplicate's entries into the existing node's
 * collection, returning the result of AddRange.
 */
namespace ValteMex.Orion.Topology.Framework.Features
{
    using System.Linq;
    using ValteMex.Orion.Topology.Framework.Common;
    using ValteMex.Orion.Topology.Framework.Engine;

    public sealed class RouteTableEntryList : HashSetBasedFeature<RouteTableEntry>, IFeature, IFeatureMerge, IGetHash
    {
        public override int FeatureID
        {
            get { return 270; }
        }

        public bool Merge(INode existingNode, INode duplicate)
        {
            var existingRoutes = existingNode.GetFeature<RouteTableEntryList>(270);
            var duplicateRoutes = duplicate.GetFeature<RouteTableEntryList>(270);
            return existingRoutes.Value.AddRange(duplicateRoutes.Value);
        }

        public override string ToString()
        {
            // Joins each entry's text with a comma and space, in the collection's enumeration
            // order.
            return string.Join(", ", this.Select(it => it.ToString()));
        }

        public int GetHash()
        {
            return this.ComputeHashBySum();
        }
    }
}
