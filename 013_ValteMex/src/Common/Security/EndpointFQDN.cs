/*
 * An endpoint address given by a fully qualified domain name, tagged "FQDN"; ToString and
 * GetHashCode both come from that name.
 */
namespace ValteMex.Common.Security
{
    public class EndpointFQDN : EndpointAddressBase
    {
        public string FQDN { get; private set; }

        public EndpointFQDN(string fqdn) : base("FQDN")
        {
            this.FQDN = fqdn;
        }

        public override string ToString()
        {
            return FQDN;
        }

        public override int GetHashCode()
        {
            return FQDN.GetHashCode();
        }
    }
}
