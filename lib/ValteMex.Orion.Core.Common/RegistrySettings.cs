/*
 * Reads module settings from the Orion registry key and derives the installed package type from
 * the Core key's Configuration value. Each IsX helper calls OrionPackageType, so each one rereads
 * the registry. A missing or unknown configuration maps to Undefined, which makes every IsX check
 * false.
 */
using System;
using Microsoft.Win32;
using ValteMex.Logging;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// Settings of the installed modules under HKLM\SOFTWARE\ValteMex\Orion (32-bit view). Each call
    /// reads the registry afresh.
    /// </summary>
    public static class RegistrySettings
    {
        private const string OrionRootPath = @"SOFTWARE\ValteMex\Orion";

        private static readonly Log log = new Log();

        /// <summary>
        /// Returns an opened subkey or null; the caller owns the subkey and must dispose it, while
        /// the base key is closed here.
        /// </summary>
        public static RegistryKey GetModuleSettingKey(string moduleName, bool writable)
        {
            using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                // For example, moduleName "Core" opens SOFTWARE\ValteMex\Orion\Core.
                return localKey.OpenSubKey(OrionRootPath + @"\" + moduleName, writable);
            }
        }

        /// <summary>
        /// Null when the module key or the value is missing.
        /// </summary>
        public static string GetModuleSetting(string moduleName, string settingName)
        {
            using (RegistryKey moduleKey = GetModuleSettingKey(moduleName, false))
            {
                object value = moduleKey != null ? moduleKey.GetValue(settingName) : null;
                // A value of any type is returned as text, e.g. a DWORD of 1 gives "1".
                return value != null ? value.ToString() : null;
            }
        }

        public static PackageType OrionPackageType()
        {
            string configuration = GetModuleSetting("Core", "Configuration");
            // The match is exact and case-sensitive, so "full" or a null value falls to the
            // default.
            switch (configuration)
            {
                case "FULL":
                    return PackageType.FullMaintenance;
                case "EVAL":
                    return PackageType.Evaluation;
                case "UNIFIEDMANAGER":
                    return PackageType.SupportabilityOnly;
                case "POLLER":
                    return PackageType.Poller;
                case "HOTSTANDBY":
                    return PackageType.HotStandby;
                case "WEBONLY":
                    return PackageType.WebOnly;
                case "FREE":
                    return PackageType.FreeTool;
                default:
                    // Logged only at debug level; a missing value logs with an empty placeholder.
                    log.DebugFormat("Unrecognized configuration string \"{0}\". Defaulting to Undefined.", configuration);
                    return PackageType.Undefined;
            }
        }

        /// <summary>
        /// The main poller: a full or evaluation install.
        /// </summary>
        public static bool IsFullOrion()
        {
            PackageType type = OrionPackageType();
            return type == PackageType.FullMaintenance || type == PackageType.Evaluation;
        }

        public static bool IsUnifiedITManager()
        {
            // UNIFIEDMANAGER maps to SupportabilityOnly, so that is the value checked here.
            return OrionPackageType() == PackageType.SupportabilityOnly;
        }

        public static bool IsAdditionalPoller()
        {
            return OrionPackageType() == PackageType.Poller;
        }

        public static bool IsHotStandby()
        {
            return OrionPackageType() == PackageType.HotStandby;
        }

        public static bool IsWebOnly()
        {
            return OrionPackageType() == PackageType.WebOnly;
        }
    }
}
