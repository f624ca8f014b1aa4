/*
 * Predicates that classify a topology connection record by which node and interface IDs are set.
 * An ID counts as populated only when it is positive, and an interface counts as empty only when
 * it is null or zero. A negative interface ID is therefore neither empty nor populated, and fails
 * both the "only source empty" and "only mapped empty" checks. FirstOrDefaultOrderedBy picks the
 * record with the lowest key.
 */
using System.Linq;
using ValteMex.Orion.Topology.Common.Interfaces;

namespace ValteMex.Orion.Topology.Calculation.Extensions
{
    public static class TopologyConnectionExtensions
    {
        public static bool IsMappedInterfaceEmpty(this ITopologyConnection topologyConnectionRecord)
        {
            // Treats null and zero alike, so a record built with interface 0 counts as empty, the
            // same as one with no interface.
            return topologyConnectionRecord.MappedInterfaceID == 0 || topologyConnectionRecord.MappedInterfaceID == null;
        }

        public static bool IsSourceInterfaceEmpty(this ITopologyConnection topologyConnectionRecord)
        {
            return topologyConnectionRecord.SourceInterfaceID == 0 || topologyConnectionRecord.SourceInterfaceID == null;
        }

        public static bool IsSourceInterfacePopulated(this ITopologyConnection topologyConnectionRecord)
        {
            // A null ID compares false under lifted comparison, so null counts as not populated.
            return topologyConnectionRecord.SourceInterfaceID > 0;
        }

        public static bool IsMappedInterfacePopulated(this ITopologyConnection topologyConnectionRecord)
        {
            return topologyConnectionRecord.MappedInterfaceID > 0;
        }

        public static bool AreBothNodesPopulated(this ITopologyConnection topologyConnectionRecord)
        {
            return topologyConnectionRecord.SourceNodeID > 0 && topologyConnectionRecord.MappedNodeID > 0;
        }

        /// <summary>
        /// Example: both nodes positive, SourceInterfaceID 5 and MappedInterfaceID null gives true;
        /// MappedInterfaceID -1 gives false.
        /// </summary>
        public static bool IsOnlyMappedInterfaceEmpty(this ITopologyConnection topologyConnectionRecord)
        {
            return AreBothNodesPopulated(topologyConnectionRecord) &&
                   IsSourceInterfacePopulated(topologyConnectionRecord) && IsMappedInterfaceEmpty(topologyConnectionRecord);
        }

        public static bool IsOnlySourceInterfaceEmpty(this ITopologyConnection topologyConnectionRecord)
        {
            return AreBothNodesPopulated(topologyConnectionRecord) &&
                   IsMappedInterfacePopulated(topologyConnectionRecord) && IsSourceInterfaceEmpty(topologyConnectionRecord);
        }

        /// <summary>
        /// Null keys sort before every number, and OrderBy is stable, so ties keep input order. An
        /// empty sequence returns null.
        /// </summary>
        public static ITopologyConnection FirstOrDefaultOrderedBy(this System.Collections.Generic.IEnumerable<ITopologyConnection> records, System.Func<ITopologyConnection, int?> orderFunc)
        {
            return records.OrderBy(orderFunc).FirstOrDefault();
        }
    }
}
