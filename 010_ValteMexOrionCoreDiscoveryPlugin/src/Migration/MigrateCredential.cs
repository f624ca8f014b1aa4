/*
 * Converts a discovery profile's stored SNMP credentials into shared credentials kept under the
 * "Orion" owner. For each profile entry, it builds a v2 or v3 credential and looks for an existing
 * shared one that Match accepts. It reuses that match or adds the new credential, and stamps the
 * entry's OrderID on the result. The v3 path maps the stored authentication and encryption enums
 * through two helpers, which log a warning and fall back to None for values they do not list.
 * Results come back in the order the profile entries were read.
 */
using ValteMex.Orion.Core.Discovery.DataAccess;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.Strings;
using ValteMex.Logging;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Migration
{
    internal static class MigrateCredential
    {
        private static Log log = new Log();
        public static IEnumerable<SnmpCredentialsV2> MigrateSnmpV2(int profileId)
        {
            // v2 credentials carry only a community string.
            log.DebugFormat("Migrating SNMPv2 credentials for profile {0}.", profileId);
            List<SnmpCredentialsV2> newCredentials = new List<SnmpCredentialsV2>();

            // 1. Get credentials
            var profileCredentials = DiscoveryProfileCredentialsEntry.GetCredentialsByProfile(profileId);
            log.DebugFormat("Found {0} credentials for profile {1}.", profileCredentials.Count, profileId);

            foreach (var pc in profileCredentials)
            {
                //2.Transform into CredentialAbseraction tyoe
                var newCred = new SnmpCredentialsV2 { Community = pc.SNMPCredentials.CommunityString, Name = pc.SNMPCredentials.CommunityString, Description = string.Empty, Order = pc.OrderID };

                // 3.Looking for duplications in already exist credential
                CredentialManager manager = new CredentialManager();
                // The store is re-read for every entry, after any credential the previous
                // iteration added.
                var allSnmpCredsV2 = manager.GetCredentials<SnmpCredentialsV2>("Orion");
                // The first credential that Match accepts is taken, so several profile entries can
                // resolve to one shared credential.
                var mathedCred = allSnmpCredsV2.FirstOrDefault(item => item.Match(newCred));
                if (mathedCred == null)
                {
                    log.DebugFormat("Create new shared credential Name={0}.", newCred.Name);
                    manager.AddCredential("Orion", newCred);
                    // The newly added object itself is returned, with the profile's order already
                    // set.
                    mathedCred = newCred;
                }
                else
                {
                    // The profile's OrderID is set on the matched object returned to the caller;
                    // this method makes no further store call after the match.
                    mathedCred.Order = newCred.Order;
                }

                // 4.Add this credentials to already created for profile
                newCredentials.Add(mathedCred);
            }

            // May contain the same shared credential more than once when several entries matched
            // it.
            return newCredentials;
        }

        public static IEnumerable<SnmpCredentialsV3> MigrateSnmpV3(int profileId)
        {
            // v3 credentials also carry user, context, passwords and the protocol types.
            log.DebugFormat("Migrating SNMPv3 credentials for profile {0}.", profileId);
            List<SnmpCredentialsV3> newCredentials = new List<SnmpCredentialsV3>();

            // 1. Get credentials
            var profileCredentials = DiscoveryProfileCredentialsV3Entry.GetCredentialsByProfile(profileId);
            log.DebugFormat("Found {0} credentials for profile {1}.", profileCredentials.Count, profileId);

            foreach (var pc in profileCredentials)
            {
                //2.Transform into CredentialAbseraction tyoe
                var snmpV3 = pc.SNMPv3Credentials;
                // The name is formatted from a resource string with user name and context, using
                // empty text for nulls. The protocol enums are mapped by the helpers below, and
                // the two hashed flags are copied into the KeyIsPassword properties as they are.
                var newCred = new SnmpCredentialsV3 { Name = string.Format(Resources.DISCOVERYPLUGIN_TMR003_SNMPv3_Credentials_Name, snmpV3.UserName ?? string.Empty, snmpV3.Context ?? string.Empty), Description = string.Empty, UserName = snmpV3.UserName, Context = snmpV3.Context, PrivacyPassword = snmpV3.PrivacyPassword, PrivacyType = ConvertSnmpV3PrivacyType(snmpV3.PrivacyMethod), AuthenticationType = ConvertSnmpV3AuthenticationType(snmpV3.AuthenticationMethod), AuthenticationPassword = snmpV3.AuthenticationPassword, PrivacyKeyIsPassword = snmpV3.IsPrivacyPasswordHashed, AuthenticationKeyIsPassword = snmpV3.IsAuthPasswordHashed, Order = pc.OrderID };

                // 3.Looking for duplications in already exist credential
                CredentialManager manager = new CredentialManager();
                // As in the v2 path, the store is re-read on each iteration so credentials added
                // for earlier entries can be matched.
                var allCredsV3 = manager.GetCredentials<SnmpCredentialsV3>("Orion");
                var mathedCred = allCredsV3.FirstOrDefault(item => item.Match(newCred));
                if (mathedCred == null)
                {
                    log.DebugFormat("Create new shared credential Name={0}.", newCred.Name);
                    // Only credentials with no match are added to the store.
                    manager.AddCredential("Orion", newCred);
                    mathedCred = newCred;
                }
                else
                {
                    // Only the order of a reused credential is changed; its other fields stay as
                    // stored.
                    mathedCred.Order = newCred.Order;
                }

                // 4.Add this credentials to already created for profile
                newCredentials.Add(mathedCred);
            }

            // May repeat a shared credential when several profile entries matched it.
            return newCredentials;
        }

        /// <summary>
        /// Maps stored authentication methods to shared ones; SHA becomes SHA1.
        /// </summary>
        internal static SNMPv3AuthType ConvertSnmpV3AuthenticationType(DiscoverySNMPCredentialsV3Entry.AuthenticationMethods input)
        {
            switch (input)
            {
                case DiscoverySNMPCredentialsV3Entry.AuthenticationMethods.None:
                    return SNMPv3AuthType.None;
                case DiscoverySNMPCredentialsV3Entry.AuthenticationMethods.MD5:
                    return SNMPv3AuthType.MD5;
                case DiscoverySNMPCredentialsV3Entry.AuthenticationMethods.SHA:
                    return SNMPv3AuthType.SHA1;
                default:
                    // Values outside None, MD5 and SHA are logged and treated as no
                    // authentication.
                    log.WarnFormat("Unknown SNMPv3 authentication type. Set to None.");
                    return SNMPv3AuthType.None;
            }
        }

        /// <summary>
        /// Maps stored encryption methods to shared privacy types; DES becomes DES56 and the AES
        /// sizes map one to one.
        /// </summary>
        internal static SNMPv3PrivacyType ConvertSnmpV3PrivacyType(DiscoverySNMPCredentialsV3Entry.EncryptionMethods input)
        {
            switch (input)
            {
                case DiscoverySNMPCredentialsV3Entry.EncryptionMethods.None:
                    return SNMPv3PrivacyType.None;
                case DiscoverySNMPCredentialsV3Entry.EncryptionMethods.DES:
                    return SNMPv3PrivacyType.DES56;
                case DiscoverySNMPCredentialsV3Entry.EncryptionMethods.AES128:
                    return SNMPv3PrivacyType.AES128;
                case DiscoverySNMPCredentialsV3Entry.EncryptionMethods.AES192:
                    return SNMPv3PrivacyType.AES192;
                case DiscoverySNMPCredentialsV3Entry.EncryptionMethods.AES256:
                    return SNMPv3PrivacyType.AES256;
                default:
                    // Values outside the five listed methods are logged and treated as no privacy.
                    log.WarnFormat("Unknown SNMPv3 privacy type. Set to None.");
                    return SNMPv3PrivacyType.None;
            }
        }
    }
}
