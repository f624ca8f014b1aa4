/*
 * Every path builds its DataContractSerializer through CreateSerializer and writes with
 * GetWriterSettings, so no XML declaration is written and characters are not checked. Readers are
 * also created with CheckCharacters off, and FromXmlStream filters the raw text through
 * XmlStreamReader as well, so text written unchecked can still be read. ToXmlReader goes through
 * ToXmlStream into a rewound MemoryStream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace ValteMex.Orion.Common
{
    /// <summary>
    /// Data contract serialization to and from XML. Readers given to FromXmlReader stand on a
    /// wrapper element; the serialized object is its first child element.
    /// </summary>
    public static class SerializationHelper
    {
        /// <summary>
        /// Reads a stream as text, leaving out the characters that XML 1.0 does not allow.
        /// </summary>
        public class XmlStreamReader : StreamReader
        {
            public XmlStreamReader(Stream stream)
                : base(stream)
            {
            }

            /// <summary>
            /// Kept characters are moved to the front of the caller's range, and their count is
            /// returned. For example, 'a', U+0001, 'b' read as three characters gives 'ab' and
            /// returns 2. A chunk made only of dropped characters is read again, because returning
            /// 0 would tell the caller the stream has ended.
            /// </summary>
            public override int Read(char[] buffer, int index, int count)
            {
                int read;
                int kept;
                do
                {
                    read = base.Read(buffer, index, count);
                    kept = 0;
                    for (int i = 0; i < read; i++)
                    {
                        char c = buffer[index + i];
                        // Surrogate halves are kept because IsXmlChar rejects each half on its
                        // own, though together a pair is a valid character.
                        if (XmlConvert.IsXmlChar(c) || Char.IsSurrogate(c))
                            buffer[index + kept++] = c;
                    }
                }
                while (read > 0 && kept == 0);

                return kept;
            }
        }

        public static string ToXmlString<T>(T obj)
        {
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, GetWriterSettings()))
            {
                CreateSerializer(typeof(T), null, false).WriteObject(writer, obj);
            }
            // The builder is read only after the writer is disposed, since the writer flushes its
            // buffered output at that point.
            return builder.ToString();
        }

        public static T FromXmlString<T>(string xml)
        {
            using (var textReader = new StringReader(xml))
            using (var reader = XmlReader.Create(textReader, new XmlReaderSettings { CheckCharacters = false }))
            {
                return (T)CreateSerializer(typeof(T), null, false).ReadObject(reader);
            }
        }

        public static void ToXml<T>(XmlWriter writer, T obj)
        {
            ToXml(writer, obj, null, false);
        }

        public static void ToXml<T>(XmlWriter writer, T obj, IEnumerable<Type> knownTypes)
        {
            ToXml(writer, obj, knownTypes, false);
        }

        /// <summary>
        /// With preserveObjectReferences the serializer writes id and ref attributes, so shared or
        /// cyclic references survive; without it, a shared object is written once per reference.
        /// </summary>
        public static void ToXml<T>(XmlWriter writer, T obj, IEnumerable<Type> knownTypes, bool preserveObjectReferences)
        {
            CreateSerializer(typeof(T), knownTypes, preserveObjectReferences).WriteObject(writer, obj);
        }

        public static T FromXmlReader<T>(this XmlReader reader)
        {
            return reader.FromXmlReader<T>(null);
        }

        public static T FromXmlReader<T>(this XmlReader reader, IEnumerable<Type> knownTypes)
        {
            // MoveToContent puts the reader on the wrapper element, and ReadSubtree confines
            // reading to it. Read then steps inside, and MoveToContent skips whitespace to the
            // first child, e.g. Item in <Wrapper><Item/></Wrapper>. Disposing the subtree leaves
            // the outer reader at the wrapper's end.
            reader.MoveToContent();
            using (var subtree = reader.ReadSubtree())
            {
                subtree.MoveToContent();
                subtree.Read();
                subtree.MoveToContent();
                return (T)CreateSerializer(typeof(T), knownTypes, false).ReadObject(subtree);
            }
        }

        public static XmlReader ToXmlReader<T>(this T obj)
        {
            return obj.ToXmlReader(null, false, null);
        }

        public static XmlReader ToXmlReader<T>(this T obj, XmlReaderSettings settings)
        {
            return obj.ToXmlReader(null, false, settings);
        }

        public static XmlReader ToXmlReader<T>(this T obj, IEnumerable<Type> knownTypes)
        {
            return obj.ToXmlReader(knownTypes, false, null);
        }

        public static XmlReader ToXmlReader<T>(this T obj, IEnumerable<Type> knownTypes, bool preserveObjectReferences)
        {
            return obj.ToXmlReader(knownTypes, preserveObjectReferences, null);
        }

        /// <summary>
        /// The object is written without an XML declaration, so the reader can be copied into
        /// another document with XmlWriter.WriteNode.
        /// </summary>
        public static XmlReader ToXmlReader<T>(this T obj, IEnumerable<Type> knownTypes, bool preserveObjectReferences, XmlReaderSettings settings)
        {
            var stream = new MemoryStream();
            ToXmlStream(obj, knownTypes, preserveObjectReferences, stream);
            // Rewinding is needed because writing leaves the position at the end, where the reader
            // would find no content.
            stream.Position = 0;
            return XmlReader.Create(stream, settings ?? new XmlReaderSettings { CheckCharacters = false });
        }

        public static void ToXmlStream<T>(T obj, IEnumerable<Type> knownTypes, bool preserveObjectReferences, Stream stream)
        {
            // Disposing the writer flushes it. CloseOutput is off, so the caller's stream stays
            // open and ToXmlReader can still rewind it.
            using (var writer = XmlWriter.Create(stream, GetWriterSettings()))
            {
                ToXml(writer, obj, knownTypes, preserveObjectReferences);
            }
        }

        public static T FromXmlStream<T>(Stream stream, IEnumerable<Type> knownTypes)
        {
            // Given a TextReader, the XmlReader ignores any encoding declaration; StreamReader
            // does the decoding, by byte order mark or else as UTF-8.
            using (var reader = XmlReader.Create(new XmlStreamReader(stream), new XmlReaderSettings { CheckCharacters = false }))
            {
                return (T)CreateSerializer(typeof(T), knownTypes, false).ReadObject(reader);
            }
        }

        private static DataContractSerializer CreateSerializer(Type type, IEnumerable<Type> knownTypes, bool preserveObjectReferences)
        {
            // Null entries in knownTypes are dropped, and int.MaxValue lifts the limit on objects
            // per graph.
            return new DataContractSerializer(type, (knownTypes ?? Enumerable.Empty<Type>()).Where(t => t != null), int.MaxValue, false, preserveObjectReferences, null);
        }

        private static XmlWriterSettings GetWriterSettings()
        {
            return new XmlWriterSettings { OmitXmlDeclaration = true, CheckCharacters = false, CloseOutput = false };
        }
    }
}
