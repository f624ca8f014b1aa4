/*
 * Implements IUpdateNodeCredentials by passing each call unchanged to the static ImportHelper, so
 * callers can depend on the interface rather than on the static class.
 */
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.DiscoveryPlugin.InternalInterfaces;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.Orion.Core.DiscoveryPlugin.InternalImplementations
{
    internal class UpdateNodeCredentialsViaImportHelper : IUpdateNodeCredentials
    {
        /// <summary>
        /// Port and SNMP version are passed through as given; this wrapper does no checks.
        /// </summary>
        public void UpdateNodesSnmpCredential(Node orionNode, SnmpCredentials credential, uint snmpPort, SNMPVersion discoveredNodeSnmpVersion)
        {
            ImportHelper.UpdateNodesSnmpCredential(orionNode, credential, snmpPort, discoveredNodeSnmpVersion);
        }

        public void UpdateNodesWmiCredential(Node orionNode, UsernamePasswordCredential credential)
        {
            ImportHelper.UpdateNodesWmiCredential(orionNode, credential);
        }
    }
}
