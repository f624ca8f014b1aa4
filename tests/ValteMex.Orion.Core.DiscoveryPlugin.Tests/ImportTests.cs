/*
 * Covers the steps between a discovery result and the stored nodes: updating a managed node from a
 * discovered one, filtering a result by per-profile ignore lists, storing and importing results,
 * and storing a discovery configuration. UpdateNode returns a NodeUpdateType that says whether the
 * node was updated, needed no update, or was refused because its technology does not fit the
 * discovered one. IgnoreInfo hands the filter fixed lists, so IgnoreListFilter runs without a
 * database. The storing tests expect an unset profile and the absent database connection file to
 * surface as exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using Xunit;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Tests
{
    public class ImportTests
    {
        [Fact]
        public void ManagedNodesKeepTheirTechnologyAndTakeTheDiscoveredCredential()
        {
            var importer = new ResultImporter();
            var snmpNode = new DiscoveredNode { SubType = DiscoveredNodeSubType.SNMP, SnmpVersion = SNMPVersion.SNMP3, Vendor = "net-snmp" };
            var v3 = new SnmpCredentialsV3
            {
                UserName = "v3user", Context = "ctx", AuthenticationType = SNMPv3AuthType.SHA1, AuthenticationPassword = "auth",
                PrivacyType = SNMPv3PrivacyType.AES256, PrivacyPassword = "priv", PrivacyKeyIsPassword = true
            };

            // An ICMP-managed node can move to SNMP. The update takes the subtype, SNMP version,
            // vendor and v3 credential from the discovered node but keeps the node's own SNMP port
            // of 16161.
            var icmpManaged = new Node { NodeSubType = DiscoveredNodeSubType.ICMP, SNMPPort = 16161, Vendor = "Unknown" };
            Assert.Equal(NodeUpdateType.Updated, importer.UpdateNode(icmpManaged, snmpNode, v3));
            Assert.Equal(DiscoveredNodeSubType.SNMP, icmpManaged.NodeSubType);
            Assert.Equal(SNMPVersion.SNMP3, icmpManaged.SNMPVersion);
            Assert.Equal(16161u, icmpManaged.SNMPPort);
            Assert.Equal("net-snmp", icmpManaged.Vendor);
            // Every v3 field lands in the node's read-only credentials, including the flag that
            // marks the privacy key as the password.
            Assert.Equal(new object[] { "v3user", "ctx", SNMPv3AuthType.SHA1, SNMPv3PrivacyType.AES256, "priv", true },
                new object[] { icmpManaged.ReadOnlyCredentials.SNMPv3UserName, icmpManaged.ReadOnlyCredentials.SnmpV3Context, icmpManaged.ReadOnlyCredentials.SNMPv3AuthType,
                    icmpManaged.ReadOnlyCredentials.SNMPv3PrivacyType, icmpManaged.ReadOnlyCredentials.SNMPv3PrivacyPassword, icmpManaged.ReadOnlyCredentials.SNMPV3PrivKeyIsPwd });

            var wmiManaged = new Node { NodeSubType = DiscoveredNodeSubType.WMI };
            // A WMI-managed node refuses an SNMP result, and the refusal leaves its credentials
            // unset.
            Assert.Equal(NodeUpdateType.UpdateForbiddenIncompatibleTechnology, importer.UpdateNode(wmiManaged, snmpNode, v3));
            Assert.Null(wmiManaged.ReadOnlyCredentials);

            var wmiNode = new DiscoveredNode { SubType = DiscoveredNodeSubType.WMI };
            // The same technology with no credential gives nothing to change.
            Assert.Equal(NodeUpdateType.UpdateNotNeeded, importer.UpdateNode(wmiManaged, wmiNode, null));
            // A WMI credential is not copied onto the node; only its ID is kept, written as the
            // string "12", in the node setting for the WMI credential.
            Assert.Equal(NodeUpdateType.Updated, importer.UpdateNode(wmiManaged, wmiNode, new UsernamePasswordCredential("admin", "secret") { ID = 12 }));
            Assert.Equal("12", wmiManaged.NodeSettings[NodeSettingsNames.WmiCredentialSettingName]);
        }

        [Fact]
        public void IgnoredNodesAndVolumesAreFilteredOut()
        {
            var result = new CoreDiscoveryPluginResult { ProfileId = 4 };
            result.DiscoveredNodes.AddRange(new[] { new DiscoveredNode { NodeID = 1 }, new DiscoveredNode { NodeID = 2 }, new DiscoveredNode { NodeID = 3 } });
            result.DiscoveredVolumes.AddRange(new[]
            {
                new DiscoveredVolume { DiscoveredNodeID = 1, VolumeIndex = 1 }, new DiscoveredVolume { DiscoveredNodeID = 1, VolumeIndex = 2 },
                new DiscoveredVolume { DiscoveredNodeID = 2, VolumeIndex = 1 }, new DiscoveredVolume { DiscoveredNodeID = 3, VolumeIndex = 1 }
            });
            // Only entries whose flag is true take effect: node 2 and volume 2 of node 1 are
            // removed, while node 1 and its volume 1, whose entries are false, stay.
            var loader = new IgnoreInfo
            {
                Nodes = { new IgnoreListFilter.NodeIgnoreInfo(1, false, null), new IgnoreListFilter.NodeIgnoreInfo(2, true, 20) },
                Volumes = { new IgnoreListFilter.VolumeIgnoreInfo(1, 2, true), new IgnoreListFilter.VolumeIgnoreInfo(1, 1, false) }
            };

            CoreDiscoveryPluginResult filtered = new IgnoreListFilter(loader).Filter(result);

            Assert.Equal(new[] { 1, 3 }, filtered.DiscoveredNodes.Select(n => n.NodeID));
            Assert.Equal(new[] { "1:1", "3:1" }, filtered.DiscoveredVolumes.Select(v => v.DiscoveredNodeID + ":" + v.VolumeIndex));
            // The original still holds all three nodes, so Filter leaves the result it is given
            // untouched.
            Assert.Equal(3, result.DiscoveredNodes.Count);
        }

        [Fact]
        public void StoringAndImportingResultsGoToTheDatabase()
        {
            var plugin = new CoreDiscoveryPlugin();
            var discoveryResult = new DiscoveryResultBase { EngineId = 1 };
            var coreResult = new CoreDiscoveryPluginResult();
            discoveryResult.PluginResults.Add(coreResult);

            // With no ProfileId set, storing is expected to throw ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => plugin.StoreDiscoveryResult(discoveryResult));

            coreResult.ProfileId = 4;
            coreResult.DiscoveredNodes.Add(new DiscoveredNode { NodeID = 1, IP = IPAddress.Loopback, CredentialId = 7 });
            // With the profile set, storing goes on to the database, and the test expects a
            // FileNotFoundException that names the connection settings file; importing fails the
            // same way.
            var connectionFile = Assert.Throws<FileNotFoundException>(() => plugin.StoreDiscoveryResult(discoveryResult));
            Assert.EndsWith("SWNetPerfMon.DB", connectionFile.FileName);
            Assert.Throws<FileNotFoundException>(() => plugin.ImportResults(discoveryResult, (message, progress) => { }));
        }

        [Fact]
        public void CredentialsStayInTheConfigurationWhenTheyCannotBeStored()
        {
            var configuration = new DiscoveryConfigurationBase { ProfileId = 4 };
            var coreConfiguration = new CoreDiscoveryPluginConfiguration();
            coreConfiguration.Credentials.Add(new SnmpCredentialsV2 { Community = "public" });
            configuration.AddDiscoveryPluginConfiguration(coreConfiguration);

            // The store returns an empty collection here, and the SNMP community must still be on
            // the configuration afterwards, so credentials that were not stored stay in place.
            Assert.Empty(new CoreDiscoveryPlugin().StoreDiscoveryConfiguration(configuration));

            Assert.Equal("public", coreConfiguration.Credentials.OfType<SnmpCredentialsV2>().Single().Community);
        }

        /// <summary>
        /// Returns the same fixed lists whatever profile ID is asked for, so each test decides the
        /// ignore entries directly.
        /// </summary>
        private class IgnoreInfo : IgnoreListFilter.IIgnoreInfoLoader
        {
            public List<IgnoreListFilter.NodeIgnoreInfo> Nodes { get; } = new List<IgnoreListFilter.NodeIgnoreInfo>();
            public List<IgnoreListFilter.VolumeIgnoreInfo> Volumes { get; } = new List<IgnoreListFilter.VolumeIgnoreInfo>();

            public List<IgnoreListFilter.NodeIgnoreInfo> GetNodeIgnoreInfoForProfile(int profileId)
            {
                return Nodes;
            }

            public List<IgnoreListFilter.VolumeIgnoreInfo> GetVolumeIgnoreInfoForProfile(int profileId)
            {
                return Volumes;
            }
        }
    }
}
