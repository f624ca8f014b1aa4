/*
 * Removes the row of one named setting of one node from NodeSettings, the counterpart to the
 * delete-then-insert in NodeBLDAL.SaveNodeSettings; an unknown node or name deletes no rows.
 */
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.BusinessLayer.DAL
{
    public static class NodeSettingsDAL
    {
        public static void DeleteSpecificSettingForNode(int nodeId, string settingName)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand("DELETE FROM NodeSettings WHERE NodeID = @NodeID AND SettingName = @SettingName"))
            {
                command.Parameters.AddWithValue("@NodeID", nodeId);
                command.Parameters.AddWithValue("@SettingName", settingName);
                SqlHelper.ExecuteNonQuery(command);
            }
        }
    }
}
