using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using ValteMex.ConfigurationWizard.Common;
using ValteMex.Logging;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
    /// <summary>
    /// Files of the website: its archives, its web.config and files left from earlier versions.
    /// </summary>
    internal static class WebFilesystemHelper
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Adds the appSettings of the given configuration file that the website's web.config
        /// lacks; a website without web.config gets a copy of the file.
        /// </summary>
        public static void LoadWebConfigurations(IOrionConfigHost host, string configurationFile)
        {
            if (!File.Exists(configurationFile))
            {
                log.WarnFormat("Web configuration file {0} not found.", configurationFile);
                return;
            }

            string webConfig = Path.Combine(host.Info.Website.Folder, "web.config");
            if (!File.Exists(webConfig))
            {
                File.Copy(configurationFile, webConfig);
                return;
            }

            XDocument target = XDocument.Load(webConfig);
            XElement settings = target.Root.Element("appSettings");
            if (settings == null)
            {
                settings = new XElement("appSettings");
                target.Root.Add(settings);
            }

            foreach (XElement setting in XDocument.Load(configurationFile).Root.Elements("appSettings").Elements("add"))
            {
                if (!settings.Elements("add").Any(e => (string)e.Attribute("key") == (string)setting.Attribute("key")))
                {
                    log.DebugFormat("Adding setting {0} to {1}.", (string)setting.Attribute("key"), webConfig);
                    settings.Add(new XElement(setting));
                }
            }
            target.Save(webConfig);
        }

        /// <summary>
        /// Unpacks the archives that the pattern (relative to the source folder, e.g.
        /// "WebSites\*.zip") names into the target folder. A file that two of the archives hold is a
        /// conflict: it fails the unpacking unless conflicts are ignored, when the later archive's
        /// file is kept.
        /// </summary>
        public static bool UnPackWebSitePattern(string targetDirectory, string sourceDirectory, string pattern, out string error, bool ignoreConflicts = false)
        {
            error = null;
            string path = Path.Combine(sourceDirectory, pattern.Replace('\\', Path.DirectorySeparatorChar));
            string directory = Path.GetDirectoryName(path);
            string[] archives = Directory.Exists(directory) ? Directory.GetFiles(directory, Path.GetFileName(path)) : new string[0];
            if (archives.Length == 0)
            {
                error = string.Format("No archive {0} found.", path);
                return false;
            }

            var unpacked = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                foreach (string archive in archives.OrderBy(a => a, StringComparer.OrdinalIgnoreCase))
                {
                    log.DebugFormat("Unpacking {0} to {1}.", archive, targetDirectory);
                    using (ZipArchive zip = ZipFile.OpenRead(archive))
                    {
                        foreach (ZipArchiveEntry entry in zip.Entries.Where(e => e.Name.Length > 0))
                        {
                            string file = Path.Combine(targetDirectory, entry.FullName.Replace('\\', '/').Replace('/', Path.DirectorySeparatorChar));
                            string other;
                            if (unpacked.TryGetValue(file, out other))
                            {
                                if (!ignoreConflicts)
                                {
                                    error = string.Format("{0} is in both {1} and {2}.", entry.FullName, other, archive);
                                    return false;
                                }
                                log.WarnFormat("{0} of {1} replaces the one of {2}.", entry.FullName, archive, other);
                            }

                            Directory.CreateDirectory(Path.GetDirectoryName(file));
                            entry.ExtractToFile(file, true);
                            unpacked[file] = archive;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the files and folders that the list file names, one path relative to the
        /// website on each line.
        /// </summary>
        public static void RemoveWebsiteFiles(string websitePath, string listFile)
        {
            if (!File.Exists(listFile))
            {
                log.WarnFormat("List of website files to delete {0} not found.", listFile);
                return;
            }

            foreach (string line in File.ReadAllLines(listFile).Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                string path = Path.Combine(websitePath, line.Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar));
                if (File.Exists(path))
                {
                    log.DebugFormat("Deleting website file {0}.", path);
                    File.Delete(path);
                }
                else if (Directory.Exists(path))
                {
                    log.DebugFormat("Deleting website folder {0}.", path);
                    Directory.Delete(path, true);
                }
            }
        }
    }
}
