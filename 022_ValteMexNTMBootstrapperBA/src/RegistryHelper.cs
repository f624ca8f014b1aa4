using System;
using Microsoft.Win32;

namespace ValteMex.NTM.BootstrapperBA
{
    /// <summary>
    /// Reads the installed product's values from its key (under Wow6432Node on 64-bit Windows).
    /// </summary>
    internal static class RegistryHelper
    {
        /// <summary>
        /// Null when the key or the value is missing.
        /// </summary>
        public static string GetValueData(string valueName)
        {
            object value = Registry.GetValue(
                string.Format(@"HKEY_LOCAL_MACHINE\SOFTWARE\{0}ValteMex\Network Topology Mapper", Environment.Is64BitOperatingSystem ? @"Wow6432Node\" : string.Empty),
                valueName,
                null);
            return value == null ? null : value.ToString();
        }
    }
}
