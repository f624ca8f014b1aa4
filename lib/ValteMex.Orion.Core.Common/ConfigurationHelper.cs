using System;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// Opens the .config file that belongs to an assembly and reads appSettings from it, falling
    /// back to the given default for a missing or unreadable value.
    /// </summary>
    public static class ConfigurationHelper
    {
        /// <summary>
        /// The configuration of the assembly that calls this method ("Assembly.dll.config" beside it).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Configuration GetCallingAssemblyConfiguration()
        {
            return ConfigurationManager.OpenExeConfiguration(Assembly.GetCallingAssembly().Location);
        }

        public static string GetString(this Configuration configuration, string key, string defaultValue)
        {
            var setting = configuration.AppSettings.Settings[key];
            return setting != null ? setting.Value : defaultValue;
        }

        public static int GetInt(this Configuration configuration, string key, int defaultValue)
        {
            int value;
            return int.TryParse(configuration.GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static bool GetBool(this Configuration configuration, string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(configuration.GetString(key, null), out value) ? value : defaultValue;
        }
    }
}
