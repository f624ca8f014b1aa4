/*
 * A named container that gathers discovered objects of one type under a parent of another type.
 * The tree builder asks each group template whether it belongs under a parent (IsChildOf) and
 * makes a fresh copy per parent with CopyGroup. It then adds each child that IsMyGroupedObjectType
 * accepts, and enumerating the group yields those children typed as ObjectType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Name = "DiscoveredObjectGroup", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveredObjectGroup<ObjectType, ParentType> : DiscoveredObjectBase, IEnumerable<ObjectType>, IDiscoveredObjectGroup
        where ObjectType : IDiscoveredObject
        where ParentType : IDiscoveredObject
    {
        /// <summary>
        /// Stored as a private data member so the name survives serialization. The constructor's
        /// empty check does not run on deserialization.
        /// </summary>
        [DataMember]
        private string displayName;

        public override string DisplayName
        {
            get { return this.displayName; }
        }

        public DiscoveredObjectGroup(string displayName)
        {
            if (string.IsNullOrEmpty(displayName))
                throw new ArgumentException("display name can't be null or empty");

            this.displayName = displayName;
        }

        /// <summary>
        /// Uses reflection to call a public constructor that takes only a string on the runtime
        /// type, so every subclass needs one or this throws InvalidOperationException. The copy
        /// carries just the display name: no children, no parent, and IsSelected back at true.
        /// </summary>
        public IDiscoveredObjectGroup CopyGroup()
        {
            var ctor = this.GetType().GetConstructor(new[] { typeof(string) });
            if (ctor == null)
                throw new InvalidOperationException("Unable to construct group copy, missing constructor(string)");

            return (IDiscoveredObjectGroup)ctor.Invoke(new object[] { this.displayName });
        }

        public override bool IsRootObject
        {
            get { return false; }
        }

        public override bool IsListedAsResource
        {
            get { return true; }
        }

        /// <summary>
        /// Matches on the parent's runtime type alone, so the group is offered under every object
        /// of ParentType or a subtype of it.
        /// </summary>
        public override bool IsChildOf(IDiscoveredObject parent)
        {
            return parent is ParentType;
        }

        public bool IsMyGroupedObjectType(IDiscoveredObject discoveredObject)
        {
            return discoveredObject is ObjectType;
        }

        /// <summary>
        /// Yields nothing while Children is null. Otherwise it casts each child, throwing
        /// InvalidCastException on one that is not ObjectType.
        /// </summary>
        public IEnumerator<ObjectType> GetEnumerator()
        {
            if (this.Children == null)
                return Enumerable.Empty<ObjectType>().GetEnumerator();

            return this.Children.Cast<ObjectType>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            if (Children == null)
                return Enumerable.Empty<ObjectType>().GetEnumerator();

            return Children.Cast<ObjectType>().GetEnumerator();
        }

        /// <summary>
        /// Empty by default; subclasses may override it.
        /// </summary>
        public virtual string Icon
        {
           get { return string.Empty; }
        }
    }
}
