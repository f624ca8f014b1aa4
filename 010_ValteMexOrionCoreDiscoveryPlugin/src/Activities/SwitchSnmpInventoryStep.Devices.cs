using System.Collections.Generic;
using System.Linq;
using System.Net;
using ValteMex.Orion.Core.DiscoveryPlugin.Features;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Protocols;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Activities
{
    public partial class SwitchSnmpInventoryStep
    {
        /// <summary>
        /// sysServices bit of the datalink/subnetwork layer (bridges and switches).
        /// </summary>
        private const int SysServicesDatalinkLayer = 2;

        /// <summary>
        /// ipNetToMediaNetAddress: the IP addresses of the device's address translation table.
        /// </summary>
        private const string IpNetToMediaNetAddressOid = "1.3.6.1.2.1.4.22.1.3";

        /// <summary>
        /// A device is a switch when its sysServices, read by the node details step, name the
        /// datalink layer.
        /// </summary>
        private static bool IsItSwitch(DiscoveredEndpointSafe endpoint)
        {
            var details = endpoint.GetFirstFeatureOfType<DiscoveredSnmpNodeDetails>();
            return details != null && details.Node != null && (details.Node.SysServices & SysServicesDatalinkLayer) != 0;
        }

        /// <summary>
        /// The devices the switch knows of: the addresses of its address translation table other
        /// than its own.
        /// </summary>
        private static IEnumerable<IPAddress> GetSwitchDevices(DiscoveredEndpointSafe endpoint)
        {
            var snmpContext = endpoint.GetFirstProtocolOfType<DiscoveredSnmpContext>();
            var devices = new List<IPAddress>();
            foreach (var oid in SnmpHelper.GetSubTree(IpNetToMediaNetAddressOid, snmpContext.GlobalSettings, snmpContext.Settings.CloneWithDifferentIp(endpoint.IPAddress), snmpContext.Credentials))
            {
                IPAddress address;
                if (IPAddress.TryParse(oid.Value, out address) && !address.Equals(endpoint.IPAddress) && !devices.Contains(address))
                {
                    devices.Add(address);
                }
            }

            log.DebugFormat("Switch {0} knows {1} devices", endpoint.IPAddress, devices.Count);
            return devices;
        }
    }
}
