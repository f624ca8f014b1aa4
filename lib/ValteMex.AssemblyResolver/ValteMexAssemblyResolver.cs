using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ValteMex.AssemblyResolver
{
    /// <summary>
    /// Finds assemblies by simple name in a list of folders. Attached to an application domain it
    /// answers that domain's failed loads; by default it searches the folders beside the domain's
    /// base directory.
    /// </summary>
    public class ValteMexAssemblyResolver : MarshalByRefObject
    {
        private readonly string[] paths;

        public ValteMexAssemblyResolver()
            : this(GetSiblingFolders(AppDomain.CurrentDomain.BaseDirectory))
        {
        }

        public ValteMexAssemblyResolver(string[] paths)
        {
            if (paths == null) throw new ArgumentNullException("paths");
            this.paths = paths.Where(n => !string.IsNullOrEmpty(n)).ToArray();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Loads the assembly with the given name from the first folder that has it; null when
        /// none has.
        /// </summary>
        public Assembly Resolve(string assemblyName)
        {
            if (assemblyName == null) throw new ArgumentNullException("assemblyName");

            string name = new AssemblyName(assemblyName).Name;
            Assembly loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(n => string.Equals(n.GetName().Name, name, StringComparison.OrdinalIgnoreCase));
            if (loaded != null)
                return loaded;

            foreach (string path in paths)
            {
                foreach (string extension in new[] { ".dll", ".exe" })
                {
                    string file = Path.Combine(path, name + extension);
                    if (File.Exists(file))
                        return Assembly.LoadFrom(file);
                }
            }
            return null;
        }

        public void AttachToOwnApplicationDomain()
        {
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
        }

        private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            return Resolve(args.Name);
        }

        private static string[] GetSiblingFolders(string baseDirectory)
        {
            var folders = new List<string> { baseDirectory };
            string parent = Path.GetDirectoryName(baseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            if (parent != null && Directory.Exists(parent))
                folders.AddRange(Directory.GetDirectories(parent));
            return folders.ToArray();
        }
    }
}
