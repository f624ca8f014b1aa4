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
        public static System.Configuration.Configuration GetCallingAssemblyConfiguration()
        {
            return ConfigurationManager.OpenExeConfiguration(Assembly.GetCallingAssembly().Location);
        }

        public static string GetString(this System.Configuration.Configuration configuration, string key, string defaultValue)
        {
            var setting = configuration.AppSettings.Settings[key];
            return setting != null ? setting.Value : defaultValue;
        }

        public static int GetInt(this System.Configuration.Configuration configuration, string key, int defaultValue)
        {
            int value;
            return int.TryParse(configuration.GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static bool GetBool(this System.Configuration.Configuration configuration, string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(configuration.GetString(key, null), out value) ? value : defaultValue;
        }

        /// <summary>
        /// The section of the given configuration file. A file without it first gets the program's
        /// own section of that name (or an empty one) written into it.
        /// </summary>
        public static T EnsureSectionInFile<T>(string sectionName, string configFile) where T : ConfigurationSection, new()
        {
            var map = new ExeConfigurationFileMap { ExeConfigFilename = configFile };
            System.Configuration.Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            var section = configuration.GetSection(sectionName) as T;
            if (section != null)
            {
                return section;
            }

            section = new T();
            var current = ConfigurationManager.GetSection(sectionName) as T;
            if (current != null)
            {
                section.SectionInformation.SetRawXml(current.SectionInformation.GetRawXml());
            }
            configuration.Sections.Add(sectionName, section);
            configuration.Save(ConfigurationSaveMode.Modified);
            return (T)ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).GetSection(sectionName);
        }
    }
}
