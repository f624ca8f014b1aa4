/*
 * Declares updating a node's SNMP credential, together with a port and the discovered SNMP
 * version, or its WMI username-and-password credential.
 */
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.Orion.Core.DiscoveryPlugin.InternalInterfaces
{
    internal interface IUpdateNodeCredentials
    {
        void UpdateNodesSnmpCredential(Node orionNode, SnmpCredentials credential, uint snmpPort, SNMPVersion discoveredNodeSnmpVersion);
        void UpdateNodesWmiCredential(Node orionNode, UsernamePasswordCredential credential);
    }
}
