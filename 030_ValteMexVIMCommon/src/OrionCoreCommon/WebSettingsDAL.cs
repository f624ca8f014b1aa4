/*
 * Looks up one web setting by name with a parameterized query and returns its text, or null when
 * no row matches or the stored value is database null.
 */
using System;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Common
{
    public static class WebSettingsDAL
    {
        public static string Get(string settingName)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT SettingValue FROM WebSettings WHERE SettingName = @name"))
            {
                cmd.Parameters.AddWithValue("@name", settingName);
                object value = SqlHelper.ExecuteScalar(cmd);
                return value == null || value == DBNull.Value ? null : (string)value;
            }
        }
    }
}
