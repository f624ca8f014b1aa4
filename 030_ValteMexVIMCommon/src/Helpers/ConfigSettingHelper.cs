using System;
using System.Configuration;
using System.Reflection;
using System.Runtime.CompilerServices;
using ValteMex.Logging;

namespace ValteMex.VIM.Common.Helpers
{
    public static class ConfigSettingHelper
    {
        #region static
        private static readonly Log log = new Log();
        internal static bool ThrowOnMissingFile = false;

        /// <summary>
        /// Opens the configuration of the executable at the given code-base URI. On failure it logs
        /// and falls back to the current app domain's configuration, unless ThrowOnMissingFile is
        /// set.
        /// </summary>
        private static System.Configuration.Configuration Config(string file)
        {
            try
            {
                // CodeBase is a file URI; LocalPath turns it into a file system path.
                var filePath = new Uri(file).LocalPath;
                return ConfigurationManager.OpenExeConfiguration(filePath);
            }
            catch (Exception e)
            {
                log.ErrorFormat(string.Format("Unable to load config file {0}. Trying app.domain config", file), e);
                if (ThrowOnMissingFile)
                    throw;
                return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            }
        }

        /// <summary>
        /// Returns the default value when missing or when it can not be parsed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] //To avoid MethodInfo caching
        public static bool GetBool(string key, bool defaultValue)
        {
            // A missing key makes Settings[key] null, so reading Value throws and the empty catch
            // returns defaultValue. Besides "true" and "false", "1" and "0" are also accepted.
            var retVal = defaultValue;
            try
            {
                // access config of calling assembly by its code base
                string configItem = Config(Assembly.GetCallingAssembly().CodeBase).AppSettings.Settings[key].Value;
                // A failed TryParse sets retVal to false, so the default has to be restored
                // explicitly.
                if (!bool.TryParse(configItem, out retVal))
                {
                    if (configItem == "1")
                        return true;
                    else if (configItem == "0")
                        return false;
                    else
                        retVal = defaultValue;
                }
            }
            catch { }

            return retVal;
        }

        /// <summary>
        /// Returns the default value when missing or empty
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] //To avoid MethodInfo caching
        public static string GetString(string key, string defaultValue)
        {
            var retVal = defaultValue;
            try
            {
                // access config of calling assembly by its code base
                string configItem = Config(Assembly.GetCallingAssembly().CodeBase).AppSettings.Settings[key].Value;
                // An empty value counts as missing.
                if (!string.IsNullOrEmpty(configItem))
                {
                    retVal = configItem;
                }
            }
            catch { }

            return retVal;
        }

        /// <summary>
        /// Returns the default value when missing or when it can not be parsed to int
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] //To avoid MethodInfo caching
        public static int GetInt(string key, int defaultValue)
        {
            // access config of calling assembly by its code base
            var setting = Config(Assembly.GetCallingAssembly().CodeBase).AppSettings.Settings[key];
            // There is no catch here, so an exception from loading the configuration reaches the
            // caller. A missing key is handled by this null check instead.
            if (setting != null)
            {
                string configItem = setting.Value;
                int retVal;
                // Parses with the current culture, unlike ConfigurationHelper.GetIntSetting.
                if (int.TryParse(configItem, out retVal))
                    return retVal;
            }
            return defaultValue;
        }
        #endregion
    }
}
