/*
 * String keys for feature providers, which configuration files use when naming the calculation
 * algorithm's data sources.
 */
namespace ValteMex.Orion.Topology.Calculation
{
    /// <summary>
    /// Lists already known provider's keys for configuration. Purpose of this static class is to provide 
    /// helper constants for calculation algorithm configuration file.
    /// </summary>
    public static class KnownFeatureProviders
    {
        /// <summary>
        /// This one differs from the rest: it is the configuration key under which providers are
        /// listed, not the name of a provider.
        /// </summary>
        public static readonly string FeatureProvidersConfigKey = "FeatureProvider";
        /// <summary>
        /// The stored value "IpByIdFeatureProvider" does not match the field name, so searches for
        /// the configured string must use the value.
        /// </summary>
        public static readonly string IpAddressListFeatureProviderByNodeId = "IpByIdFeatureProvider";
        /// <summary>
        /// The value says "Sysname" with a lowercase n, and "ByIp", which the field name leaves
        /// out.
        /// </summary>
        public static readonly string SysNameFeatureProvider = "SysnameByIpFeatureProvider";
        public static readonly string IpAddressListFeatureProviderByMac = "IpAddressListFeatureProviderByMac";
        public static readonly string IpAddressListFeatureProviderByCdp = "IpAddressListFeatureProviderByCdp";
        public static readonly string CdpDeviceIDFeatureProvider = "CdpDeviceIDFeatureProvider";
        public static readonly string PortInterfaceMapFeatureProvider = "PortInterfaceMapFeatureProvider";
        public static readonly string InterfaceIndexMapFeatureProvider = "InterfaceIndexMapFeatureProvider";
        public static readonly string PhysicalAddressMapFeatureProvider = "PhysicalAddressMapFeatureProvider";
        /// <summary>
        /// The field is called CamTable, but the string it holds is "BridgeFeatureProvider".
        /// </summary>
        public static readonly string CamTableFeatureProvider = "BridgeFeatureProvider";
        public static readonly string RouteTableEntryListFeatureProvider = "RouteTableEntryListFeatureProvider";
        public static readonly string InterfaceAddressListFeatureProvider = "InterfaceAddressListFeatureProvider";
        public static readonly string SubnetGatewayFeatureProvider = "SubnetGatewayFeatureProvider";
        public static readonly string SubnetMembershipFeatureProvider = "SubnetMembershipFeatureProvider";
        public static readonly string VirtualizationRoleFeatureProvider = "VirtualizationRoleFeatureProvider";
        public static readonly string CdpDataFeatureProvider = "CdpDataFeatureProvider";
    }
}
