using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using ValteMex.Logging;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// Copies the log files of the IIS web site named by SiteName. The site's log folder comes from
    /// the IIS configuration (ConfigFile, applicationHost.config of IIS when absent): the site's own
    /// logFile directory, else the site defaults, plus "W3SVC" and the site id.
    /// </summary>
    class IisFileCopyTask : FileCopyTask
    {
        private static readonly Log log = new Log();

        private readonly string siteName;
        private readonly string configFile;

        public IisFileCopyTask(XmlNode node)
            : base(node)
        {
            siteName = GetAttribute(node, "SiteName", false);
            // ConfigFile is optional. Null or empty falls back to
            // inetsrv\config\applicationHost.config below the system folder.
            configFile = GetAttribute(node, "ConfigFile", true);
            if (string.IsNullOrEmpty(configFile))
                configFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "inetsrv", "config", "applicationHost.config");
        }

        protected override IEnumerable<string> GetFolders()
        {
            // Environment variables in the path are expanded when the task runs, not in the
            // constructor.
            string file = Environment.ExpandEnvironmentVariables(configFile);
            if (!File.Exists(file))
            {
                log.WarnFormat("IIS configuration '{0}' not found.", file);
                return Enumerable.Empty<string>();
            }

            XElement sites = XDocument.Load(file).Descendants("sites").FirstOrDefault();
            // The site name is matched case-insensitively, and only the first matching site is
            // used.
            XElement site = sites == null ? null : sites.Elements("site").FirstOrDefault(s => string.Equals((string)s.Attribute("name"), siteName, StringComparison.OrdinalIgnoreCase));
            if (site == null)
            {
                log.WarnFormat("IIS site '{0}' not found in '{1}'.", siteName, file);
                return Enumerable.Empty<string>();
            }

            // The site's own logFile directory wins over siteDefaults. An empty directory
            // attribute counts as unset and falls through to the next one.
            string directory = new[] { site.Element("logFile"), sites.Element("siteDefaults") == null ? null : sites.Element("siteDefaults").Element("logFile") }
                .Where(e => e != null)
                .Select(e => (string)e.Attribute("directory"))
                .FirstOrDefault(d => !string.IsNullOrEmpty(d));
            if (directory == null)
            {
                log.WarnFormat("No log folder is set for IIS site '{0}'.", siteName);
                return Enumerable.Empty<string>();
            }

            // Example: directory C:\logs and site id 2 give C:\logs\W3SVC2. A site without an id
            // attribute gives plain W3SVC.
            return new[] { Path.Combine(Environment.ExpandEnvironmentVariables(directory), "W3SVC" + (string)site.Attribute("id")) };
        }
    }
}
