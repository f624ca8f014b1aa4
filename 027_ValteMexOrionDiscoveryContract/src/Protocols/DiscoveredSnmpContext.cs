/*
 * SNMP protocol context that holds global settings, settings and credentials, all freely settable.
 * Its protocol type is its element name, and IsAlive always returns true.
 */
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Discovery.Contract.Protocols
{
    public class DiscoveredSnmpContext : DiscoveredProtocolContextBase
    {
        public override string ElementName
        {
            get { return "SNMP"; }
        }

        public override string ProtocolType
        {
            get { return ElementName; }
        }

        public SnmpGlobalSettings GlobalSettings { get; set; }

        public SnmpSettings Settings { get; set; }

        public SnmpCredentials Credentials { get; set; }

        public bool IsAlive
        {
            get { return true; }
        }
    }
}
