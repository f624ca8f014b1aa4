/*
 * ICMP protocol context that reports the same label as both its element name and its protocol
 * type.
 */
namespace ValteMex.Orion.Discovery.Contract.Protocols
{
    public class DiscoveredIcmpContext : DiscoveredProtocolContextBase
    {
        public override string ElementName
        {
            get { return "ICMP"; }
        }

        public override string ProtocolType
        {
            get { return ElementName; }
        }
    }
}
