/*
 * Clears the cached resource templates kept under the common application data folder.
 */
using System;
using System.IO;
using ValteMex.Logging;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
    /// <summary>
    /// The website's cache on disk, in the product's common application data folder.
    /// </summary>
    public class WebsiteDiskCacheManager
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Resolved once per process, when the type is first used.
        /// </summary>
        private static readonly string ResourceTemplateCacheFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ValteMex", "Orion", "WebsiteCache", "ResourceTemplates");

        public void ClearResourceTemplateCache()
        {
            if (!Directory.Exists(ResourceTemplateCacheFolder))
            {
                return;
            }

            log.DebugFormat("Clearing resource template cache {0}.", ResourceTemplateCacheFolder);
            // Only files are deleted, in all subfolders; the folder tree itself stays. A missing
            // cache folder returns earlier with nothing to do.
            foreach (string file in Directory.GetFiles(ResourceTemplateCacheFolder, "*", SearchOption.AllDirectories))
            {
                File.Delete(file);
            }
        }
    }
}
