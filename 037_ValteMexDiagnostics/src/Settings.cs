/*
 * Supplies the settings-file search pattern and a default output path: a zip on the desktop whose
 * name joins a fixed prefix, a local timestamp, the engine type and the machine name with spaces.
 * The engine type is read from the registry and mapped to a short name. If the machine name or the
 * registry value cannot be read, the failure is logged as a warning and that part is left out of
 * the name.
 */
namespace ValteMex.Diagnostics
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Security;

    using Microsoft.Win32;

    using ValteMex.Logging;

    internal class Settings
    {
        private static readonly Log Log = new Log();

        public static string SettingsFilePattern
        {
            get
            {
                return "*.diagnostics";
            }
        }
       
        public static string DefaultOutputFile
        {
            get
            {
                var desktopFolder = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                return Path.Combine(desktopFolder, GetDescriptiveFileName());
            }
        }

        private static string GetDescriptiveFileName()
        {
            var parts = new[] { "SWDiagnostics", GetTimeStamp(), GetEngineType(), GetMachineName() };
            // Null or empty parts are dropped. For example, registry value "FULL" on machine
            // "HOST" yields "SWDiagnostics <timestamp> Main HOST.zip", and with no registry value
            // the name becomes "SWDiagnostics <timestamp> HOST.zip".
            var fileNameWithoutExtension = string.Join(" ", parts.Where(p => !string.IsNullOrEmpty(p)));
            return fileNameWithoutExtension + ".zip";
        }

        private static string GetMachineName()
        {
            string machineName = null;
            try
            {
                machineName = Environment.MachineName;
            }
            catch (InvalidOperationException ex)
            {
                Log.Warn("Cannot obtain machine name", ex);
            }

            return machineName;
        }

        private static string GetTimeStamp()
        {
            // Uses local time; "hh" is the hour on a 12-hour clock and no AM/PM marker is
            // included.
            return DateTime.Now.ToString("yyyyMMdd-hhmmss");
        }

        private static string GetEngineType()
        {
            string installType = null;
            try
            {
                installType = GetInstallTypeFromRegistry();
            }
            catch (SecurityException e)
            {
                LogInstallRegistryException(e);
            }
            catch (InvalidOperationException e)
            {
                LogInstallRegistryException(e);
            }
            
            // A null type from a failed or empty registry read matches no mapping entry, so it
            // stays null and is omitted from the file name.
            return NormalizeEngineTypeName(installType);
        }

        private static string NormalizeEngineTypeName(string registryEngineType)
        {
            var mapping = new[]
            {
                new { Registry = "Unknown", Ps1 = default(string) },
                new { Registry = "FULL", Ps1 = "Main" },
                new { Registry = "POLLER", Ps1 = "Poller" },
                new { Registry = "WEB CONSOLE", Ps1 = "Web" }
            };
            
            // The match ignores case, so "poller" becomes "Poller". "Unknown" maps to null and is
            // therefore dropped, and unmapped values such as "Custom" pass through unchanged.
            var found = mapping.Where(t => string.Compare(t.Registry, registryEngineType, StringComparison.InvariantCultureIgnoreCase) == 0).ToArray();            
            var normalizedType = found.Any() ? found.First().Ps1 : registryEngineType;

            return normalizedType;
        }

        private static void LogInstallRegistryException(Exception exception)
        {
            Log.Warn("Cannot obtain installation type from registry", exception);
        }

        private static string GetInstallTypeFromRegistry()
        {            
            string installType = null;
            // The 32-bit registry view is read whatever the process bitness.
            using (RegistryKey hklmKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                using (RegistryKey productionSwKey = hklmKey.OpenSubKey(@"SOFTWARE\ValteMex\Orion\Core"))
                {
                    // A missing key or a missing "Configuration" value leaves the result null
                    // rather than throwing.
                    if (productionSwKey != null)
                    {
                        var value = productionSwKey.GetValue("Configuration");
                        if (value != null)
                        {
                            installType = value.ToString();
                        }
                    }
                }
            }

            return installType;
        }
    }
}
