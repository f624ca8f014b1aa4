/*
 * Lists the plugin description files for independent discovery. It resolves the plugin folder from
 * the install directory and warns and returns an empty sequence when that folder is missing.
 * Otherwise it returns the full paths of the .plugin files directly inside the folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ValteMex.Logging;

namespace ValteMex.Orion.Discovery.Contract
{
    public class DiscoveryPluginLoader
    {
        private static readonly Log log = new Log();
        public IEnumerable<string> GetIndependentDiscoveryPluginFiles(string orionInstallDir)
        {
            var pluginDir = DiscoveryConstants.GetDiscoveryPluginDirectory(orionInstallDir);

            if (!Directory.Exists(pluginDir))
            {
                log.WarnFormat("Directory {0} with independent discovery plugins doesnt exist.", pluginDir);
                return Enumerable.Empty<string>();
            }

            // An existing folder with no matches yields an empty array, not a warning.
            string[] pluginFiles = Directory.GetFiles(pluginDir, "*.plugin", SearchOption.TopDirectoryOnly);

            log.DebugFormat("found {0} plugin files.", pluginFiles.Length);

            return pluginFiles;
        }
    }
}
