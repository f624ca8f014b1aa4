/*
 * Reads the installed package type from the Configuration value under the Core subkey of HKLM,
 * through the 32-bit registry view. A missing key, a missing value or an unrecognized string each
 * give Undefined and a debug log entry. Nothing is cached, so every call, including each Is…
 * helper, opens the registry again.
 */
using System;
using Microsoft.Win32;
using ValteMex.Logging;

namespace ValteMex.JobEngine
{
    public static class RegistrySettings
    {
        private const string OrionRootPath = @"SOFTWARE\ValteMex\Orion";
        private const string CoreSubkeyPath = @"SOFTWARE\ValteMex\Orion\Core";

        private static readonly Log Log = new Log();

        public static PackageType OrionPackageType()
        {
            // Registry32 makes the read use the 32-bit view of the registry even when the process
            // runs as 64-bit.
            using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                using (var coreKey = localKey.OpenSubKey(CoreSubkeyPath))
                {
                    if (coreKey == null)
                    {
                        Log.DebugFormat("Failure opening registry key at HKLM\\{0}. Defaulting to Undefined.",
                            CoreSubkeyPath);
                        return PackageType.Undefined;
                    }

                    var configStringVal = coreKey.GetValue("Configuration");

                    if (configStringVal == null)
                    {
                        Log.DebugFormat(
                            "Failure opening registry key at HKLM\\{0}\\Configuration. Defaulting to Undefined.",
                            CoreSubkeyPath);
                        return PackageType.Undefined;
                    }

                    // The value is compared through its text form, and the match is
                    // case-sensitive: "full" falls to the default branch and gives Undefined.
                    var configString = configStringVal.ToString();
                    // This starting value is replaced in every switch branch.
                    PackageType type = PackageType.Full;

                    switch (configString)
                    {
                        case "FULL":
                            type = PackageType.Full;
                            break;
                        case "POLLER":
                            type = PackageType.Poller;
                            break;
                        case "FREE":
                            type = PackageType.FreeTool;
                            break;
                        default:
                            Log.DebugFormat("Unrecognized configuration string \"{0}\". Defaulting to Undefined.",
                                configString);
                            type = PackageType.Undefined;
                            break;
                    }

                    return type;
                }
            }
        }

        /// <summary>
        /// Each helper does its own registry read; when the type is Undefined all three return
        /// false.
        /// </summary>
        public static Boolean IsFullOrion()
        {
            return OrionPackageType() == PackageType.Full;
        }

        public static Boolean IsFreePoller()
        {
            return OrionPackageType() == PackageType.FreeTool;
        }

        public static Boolean IsAdditionalPoller()
        {
            return OrionPackageType() == PackageType.Poller;
        }
    }
}
