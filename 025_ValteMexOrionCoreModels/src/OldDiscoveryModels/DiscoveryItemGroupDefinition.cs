/*
 * Exposes the ID of the base class's Group as a read-only GroupID, read afresh on each access.
 */
using System;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
    [Serializable]
    public class DiscoveryItemGroupDefinition : DiscoveredObjectGroupWcf<IDiscoveredObjectGroupScheduledImport>
    {
        public Guid GroupID
		{
			get { return Group.ID; }
		}
    }
}
