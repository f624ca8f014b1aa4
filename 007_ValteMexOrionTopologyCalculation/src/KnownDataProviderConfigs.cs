using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Calculation
{
    /// <summary>
    /// Lists already known data provider's keys for configuration. Purpose of this static class is to provide
    /// helper constants for calculation algorithm configuration file.
    /// </summary>
    public static class KnownDataProviderConfigs
    {
        /// <summary>
        /// The key string differs from the member name, so configuration must use "AllowedIfTypes".
        /// </summary>
        public static readonly string AllowedInterfaceTypes = "AllowedIfTypes";

        public static readonly string ProvideAlternativeIPs = "ProvideAlternativeIPs";

        /// <summary>
        /// List of allowed route types used in provider which provides valid route entries
        /// into internal network data model
        /// </summary>
        public static readonly string AllowedRouteTypes = "AllowedRouteTypes";

        public static readonly string StoreSingleLinkedSegments = "StoreSingleLinkedSegments";

        public static readonly string ComplementaryLinksSelectorL3 = "ComplementaryLinksSelectorL3";

        public static readonly string ComplementaryLinksSelectorL2 = "ComplementaryLinksSelectorL2";

        /// <summary>
        /// Flags read by data providers that decide whether duplicated MAC or IP entries are
        /// skipped.
        /// </summary>
        public static readonly string SkipDuplicatedMacs = "SkipDuplicatedMacs";

        public static readonly string SkipDuplicatedIps = "SkipDuplicatedIps";
    }

}
