/*
 * String names for link provider generators, which configuration files use when naming providers.
 */
namespace ValteMex.Orion.Topology.Calculation
{
    public static class KnownTopologyLinkProviders
    {
        public static readonly string CdpDirectLinkProvider = "CdpDirectLinkProvider";

        /// <summary>
        /// The stored value carries a "Gen" suffix that the field name does not.
        /// </summary>
        public static readonly string SysnameDirectLinkProvider = "SysnameDirectLinkProviderGen";

        public static readonly string Layer3NextHopLinkProvider = "Layer3NextHopLinkProvider";

        public static readonly string Layer3SubnetLinkProvider = "Layer3SubnetLinkProvider";

        public static readonly string CamLinkProvider = "CamLinkProvider";

        /// <summary>
        /// The value is "InitProviderGenerator", not "InitProvider".
        /// </summary>
        public static readonly string InitProvider = "InitProviderGenerator";

        public static readonly string VirtualizationLinkProvider = "VirtualizationLinkProvider";

        public static string NetworkSegmentProvider = "NetworkSegmentProvider";
        public static string NetworkSegmentLinkProvider = "NetworkSegmentLinkProvider";
    }
}
