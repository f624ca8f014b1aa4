/*
 * Group in a discovered object tree holding DiscoveredVolume items under a DiscoveredNode. It has
 * a fixed generic volume icon and a fixed display order of 200.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    /// <summary>
    /// Contains list of discovered volumes
    /// </summary>
    [Serializable]
    [DataContract(Name = "DiscoveredVolumesGroup", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveredVolumesGroup : DiscoveredObjectGroup<DiscoveredVolume, DiscoveredNode>, IDiscoveredObjectWithIcon, IDiscoveredObjectTreeOrder
    {
        /// <summary>
        /// Passes the display name straight to the group base class.
        /// </summary>
        public DiscoveredVolumesGroup(string displayName)
            : base(displayName)
        {
        }

        #region implementation of IDiscoveredObjectWithIcon

        public override string Icon
        {
            get { return "/NetPerfmon/images/Volumes/Other.gif"; }
        }

        #endregion

        #region Implementation of IDiscoveredObjectTreeOrder

        public int DisplayOrder
        {
            // Same value for every instance of this group.
            get { return 200; }
        }

        #endregion
    }
}
