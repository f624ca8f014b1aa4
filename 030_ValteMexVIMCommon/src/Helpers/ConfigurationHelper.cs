using System.Configuration;
using System.Globalization;

namespace ValteMex.VIM.Common.Helpers
{
    /// <summary>
    /// VIM's helper for settings values access in configuration files
    /// </summary>
    public static class ConfigurationHelper
    {
        /// <summary>
        /// Gets string setting from application configuration files
        /// </summary>
        /// <param name="settingName">Setting name</param>
        /// <param name="defaultValue">Value to be used if given setting is not presented in configuration files</param>
        /// <returns>Value of setting if it is specified in configuration; otherwise - specified default value</returns>
        public static string GetStrSetting(string settingName, string defaultValue)
        {
            // Only a missing key yields the default. An empty value comes back as an empty string.
            return ConfigurationManager.AppSettings[settingName] ?? defaultValue;
        }

        /// <summary>
        /// Gets integer setting from application configuration files
        /// </summary>
        /// <param name="settingName">Setting name</param>
        /// <param name="defaultValue">Value to be used if given setting is not presented in configuration files</param>
        /// <returns>Value of setting if it is specified in configuration; otherwise - specified default value</returns>
        public static int GetIntSetting(string settingName, int defaultValue)
        {
            // Reads the running application's configuration, not the calling assembly's as
            // ConfigSettingHelper does.
            var value = ConfigurationManager.AppSettings[settingName];
            // Empty or unparsable values fall back to the default. That includes out-of-range ones
            // such as "3000000000".
            if (!string.IsNullOrEmpty(value))
            {
                int result;
                // parse with NumberStyles.Integer forbids JavaScript-like numeric constants, decimal point or group separator usage
                if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
                    return result;
            }

            return defaultValue;
        }

        /// <summary>
        /// Gets boolean setting from application configuration files
        /// </summary>
        /// <param name="settingName">Setting name</param>
        /// <param name="defaultValue">Value to be used if given setting is not presented in configuration files</param>
        /// <returns>Value of setting if it is specified in configuration; otherwise - specified default value</returns>
        public static bool GetBoolSetting(string settingName, bool defaultValue)
        {
            var value = ConfigurationManager.AppSettings[settingName];

            bool result;
            // Only "true" and "false", in any case, are parsed. "1" and "0" fall back to the
            // default, unlike ConfigSettingHelper.GetBool.
            if (!string.IsNullOrEmpty(value) && bool.TryParse(value, out result))
                return result;

            return defaultValue;
        }
    }
}
