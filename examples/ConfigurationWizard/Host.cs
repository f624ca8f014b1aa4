/*
 * Serves as its own host info: Info returns this, so plug-ins reach the same object through both
 * interfaces. Only the database and website parts are backed; services, permissions, high
 * availability and summary return null, and the failure checks read only the database's
 * FailureInfo.
 */
using ValteMex.ConfigurationWizard.Common;

namespace ConfigurationWizard
{
    /// <summary>
    /// The wizard's state that plug-ins read: the application folder, the database settings and the website
    /// folder (Website in the application folder).
    /// </summary>
    public class Host : IOrionConfigHost, IHostInfo
    {
        /// <summary>
        /// Starts with SQL Server authentication and the sa user; Program sets the server and
        /// database names after construction.
        /// </summary>
        private readonly DatabaseInfo database = new DatabaseInfo { User = "sa", UserPassword = "", UseSQLSecurity = true };

        private readonly IWebsiteInfo website = new WebsiteInfo();

        public Host(string applicationPath)
        {
            ApplicationPath = applicationPath;
            // Fixed at construction; for example, C:\App gives C:\App\Website.
            website.Folder = System.IO.Path.Combine(applicationPath, "Website");
        }

        public IHostInfo Info { get { return this; } }
        public OrionConfigPluginList Plugins { get; } = new OrionConfigPluginList();
        public string ApplicationPath { get; }
        public IDatabaseInfo Database { get { return database; } }
        public IServicesInfo Services { get { return null; } }
        public IWebsiteInfo Website { get { return website; } }
        public IPermissionInfo Permissions { get { return null; } }
        public IHighAvailabilityInfo HighAvailability { get { return null; } }
        public ISummaryInfo Summary { get { return null; } }
        /// <summary>
        /// Only the database is marked for reconfiguration by default; the other three flags start
        /// false.
        /// </summary>
        public bool ReconfigureDatabase { get; set; } = true;
        public bool ReconfigureWebsite { get; set; }
        public bool ReconfigureServices { get; set; }
        public bool ReconfigurePermissions { get; set; }
        public bool IsFailureInfoEmpty { get { return string.IsNullOrEmpty(database.FailureInfo); } }
        public bool IsFailureInfoEmptyExcludeNonCriticalPermissions { get { return IsFailureInfoEmpty; } }
        public string GetCriticalPermissionsResultText() { return string.Empty; }
    }
}
