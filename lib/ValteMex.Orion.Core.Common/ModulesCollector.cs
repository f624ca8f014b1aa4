/*
 * Lists installed modules by walking the subkeys of the Orion registry key and turning each one
 * that has a Version value into a ModuleInfo. Lookups by name rebuild that list on every call.
 * Missing optional values fall back to the subkey name or the product tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// The installed modules: each subkey of HKLM\SOFTWARE\ValteMex\Orion (32-bit view) with a
    /// Version value, e.g. Orion\NPM with ProductTag "NPM" and Version "12.3".
    /// </summary>
    public static class ModulesCollector
    {
        private const string OrionRootPath = @"SOFTWARE\ValteMex\Orion";

        public static IEnumerable<ModuleInfo> GetInstalledModules()
        {
            var modules = new List<ModuleInfo>();
            using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey orionKey = localKey.OpenSubKey(OrionRootPath))
            {
                // Without the Orion key, the empty list is returned, so callers see no modules
                // rather than an error.
                if (orionKey == null)
                {
                    return modules;
                }

                foreach (string name in orionKey.GetSubKeyNames())
                {
                    using (RegistryKey moduleKey = orionKey.OpenSubKey(name))
                    {
                        ModuleInfo module = ReadModule(name, moduleKey);
                        // Subkeys that cannot be opened or lack a Version value come back null and
                        // are skipped.
                        if (module != null)
                        {
                            modules.Add(module);
                        }
                    }
                }
            }
            return modules;
        }

        /// <summary>
        /// The module with the given name or product tag (ignoring case); null when not installed.
        /// </summary>
        public static ModuleInfo GetModuleInfo(string name)
        {
            // Reads the registry again on every call; the first match wins, in the order the
            // subkeys are enumerated.
            return GetInstalledModules().FirstOrDefault(m =>
                string.Equals(m.ProductName, name, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(m.ProductTag, name, StringComparison.OrdinalIgnoreCase));
        }

        public static bool IsModuleInstalled(string name)
        {
            return GetModuleInfo(name) != null;
        }

        private static ModuleInfo ReadModule(string name, RegistryKey moduleKey)
        {
            object version = moduleKey != null ? moduleKey.GetValue("Version") : null;
            if (version == null)
            {
                return null;
            }

            // ProductTag falls back to the subkey name and NavigationTabName falls back to that
            // tag, so a subkey with only a Version value gets its own name as both tag and tab
            // name.
            string productTag = Convert.ToString(moduleKey.GetValue("ProductTag") ?? name);
            // EncryptedConnectionString is true only when the value's text is exactly "1"; a
            // missing value, or a DWORD other than 1, gives false.
            return new ModuleInfo
            {
                ProductName = name,
                ProductTag = productTag,
                Version = version.ToString(),
                NavigationTabName = Convert.ToString(moduleKey.GetValue("NavigationTabName") ?? productTag),
                EncryptedConnectionString = string.Equals(Convert.ToString(moduleKey.GetValue("EncryptedConnectionString")), "1", StringComparison.Ordinal)
            };
        }
    }
}
