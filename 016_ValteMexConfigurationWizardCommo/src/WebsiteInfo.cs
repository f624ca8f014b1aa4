/*
 * Carries the web console settings collected by the configuration wizard as a mutable data object
 * behind IWebsiteInfo. Most members are explicit interface implementations, reachable only through
 * an IWebsiteInfo reference. ConfigurationPassed and CertificateClientAuthEnabled are public on
 * the class. Each property reads or writes its backing field with no validation, so the field
 * initializers below are the values a fresh instance reports.
 */
using System;

namespace ValteMex.ConfigurationWizard.Common
{
    public class WebsiteInfo : IWebsiteInfo
    {
        /// <summary>
        /// Default install folder when the caller sets none.
        /// </summary>
        string _folder = @"C:\Inetpub";
        /// <summary>
        /// Null, not empty, until set; readers of PrecompiledFolder must allow for null.
        /// </summary>
        string _precompiledFolder = null;
        bool _skipPrecompiledWebsite = false;
        bool _backupOldWebsite = false;
        /// <summary>
        /// Null by default, exposed through the Address property.
        /// </summary>
        string _ipAddress = null;
        /// <summary>
        /// Fixed at 80 here, independent of Settings.DefaultWebsitePort.
        /// </summary>
        int _port = 80;
        string _applicationName = "ValteMex NetPerfMon";
        /// <summary>
        /// Starts empty rather than null, so readers can test its length without a null check.
        /// </summary>
        string _failureInfo = String.Empty;
        bool _launchWebConsole = false;
        /// <summary>
        /// Backs ConfigurationSkipped_IISNotInstalled.
        /// </summary>
        bool _skipped = false;
        /// <summary>
        /// Unlike the other flags, this one starts true.
        /// </summary>
        bool _skipHttp = true;
        bool _enableWindowsLogin = false;
        bool _enableHttps = false;
        /// <summary>
        /// The certificate fields start empty rather than null.
        /// </summary>
        string _certHash = String.Empty;
        string _certName = String.Empty;
        /// <summary>
        /// Backs CleanUpTemp.
        /// </summary>
        bool _cleanASP = false;
        string _certResolvableCN = string.Empty;

        #region IWebsiteInfo Members

        /// <summary>
        /// Explicit implementation: setting it through a WebsiteInfo-typed variable does not
        /// compile, so cast to IWebsiteInfo first.
        /// </summary>
        string IWebsiteInfo.FailureInfo
        {
            get
            {
                return _failureInfo;
            }
            set
            {
                _failureInfo = value;
            }
        }

        bool IWebsiteInfo.ConfigurationSkipped_IISNotInstalled
        {
            get
            {
                return _skipped;
            }
            set
            {
                _skipped = value;
            }
        }

        bool IWebsiteInfo.LaunchWebConsole
        {
            get
            {
                return _launchWebConsole;
            }
            set
            {
                _launchWebConsole = value;
            }
        }

        string IWebsiteInfo.Folder
        {
            get
            {
                return _folder;
            }
            set
            {
                _folder = value;
            }
        }

        string IWebsiteInfo.PrecompiledFolder
        {
            get
            {
                return _precompiledFolder;
            }
            set
            {
                _precompiledFolder = value;
            }
        }

        string IWebsiteInfo.CertificateHash
        {
            get
            {
                return _certHash;
            }
            set
            {
                _certHash = value;
            }
        }

        string IWebsiteInfo.CertificateName
        {
            get
            {
                return _certName;
            }
            set
            {
                _certName = value;
            }
        }

        string IWebsiteInfo.CertificateResolvableCN
        {
            get
            {
                return _certResolvableCN;
            }
            set
            {
                _certResolvableCN = value;
            }
        }

        bool IWebsiteInfo.SkipPrecompiledWebsite
        {
            get
            {
                return _skipPrecompiledWebsite;
            }
            set
            {
                _skipPrecompiledWebsite = value;
            }
        }

        bool IWebsiteInfo.BackupOldWebsite
        {
            get
            {
                return _backupOldWebsite;
            }
            set
            {
                _backupOldWebsite = value;
            }
        }

        string IWebsiteInfo.Address
        {
            get
            {
                return _ipAddress;
            }
            set
            {
                _ipAddress = value;
            }
        }

        int IWebsiteInfo.Port
        {
            get
            {
                return _port;
            }
            set
            {
                _port = value;
            }
        }

        string IWebsiteInfo.ApplicationName
        {
            get
            {
                return _applicationName;
            }
            set
            {
                _applicationName = value;
            }
        }


        bool IWebsiteInfo.EnableWindowsLogin
        {
            get
            {
                return _enableWindowsLogin;
            }
            set
            {
                _enableWindowsLogin = value;
            }
        }

        bool IWebsiteInfo.SkipHttp
        {
            get
            {
                return _skipHttp;
            }
            set
            {
                _skipHttp = value;
            }
        }

        bool IWebsiteInfo.EnableHttps
        {
            get
            {
                return _enableHttps;
            }
            set
            {
                _enableHttps = value;
            }
        }

        /// <summary>
        /// Auto-implemented with a hidden backing field, defaulting to false like the other flags.
        /// </summary>
        bool IWebsiteInfo.UsedPrecompiled
        {
            get;
            set;
        }

        bool IWebsiteInfo.CleanUpTemp
        {
            get
            {
                return _cleanASP;
            }
            set
            {
                _cleanASP = value;
            }
        }

        #endregion

        /// <summary>
        /// Not an explicit IWebsiteInfo member, so it is read and set on the class itself; defaults
        /// to false.
        /// </summary>
        public bool ConfigurationPassed
        {
            get; set;
        }

        #region IWebsiteInfo Members

        /// <summary>
        /// Declared public rather than explicit, so it is usable through the class as well as
        /// through any interface that declares it; defaults to false.
        /// </summary>
        public bool CertificateClientAuthEnabled
        {
            get;
            set;
        }

        #endregion
    }
}
