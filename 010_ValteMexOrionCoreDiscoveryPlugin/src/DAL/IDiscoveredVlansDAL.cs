using System.Collections.Generic;
using ValteMex.Orion.Core.Models.DiscoveredObjects;

namespace ValteMex.Orion.Core.DiscoveryPlugin.DAL
{  
    /// <summary>
    /// Data Access Layer for DiscoveredVLANs
    /// </summary>
    public interface IDiscoveredVlansDAL
    {
        /// <summary>
        /// Returns list of DiscoveredVlans based on ProfileID
        /// </summary>
        /// <param name="profileId">profile identification</param>
        /// <returns>list of discovered VLANs</returns>
        List<DiscoveredVLANs> GetDiscoveredVlansByProfile(int profileId);

        /// <summary>
        /// Inserts DiscoveredVLANs to DB
        /// </summary>
        /// <param name="vlans">list of DiscoveredVLANs</param>
        /// <param name="profileId">profile identification</param>
        void InsertDiscoveredVlans(List<DiscoveredVLANs> vlans, int profileId);

        /// <summary>
        /// Deletes DiscoveredVLANs from DB based on profile ID
        /// </summary>
        /// <param name="profileId">profile Identification</param>
        void DeleteDiscoveredVlans(int profileId);
    }
}
