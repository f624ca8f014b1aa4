/*
 * Writes discovery models out and reads them back, checking that the copies keep their types,
 * values and links. Plugin items go through their own XML writer and a reader that takes either a
 * stream or an XmlReader. The discovered object tree and the macro context go through a
 * DataContractSerializer. Each test builds its objects, serializes them into a MemoryStream,
 * rewinds it and asserts on what is read back.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Xml;
using ValteMex.Common.Snmp;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Models.MacroParsing;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using Xunit;

namespace ValteMex.Orion.Core.Models.Tests
{
    public class SerializationTests
    {
        /// <summary>
        /// Wraps the items in a PluginItems element so the XML has a single root, and returns the
        /// stream rewound to its start, ready for a reader.
        /// </summary>
        private static MemoryStream WritePluginItems<T>(DiscoveryPluginItems<T> items)
        {
            var stream = new MemoryStream();
            // By default XmlWriter.Create does not close the stream it writes to, so disposing the
            // writer flushes the XML while the MemoryStream stays usable.
            using (var writer = XmlWriter.Create(stream))
            {
                writer.WriteStartElement("PluginItems");
                items.WriteXml(writer);
                writer.WriteEndElement();
            }
            // Without rewinding, the reader would start at the end of the written data and find
            // nothing.
            stream.Position = 0;
            return stream;
        }

        [Fact]
        public void PluginConfigurationSurvivesXmlRoundTrip()
        {
            var login = new UsernamePasswordCredential("admin", "secret") { Name = "windows" };
            var configuration = new CoreDiscoveryPluginConfiguration();
            configuration.Credentials.Add(new SnmpCredentialsV2 { Name = "v2", Community = "public" });
            configuration.Credentials.Add(login);
            // This access entry gets its own credential object, with the same name and values as
            // the one in the list but a different instance, so any sharing seen after the read
            // comes from the reader.
            configuration.ActiveDirectoryList.Add(new ActiveDirectoryAccess { HostName = "dc1", Credential = new UsernamePasswordCredential("admin", "secret") { Name = "windows" } });
            configuration.SubnetList.Add(new Subnet("10.1.2.3", "255.255.0.0"));

            var read = new DiscoveryPluginItems<DiscoveryPluginConfigurationBase>(
                WritePluginItems(new DiscoveryPluginItems<DiscoveryPluginConfigurationBase> { configuration }));

            var readConfiguration = Assert.IsType<CoreDiscoveryPluginConfiguration>(Assert.Single(read));
            Assert.Equal("public", readConfiguration.Credentials.OfType<SnmpCredentialsV2>().Single().Community);
            var readLogin = readConfiguration.Credentials.OfType<UsernamePasswordCredential>().Single();
            // The password survives the round trip, so the writer includes it.
            Assert.Equal("secret", readLogin.Password);
            // the access entry is linked back to the credential of the same name in the list
            Assert.Same(readLogin, readConfiguration.ActiveDirectoryList.Single().Credential);
            Assert.Equal("10.1.0.0", readConfiguration.SubnetList.Single().SubnetIP);
        }

        [Fact]
        public void ItemsOfUnknownTypesAreDroppedOnRead()
        {
            var items = new DiscoveryPluginItems<DiscoveryPluginResultBase> { new CoreDiscoveryPluginResult() };
            string xml = new StreamReader(WritePluginItems(items)).ReadToEnd();
            // The written type name is the full type name and the assembly's simple name joined by
            // a comma with no space; written any other way, Replace would match nothing, the item
            // would read back, and Assert.Empty would fail.
            string realName = typeof(CoreDiscoveryPluginResult).FullName + "," + typeof(CoreDiscoveryPluginResult).Assembly.GetName().Name;
            xml = xml.Replace(realName, "Missing.Plugin.CoreDiscoveryPluginResult,Missing.Plugin");

            // The reader meets a type it cannot load and drops that item instead of throwing.
            var read = new DiscoveryPluginItems<DiscoveryPluginResultBase>(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)));

            Assert.Empty(read);
        }

        [Fact]
        public void DiscoveredObjectTreeIsBuiltAndSurvivesRoundTrip()
        {
            var node = new DiscoveredNode { NodeID = 1, IP = IPAddress.Parse("10.0.0.1"), SysName = "sw1" };
            var volume = new DiscoveredVolume { DiscoveredNodeID = 1, VolumeIndex = 2, VolumeType = VolumeType.RamDisk, VolumeDescription = "C:" };
            // DiscoveredNodeID 9 matches no node in the list, so this volume cannot be placed
            // under one.
            var orphan = new DiscoveredVolume { DiscoveredNodeID = 9, VolumeDescription = "D:" };
            // The objects are passed as a flat list; the tree hangs each volume, through a volumes
            // group, under the node whose NodeID matches its DiscoveredNodeID, and sets aside the
            // ones that match no node.
            var tree = new DiscoveredObjectTree(
                new IDiscoveredObject[] { node, volume, orphan },
                new IDiscoveredObjectGroup[] { new DiscoveredVolumesGroup("Volumes") },
                new ISelectionType[] { new SelectionType<DiscoveredVolume>("All volumes", 1) });

            Assert.Same(node, Assert.Single(tree.RootObjects));
            var group = Assert.IsType<DiscoveredVolumesGroup>(Assert.Single(node.Children));
            Assert.Same(volume, Assert.Single(group.Children));
            Assert.Same(orphan, Assert.Single(tree.UnassignableObjects));

            // The tree is serialized through its wrapper, because the wrapper is the type the
            // serializer is built for.
            var serializer = new DataContractSerializer(typeof(DiscoveredObjectTreeWcfWrapper));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, new DiscoveredObjectTreeWcfWrapper(tree));
            stream.Position = 0;
            var readTree = ((DiscoveredObjectTreeWcfWrapper)serializer.ReadObject(stream)).Tree;

            var readNode = Assert.IsType<DiscoveredNode>(Assert.Single(readTree.RootObjects));
            Assert.Equal("sw1", readNode.SysName);
            Assert.Equal(IPAddress.Parse("10.0.0.1"), readNode.IP);
            var readGroup = Assert.IsType<DiscoveredVolumesGroup>(Assert.Single(readNode.Children));
            var readVolume = Assert.IsType<DiscoveredVolume>(Assert.Single(readGroup.Children));
            Assert.Equal(VolumeType.RamDisk, readVolume.VolumeType);
            // The volume's Parent points at the group that was read back, so the back-links are
            // rebuilt on deserialization.
            Assert.Same(readGroup, readVolume.Parent);
            Assert.Equal("D:", Assert.IsType<DiscoveredVolume>(Assert.Single(readTree.UnassignableObjects)).VolumeDescription);
            Assert.Equal("All volumes", Assert.Single(readTree.SelectionTypes).DisplayName);
        }

        [Fact]
        public void MacroContextWithOutputAndNestedContextsSurvivesRoundTrip()
        {
            var context = new MacroContext();
            // The context holds its entries by type, and GetData<T> reads them back below.
            context.Add(new OutputConfigurationContext { ContentType = OutputContentType.PlainText });
            var collection = new ContextCollection { EntityType = "Orion.Nodes" };
            collection.Contexts.Add(new ContextCollection { EntityType = "Orion.Volumes" });
            context.Add(collection);

            var serializer = new DataContractSerializer(typeof(MacroContext));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, context);
            stream.Position = 0;
            var read = (MacroContext)serializer.ReadObject(stream);

            Assert.Equal(OutputContentType.PlainText, read.GetData<OutputConfigurationContext>().ContentType);
            // The nested collection is found inside the outer one, so inner context lists are
            // serialized as well.
            var nested = Assert.IsType<ContextCollection>(Assert.Single(read.GetData<ContextCollection>().Contexts));
            Assert.Equal("Orion.Volumes", nested.EntityType);
        }
    }
}
