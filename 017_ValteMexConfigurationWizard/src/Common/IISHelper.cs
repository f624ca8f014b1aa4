/*
 * Wraps a single IIS configurator, picked by a factory when the class is first used, and adds
 * helpers that configure, restart, probe and clean up the website. Most members forward straight
 * to that shared field, so they all act through the same IIS implementation. UpdateWebConfigFile
 * runs an updater in a separate AppDomain based in the site's bin folder, then unloads that domain
 * with retries. BuildWebRequestURI, GetResolvedHost and GetWebResponse work together to probe the
 * site over HTTP or HTTPS, and TrySendWebRequest turns the probe into a true or false result.
 * Several helpers log failures or add them to the website's FailureInfo instead of throwing.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security;
using System.ServiceProcess;
using System.Threading;
using System.Xml.Serialization;
using ValteMex.ConfigurationWizard.Common.Interfaces;
using ValteMex.Logging;
using ValteMex.ConfigurationWizard.IIS7;
using ValteMex.Common.Utility;
using ValteMex.ConfigurationWizard.Common.WebHelper;
using ValteMex.Orion.Core.Strings;
using ValteMex.Orion.Web.DAL;


namespace ValteMex.ConfigurationWizard.Common
{
    public static class IISHelper
    {
        private static readonly Log log = new Log();
        /// <summary>
        /// Created once by the factory during type initialization; the wrappers below and the IIS 6
        /// type check in TweakIIS6 all use this one instance.
        /// </summary>
        private static IIISConfigurator iisConfigurator = IISConfiguratorFactory.GetInstance();
        /// <summary>
        /// The path that BuildWebRequestURI puts after the resolved host and the site's port when
        /// it probes the website.
        /// </summary>
        private const string SubURI = "/Orion/Default.aspx";
        
        #region Wrappers for IIISConfigurator methods

        public static bool SiteExists(IWebsiteInfo website, out string message)
        {
            return iisConfigurator.SiteExists(website, out message);
        }

        public static void RestartSite(IWebsiteInfo website, ConfigurationLogDelegate logger)
        {
            iisConfigurator.RestartSite(website, logger);
        }

        public static void StartSite(IWebsiteInfo website)
        {
            iisConfigurator.StartSite(website);
        }

        public static void StopSite(IWebsiteInfo website)
        {
            iisConfigurator.StopSite(website);
        }

        public static string GetSiteStatus(IWebsiteInfo website)
        {
            return iisConfigurator.GetSiteStatus(website);
        }

        public static int FindSite(IWebsiteInfo website, out bool found, out bool bindingOnly)
        {
            return iisConfigurator.FindSite(website, out found, out bindingOnly);
        }

        public static bool IsAnotherSitesInstalled()
        {
            return iisConfigurator.IsAnotherSitesInstalled();
        }

        public static bool IsHttpsBindingUsed(int websiteID)
        {
            return iisConfigurator.IsHttpsBindingUsed(websiteID);
        }

        public static bool IsClientCertificatesAuthRequired()
        {
            // Takes the site ID from the configurator rather than from a website argument, so the
            // check applies to whatever site FindSiteID returns.
            int siteId = iisConfigurator.FindSiteID();

            return iisConfigurator.IsClientCertificatesAuthRequired(siteId);
        }
        
        public static IWebsiteInfo FindSite()
        {
            return iisConfigurator.FindSite();
        }

        private static void StopConflictingWebSites(IWebsiteInfo webSite, ConfigurationLogDelegate logger)
        {
            iisConfigurator.StopConflictingWebSites(webSite, logger);
        }
        
        public static void CreateApplication(IWebsiteInfo website, string appPath, ConfigurationLogDelegate logger)
        {
            iisConfigurator.CreateApplication(website, appPath, logger);
        }

        public static bool ConfigureWebsite(IWebsiteInfo website, out string userName,
            ConfigurationProgressDelegate progress, ConfigurationLogDelegate logger)
        {
            //DE26070: Menu Items fail to load after Login with Windows Credentials
            try
            {
                // The Windows login flag is written to the web settings before IIS is configured;
                // a failure here is only logged, so the IIS step still runs.
                WebSettingsDAL.WindowsAccountLogin = website.EnableWindowsLogin;
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Failed to update web site setting \"WindowsAccountLogin\": {0}", ex);
            }
            
            // A true result means the configurator asks for a restart; the site is stopped here
            // and the same flag goes back to the caller.
            bool restartWebSite = iisConfigurator.ConfigureWebsite(website, out userName, progress, logger);
            if (restartWebSite)
            {
                StopSite(website);
            }
            
            return restartWebSite;
        }

        #endregion

        #region Public service methods

        public static void UpdateWebConfigFile(IOrionConfigHost host)
        {
            // Every path is built from the site folder: web.config is the target, bin becomes the
            // base of the new domain, and the updater's config file sits under the application
            // path.
            string target = Path.Combine(host.Info.Website.Folder, "web.config");
            log.DebugFormat("Updating website configuration stored in \"{0}\".", target);

            string binFolder = Path.Combine(host.Info.Website.Folder, "bin");
            string orionFolder = Path.Combine(host.Info.Website.Folder, "Orion");
            string updaterConfigFile = string.Format(Path.Combine(host.Info.ApplicationPath, "WebConfigUpdater.config"));

            AppDomain appDomain = AppDomain.CurrentDomain;

            AppDomainSetup appDomainSetup = appDomain.SetupInformation;
            // Shadow copying lets the new domain load assemblies from bin without locking the
            // files in that folder; loader optimization and the cache path come from the current
            // domain.
            var newDomainSetup = new AppDomainSetup
            {
                ShadowCopyFiles = "true",
                ApplicationBase = binFolder,
                LoaderOptimization = appDomainSetup.LoaderOptimization,
                CachePath = appDomainSetup.CachePath
            };

            PermissionSet permissionSet = new PermissionSet(System.Security.Permissions.PermissionState.Unrestricted);
            // Asserts full trust for this frame before the domain is created; the new domain gets
            // the same unrestricted set.
            permissionSet.Assert();

            // Holds an updater failure so that it can be rethrown with its original stack, but
            // only after the domain has been unloaded.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo exDispatchInfo = null;

            AppDomain domain = AppDomain.CreateDomain("UpdateWebConfig", appDomain.Evidence, newDomainSetup, permissionSet);

            try
            {
                object[] args = new object[]
                {
                    orionFolder,
                    host.Info.Website.ApplicationName,
                    updaterConfigFile
                };
                // The returned handle is thrown away, so everything the updater does happens while
                // it is constructed; args must match its constructor in order: web folder,
                // application name, updater config file.
                domain.CreateInstance("OrionWeb", "ValteMex.Orion.Web.WebConfigUpdater", false, System.Reflection.BindingFlags.Default, null, args, null, null);
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                // ResetAbort cancels the abort so the thread lives on and the unload loop still
                // runs; this failure is logged but never rethrown.
                System.Threading.Thread.ResetAbort();
                log.WarnFormat("Cannot Invoke WebConfigUpdater in {0}. {1}", domain, ex);
            }
            catch (Exception ex)
            {
                // Postpone +"Throw" to after finishing unloading the AppDomain
                exDispatchInfo = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
                log.WarnFormat("Cannot Invoke WebConfigUpdater in {0}. {1}", domain, ex);
            }

            // need to give IIS a moment to actually shut down which it finicky about and has race conditions
            // if you unload appdomain too soon. As such there is timeout retry loop, that has a backoff.
            for (int i = 0; i < 3; ++i)
            {
                // Each attempt first forces a collection and waits for finalizers, so that
                // leftover references and finalizers are dealt with before the unload.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                try
                {
                    // At most three attempts. A CannotUnloadAppDomainException waits five seconds
                    // and tries again, while success or any other exception reaches the break and
                    // ends the loop. If the third attempt also fails, the method goes on and the
                    // domain stays loaded.
                    AppDomain.Unload(domain);
                }
                catch (CannotUnloadAppDomainException ex)
                {
                    log.WarnFormat("Cannot Unload {0}. {1}", domain, ex.Message);
                    if (i < 3)
                    {
                        System.Threading.Thread.Sleep(5000); // sleep 5 seconds to allow domain to finish unloading
                    }
                    continue;
                }
                catch (Exception ex)
                {
                    log.WarnFormat("Cannot Unload {0}. {1}", domain, ex);
                }

                break;
            }

            // Rethrows the captured updater exception only now, after the unload, and keeps its
            // original stack trace.
            if (exDispatchInfo != null)
                exDispatchInfo.Throw();

            log.Debug("Website configuration file update complete.");
        }
        
        public static bool CleanUpASPTempFolders(IWebsiteInfo website)
        {
            // Starts true and turns false on any failed delete or other error; a single failed
            // delete does not stop the rest.
            bool result = true;
            try
            {
                string path = TemporaryASPNETFiles();
                log.DebugFormat("ASP temp folder will be cleaned up: {0}", path);

                try
                {
                    // stop IIS to remove potential locks on cleaned-up files/directories
                    iisConfigurator.StopSite(website);
                }
                catch (Exception ex)
                {
                    log.Error("Failed to stop web site. Still trying to cleanp ASP temp folders, but some files might be locked.", ex);
                }

                DirectoryInfo tempFolder = new DirectoryInfo(path);
                // Only the contents of the temp folder are removed and the folder itself is kept;
                // files are deleted first, then each subfolder with everything inside it.
                foreach (FileInfo file in tempFolder.GetFiles())
                {
                    try
                    {
                        file.Delete();
                    }
                    catch (Exception ex)
                    {
                        result = false;
                        log.Error(string.Format("Cannot delete file {0}...", file.FullName), ex);
                    }
                }

                foreach (DirectoryInfo dir in tempFolder.GetDirectories())
                {
                    try
                    {
                        dir.Delete(true);
                    }
                    catch (Exception ex)
                    {
                        result = false;
                        log.Error(string.Format("Cannot delete folder {0}...", dir.FullName), ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when the path lookup or the listing fails, for example when GetFiles
                // throws on a folder that does not exist.
                result = false;
                log.Error("Error occurred while cleaning ASP temp folder!", ex);
            }

            return result;
        }

        /// <summary>
        /// Gets the resolvable host name of the website
        /// </summary>
        /// <param name="website"></param>
        /// <returns>the resolved host name of the web site</returns>
        public static string GetResolvedHost(IWebsiteInfo website)
        {
            // With HTTPS, the certificate's resolvable CN is used first when it is set and differs
            // from the local machine name. Otherwise the code falls back to loopback for the
            // all-unassigned marker, then to the literal IP, then to the machine name.
            if (website.EnableHttps)
            {
                if (!string.IsNullOrEmpty(website.CertificateResolvableCN) &&
                    website.CertificateResolvableCN != Dns.GetHostName())
                {
                    return website.CertificateResolvableCN;
                }

                //for "unassigned IP" use Loopback
                if (website.Address.Equals(Settings.AllUnassignedText, StringComparison.InvariantCultureIgnoreCase))
                {
                    return IPAddress.Loopback.ToString();
                }

                // if the address parses as an IP address
                // it is safe to use it directly for web request
                IPAddress ipAddress;
                if (IPAddress.TryParse(website.Address, out ipAddress))
                {
                    return website.Address;
                }

                // not a real address, so just try to use the host name
                return Dns.GetHostName();
            }

            // Plain HTTP uses the bound address as it is, with loopback as the fallback.
            return GetResolvedHostAddress(website.Address);
        }

        public static string GetResolvedHostAddress(string address)
        {
            // Null, empty, or the all-unassigned marker (compared ignoring case) gives the
            // loopback address; any other value comes back unchanged, even if it is a host name.
            return (!string.IsNullOrEmpty(address) && !address.Equals(Settings.AllUnassignedText, StringComparison.InvariantCultureIgnoreCase))
                       ? address
                       : IPAddress.Loopback.ToString();
        }

        public static Uri BuildWebRequestURI(IWebsiteInfo website)
        {
            // Returns null for a null website instead of throwing.
            if (website == null) return null;
            var scheme = website.EnableHttps ? "https" : "http";
            var host = GetResolvedHost(website);
            // For example, an HTTPS site with a different CN set produces scheme https, the CN as
            // host, the site's own port and SubURI as the path.
            return new UriBuilder
            {
                Scheme = scheme,
                Host = host,
                Port = website.Port,
                Path = SubURI
            }.Uri;
        }

        /// <summary>
        /// The timeout is in milliseconds: the default is 280 seconds, and TrySendWebRequest passes
        /// 20 seconds. Redirects are followed, the caller must dispose the response, and
        /// GetResponse throws WebException for error statuses.
        /// </summary>
        public static HttpWebResponse GetWebResponse(Uri resourceUri, bool igroreCertsErrors, int timeout = 280000)
        {
            var request = (HttpWebRequest)WebRequest.Create(resourceUri);
            request.Timeout = timeout;
            request.AllowAutoRedirect = true;
            // When set, this request accepts every server certificate; the callback is attached to
            // this request only.
            if (igroreCertsErrors)
            {
                // because we keep the http://{HostName}/Orion/Default.aspx address
                // the IIS will redirect to the https://{HostName}.{DomainName}/...
                request.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => true;
            }
            return (HttpWebResponse)request.GetResponse();
        }

        public static bool IsResponseSuccess(HttpWebResponse response)
        {
            var statusCode = response.StatusCode;
            // Counts 200 and the range 301 to 302 as success (Moved is 301, Redirect is 302), so
            // 300 and anything from 303 up are failures.
            return statusCode == HttpStatusCode.OK || (statusCode >= HttpStatusCode.Moved && statusCode <= HttpStatusCode.Redirect);
        }

        public static bool TrySendWebRequest(IWebsiteInfo website, ConfigurationLogDelegate logger, int timeout = 20000)
        {
            var url = BuildWebRequestURI(website);
            log.InfoFormat("Building webrequest to {0}", url);
            // Logs the URL, then SendWebRequestInternal builds it again. Any exception, such as a
            // timeout or an error status, returns false. A status that does not throw but fails
            // IsResponseSuccess still returns true, with the reason added to FailureInfo.
            logger(string.Format(Resources.CWLIBCODE_TM0_111, url), LogType.Information);
            try
            {
                SendWebRequestInternal(website, logger, timeout);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Web Request for /Orion/Login.aspx failed - {0}", ex);
                return false;
            }

            return true;
        }

        private static void SendWebRequestInternal(IWebsiteInfo website, ConfigurationLogDelegate logger, int timeout = 20000)
        {
            var url = BuildWebRequestURI(website);
            // Certificate errors are ignored exactly when the site uses HTTPS, which matches the
            // redirect case described in GetWebResponse.
            using (var response = GetWebResponse(url, website.EnableHttps, timeout))
            {
                if (IsResponseSuccess(response))
                {
                    log.Info("Website started successfully");
                    logger(Resources.CWLIBCODE_TM0_113, LogType.Information);
                    return;
                }
                
                log.ErrorFormat("Failure starting website properly. Status code - {0}", response.StatusCode);
                // Records the failing status code on the website rather than throwing, so the
                // caller still gets true.
                website.FailureInfo += FormatHelper.FormatMessage(string.Format(Resources.CWLIBCODE_TM0_99, response.StatusCode));
            }
        }

        public static void RestartAspNetApplication(IOrionConfigHost host)
        {
            try
            {
                string file = Path.Combine(host.Info.Website.Folder, "web.config");
                log.DebugFormat("Restarting ASP.Net Application by updating \"{0}\".", file);
                if (File.Exists(file))
                {
                    string data = File.ReadAllText(file);
                    // Writing web.config back with its own content changes the file, and ASP.NET
                    // restarts the application when web.config changes; if the file is missing,
                    // nothing happens.
                    File.WriteAllText(file, data);
                }
            }
            catch (Exception e)
            {
                log.Error("Unable to restart ASP.Net application.", e);
                // The failure is added to the site's FailureInfo and not rethrown.
                host.Info.Website.FailureInfo += FormatHelper.FormatMessage(Resources.CWLIBCODE_TM0_101 + " " + e.Message);
            }
        }

        #region IIS helper methods

        public static bool IsIISInstalledAndRunning()
        {
            return IsIISInstalled() && IsIISRunning();
        }

        public static bool IsIISInstalled()
        {
            return iisConfigurator.IsIISInstalled();
        }
        
        /// <summary>
        /// Determines whether IIS is running on machine.
        /// </summary>
        /// <returns></returns>
        public static bool IsIISRunning()
        {
            // W3SVC is the IIS web publishing service; a missing service or an unknown status
            // counts as not running.
            if (ServiceHelper.IsServiceInstalled("W3SVC"))
            {
                ServiceControllerStatus? serviceStatus = ServiceHelper.GetServiceStatus("W3SVC");
                return serviceStatus.HasValue && serviceStatus.Value == ServiceControllerStatus.Running;
            }
            else
            {
                return false;
            }
        }

        public static bool TryStartIISService()
        {
            string error;
            // The error text is thrown away; only success or failure is reported.
            return ServiceHelper.StartService("W3SVC", out error);
        }
        
        public static string GetAnonymousUserName()
        {
            // Like IsClientCertificatesAuthRequired, this gets the site ID from the configurator
            // first.
            int siteId = iisConfigurator.FindSiteID();

            return iisConfigurator.GetAnonymousUserName(siteId);
        }

        public static string GetAppPoolUserName()
        {
            return iisConfigurator.GetAppPoolUserName();
        }

        /// <summary>
        /// Returns the ASP.NET Temporary Files Location folder
        /// </summary>
        /// <returns></returns>
        public static string TemporaryASPNETFiles()
        {
            return iisConfigurator.GetTemporaryASPNETFiles();
        }

        /// <summary>
        /// This method removes deprecated key "Disable IIS 6 web applications compatibility implemented in IIS 7.0"
        /// now it is not necessary to set this key
        /// see FB#218943 comment #3
        /// </summary>
        public static void TweakIIS6()
        {
            // Runs only when the IIS 6 configurator was chosen and IIS is installed; in any other
            // case it does nothing.
            if (iisConfigurator is IIS6Configurator && iisConfigurator.IsIISInstalled())
            {
                string aspRegKey = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\ASP";
                RegistryHelperEx.DeleteKeyOrValue(aspRegKey, string.Empty);
            }
        }
        
        #endregion
        #endregion
    }
}
