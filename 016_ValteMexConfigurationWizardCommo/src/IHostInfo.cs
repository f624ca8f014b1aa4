/*
 * Gathers a run's state: info objects per area, reconfigure flags, the application path, and
 * failure checks including a critical-permissions result text.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public interface IHostInfo
    {
        IDatabaseInfo Database { get; }
        IServicesInfo Services { get; }
        IWebsiteInfo Website { get; }
        IPermissionInfo Permissions { get; }
        IHighAvailabilityInfo HighAvailability { get; }
        ISummaryInfo Summary { get; }

        /// <summary>
        /// There are four settable flags, for database, website, services and permissions; high
        /// availability and summary have none.
        /// </summary>
        bool ReconfigureDatabase { get; set; }
        bool ReconfigureWebsite { get; set; }
        bool ReconfigureServices { get; set; }
        bool ReconfigurePermissions { get; set; }

        string ApplicationPath { get; }

        bool IsFailureInfoEmpty { get; }
        bool IsFailureInfoEmptyExcludeNonCriticalPermissions { get; } //exclude non critical permissions which are skipped

        string GetCriticalPermissionsResultText();
    }
}
