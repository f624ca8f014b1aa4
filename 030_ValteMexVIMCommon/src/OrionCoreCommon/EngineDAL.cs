/*
 * Looks up the lowest EngineID whose ServerType is Primary.
 */
using System;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Common.DALs
{
    public static class EngineDAL
    {
        public static int GetPrimaryEngineId()
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT TOP 1 EngineID FROM Engines WHERE ServerType = @serverType ORDER BY EngineID"))
            {
                cmd.Parameters.AddWithValue("@serverType", "Primary");
                // If the scalar comes back null, for example when there is no such row,
                // Convert.ToInt32 gives 0 instead of throwing.
                return Convert.ToInt32(SqlHelper.ExecuteScalar(cmd));
            }
        }
    }
}
