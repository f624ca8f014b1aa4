/*
 * Carries per-group counts for discovery, keyed by GroupID: a total item count and a count of new
 * items.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
	[Serializable]
    public class DiscoveryItemGroup
    {
        [DataMember]
        public Guid GroupID { get; set; }

        [DataMember]
        public Int32 TotalCount { get; set; }

        [DataMember]
        public Int32 NewCount { get; set; }
    }

}
