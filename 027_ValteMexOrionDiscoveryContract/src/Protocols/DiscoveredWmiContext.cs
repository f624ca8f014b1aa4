/*
 * WMI protocol context that holds global settings, settings and a username-and-password
 * credential, all freely settable. Its protocol type is its element name, and IsAlive always
 * returns true.
 */
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Orion.Pollers.Framework.WMI;

namespace ValteMex.Orion.Discovery.Contract.Protocols
{
    public class DiscoveredWmiContext : DiscoveredProtocolContextBase
    {
        public override string ElementName
        {
            get { return "WMI"; }
        }

        public override string ProtocolType
        {
            get { return ElementName; }
        }

        public WmiGlobalSettings GlobalSettings { get; set; }

        public WmiSettings Settings { get; set; }

        public UsernamePasswordCredential Credentials { get; set; }

        public bool IsAlive
        {
            get { return true; }
        }
    }
}
