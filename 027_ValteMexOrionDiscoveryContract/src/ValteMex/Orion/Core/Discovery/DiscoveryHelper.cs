/*
 * Builds the ordered list of discovery plugin instances. DiscoveryPluginLoader supplies the
 * description files under the install directory, and each file is deserialized with
 * DataContractSerializer. The descriptions are then sorted by ProcessingOrder, and each named type
 * is loaded from its assembly and created through its public parameterless constructor. Errors are
 * handled per file and per plugin, so the returned list may be shorter than the file list, or
 * empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.DiscoveryPlugin;

namespace ValteMex.Orion.Core.Discovery
{
    /// <summary>
    /// Loads the discovery plugin chain: one <see cref="DiscoveryPluginInfo"/> per "*.plugin" file
    /// of the install directory's Discovery\Plugins folder, in ProcessingOrder.
    /// </summary>
    public static class DiscoveryHelper
    {
        private static readonly Log log = new Log();

        public static IList<IDiscoveryPlugin> GetOrderedDiscoveryPlugins()
        {
            // Uses the configured install path as the directory the plugin files and relative
            // assembly paths are taken from.
            return GetOrderedDiscoveryPlugins(OrionConfiguration.InstallPath);
        }

        /// <summary>
        /// A plugin file that can't be read or whose plugin can't be created is logged and left
        /// out of the chain.
        /// </summary>
        public static IList<IDiscoveryPlugin> GetOrderedDiscoveryPlugins(string installDirectory)
        {
            // One serializer instance is reused for every file, since all files hold the same
            // DiscoveryPluginInfo contract.
            var serializer = new DataContractSerializer(typeof(DiscoveryPluginInfo));
            var infos = new List<DiscoveryPluginInfo>();
            foreach (string file in new DiscoveryPluginLoader().GetIndependentDiscoveryPluginFiles(installDirectory))
            {
                try
                {
                    using (FileStream stream = File.OpenRead(file))
                    {
                        infos.Add((DiscoveryPluginInfo)serializer.ReadObject(stream));
                    }
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("Unable to read discovery plugin file {0}", file), ex);
                }
            }

            var plugins = new List<IDiscoveryPlugin>();
            // OrderBy is a stable sort, so plugins with equal ProcessingOrder keep the order in
            // which their files were listed.
            foreach (DiscoveryPluginInfo info in infos.OrderBy(i => i.ProcessingOrder))
            {
                try
                {
                    // Without RootPath the assembly is resolved by name in the normal load
                    // context. With one, it is loaded from installDirectory combined with RootPath
                    // and PluginAssemblyName plus ".dll"; RootPath "Plugins\A" and name
                    // "A.Discovery" give installDirectory\Plugins\A\A.Discovery.dll.
                    Assembly assembly = string.IsNullOrEmpty(info.RootPath)
                        ? Assembly.Load(info.PluginAssemblyName)
                        : Assembly.LoadFrom(Path.Combine(Path.Combine(installDirectory, info.RootPath), info.PluginAssemblyName + ".dll"));
                    // GetType with throwOnError true throws when the type is missing instead of
                    // returning null, and a type not implementing IDiscoveryPlugin fails the cast;
                    // both land in the catch below.
                    plugins.Add((IDiscoveryPlugin)Activator.CreateInstance(assembly.GetType(info.PluginTypeName, true)));
                    log.DebugFormat("Loaded discovery plugin {0} of module {1}", info.PluginTypeName, info.ModuleName);
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("Unable to load discovery plugin {0}, {1}", info.PluginTypeName, info.PluginAssemblyName), ex);
                }
            }
            return plugins;
        }
    }
}
