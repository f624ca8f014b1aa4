/*
 * Exercises the discovery contract's models. The tests cover how targets expand into addresses,
 * duplicate-detection results, writing plugin configuration, a key-value section with
 * case-insensitive keys, collection properties and the lookup of plugin files. The one plugin type
 * here implements only GetKnownTypes, and every other member throws NotSupportedException. A test
 * therefore passes only if nothing it calls reaches those members. Each test builds its objects
 * directly and checks what comes back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Discovery.Contract.Configuration;
using ValteMex.Orion.Discovery.Contract.Deduplication;
using ValteMex.Orion.Discovery.Contract.DiscoveryPlugin;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Models;
using ValteMex.Orion.Discovery.Contract.PostProcessing;
using Xunit;

namespace ValteMex.Orion.Discovery.Contract.Tests
{
    public class ModelTests
    {
        private class CorePlugin : IDiscoveryPlugin
        {
            /// <summary>
            /// Lists the core result and configuration types; every other member throws, so any
            /// code path that calls one fails the test at once.
            /// </summary>
            public List<Type> GetKnownTypes() { return new List<Type> { typeof(CoreDiscoveryPluginResult), typeof(CoreDiscoveryPluginConfiguration) }; }
            public DiscoveryPluginJobDescriptionBase GetJobDescription(DiscoveryConfigurationBase discoveryConfiguration) { throw new NotSupportedException(); }
            public IList<Activity> GetDetectionDefinitions() { throw new NotSupportedException(); }
            public IList<InventoryStep> GetInventoryDefinitions() { throw new NotSupportedException(); }
            public IList<PostProcessingTask> GetPostProcessingTaskDefinition() { throw new NotSupportedException(); }
            public DiscoveryPluginResultBase LoadResults(int profileID) { throw new NotSupportedException(); }
            public void ImportResults(DiscoveryResultBase discoveryResult, Action<string, double> log) { throw new NotSupportedException(); }
            public DiscoveryPluginResultBase GetProfileResultFromDiscoveryRun(DiscoveryRun discoveryRun, DiscoveryJobContext jobContext) { throw new NotSupportedException(); }
            public void StoreDiscoveryResult(DiscoveryResultBase result) { throw new NotSupportedException(); }
            public string GetImportPhaseName() { throw new NotSupportedException(); }
            public DiscoveryPluginResultBase FilterOutItemsFromIgnoreList(DiscoveryResultBase pluginResultBase) { throw new NotSupportedException(); }
        }

        [Fact]
        public void TargetsExpandToTheirAddresses()
        {
            var subnet = new SubnetTarget("192.168.10.77", "255.255.255.252");
            Assert.Equal(new[] { "192.168.10.77", "192.168.10.78" }, subnet.EnumarateIpAdressess().Select(ip => ip.ToString()));
            Assert.Equal(IPAddress.Parse("192.168.10.78"), subnet.EndAddress);

            var range = new IpRangeTarget("10.0.0.254", "10.0.1.1");
            Assert.Equal(new[] { "10.0.0.254", "10.0.0.255", "10.0.1.0", "10.0.1.1" }, range.EnumarateIpAdressess().Select(ip => ip.ToString()));

            // A single-address target expands to exactly its one address.
            Assert.Equal(IPAddress.Parse("10.9.9.9"), Assert.Single(new SingleIpTarget("10.9.9.9").EnumarateIpAdressess()));
        }

        [Fact]
        public void RangeEndingAtTheHighestAddressStopsThere()
        {
            var range = new IpRangeTarget("255.255.255.254", "255.255.255.255");
            Assert.Equal(new[] { "255.255.255.254", "255.255.255.255" }, range.Take(3).Select(ip => ip.ToString()));
        }

        [Fact]
        public void DuplicateTestsKeepTheirReason()
        {
            // The function answers true for equal addresses and null otherwise, which IsDuplicate
            // passes through as a null Result; 5 is the priority read back below.
            var detector = new FuncDuplicateDetector((target, source) => target.IPAddress.Equals(source.IPAddress) ? true : (bool?)null, 5);
            var a = new DiscoveredEndpoint("a") { IPAddress = IPAddress.Parse("10.0.0.1") };
            var b = new DiscoveredEndpoint("b") { IPAddress = IPAddress.Parse("10.0.0.2") };

            Assert.True(detector.IsDuplicate(a, a).Result);
            Assert.Null(detector.IsDuplicate(a, b).Result);
            Assert.Equal(5, detector.Priority);
            // A found duplicate carries the reason it was given, while a found non-duplicate has a
            // false Result and no reason.
            Assert.Equal("same MAC", DuplicateTestResult.FoundDuplicate("same MAC").Reason);
            Assert.False(DuplicateTestResult.FoundNotDuplicate().Result);
            Assert.Null(DuplicateTestResult.FoundNotDuplicate().Reason);
        }

        [Fact]
        public void PluginConfigurationIsWrittenForThePluginItemsReader()
        {
            var configuration = new CoreDiscoveryPluginConfiguration();
            configuration.Credentials.Add(new SnmpCredentialsV2 { Community = "public" });
            configuration.BulkList.Add("10.0.0.1");

            // Serialize takes the plugin and the configuration, and the XML it returns must be
            // readable by the same plugin-items reader, fed here through an XmlReader.
            string xml = DiscoveryPluginConfigurationSerializer.Serialize(new CorePlugin(), configuration);

            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                var read = new DiscoveryPluginItems<DiscoveryPluginConfigurationBase>(reader);
                var readConfiguration = Assert.IsType<CoreDiscoveryPluginConfiguration>(Assert.Single(read));
                Assert.Equal("10.0.0.1", Assert.Single(readConfiguration.BulkList));
                Assert.Equal("public", readConfiguration.Credentials.OfType<SnmpCredentialsV2>().Single().Community);
            }
            // A null configuration is rejected with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => DiscoveryPluginConfigurationSerializer.Serialize(new CorePlugin(), null));
        }

        [Fact]
        public void KeyValueSectionHoldsValuesByCaseInsensitiveKey()
        {
            var section = new KeyValueConfigurationSection();
            section.Add("Retries", 3);
            // The indexer and Add store values under the same case-insensitive keys.
            section["timeout"] = TimeSpan.FromSeconds(5);

            Assert.True(section.ContainsKey("RETRIES"));
            Assert.Equal(3, section.Get<int>("retries"));
            Assert.Equal(TimeSpan.FromSeconds(5), section.Get("Timeout"));
            // Adding a key that differs from an existing one only in case counts as a duplicate
            // and throws.
            Assert.Throws<ArgumentException>(() => section.Add("retries", 4));
            section.Remove("Retries");
            Assert.False(section.ContainsKey("Retries"));
            // After Remove, Get on the removed key throws KeyNotFoundException instead of
            // returning a default.
            Assert.Throws<KeyNotFoundException>(() => section.Get("Retries"));
        }

        private class PortElement : DiscoveryConfigurationElement
        {
            /// <summary>
            /// Returns a new empty dictionary on every read, so the element declares no properties.
            /// </summary>
            protected override Dictionary<string, DiscoveryConfigurationProperty> Properties
            {
                get { return new Dictionary<string, DiscoveryConfigurationProperty>(); }
            }
        }

        [Fact]
        public void CollectionPropertyValueIsTheList()
        {
            var property = new DiscoveryConfigurationPropertyCollectionOfT<PortElement>("ports", "port");

            // The property's Value is the same list instance as ValueAsList, not a copy, so
            // changes made through either one are seen through both.
            Assert.Same(property.ValueAsList, property.Value);
        }

        [Fact]
        public void PluginFilesAreFoundInTheDiscoveryPluginDirectoryOnly()
        {
            // A random folder under the temp path keeps separate runs from sharing files.
            string installDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string pluginDir = DiscoveryConstants.GetDiscoveryPluginDirectory(installDir);
            // CreateDirectory also creates any parent folders that do not exist yet, so this makes
            // the plugin directory as well as the nested one.
            Directory.CreateDirectory(Path.Combine(pluginDir, "nested"));
            try
            {
                File.WriteAllText(Path.Combine(pluginDir, "Core.plugin"), "");
                File.WriteAllText(Path.Combine(pluginDir, "readme.txt"), "");
                File.WriteAllText(Path.Combine(pluginDir, "nested", "Vim.plugin"), "");

                var loader = new DiscoveryPluginLoader();
                // Only Core.plugin is found: readme.txt has another extension and Vim.plugin sits
                // in a subfolder, so the lookup takes only .plugin files at the top level of the
                // plugin directory.
                Assert.Equal("Core.plugin", Path.GetFileName(Assert.Single(loader.GetIndependentDiscoveryPluginFiles(installDir))));
                // A directory that does not exist gives an empty result instead of an exception.
                Assert.Empty(loader.GetIndependentDiscoveryPluginFiles(Path.Combine(installDir, "missing")));
            }
            finally
            {
                // Deletes the whole temporary tree, even when an assertion has failed.
                Directory.Delete(installDir, true);
            }
        }
    }
}
