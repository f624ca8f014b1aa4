using System;
using System.Data.SqlClient;
using System.Globalization;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Web.DAL
{
    /// <summary>
    /// The website's settings, rows of table WebSettings (SettingName, SettingValue).
    /// </summary>
    public static class WebSettingsDAL
    {
        public static bool WindowsAccountLogin
        {
            get
            {
                bool value;
                // A missing or NULL setting reads as false. A stored text that Convert cannot turn
                // into bool throws instead.
                return TryGetValue("WindowsAccountLogin", out value) && value;
            }
            // bool.ToString gives "True" or "False", which the getter converts back.
            set { SetValue("WindowsAccountLogin", value.ToString()); }
        }

        public static string Get(string settingName, string defaultValue)
        {
            string value;
            // Only a missing or NULL setting falls back to the default; an empty stored string is
            // returned as it is.
            return TryGetValue(settingName, out value) ? value : defaultValue;
        }

        /// <summary>
        /// False when the setting is missing or NULL.
        /// </summary>
        public static bool TryGetValue<TValue>(string settingName, out TValue settingValue) where TValue : IConvertible
        {
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT SettingValue FROM WebSettings WHERE SettingName = @name"))
            {
                command.Parameters.AddWithValue("@name", settingName);
                object value = SqlHelper.ExecuteScalar(command);
                if (value == null || value == DBNull.Value)
                {
                    settingValue = default(TValue);
                    return false;
                }

                // Invariant culture makes numbers and dates read the same on every server. An
                // unconvertible value throws rather than returning false.
                settingValue = (TValue)Convert.ChangeType(value, typeof(TValue), CultureInfo.InvariantCulture);
                return true;
            }
        }

        public static void SetValue(string settingName, string settingValue)
        {
            // Update first, and insert only when no row matched, so each name keeps a single row.
            using (SqlCommand command = SqlHelper.GetTextCommand(@"UPDATE WebSettings SET SettingValue = @value WHERE SettingName = @name
IF @@ROWCOUNT = 0 INSERT INTO WebSettings (SettingName, SettingValue) VALUES (@name, @value)"))
            {
                command.Parameters.AddWithValue("@name", settingName);
                command.Parameters.AddWithValue("@value", settingValue);
                SqlHelper.ExecuteNonQuery(command);
            }
        }
    }
}
