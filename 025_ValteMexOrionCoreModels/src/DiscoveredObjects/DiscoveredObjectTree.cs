/*
 * Sorts a flat set of discovered objects into a hierarchy. Objects not listed as resources go
 * straight to UnassignableObjects, and listed roots become RootObjects. The rest are attached
 * level by level under objects they accept as parent, inside a copied group when one matches, and
 * whatever finds no parent ends up unassignable. The tree reads and writes its own XML, writing
 * the runtime types first so the reader can resolve the polymorphic lists that follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{ 
    [Serializable]
    public class DiscoveredObjectTree : System.Xml.Serialization.IXmlSerializable
    {
        [DataMember]
        public List<IDiscoveredObject> RootObjects { get; private set; }
        [DataMember]
        public List<IDiscoveredObject> UnassignableObjects { get; private set; }
        [DataMember]
        public List<ISelectionType> SelectionTypes { get; private set; }

        public DiscoveredObjectTree(DiscoveryResultBase result, IEnumerable<IDiscoveredObjectGroup> groups, IEnumerable<ISelectionType> selectionTypes)
            : this()
        {
            if (groups == null)
                throw new ArgumentNullException("groups");

            if (result == null)
                throw new ArgumentNullException("result");

            if (selectionTypes == null)
                throw new ArgumentNullException("selectionTypes");

            var discoveredObjectCollections = new List<IEnumerable<IDiscoveredObject>>();

            // Flattens the objects of every plugin result into one list, in plugin order, and
            // builds the tree from it.
            foreach (var item in result.PluginResults)
            {
                discoveredObjectCollections.Add(item.GetDiscoveredObjects());
            }

            // The capacity is the total of all counts, so each GetDiscoveredObjects result is
            // enumerated here and again by AddRange.
            var allDiscoveredObjects = new List<IDiscoveredObject>(discoveredObjectCollections.Sum(c => c.Count()));

            discoveredObjectCollections.ForEach(c => allDiscoveredObjects.AddRange(c));

            CreateTree(allDiscoveredObjects, groups, selectionTypes);
        }
        public DiscoveredObjectTree(IEnumerable<IDiscoveredObject> discoveredObjects, IEnumerable<IDiscoveredObjectGroup> groups, IEnumerable<ISelectionType> selectionTypes)
            : this()
        {
            if (discoveredObjects == null)
                throw new ArgumentNullException("discoveredObjects");

            if (groups == null)
                throw new ArgumentNullException("groups");

            if (selectionTypes == null)
                throw new ArgumentNullException("selectionTypes");

            CreateTree(discoveredObjects, groups, selectionTypes);
        }

        /// <summary>
        /// Starts every list empty, so a tree built from no objects still has usable lists.
        /// </summary>
        private DiscoveredObjectTree()
        {
            this.RootObjects = new List<IDiscoveredObject>();
            this.UnassignableObjects = new List<IDiscoveredObject>();
            this.SelectionTypes = new List<ISelectionType>();
        }

        /// <summary>
        /// Empty input returns before groups and selectionTypes are checked or copied, which leaves
        /// all three lists empty. RootObjects is replaced rather than appended to, while the other
        /// two lists are appended.
        /// </summary>
        internal void CreateTree(IEnumerable<IDiscoveredObject> discoveredObjects, IEnumerable<IDiscoveredObjectGroup> groups, IEnumerable<ISelectionType> selectionTypes)
        {
            if (discoveredObjects == null)
                throw new ArgumentNullException("discoveredObjects");

            if (discoveredObjects.Count() == 0)
                return;

            if (groups == null)
                throw new ArgumentNullException("groups");

            if (selectionTypes == null)
                throw new ArgumentNullException("selectionTypes");

            this.SelectionTypes.AddRange(selectionTypes);
            this.UnassignableObjects.AddRange(discoveredObjects.Where(o => !o.IsListedAsResource).ToList());
            this.RootObjects = discoveredObjects.Where(o => o.IsRootObject && o.IsListedAsResource).ToList();

            // Candidates for attachment are objects listed as a resource that are not roots.
            var objectsToProcess = discoveredObjects.Where(o => !o.IsRootObject && o.IsListedAsResource);

            this.IterateObjects(this.RootObjects, objectsToProcess.ToList(), groups);
        }

        /// <summary>
        /// Runs one pass per tree level, in which each object in leafs claims the pending objects
        /// that accept it as parent. A pending object goes under the first leaf that claims it and
        /// is removed from tmp, so no later leaf can take it. Example: roots [N] with pending [A
        /// under N, B under A, C under nothing]. Pass one attaches A, pass two attaches B, and pass
        /// three attaches nothing, so C goes to UnassignableObjects.
        /// </summary>
        internal void IterateObjects(IEnumerable<IDiscoveredObject> leafs, IEnumerable<IDiscoveredObject> objectsToProcess, IEnumerable<IDiscoveredObjectGroup> groups)
        {
            // result starts with every object handed in as pending and gains each object attached
            // in this pass. It becomes the set of possible parents for the next pass.
            var result = new List<IDiscoveredObject>(objectsToProcess);
            var tmp = new List<IDiscoveredObject>(objectsToProcess);
            bool createdNodes = false;
            foreach (var leaf in leafs)
            {
                var objects = tmp.Where(o => o.IsChildOf(leaf)).ToList();
                var selectedGroups = new List<IDiscoveredObjectGroup>();
                // Each matching group is copied fresh for this leaf, so group instances are never
                // shared between parents.
                foreach (var grp in groups)
                {
                    if (grp.IsChildOf(leaf))
                    {
                        var copy = grp.CopyGroup();
                        copy.Parent = leaf;
                        selectedGroups.Add(copy);
                    }
                }

                // The loop variable casts each claimed object to DiscoveredObjectBase, so children
                // must derive from it.
                foreach (DiscoveredObjectBase discoveredObject in objects)
                {
                    bool accepted = false;
                    // The first group copy that accepts the object's type wins, and the remaining
                    // copies are not tried.
                    foreach (var grp in selectedGroups)
                    {
                        if (grp.IsMyGroupedObjectType(discoveredObject))
                        {
                            // InitChildren is only reachable on a DiscoveredObjectBase; any other
                            // group or leaf must already hold a child list.
                            if (grp is DiscoveredObjectBase)
                                ((DiscoveredObjectBase)grp).InitChildren();
                            grp.Children.Add(discoveredObject);
                            discoveredObject.Parent = (DiscoveredObjectBase)grp;
                            result.Add(discoveredObject);
                            accepted = true;
                            break;
                        }

                    }

                    if (!accepted)
                    {
                        if (leaf is DiscoveredObjectBase)
                            ((DiscoveredObjectBase)leaf).InitChildren();
                        leaf.Children.Add(discoveredObject);
                        discoveredObject.Parent = leaf;
                        result.Add(discoveredObject);
                    }

                    tmp.Remove(discoveredObject);
                    createdNodes = true;
                }

                // Only group copies that received children are attached, so empty copies are
                // dropped.
                foreach (var grp in selectedGroups.Where(gr => gr.Children != null && gr.Children.Count > 0))
                {
                    if (leaf is DiscoveredObjectBase)
                        ((DiscoveredObjectBase)leaf).InitChildren();
                    leaf.Children.Add(grp);
                }
            }

            // Recurses while the pass attached something. Once a pass attaches nothing, the
            // pending objects can never find a parent, so they become unassignable.
            if (result.Count > 0 && createdNodes == true)
                this.IterateObjects(result, tmp, groups);
            else
            {
                foreach (var o in tmp)
                {
                    UnassignableObjects.Add(o);
                }
            }

        }

        /// <summary>
        /// Walks the roots and then the unassignable objects, depth first with each parent before
        /// its children. Group objects themselves are included when they match T.
        /// </summary>
        public IList<T> GetAllTreeObjectsOfType<T>() where T : IDiscoveredObject
        {

            var result = new List<T>();
            RootObjects.ForEach(o => result.AddRange(GetObjectOfType<T>(o)));
            UnassignableObjects.ForEach(o => result.AddRange(GetObjectOfType<T>(o)));
            return result;
        }

        private IEnumerable<T> GetObjectOfType<T>(IDiscoveredObject obj)
        {

            // A null entry in a list or child list throws here.
            if (obj == null)
                throw new ArgumentNullException("obj");

            var result = new List<T>();
            if (obj is T)
            {
                result.Add((T)obj);
            }

            if (obj.Children != null && obj.Children.Count > 0)
            {
                foreach (var child in obj.Children)
                {
                    result.AddRange(GetObjectOfType<T>(child));
                }
            }

            return result;
        }

        /// <summary>
        /// Distinct runtime types of every tree object (groups included) and every selection type,
        /// in first-seen order. The list is rebuilt by a full tree walk on each access.
        /// </summary>
        public List<Type> KnownTypes
        {
            get
            {
                var knownTypes = new List<Type>();
                foreach (var item in GetAllTreeObjectsOfType<IDiscoveredObject>())
                {
                    var itemType = item.GetType();
                    if (!knownTypes.Contains(itemType))
                        knownTypes.Add(itemType);
                }

                foreach (var item in SelectionTypes)
                {
                    var itemType = item.GetType();
                    if (!knownTypes.Contains(itemType))
                        knownTypes.Add(itemType);
                }

                return knownTypes;
            }
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Scans forward through the child elements. knownTypes must come before the object lists,
        /// because each list is read with the types gathered so far; WriteXml writes it first.
        /// Names that do not resolve, or that resolve to neither IDiscoveredObject nor
        /// ISelectionType, are dropped, and a missing element leaves its list unchanged.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var knownTypes = new List<Type>();

            reader.MoveToContent();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "knownTypes")
                {
                    reader.FromXmlReader<List<string>>().ForEach(s =>
                    {
                        var type = TypeResolverProxy.GetTypeByAssemblyQualifiedName(s);
                        if (IsTreeItemType(type) && !knownTypes.Contains(type))
                            knownTypes.Add(type);
                    });
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "rootObjects")
                {
                    this.RootObjects = reader.FromXmlReader<List<IDiscoveredObject>>(knownTypes);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "unassignedObjects")
                {
                    this.UnassignableObjects = reader.FromXmlReader<List<IDiscoveredObject>>(knownTypes);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "selectionTypes")
                {
                    this.SelectionTypes = reader.FromXmlReader<List<ISelectionType>>(knownTypes);
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Each type is written as its full name plus the assembly's simple name, e.g.
            // "Ns.Node,Models", with no version or key.
            var knownTypesStrings = (from inputType in KnownTypes
                                     select inputType.FullName + "," + inputType.Assembly.GetName().Name
                                         ).ToList();

            writer.WriteStartElement("knownTypes");
            var reader = knownTypesStrings.ToXmlReader(GetXmlReaderSettings());
            writer.WriteNode(reader, true);
            writer.WriteEndElement();

            writer.WriteStartElement("rootObjects");
            reader = this.RootObjects.ToXmlReader(this.KnownTypes, true, GetXmlReaderSettings());
            writer.WriteNode(reader, true);
            writer.WriteEndElement();

            writer.WriteStartElement("unassignedObjects");
            reader = this.UnassignableObjects.ToXmlReader(this.KnownTypes, true);
            writer.WriteNode(reader, true);
            writer.WriteEndElement();

            writer.WriteStartElement("selectionTypes");
            reader = this.SelectionTypes.ToXmlReader(this.KnownTypes);
            writer.WriteNode(reader, true);
            writer.WriteEndElement();
        }

        private static bool IsTreeItemType(Type type)
        {
            return type != null
                && (typeof(IDiscoveredObject).IsAssignableFrom(type) || typeof(ISelectionType).IsAssignableFrom(type));
        }

        private static XmlReaderSettings GetXmlReaderSettings()
        {
            // With CheckCharacters off, characters that are invalid in XML pass through instead of
            // throwing.
            var settings = new XmlReaderSettings { CheckCharacters = false };
            return settings;
        }

        #endregion
    }
}
