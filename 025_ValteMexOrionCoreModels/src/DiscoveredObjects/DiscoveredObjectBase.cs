/*
 * Common state for every object in the discovered-object tree: a selection flag, a parent link and
 * a child list created on demand. Its abstract members decide where the tree builder places each
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Name = "DOB", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public abstract class DiscoveredObjectBase : IDiscoveredObject
    {
        /// <summary>
        /// New objects start selected. EmitDefaultValue = false leaves the flag out of the
        /// serialized form when it is false.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "IS")]
        public bool IsSelected { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public IDiscoveredObject Parent { get; set; }
        /// <summary>
        /// Null until InitChildren runs, so code that adds children must call it first, as the tree
        /// builder does. Only this class can replace the list.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<IDiscoveredObject> Children { get; private set; }
        public abstract bool IsRootObject { get; }
        public abstract bool IsListedAsResource { get; }
        public abstract bool IsChildOf(IDiscoveredObject parent);
        public abstract string DisplayName { get; }
        public DiscoveredObjectBase()
        {
            IsSelected = true;
            Parent = null;
            Children = null;
        }
        /// <summary>
        /// Copies the selection flag and the parent reference. Children becomes a new list with the
        /// same child objects, or stays null when the source has none.
        /// </summary>
        public DiscoveredObjectBase(DiscoveredObjectBase discoveredObject)
        {
            IsSelected = discoveredObject.IsSelected;
            Parent = discoveredObject.Parent;
            if (discoveredObject.Children != null)
            {
                this.Children = discoveredObject.Children.ToList();
            }
        }
        /// <summary>
        /// Creates the list only when it is missing, so repeated calls keep the existing children.
        /// </summary>
        public void InitChildren()
        {
            if (this.Children == null)
            {
                this.Children = new List<IDiscoveredObject>();
            }
        }
    }
}
