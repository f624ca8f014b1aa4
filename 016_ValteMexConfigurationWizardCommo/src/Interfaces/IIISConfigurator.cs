/*
 * Contract for managing the wizard's IIS site: finding, starting, stopping, restarting and
 * configuring it, reading bindings, authentication and user names, and checking for IIS and other
 * sites.
 */
namespace ValteMex.ConfigurationWizard.Common.Interfaces
{
    public interface IIISConfigurator
    {
        bool SiteExists(IWebsiteInfo website, out string message);
        void RestartSite(IWebsiteInfo website, ConfigurationLogDelegate log);
        /// <summary>
        /// Returns a site id and, through out flags, whether the site was found and whether only a
        /// binding matched; the parameterless overloads return the found site's info or id.
        /// </summary>
        int FindSite(IWebsiteInfo website, out bool found, out bool bindingOnly);
        IWebsiteInfo FindSite();
        int FindSiteID();
        void StopConflictingWebSites(IWebsiteInfo webSite, ConfigurationLogDelegate log);
        bool ConfigureWebsite(IWebsiteInfo website, out string userName, ConfigurationProgressDelegate progress, ConfigurationLogDelegate log);
        string GetAnonymousUserName(int websiteID);
        bool IsHttpsBindingUsed(int websiteID);
        bool IsClientCertificatesAuthRequired(int websiteID);
        string GetAppPoolUserName();
        void StartSite(IWebsiteInfo website);
        void StopSite(IWebsiteInfo website);
        string GetSiteStatus(IWebsiteInfo website);
        bool IsIISInstalled();
        string GetTemporaryASPNETFiles();
        void CreateApplication(IWebsiteInfo website, string appPath, ConfigurationLogDelegate logger);
        bool IsAnotherSitesInstalled();
    }
}
