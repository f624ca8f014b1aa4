using System;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Discovery.DAL
{
    /// <summary>
    /// Reads the DiscoveryProfiles table.
    /// </summary>
    internal class DiscoveryProfileDAL : IDiscoveryDAL
    {
        /// <summary>
        /// A profile is scheduled when it runs again at a frequency; a missing profile is not.
        /// </summary>
        public bool IsProfileScheduled(int profileId)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT COUNT(*) FROM [dbo].[DiscoveryProfiles] WHERE [ProfileID] = @ProfileID AND [ScheduleRunFrequency] > 0"))
            {
                cmd.Parameters.AddWithValue("@ProfileID", profileId);
                return Convert.ToInt32(SqlHelper.ExecuteScalar(cmd)) > 0;
            }
        }
    }
}
