// Stands in for the IIS 7 configurator of the wizard's IIS7 assembly (IIS administration): there is no IIS here, so
// no site is found, IIS counts as not installed and any change to a site fails.
using System;
using System.IO;
using ValteMex.ConfigurationWizard.Common;
using ValteMex.ConfigurationWizard.Common.Interfaces;

namespace ValteMex.ConfigurationWizard.IIS7
{
    public class IIS7Configurator : IIISConfigurator
    {
        private const string NotInstalled = "IIS is not installed.";

        public bool SiteExists(IWebsiteInfo website, out string message)
        {
            message = NotInstalled;
            return false;
        }

        public void RestartSite(IWebsiteInfo website, ConfigurationLogDelegate log)
        {
            throw new InvalidOperationException(NotInstalled);
        }

        public int FindSite(IWebsiteInfo website, out bool found, out bool bindingOnly)
        {
            found = false;
            bindingOnly = false;
            return 0;
        }

        public IWebsiteInfo FindSite()
        {
            return null;
        }

        public int FindSiteID()
        {
            return 0;
        }

        public void StopConflictingWebSites(IWebsiteInfo webSite, ConfigurationLogDelegate log)
        {
        }

        public bool ConfigureWebsite(IWebsiteInfo website, out string userName, ConfigurationProgressDelegate progress, ConfigurationLogDelegate log)
        {
            throw new InvalidOperationException(NotInstalled);
        }

        public string GetAnonymousUserName(int websiteID)
        {
            return null;
        }

        public bool IsHttpsBindingUsed(int websiteID)
        {
            return false;
        }

        public bool IsClientCertificatesAuthRequired(int websiteID)
        {
            return false;
        }

        public string GetAppPoolUserName()
        {
            return null;
        }

        public void StartSite(IWebsiteInfo website)
        {
            throw new InvalidOperationException(NotInstalled);
        }

        public void StopSite(IWebsiteInfo website)
        {
            throw new InvalidOperationException(NotInstalled);
        }

        public string GetSiteStatus(IWebsiteInfo website)
        {
            return NotInstalled;
        }

        public bool IsIISInstalled()
        {
            return false;
        }

        public string GetTemporaryASPNETFiles()
        {
            return Path.Combine(Path.GetTempPath(), "Temporary ASP.NET Files");
        }

        public void CreateApplication(IWebsiteInfo website, string appPath, ConfigurationLogDelegate logger)
        {
            throw new InvalidOperationException(NotInstalled);
        }

        public bool IsAnotherSitesInstalled()
        {
            return false;
        }
    }
}
