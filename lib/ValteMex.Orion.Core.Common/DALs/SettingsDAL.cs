/*
 * Reads one row's CurrentValue from the Settings table as invariant-culture text and converts it
 * to the requested type. When the row is missing or its value is NULL, it falls back to a default
 * the caller gives.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Globalization;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// Reads the Orion settings (table Settings, one row per SettingID).
    /// </summary>
    public static class SettingsDAL
    {
        public static string Get(string settingId)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT CurrentValue FROM Settings WHERE SettingID = @settingId"))
            {
                cmd.Parameters.AddWithValue("@settingId", settingId);
                object value = SqlHelper.ExecuteScalar(cmd);
                // A missing row (null) and a NULL column both give null, which GetCurrent turns
                // into the default.
                return value == null || value == DBNull.Value ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        public static T GetCurrent<T>(string settingId, T defaultValue)
        {
            string value = Get(settingId);
            if (value == null)
                return defaultValue;

            // For example, the text "30" with T as int gives 30; text the converter cannot parse
            // throws rather than returning the default.
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(value);
        }

        public static int GetCurrentInt(string settingId, int defaultValue)
        {
            return GetCurrent(settingId, defaultValue);
        }
    }
}
