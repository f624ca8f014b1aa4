/*
 * String names for link filters that drop candidate links, kept as static readonly fields.
 */
namespace ValteMex.Orion.Topology.Calculation
{
    public static class KnownTopologyFilters
    {
        public static readonly string SharedPortWithDirectLink = "SharedPortWithDirectLink";
        /// <summary>
        /// The "Transitively" variant has its own key, separate from SharedPortWithDirectLink.
        /// </summary>
        public static readonly string SharedPortWithDirectLinkTransitively = "SharedPortWithDirectLinkTransitively";
        public static readonly string RemoveByTransitiveConnection = "RemoveByTransitiveConnection";
        public static readonly string FoundPathViaDirectLinks = "FoundPathViaDirectLinks";
        public static readonly string RemoveOverlappingLinks = "RemoveOverlappingLinks";
        public static readonly string RemoveLinksToDuplicateMacAddress = "RemoveLinksToDuplicateMacAddress";
        public static readonly string RemoveLinksToBridge = "RemoveLinksToBridge";

        /// <summary>
        /// Remove up to 1 (at most) links which connects 2 nodes when only 1 link is only allowed.
        /// </summary>
        public static readonly string LowestId = "LowestId";

        /// <summary>
        /// The last four entries name filters that deal with virtual nodes, directly connected
        /// nodes and network segment links.
        /// </summary>
        public static readonly string LinksToVirtualNode = "LinksToVirtualNode";

        public static readonly string LinksToDirectlyConnectedNode = "LinksToDirectlyConnectedNode";
        public static readonly string RemoveSegmentLinksWhenOtherPresent = "RemoveSegmentLinksWhenOtherPresent";
        public static readonly string SingleLinkToSegment = "SingleLinkToSegment";
    }
}
