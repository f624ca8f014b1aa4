using System;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.Discovery
{
    /// <summary>
    /// One row per object affected by a discovery; rows from the same run share a BatchID.
    /// </summary>
    public class DiscoveryLogItem
    {
        public string EntityType { get; set; }

        public string NetObjectID { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Unique identifier that can be used to identify objects which were affected by the same discovery
        /// </summary>
        public Guid BatchID { get; set; }
    }
}
