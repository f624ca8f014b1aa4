/*
 * Converts objects to and from XML text with XmlSerializer. Serializing uses the object's runtime
 * type, so obj must not be null, and writes through an invariant-culture writer. Deserializing
 * reads through an XmlReader that prohibits DTDs and has no resolver for external resources.
 */
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ValteMex.VIM.Common.Serializer
{
    public class Serializer : ISerializer
    {
        public string ToXmlString(object obj)
        {
            var xs = new XmlSerializer(obj.GetType());
            using (var writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                xs.Serialize(writer, obj);
                return writer.ToString();
            }
        }

        public T FromXmlString<T>(string s)
        {
            var xs = new XmlSerializer(typeof(T));
            using (var reader = new StringReader(s))
            using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                return (T)xs.Deserialize(xmlReader);
            }
        }
    }
}
