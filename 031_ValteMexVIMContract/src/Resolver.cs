/*
 * Resolves assemblies the runtime could not find. It tries, in order, an already loaded assembly
 * with the same simple name, a path given as the requested name, and a recursive search of the
 * domain's private bin folders for the name plus ".dll". Every failure is logged and null is
 * returned, which leaves the load failing as usual.
 */
using ValteMex.Logging;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ValteMex.VIM.Contract
{
    internal static class Resolver
    {
        private static readonly Log log = new Log();

        internal static string GetAssemblyName(Assembly assembly, string loadPath)
        {
            var assemblyName = string.Format("\"{0}\"", assembly.FullName);
            var assemblyPath = assembly.Location;
            if (assemblyPath != loadPath)
            {
                assemblyName += string.Format("@\"{0}\"", assemblyPath);
            }
            return assemblyName;
        }

        internal static bool TryAssemblyResolve(string assemblyName, out Assembly assembly)
        {
            try
            {
                // Relative names resolve against the current directory, and any failure reports
                // false rather than throwing.
                string path = Path.GetFullPath(assemblyName);
                assembly = Assembly.LoadFrom(path);
                return true;
            }
            catch
            {
                assembly = null;
                return false;
            }
        }

        internal static Assembly AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                var name = args.Name.Split(',').First();
                string shortName = name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) ? Path.GetFileNameWithoutExtension(name) : name;
                if (!string.IsNullOrEmpty(shortName))
                {
                    // Matches on the simple name only, so a loaded assembly of any version
                    // satisfies the request.
                    var loadedAssembly = AppDomain.CurrentDomain
                        .GetAssemblies()
                        .Where(assembly => assembly.GetName().Name == shortName)
                        .FirstOrDefault();
                    if (loadedAssembly != null)
                        return loadedAssembly;
                }

                string fileName = !name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) ? name + ".dll" : name;

                // check in args.Name
                Assembly asm;
                if (File.Exists(args.Name) && TryAssemblyResolve(args.Name, out asm))
                    return asm;

                var privatePath = AppDomain.CurrentDomain.SetupInformation.PrivateBinPath ?? string.Empty;
                var privatePaths = privatePath.Split(';').ToList();
                // A null PrivateBinPathProbe means the base directory is probed as well; any other
                // value leaves it out.
                if (AppDomain.CurrentDomain.SetupInformation.PrivateBinPathProbe == null)
                {
                    privatePaths.Add(AppDomain.CurrentDomain.BaseDirectory);
                }
                var enabledPrivatePaths = privatePaths.Where(dir => !string.IsNullOrWhiteSpace(dir));
                foreach (var dir in enabledPrivatePaths)
                {
                    foreach (var file in Directory.GetFiles(dir, fileName, SearchOption.AllDirectories))
                    {
                        if (TryAssemblyResolve(file, out asm))
                        {
                            return asm;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            return null;
        }
    }
}
