/*
 * Before jobs run, makes the serialization assembly available in a JobEngineBindings folder under
 * the application base directory. The candidate source folders are the registry resolve paths
 * followed by the folder of the executing assembly, and the first one that holds the file wins.
 * Nothing is copied when the app setting disables this, when no source is found, when the file
 * already sits in the base directory, or when the bindings folder already has it. Registry and
 * copy errors are swallowed, so those steps never throw.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Xml.XPath;
using System.Linq;
using System.IO;

namespace ValteMex.JobEngine.WorkerProcess
{
    public static class AppDomainAssemblySanitizer
    {
        public static void SanitizeAppDomain()
        {
            // Matches "true" in any case; a missing setting is null, Equals returns false, and the
            // sanitizer runs.
            if ("true".Equals(ConfigurationManager.AppSettings["JobEngineDisableAssemblySanitizer"], StringComparison.OrdinalIgnoreCase))
                return;

            var bindingsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JobEngineBindings");

            var paths = new List<string>();
            paths.AddRange(ResolvePathsFromRegistry());
            var currentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase.Replace("file:///","").Replace("/","\\"));
            // Added last, so a registry path that holds the file takes precedence over the local
            // folder.
            paths.Add(currentDirectory);
            ResolveFile("ValteMex.Serialization.dll", paths, bindingsPath);
        }

        private static void ResolveFile(string fileName, List<string> paths, string targetPath)
        {
            var sourcePath = paths.Select(n => Path.Combine(n, fileName)).FirstOrDefault(n => File.Exists(n));
            if (sourcePath == null)
                return;
            
            // A copy already in the base directory is found by normal probing, so nothing is
            // copied.
            var opath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            if (File.Exists(opath))
                return;

            var otargetPath = Path.Combine(targetPath, fileName);
            // An existing file in the bindings folder is never overwritten, even if it differs
            // from the source.
            if (File.Exists(otargetPath) == false)
            {
                try
                {
                    if (Directory.Exists(targetPath) == false)
                        Directory.CreateDirectory(targetPath);
                    File.Copy(sourcePath, otargetPath);
                }
                catch { }
            }
        }

        /// <summary>
        /// Collects folder paths from the string values of the resolve-paths key: a multi-string
        /// value adds each of its entries, a plain or expandable string adds one, and other value
        /// kinds are skipped. Any exception ends the scan and returns the paths gathered so far.
        /// </summary>
        private static List<string> ResolvePathsFromRegistry()
        {
            const string registryPath = "SOFTWARE\\ValteMex\\AssemblyResolver\\ResolvePaths";

            var paths = new List<string>();
            try
            {
                using (var key = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32))
                {
                    using (var resolvePaths = key.OpenSubKey(registryPath, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree))
                    {
                        if (resolvePaths != null)
                        {
                            var valueNames = resolvePaths.GetValueNames();

                            foreach (var valueName in valueNames)
                            {
                                var valueKind = resolvePaths.GetValueKind(valueName);
                                if (valueKind == Microsoft.Win32.RegistryValueKind.String
                                    || valueKind == Microsoft.Win32.RegistryValueKind.MultiString
                                    || valueKind == Microsoft.Win32.RegistryValueKind.ExpandString)
                                {
                                    // GetValue expands environment variables in expandable strings
                                    // by default.
                                    var value = resolvePaths.GetValue(valueName, string.Empty);
                                    var multiValue = value as string[];
                                    if (multiValue != null)
                                    {
                                        paths.AddRange(multiValue);
                                        continue;
                                    }
                                    var valueData = (string)value;
                                    paths.Add(valueData);
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return paths;
        }
    }
}
