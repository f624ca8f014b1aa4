/*
 * Reads two feature switches from the product's registry key under the local machine software
 * hive. Each switch returns true only when its named value exists there.
 */
using System;
using Microsoft.Win32;
using ValteMex.Common.Utility;

namespace ValteMex.VIM.Common
{
    public static class VirtualizationRuntimeSettings
    {
        private const string ProductRegistryPath = @"ValteMex\Orion\VIM";

        public static bool IsJavaPollerEnabled()
        {
            try
            {
                // Only presence matters, so any stored data, even 0, counts as enabled. A missing
                // key gives null through ?. and therefore false, and any exception while opening
                // or reading also returns false.
                using (RegistryKey key = RegistryHelper.LocalMachineSoftware32.OpenSubKey(ProductRegistryPath, false))
                    return key?.GetValue("JavaPollerEnabled") != null;
            }
            catch(Exception)
            {
                return false;
            }
        }

        public static bool IsDummyManagementEnabled()
        {
            try
            {
                using (RegistryKey key = RegistryHelper.LocalMachineSoftware32.OpenSubKey(ProductRegistryPath, false))
                    return key?.GetValue("DummyManagementJobsEnabled") != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
