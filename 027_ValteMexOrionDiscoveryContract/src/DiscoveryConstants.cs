/*
 * Names the folder and file extension used for discovery plugins and builds the plugin folder
 * path.
 */
using System.IO;

namespace ValteMex.Orion.Discovery.Contract
{
    public static class DiscoveryConstants
    {
        public const string DiscoveryDirectory = "Discovery";
        public const string DiscoveryPluginsDirectory = "Plugins";
        public const string DiscoveryPluginExtension = "plugin";

        public static string GetDiscoveryPluginDirectory(string orionDirectory)
        {
            // For example "Orion" gives "Orion\Discovery\Plugins" with the Windows separator.
            return Path.Combine(orionDirectory, DiscoveryDirectory, DiscoveryPluginsDirectory);
        }
    }
}
