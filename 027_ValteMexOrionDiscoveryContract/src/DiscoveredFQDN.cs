/*
 * Holds one fully qualified host name as a discovered item. DomainName and HostName split it at
 * its first dot on every read, so a name with no dot makes HostName throw while DomainName returns
 * the whole name.
 */
using System.CodeDom;

namespace ValteMex.Orion.Discovery.Contract
{
    public class DiscoveredFQDN : DiscoveredItem
    {
        public override string ElementName
        {
            get { return "fqdn"; }
        }

        public DiscoveredFQDN() : base("DiscoveredFQDN")
        {
            // The property starts null, so DomainName and HostName throw ArgumentNullException
            // until FQDN is set.
            InternalProperties.Add("FQDN", new DiscoveredPropertyOfT<string>("fqdn"));
        }

        public string FQDN
        {
            get { return (string) InternalProperties["FQDN"].Value; }
            set { InternalProperties["FQDN"].Value = value; }
        }

        public string DomainName {
            get { return DnsUtil.GetDomainName(FQDN); }
        }

        public string HostName {
            get { return DnsUtil.GetHostName(FQDN); }
        }
    }
}
