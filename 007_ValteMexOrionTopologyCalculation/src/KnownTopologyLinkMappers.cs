/*
 * Keys for link mappers. Both string values end in "MapGenerator", which the field names do not
 * show.
 */
namespace ValteMex.Orion.Topology.Calculation
{
    public static class KnownTopologyLinkMappers
    {
        public static readonly string Layer2MapperIpToIp = "IpToIpMapGenerator";
        public static readonly string Layer2MapperSysnameToIp = "SysnameToIpMapGenerator";
    }
}
