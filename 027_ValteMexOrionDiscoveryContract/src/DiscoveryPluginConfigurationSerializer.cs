/*
 * Turns plugin configurations into XML with DataContractSerializer. Serialize wraps one
 * configuration in a PluginItems root. WriteXml first writes a knownTypes element holding the
 * serialized list of type names, then a pluginItem element holding the configurations serialized
 * with those types, so a reader can resolve derived configuration types first. Each part is
 * serialized to a string and then copied into the outer writer as nodes.
 */
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Discovery.Contract.DiscoveryPlugin;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace ValteMex.Orion.Discovery.Contract
{
    public class DiscoveryPluginConfigurationSerializer
    {
        /// <summary>
        /// This method is used as output message for plugins to save their configuration in xml format. 
        /// </summary>
        public static string Serialize(IDiscoveryPlugin plugin, DiscoveryPluginConfigurationBase configuration)
        {
            if (plugin == null)
                throw new ArgumentNullException("plugin");
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            // The plugin's known types let the serializer handle configuration subclasses that the
            // declared list type does not name.
            List<Type> knownTypes = plugin.GetKnownTypes();
            using (StringWriter stringWriter = new StringWriter(new StringBuilder()))
            {
                using (XmlWriter writer = XmlWriter.Create(stringWriter, GetXmlWriterSettings()))
                {
                    writer.WriteStartElement("PluginItems");
                    WriteXml(writer, knownTypes, new List<DiscoveryPluginConfigurationBase>() { configuration });
                    writer.WriteEndElement();
                    writer.Flush();
                    // Read after Flush, so buffered XmlWriter output is already in the string
                    // writer.
                    return stringWriter.ToString();
                }
            }
        }
        /// <summary>
        ///  This method is used to generate full structure of message for 5D sent to plugin to configure it.
        /// </summary>
        internal static void WriteXml(XmlWriter writer, List<Type> knownTypes, List<DiscoveryPluginConfigurationBase> configurations)
        {
            // Each entry is the full type name and the assembly's simple name joined by a comma,
            // such as "Ns.MyConfig,MyPlugin".
            string knownTypesXml = ToXmlString(knownTypes.Select(inputType => inputType.FullName + "," + inputType.Assembly.GetName().Name).ToList(), new List<Type>(), false);
            WriteElement(writer, "knownTypes", knownTypesXml);

            string configurationPluginsXml = ToXmlString(configurations, knownTypes, false);
            WriteElement(writer, "pluginItem", configurationPluginsXml);
        }

        internal static void WriteElement(XmlWriter writer, string elementName, string xmlContent)
        {
            writer.WriteStartElement(elementName);
            using (StringReader stringReader = new StringReader(xmlContent))
            {
                using (XmlReader reader = XmlReader.Create(stringReader, GetXmlReaderSettings()))
                {
                    // WriteNode copies the parsed fragment as nodes, so the content nests as XML
                    // rather than escaped text.
                    writer.WriteNode(reader, true);
                }
            }
            writer.WriteEndElement();
        }

        private static string ToXmlString(object graph, IEnumerable<Type> knownTypes, bool trackReferences)
        {
            if (graph == null)
                throw new ArgumentNullException("graph");
            if (knownTypes == null)
                throw new ArgumentNullException("knownTypes");
            DataContractSerializer contractSerializer;
            if (!trackReferences)
            {
                contractSerializer = new DataContractSerializer(graph.GetType(), knownTypes);
            }
            else
            {
                // Uses the given root name and namespace, a 65535 object limit and preserved
                // object references; both callers here pass false.
                contractSerializer = new DataContractSerializer(graph.GetType(), "ArrayOfanyType", "http://schemas.microsoft.com/2003/10/Serialization/Arrays", knownTypes, 65535, false, true, null);
            }
            using (MemoryStream memoryStream = new MemoryStream())
            {
                contractSerializer.WriteObject(memoryStream, graph);
                memoryStream.Position = 0;
                return new StreamReader(memoryStream).ReadToEnd();
            }
        }

        private static XmlWriterSettings GetXmlWriterSettings()
        {
            // Character checking is off on both writer and reader, so invalid XML characters are
            // not rejected during the copy.
            return new XmlWriterSettings() { CheckCharacters = false };
        }

        private static XmlReaderSettings GetXmlReaderSettings()
        {
            return new XmlReaderSettings() { CheckCharacters = false };
        }
    }
}
