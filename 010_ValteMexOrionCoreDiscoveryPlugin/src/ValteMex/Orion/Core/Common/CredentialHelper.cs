/*
 * Works out which stored credentials need updating and turns a managed node's own fields or
 * settings into the credential it is polled with. Both methods go to the shared credential store
 * through a new CredentialManager, always under the owner name "Orion". CompareCredentialsWithDB
 * checks only credentials that already have an id. ParseCredentialsFromNode chooses by node
 * subtype and SNMP version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Models.Credentials;
using SnmpCredentials = ValteMex.Common.Snmp.SnmpCredentials;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using SharedCredential = ValteMex.Orion.Core.SharedCredentials.Credential;

namespace ValteMex.Orion.Core.Common
{
    public static class CredentialHelper
    {
        private static readonly Log log = new Log();
        /// <summary>
        /// Owner name passed to every CredentialManager lookup, so only credentials stored under
        /// this owner are found.
        /// </summary>
        private const string CoreCredentialOwner = "Orion";

        /// <summary>
        /// Returns the ids of the given stored credentials whose stored copy differs from them (or
        /// is gone), so those are the ones to update. Name, description and the stored credential
        /// properties are compared.
        /// </summary>
        public static IEnumerable<int> CompareCredentialsWithDB<T>(List<T> credentials) where T : SharedCredential, new()
        {
            var manager = new CredentialManager();
            // Only properties marked with CredentialPropertyAttribute (inherited marks included)
            // are compared, so any other property of T can differ without the credential counting
            // as changed.
            var properties = typeof(T).GetProperties().Where(p => p.IsDefined(typeof(CredentialPropertyAttribute), true)).ToList();
            var changed = new List<int>();
            // Credentials without an ID have never been stored and are skipped. For example, IDs
            // {5, null, 7} lead to two lookups.
            foreach (T credential in credentials.Where(c => c.ID.HasValue))
            {
                T stored = manager.GetCredential<T>(CoreCredentialOwner, credential.ID.Value);
                // The static object.Equals counts two nulls as equal, so an unset property on both
                // sides is not a change. For example, stored Name "private" against given "public"
                // puts that ID in the result.
                if (stored == null || stored.Name != credential.Name || stored.Description != credential.Description
                    || properties.Any(p => !Equals(p.GetValue(stored, null), p.GetValue(credential, null))))
                {
                    changed.Add(credential.ID.Value);
                }
            }
            // The list is filled before it is returned, so every lookup has run by the time the
            // caller gets the result.
            return changed;
        }

        /// <summary>
        /// The credential a managed node is polled with: SNMP community or SNMPv3 user from the
        /// node itself, the shared WMI credential named by its node setting; null for other nodes.
        /// </summary>
        public static SharedCredential ParseCredentialsFromNode(Node node)
        {
            switch (node.NodeSubType)
            {
                case ValteMex.Orion.Core.Models.Enums.DiscoveredNodeSubType.SNMP:
                    // A node without read-only SNMP credentials gives no credential rather than an
                    // empty one.
                    SnmpCredentials snmp = node.ReadOnlyCredentials;
                    if (snmp == null)
                    {
                        return null;
                    }
                    if (node.SNMPVersion == SNMPVersion.SNMP3)
                    {
                        // For SNMPv3 the user name is also used as the credential's Name.
                        return new SnmpCredentialsV3
                        {
                            Name = snmp.SNMPv3UserName,
                            UserName = snmp.SNMPv3UserName,
                            Context = snmp.SnmpV3Context,
                            AuthenticationType = snmp.SNMPv3AuthType,
                            AuthenticationPassword = snmp.SNMPv3AuthPassword,
                            AuthenticationKeyIsPassword = snmp.SNMPV3AuthKeyIsPwd,
                            PrivacyType = snmp.SNMPv3PrivacyType,
                            PrivacyPassword = snmp.SNMPv3PrivacyPassword,
                            PrivacyKeyIsPassword = snmp.SNMPV3PrivKeyIsPwd
                        };
                    }
                    // Any SNMP version other than SNMP3 gets a community credential named after
                    // the community string.
                    return new SnmpCredentialsV2 { Name = snmp.CommunityString, Community = snmp.CommunityString };

                case ValteMex.Orion.Core.Models.Enums.DiscoveredNodeSubType.WMI:
                    string credentialId;
                    int id;
                    // The WMI setting must be present and must parse as an integer id. Otherwise a
                    // warning is logged and null is returned.
                    if (node.NodeSettings.TryGetValue(NodeSettingsNames.WmiCredentialSettingName, out credentialId) && int.TryParse(credentialId, out id))
                    {
                        return new CredentialManager().GetCredential<UsernamePasswordCredential>(CoreCredentialOwner, id);
                    }
                    log.WarnFormat("WMI node {0} has no WMI credential.", node.ID);
                    return null;

                default:
                    return null;
            }
        }
    }
}
