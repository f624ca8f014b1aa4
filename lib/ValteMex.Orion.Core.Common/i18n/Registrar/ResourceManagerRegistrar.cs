using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using ValteMex.Logging;

namespace ValteMex.Orion.Core.Common.i18n.Registrar
{
    /// <summary>
    /// Holds one ResourceManager for every neutral string table found in the application's *Strings.dll assemblies,
    /// keyed by the table's base name, and looks keys up across them.
    /// </summary>
    public class ResourceManagerRegistrar
    {
        private static readonly Log log = new Log();
        private static readonly Lazy<ResourceManagerRegistrar> instance = new Lazy<ResourceManagerRegistrar>(() => new ResourceManagerRegistrar(AppDomain.CurrentDomain.BaseDirectory));

        private readonly Dictionary<string, ResourceManager> managers = new Dictionary<string, ResourceManager>(StringComparer.OrdinalIgnoreCase);

        public static ResourceManagerRegistrar Instance => instance.Value;

        private ResourceManagerRegistrar(string directory)
        {
            foreach (var file in Directory.GetFiles(directory, "*Strings.dll"))
            {
                try
                {
                    var assembly = Assembly.LoadFrom(file);
                    foreach (var name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".resources", StringComparison.Ordinal)))
                    {
                        var baseName = name.Substring(0, name.Length - ".resources".Length);
                        managers[baseName] = new ResourceManager(baseName, assembly);
                    }
                }
                catch (Exception ex)
                {
                    log.Warn(string.Format("Unable to register string resources of {0}", file), ex);
                }
            }
        }

        internal ResourceManager this[string id] => managers.TryGetValue(id, out var manager) ? manager : null;

        public IEnumerable<string> GetAllResourceManagerIds()
        {
            return managers.Keys.ToList();
        }

        /// <summary>
        /// Builds the resx key for a property under a prefix: "prefix_property", the property lower-cased and every
        /// character that a resx key can't hold replaced by an underscore.
        /// </summary>
        public string CleanResxKey(string prefix, string property)
        {
            var key = new StringBuilder(prefix).Append('_').Append(property.ToLowerInvariant());
            for (int i = 0; i < key.Length; i++)
            {
                if (!char.IsLetterOrDigit(key[i]))
                    key[i] = '_';
            }
            return key.ToString();
        }

        /// <summary>
        /// Returns the key's text from the first of the given resource managers that holds it, or null.
        /// </summary>
        public string SearchAll(string key, IEnumerable<string> ids)
        {
            foreach (var id in ids)
            {
                var value = this[id]?.GetString(key);
                if (value != null)
                    return value;
            }
            log.DebugFormat("Key {0} not found in any registered resource manager", key);
            return null;
        }
    }
}
