/*
 * Holds a list of plugin items that serializes itself to XML together with the names of the item
 * types it contains, so derived item types can be restored. Writing emits a knownTypes element
 * listing "FullName,AssemblyName" for each distinct runtime type, then a pluginItem element
 * holding the items. Reading resolves those names through a locked, process-wide cache and
 * deserializes the items with the resolved types. If a name cannot be resolved or is not
 * assignable to T, elements tagged with that type are first stripped from a copy of the items, so
 * the rest still load. All list operations pass straight through to an inner List<T>.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using ValteMex.Common;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Models.Discovery
{
    /// <summary>
    /// Caches only successful lookups, so a name that fails is resolved again and logged on every
    /// call.
    /// </summary>
    internal static class TypeResolverProxy
    {
        private static readonly Log log = new Log();
        private static readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();
        private static readonly Object cacheLock = new Object();

        public static Type GetTypeByAssemblyQualifiedName(string typeDescription)
        {
            // One lock covers the lookup and the resolution, so concurrent callers wait for each
            // other, including during the TypeHelper call.
            lock(cacheLock)
            {
                Type result;
                if (cache.TryGetValue(typeDescription, out result))
                    return result;

                Type type = TypeHelper.GetType(typeDescription, false, false);
                if (type != null)
                {
                    cache[typeDescription] = type;
                    return type;
                }
                
                log.ErrorFormat("Cannot load type {0}", typeDescription);
                // A null result makes ReadXml treat the name as unknown.
                return null;
            }
        }
    }

    [Serializable]
    public class DiscoveryPluginItems<T>
        : IXmlSerializable, IEnumerable<T>, IList<T>
    {
        private List<T> pluginItems { get; set; }

        public DiscoveryPluginItems()
        {
            pluginItems = new List<T>();
        }

        /// <summary>
        /// Stores the caller's list itself, so later changes through either reference are visible
        /// to both.
        /// </summary>
        public DiscoveryPluginItems(List<T> pluginItems)
        {
            this.pluginItems = pluginItems;
        }

        public DiscoveryPluginItems(Stream xmlStream)
        {
            pluginItems = new List<T>();
            this.FromXml(xmlStream);
        }

        public DiscoveryPluginItems(XmlReader xml)
        {
            pluginItems = new List<T>();
            ReadXml(xml);
        }

        [Obsolete("use XmlReader-based alternative")]
        public DiscoveryPluginItems(string xml)
        {
            pluginItems = new List<T>();
            this.FromXml(xml);
        }

        /// <summary>
        /// Built anew on every access: the distinct runtime types of the items in first-seen order,
        /// for example items A, B, A give [A, B]; a null item throws.
        /// </summary>
        public List<Type> KnownTypes
        {
            get
            {
                var knownTypes = new List<Type>();

                foreach (var item in pluginItems)
                {
                    Type itemType = item.GetType();
                    if (!knownTypes.Contains(itemType))
                    {
                        knownTypes.Add(itemType);
                    }
                }
                return knownTypes;
            }
        }

        /// <summary>
        /// Wraps the output in a PluginItems root element, since WriteXml only writes sibling
        /// elements.
        /// </summary>
        [Obsolete("use Stream-based alternatives")]
        public string ToXml()
        {
            using (var textWriter = new StringWriter(new StringBuilder()))
            {
                using (var writer = XmlWriter.Create(textWriter, GetXmlWriterSettings()))
                {
                    writer.WriteStartElement("PluginItems");
                    WriteXml(writer);
                    writer.WriteEndElement();
                    writer.Flush();
                    return textWriter.ToString();
                }
            }
        }

        private void FromXml(Stream xmlStream)
        {
            ReadXml(
                XmlReader.Create(
                    new SerializationHelper.XmlStreamReader(xmlStream),
                    GetXmlReaderSettings()));
        }

        [Obsolete("use Stream-based alternatives")]
        private void FromXml(string xml)
        {
            // Text that is empty after filtering is not parsed, and the list stays empty.
            xml = RemoveTroublesomeCharacters(xml);
            if (!String.IsNullOrEmpty(xml))
            {
                using (var textReader = new StringReader(xml))
                {
                    using (var reader = XmlReader.Create(textReader, GetXmlReaderSettings()))
                    {
                        ReadXml(reader);
                    }
                }
            }
        }

        private static string RemoveTroublesomeCharacters(string inString)
        {
            if (inString == null) return null;
            char newCharacter;
            var goodXML = new StringBuilder(inString.Length);
            for (int i = 0; i < inString.Length; i++)
            {
                newCharacter = inString[i];
                if (newCharacter > 255)
                {
                    if (!Char.IsControl(newCharacter))
                    {
                        goodXML.Append(newCharacter);
                    }
                    continue;
                }
                if (((newCharacter < 253) && (newCharacter > 31))
                    || (newCharacter == '\t' || newCharacter == '\n' || newCharacter == '\r'))
                {
                    goodXML.Append(newCharacter);
                }
            }
            return goodXML.ToString();
        }

        private static XmlReaderSettings GetXmlReaderSettings()
        {
            // With CheckCharacters off, the reader accepts characters outside the XML character
            // range instead of throwing.
            return new XmlReaderSettings { CheckCharacters = false };
        }

        private static XmlWriterSettings GetXmlWriterSettings()
        {
            return new XmlWriterSettings { CheckCharacters = false };
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The knownTypes element has to come before pluginItem, because the known and unknown type
        /// sets must be filled before the items are read.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var unknownTypes = new HashSet<string>(StringComparer.Ordinal);
            var knownTypes = new List<Type>();
            
            reader.MoveToContent();

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "knownTypes")
                    {
                        var typesAsString = reader.FromXmlReader<List<string>>();
                        foreach (var typeString in typesAsString)
                        {
                            Type type;
                            
                            // Any exception during resolution is treated the same as a type that
                            // cannot be found.
                            try
                            {
                                type = TypeResolverProxy.GetTypeByAssemblyQualifiedName(typeString);
                            }
                            catch
                            {
                                type = null;
                            }

                            if (type == null || !typeof(T).IsAssignableFrom(type))
                            {
                                // cannot deserialize derived type as we are missing the type definition or it is not a plugin item type
                                string unknownTypeName = typeString.Split(',').First().Split('.').Last();
                                unknownTypes.Add(unknownTypeName);
                                continue;
                            }
                            
                            knownTypes.Add(type);
                        }
                    }

                    if (reader.Name == "pluginItem")
                    {
                        if (unknownTypes.Count > 0)
                        {
                            // remove pluginItems that have unknown types as we cannot deserialize them at this point
                            XDocument serializedPluginItemsDoc = XDocument.Load(reader.ReadSubtree());
                            if (serializedPluginItemsDoc.Root == null)
                            {
                                continue;
                            }

                            // Collects two kinds of nodes: every non-root element whose "type"
                            // attribute ends, after its last colon, in an unknown short name (for
                            // example "d2p1:FooConfig"), which removes that whole subtree; and
                            // whitespace-only text nodes, unless the parent's space attribute is
                            // "preserve".
                            List<XNode> incompatiblePluginItems = serializedPluginItemsDoc.Root
                                .Descendants()
                                .Where(element => element.Parent != null)
                                .Where(element => element.Attributes().Any(attr => attr.Name.LocalName == "type" && unknownTypes.Contains(attr.Value.Split(':').Last())))
                                .Select(element => (XNode)element)
                                .Union(serializedPluginItemsDoc.Root.DescendantNodes()
                                    .OfType<XText>()
                                    .Select(text => new {text, space = text
                                        .Ancestors()
                                        .Select(parent => parent.Attribute("{xml}space"))
                                        .FirstOrDefault()})
                                    .Where(a => a.space == null || a.space.Value != "preserve")
                                    .Where(a => String.IsNullOrWhiteSpace(a.text.Value))
                                    .Select(a => (XNode)a.text))
                                .ToList();

                            // Removal runs over the materialized list, because changing the tree
                            // while its queries are still being enumerated would disturb that
                            // enumeration.
                            foreach (var item in incompatiblePluginItems)
                            {
                                item.Remove();
                            }

                            // Items are read from the edited copy, not from the original reader,
                            // which has already passed over them.
                            this.pluginItems = serializedPluginItemsDoc.Root.CreateReader().FromXmlReader<List<T>>(knownTypes);
                            continue;
                        }

                        // we are confident all derived and IEnumerable types are listed in KnownTypes
                        this.pluginItems = reader.FromXmlReader<List<T>>(knownTypes);
                    }
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes the assembly's simple name without a version, which is the form
            // TypeResolverProxy is given when reading.
            var writeKnownTypes = KnownTypes.Select(inputType => inputType.FullName + "," + inputType.Assembly.GetName().Name).ToList();
            writer.WriteStartElement("knownTypes");
            SerializationHelper.ToXml(writer, writeKnownTypes);
            writer.WriteEndElement();

            // Uses the same element names that ReadXml looks for; renaming either side breaks
            // reading.
            writer.WriteStartElement("pluginItem");
            SerializationHelper.ToXml(writer, pluginItems, KnownTypes);
            writer.WriteEndElement();
        }

        public int IndexOf(T item)
        {
            return pluginItems.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            pluginItems.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            pluginItems.RemoveAt(index);
        }

        public T this[int index]
        {
            get
            {
                return pluginItems[index];
            }
            set
            {
                pluginItems[index] = value;
            }
        }

        public void Add(T item)
        {
            pluginItems.Add(item);
        }

        public void Clear()
        {
            pluginItems.Clear();
        }

        public bool Contains(T item)
        {
            return pluginItems.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            pluginItems.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get
            {
                return pluginItems.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                // A List<T> viewed as IList reports false here, so the collection is never
                // read-only.
                return ((IList)pluginItems).IsReadOnly;
            }
        }

        public bool Remove(T item)
        {
            return pluginItems.Remove(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return pluginItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return pluginItems.GetEnumerator();
        }

        /// <summary>
        /// Passes straight to List&lt;T&gt;.ForEach; the action runs on each item in list order.
        /// </summary>
        public void ForEach(Action<T> action)
        {
            pluginItems.ForEach(action);
        }

        public int RemoveAll(Predicate<T> match)
        {
            return pluginItems.RemoveAll(match);
        }
    }
}
