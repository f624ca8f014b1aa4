/*
 * Carries a single discovered object group through XML serialization by implementing
 * IXmlSerializable itself. WriteXml first writes a knownTypes element naming the group's runtime
 * type, then a groups element holding a one-item list. ReadXml scans the elements in order. It
 * resolves and checks the type names from knownTypes, then deserializes the list from groups using
 * those types and keeps its first item. The knownTypes element must come before groups, or the
 * list is read without the needed types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Common;


namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    public class DiscoveredObjectGroupWcf<T> : IXmlSerializable where T : IDiscoveredObjectGroup
    {
        /// <summary>
        /// The parameterless constructor leaves this null; WriteXml then fails on Group.GetType().
        /// </summary>
        [DataMember()]
        public T Group
        {
            get; set;
        }


        public DiscoveredObjectGroupWcf()
        {
        }


        public DiscoveredObjectGroupWcf(T group)
        {
            if (group == null)
            {
                throw new ArgumentNullException("group");
            }
            Group = group;
        }

        public XmlSchema GetSchema()
        {
            // Returning null is the value IXmlSerializable expects when no schema is supplied.
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            var knownTypesList = new List<Type> { Group.GetType() };

            // Each type becomes "FullName,AssemblyName"; for example, type N.G in assembly Lib
            // gives "N.G,Lib".
            var knownTypesOut = knownTypesList.Select(inputType => inputType.FullName + "," + inputType.Assembly.GetName().Name).ToList();

            writer.WriteStartElement("knownTypes");
            SerializationHelper.ToXml(writer, knownTypesOut, new List<Type>());
            writer.WriteEndElement();

            writer.WriteStartElement("groups");
            // The group is wrapped in a list so that ReadXml can deserialize a List<T> and index
            // its first element.
            SerializationHelper.ToXml(writer, new List<T> { Group }, knownTypesList, true);
            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            var knownTypes = new List<Type>();

            reader.MoveToContent();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "knownTypes")
                {
                    var typesInput = SerializationHelper.FromXmlReader<List<string>>(reader);
                    // Every name passes through ResolveGroupType, so a type outside T aborts the
                    // read with SerializationException.
                    typesInput.ForEach(s => knownTypes.Add(ResolveGroupType(s)));                    
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "groups")
                {
                    // Uses only the known types collected so far; an empty list makes the [0]
                    // index throw.
                    Group = SerializationHelper.FromXmlReader<List<T>>(reader, knownTypes)[0];
                }
            }
        }

        private static Type ResolveGroupType(string typeName)
        {
            var type = TypeResolverProxy.GetTypeByAssemblyQualifiedName(typeName);
            // A name the resolver cannot find comes back as null and is added to the known types
            // unchecked.
            if (type != null && !typeof(T).IsAssignableFrom(type))
            {
                throw new SerializationException(string.Format("Type '{0}' is not a '{1}' type.", typeName, typeof(T).FullName));
            }
            return type;
        }
    }
}
