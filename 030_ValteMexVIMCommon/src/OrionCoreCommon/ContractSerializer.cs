/*
 * Round-trips an object through an XML string with DataContractSerializer for the static type T,
 * so a derived instance needs its known type registered.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace ValteMex.Orion.Common
{
    public static class ContractSerializer
    {
        public static string ToXmlString<T>(T graph)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var writer = new StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(writer))
                {
                    serializer.WriteObject(xmlWriter, graph);
                }
                // The string is read only after the XmlWriter is disposed, because disposing
                // flushes the buffered XML into the StringWriter.
                return writer.ToString();
            }
        }

        public static T FromXmlString<T>(string xml)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                return (T)serializer.ReadObject(reader);
            }
        }
    }
}
