/*
 * Common base for technology descriptors. The generic argument fixes ParentType. The base defaults
 * the target entity to "Orion.Nodes", the icon to empty and the tree order to 100, and leaves
 * TechnologyID and DisplayName to subclasses.
 */
using System;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    public abstract class TechnologyBase<ParentObject> : ITechnologyDiscovery
    {
        public virtual string TargetEntity
        {
            get
            {
                return "Orion.Nodes";
            }
        }

        public Type ParentType
        {
            // For every subclass in this folder this is typeof(DiscoveredNode).
            get { return typeof (ParentObject); }
        }

        #region Implementation of ITechnology

        public abstract string TechnologyID { get; }

        public abstract string DisplayName { get; }

        public virtual string Icon
        {
            get { return (string.Empty); }
        }

        public virtual int TreeOrder
        {
            get { return 100; }
        }

        #endregion
    }
}
