/*
 * One DataContractSerializer per closed type T is created once in the static field and shared by
 * every call. It writes values as XML text without a declaration and reads them back from text or
 * from an element.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace ValteMex.JobEngine.Serialization
{
    /// <summary>
    /// Data contract serialization of <typeparamref name="T"/> to and from XML text and elements.
    /// </summary>
    public static class SerializationHelper<T>
    {
        private static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(T));

        public static string ToXmlString(T value)
        {
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                serializer.WriteObject(writer, value);
            }
            return builder.ToString();
        }

        public static T FromXml(string xml)
        {
            // DTDs are rejected and no resolver is set, so parsing the text never loads external
            // entities.
            using (var reader = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                return (T)serializer.ReadObject(reader);
            }
        }

        public static T FromXml(XmlElement xml)
        {
            // Reads the element in place through a node reader, so an element such as the one
            // RSADecrypt returns needs no round trip through text.
            using (var reader = new XmlNodeReader(xml))
            {
                return (T)serializer.ReadObject(reader);
            }
        }
    }
}
