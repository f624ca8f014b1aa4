using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Resources;

namespace ValteMex.Internationalization.Registrar
{
    /// <summary>
    /// Resource managers of the string assemblies, registered by id and created on first use.
    /// </summary>
    public class RootResourceManagerRegistrar
    {
        private static readonly RootResourceManagerRegistrar instance = new RootResourceManagerRegistrar();

        private readonly ConcurrentDictionary<string, Lazy<ResourceManager>> managers = new ConcurrentDictionary<string, Lazy<ResourceManager>>(StringComparer.OrdinalIgnoreCase);

        public static RootResourceManagerRegistrar Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// typeName is "BaseName, Assembly"; the assembly is loaded from the assembly directory
        /// when one is given. With throwOnMissing false an assembly that can't be loaded gives a
        /// null manager.
        /// </summary>
        public static Lazy<ResourceManager> CreateResourceManagerLazy(string typeName, string assemblyDirectory, string cultureName, bool throwOnMissing)
        {
            return new Lazy<ResourceManager>(() =>
            {
                var parts = typeName.Split(',');
                string baseName = parts[0].Trim();
                string assemblyName = parts.Length > 1 ? parts[1].Trim() : baseName;
                try
                {
                    Assembly assembly = string.IsNullOrEmpty(assemblyDirectory)
                        ? Assembly.Load(assemblyName)
                        : Assembly.LoadFrom(System.IO.Path.Combine(assemblyDirectory, assemblyName + ".dll"));
                    return new ResourceManager(baseName, assembly);
                }
                catch (Exception)
                {
                    if (throwOnMissing)
                        throw;
                    return null;
                }
            });
        }

        public void Register(string id, Lazy<ResourceManager> resourceManager)
        {
            managers[id] = resourceManager;
        }
    }
}
