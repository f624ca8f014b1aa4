/*
 * Rewrites website data after a module's pages and resources have moved. Callers register moved
 * URLs and moved resources per module into a static list shared by all instances.
 * ApplyRegisteredConfigurationChanges then walks those registrations in order. For each one it
 * rewrites matching MenuItems links, repoints and optionally upconverts Resources rows, hands
 * MigrateUrl to the report scheduler migration, and rewrites the module config's urlRedirects
 * section. MigrateUrl holds the shared URL rule: substring path replacement, then remapping the
 * Resource parameter of Resource.aspx links.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
	public class WebsiteMovedElementConfigurator
	{
		private static readonly Log log = new Log();
		/// <summary>
		/// Static, so registrations made through any instance accumulate here and are applied by
		/// any instance.
		/// </summary>
		private static readonly List<ConfigurationSettings> _configChanges = new List<ConfigurationSettings>();

	    private class ConfigurationSettings
	    {
	        public string ModuleName { get; set; }
	        /// <summary>
	        /// Enumerated many times, by MigrateUrl for every URL and by UpdateModuleConfigFile, so
	        /// it must yield the same items on each enumeration.
	        /// </summary>
	        public IEnumerable<MovedWebElement> MovedUrls { get; set; }
            public IEnumerable<MovedWebElement> MovedResources { get; set; }
	    }

		public void RegisterChanges(string moduleName, IEnumerable<MovedWebElement> movedUrls, IEnumerable<MovedWebElement> movedResources)
		{
		    _configChanges.Add(new ConfigurationSettings
		        {
		            ModuleName = moduleName,
		            MovedUrls = movedUrls,
		            MovedResources = movedResources,
		        });
		}

	    /// <summary>
	    /// Any exception outside the XmlException handler in UpdateModuleConfigFile stops
	    /// processing of the remaining registrations.
	    /// </summary>
	    public void ApplyRegisteredConfigurationChanges(string applicationPath, string websiteRootPath)
	    {
	        foreach (var c in _configChanges)
	        {
	            // The lambda below captures this per-iteration copy, so URL migration uses the
	            // current module's settings.
	            var settings = c;
	            log.DebugFormat("Applying website changes for {0}", c.ModuleName);
	            UpdateMenuItemsTable(c);
	            UpdateResourcesTable(c, applicationPath, websiteRootPath);

	            ReportSchedulerMigration.MigrateOldReportSchedulerTasks(applicationPath, url => MigrateUrl(settings, url));

	            UpdateModuleConfigFile(c, websiteRootPath);

	        }
	    }

        private static void UpdateMenuItemsTable(ConfigurationSettings settings)
        {
            log.DebugFormat("Updating menu items table.");
            // All links are read into memory and the reader is disposed before any UPDATE runs.
            // Only rows whose link actually changes are written back.
            foreach (var pair in GetAllMenuLinks())
            {
                var oldUrl = pair.Value;
                var newUrl = MigrateUrl(settings, oldUrl);
                if (newUrl != oldUrl)
                {
                    log.DebugFormat("Updating menu item {0}  ({1})", oldUrl, pair.Key);
                    UpdateMenuItem(pair.Key, newUrl);
                }
            }
        }

        private static string MigrateUrl(ConfigurationSettings settings, string originalUrl)
        {
            foreach (var element in settings.MovedUrls)
            {
                var indexOfOld = originalUrl.IndexOf(element.OldPath, StringComparison.InvariantCultureIgnoreCase);
                var indexOfNew = originalUrl.IndexOf(element.NewPath, StringComparison.InvariantCultureIgnoreCase);
                // Only the first occurrence is replaced. Elements apply in sequence, so a later
                // element sees earlier rewrites. Example: "/Orion/Old/Page.aspx" with OldPath
                // "/Orion/Old/" and NewPath "/Orion/New/" becomes "/Orion/New/Page.aspx". The
                // guard skips URLs that already contain the new path, even when the new path
                // contains the old one.
                if (indexOfOld != -1 && indexOfNew == -1) // don't move url's that have already been moved.
                {
                    originalUrl = originalUrl.Remove(indexOfOld, element.OldPath.Length).Insert(indexOfOld, element.NewPath);
                }
            }

            originalUrl = MigrateResourceInQueryString(settings, originalUrl);

            return originalUrl;
        }

        private static string MigrateResourceInQueryString(ConfigurationSettings settings, string url)
	    {
            // Only links containing /Orion/Resource.aspx that also have a query string are
            // considered; every other URL is returned as given.
            if (url.IndexOf("/Orion/Resource.aspx", StringComparison.InvariantCultureIgnoreCase) == -1)
            {
                return url; // not our url
            }

            var startOfQueryString = url.IndexOf("?");
            if (startOfQueryString == -1)
            {
                return url; // no query string
            }

            // ParseQueryString decodes the values, and ToQueryString re-encodes every key and
            // value. A migrated URL therefore has its whole query string rebuilt, not only the
            // Resource value.
            var query = HttpUtility.ParseQueryString(url.Substring(startOfQueryString + 1));

            var resource = query["Resource"];
            if (resource == null)
            {
                log.DebugFormat("Resource.aspx url doesn't have a Resource item in the query string: {0}", url);
                return url;
            }

	        foreach (var movedResource in settings.MovedResources)
	        {
	            // Exact whole-value match ignoring case; the first matching moved resource wins.
	            if (string.Equals(resource, movedResource.OldPath, StringComparison.OrdinalIgnoreCase))
	            {
	                query["Resource"] = movedResource.NewPath;
	                var migratedUrl = url.Substring(0, startOfQueryString) + ToQueryString(query);
                    log.DebugFormat("Changed Resource.aspx link from {0} to {1}", url, migratedUrl);
	                return migratedUrl;
	            }
	        }
            

            return url;
	    }

	    private static string ToQueryString(NameValueCollection nvc)
	    {
	        var array = Array.ConvertAll(nvc.AllKeys, key => string.Format("{0}={1}", 
                HttpUtility.UrlEncode(key), HttpUtility.UrlEncode(nvc[key])));

	        // Produces "?k1=v1&k2=v2". The leading "?" replaces the one cut off in
	        // MigrateResourceInQueryString.
	        return "?" + string.Join("&", array);
	    }

	    private static Dictionary<int, string> GetAllMenuLinks()
	    {
	        OrionConfiguration.ClearConnectionString();

            var result = new Dictionary<int, string>();

            using (var cmd = SqlHelper.GetTextCommand("SELECT MenuItemID, Link FROM MenuItems"))
            using (var reader = SqlHelper.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    // Links are trimmed, so MigrateUrl compares and writes back trimmed text. A
                    // repeated MenuItemID would make Add throw.
                    result.Add(reader.GetInt32("MenuItemID"), reader.GetString("Link").Trim());
                }
            }

	        return result;
	    }

        private static void UpdateMenuItem(int menuItemId, string link)
        {
            using (var cmd = SqlHelper.GetTextCommand("UPDATE MenuItems SET Link = @Link WHERE MenuItemID=@MenuItemID"))
            {
                cmd.Parameters.Add("@Link", SqlDbType.Text).Value = link;
                cmd.Parameters.Add("@MenuItemID", SqlDbType.Int).Value = menuItemId;
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

		private static void UpdateResourcesTable(ConfigurationSettings settings, string applicationPath, string websiteRootPath)
		{
            log.DebugFormat("Updating Resource table.");
            foreach (var pair in GetAllResources())
            {
                var resourceInDatabase = pair.Value;
                // Unlike menu links, a resource path must equal OldPath in full (ignoring case).
                // The row is updated before the upconverter runs, and the upconverter receives the
                // resource ID plus the caller's two paths.
                var resource = settings.MovedResources.FirstOrDefault(x => x.OldPath.Equals(resourceInDatabase, StringComparison.OrdinalIgnoreCase));
                if (resource != null)
                {
					log.DebugFormat(@"Changing resource {0}'s path from {1} to {2}", pair.Key, resourceInDatabase, resource.NewPath);
                    UpdateResourceFile(pair.Key, resource.NewPath);
					if (resource.Upconverter != null)
					{
						log.DebugFormat(@"Upconverting resource {0}'s configuration settings", pair.Key, resourceInDatabase, resource.NewPath);
						resource.Upconverter(pair.Key, applicationPath, websiteRootPath);
					}
                }
            }
		}

        private static Dictionary<int, string> GetAllResources()
        {
            var result = new Dictionary<int, string>();

            using (var cmd = SqlHelper.GetTextCommand("SELECT ResourceID, ResourceFile FROM Resources"))
            using (var reader = SqlHelper.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    result.Add(reader.GetInt32("ResourceID"), reader.GetString("ResourceFile").Trim());
                }
            }

            return result;
        }

        private static void UpdateResourceFile(int resourceId, string resourceFile)
        {
            using (var cmd = SqlHelper.GetTextCommand("UPDATE Resources SET ResourceFile = @ResourceFile WHERE ResourceID=@ResourceID"))
            {
                cmd.Parameters.Add("@ResourceFile", SqlDbType.Text).Value = resourceFile;
                cmd.Parameters.Add("@ResourceID", SqlDbType.Int).Value = resourceId;
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        private static void UpdateModuleConfigFile(ConfigurationSettings settings, string websiteRootPath)
        {
            log.DebugFormat("Updating module.config for module {0}", settings.ModuleName);

	        // With no moved URLs the file is left untouched, so any existing redirects remain.
	        if (!settings.MovedUrls.Any())
	        {
                log.DebugFormat("No moved urls.  Nothing to do.");
	            return;
	        }

            // Resolves to <websiteRoot>/Orion/<ModuleName>/<ModuleName>.config.
            var configFile = Path.Combine(websiteRootPath, "Orion");
            configFile = Path.Combine(configFile, settings.ModuleName);
            configFile = Path.Combine(configFile, settings.ModuleName + ".config");

            log.DebugFormat("Module Config file located at {0}", configFile);

            if (!File.Exists(configFile))
            {
                log.WarnFormat("Module config file doesn't exist at {0}.  Skipping config file update.", configFile);
                return;
            }

            // naive logging - if something bad happens - log it but ignore it
	        try
	        {
                var xDocument = XDocument.Load(configFile);
                if (xDocument.Root == null)
                {
                    log.WarnFormat("Unable to update {0}.  There was no root for the xml file.", configFile);
                    return;
                }

                var urlRedirects = xDocument.Root.Elements("urlRedirects").FirstOrDefault();
                if (urlRedirects == null)
                {
                    Console.WriteLine("UrlRedirects node did not exist.  Adding it.");
                    urlRedirects = new XElement("urlRedirects");
                    xDocument.Root.Add(urlRedirects);
                }
                // Clears the children and attributes of the first urlRedirects element, so the
                // section ends up holding exactly this module's moved URLs.
                urlRedirects.RemoveAll();

                foreach (var element in settings.MovedUrls)
                {
                    var xElement = new XElement("urlRedirect",
                                                new XAttribute("originalUrl", element.OldPath),
                                                new XAttribute("redirectUrl", element.NewPath));
                    urlRedirects.Add(xElement);
                }

                xDocument.Save(configFile);
            }
	        catch (XmlException ex)
	        {
                // Only XML parse errors are swallowed here. I/O exceptions from Load or Save
                // propagate to ApplyRegisteredConfigurationChanges.
                log.Warn("Unable to update module config file: " + configFile, ex);
	        }
        }
	}
}
