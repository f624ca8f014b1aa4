/*
 * Holds website settings and outcomes: folders, address, port, application name, HTTP and HTTPS
 * choices with certificate details, precompiled, cleanup and backup options, and failure or skip
 * flags.
 */
using ValteMex.ConfigurationWizard.Common.WinAuthentication;
using System.Windows.Forms;
using ValteMex.Logging;
namespace ValteMex.ConfigurationWizard.Common
{
    public interface IWebsiteInfo
    {
        string Folder { get; set; }
        string PrecompiledFolder { get; set; }
        string Address { get; set; }
        int Port { get; set; }
        string ApplicationName { get; set; }
        bool LaunchWebConsole { get; set; }
        string FailureInfo { get; set; }
        bool ConfigurationSkipped_IISNotInstalled { get; set; }
        bool EnableWindowsLogin { get; set; }
        bool SkipHttp { get; set; }
        bool EnableHttps { get; set; }
        /// <summary>
        /// These certificate details go with EnableHttps: a hash, a display name, a resolvable
        /// common name and a client-certificate authentication flag.
        /// </summary>
        string CertificateHash { get; set; }
        string CertificateName { get; set; }
        string CertificateResolvableCN { get; set; }
        bool CertificateClientAuthEnabled { get; set; }
        bool UsedPrecompiled { get; set; }
        bool CleanUpTemp { get; set; }
        bool ConfigurationPassed { get; set; }
        bool SkipPrecompiledWebsite { get; set; }
        bool BackupOldWebsite { get; set; }
    }
}
