/*
 * Decides whether VIM is enabled by combining a "Vim" feature flag, the module license check and a
 * master-validity flag, and caches that decision in static state. It also tracks which registered
 * module extensions have no supporting active module. UpdateLicenseStatus recomputes the enabled
 * flag and then calls ReevaluateLicensedExtensions, which asks SWIS for installed, non-expired
 * modules and replaces the ignored list; it reports whether either result changed. IsIgnored and
 * GetUnlicensedModulesExtension read that list, building it on first use if no update has run yet.
 * Separate methods build a master/slave license description and compare a received one against the
 * local license.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.Interfaces;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Models;
using Microsoft.Win32;
using ValteMex.VIM.Common;
using System.Data;

namespace ValteMex.VIM.Common
{
    public static class VimLicenseManager
    {
        private static readonly Log _log = new Log();
        // lock free thread safe singleton
        private static readonly Lazy<ILicenseManagerGen3> _licenseManagerInstance = new Lazy<ILicenseManagerGen3>(ValteMex.Licensing.Framework.LicenseManager.GetInstance);
        private static readonly List<ModuleExtension> _moduleExtensions = new List<ModuleExtension>();
        /// <summary>
        /// Null means "not evaluated yet"; IsIgnored uses that to trigger the first evaluation,
        /// after which the field is never null again.
        /// </summary>
        private static List<ModuleExtension> _ignoredModuleExtensions = null;

        /// <summary>
        /// Starts true, so the first evaluation that computes false logs "VIM became unlicensed"
        /// and counts as a state change.
        /// </summary>
        private static bool _isVimEnabled = true;
        /// <summary>
        /// Guards both extension lists; methods below take it again while already holding it, which
        /// works because Monitor locks are re-entrant for the same thread.
        /// </summary>
        private static readonly object _lockObject = new object();

        private class ModuleExtension
        {
            public ModuleExtension(string moduleName, IEnumerable<string> supportedModules)
            {
                ModuleName = moduleName;
                SupportedModules = supportedModules;
            }

            public string ModuleName { get; private set; }

            private IEnumerable<string> SupportedModules { get; set; }

            public bool IsThisModuleSupported(string activeModuleName)
            {
                // A module satisfies the extension either by its own name or by any name in the
                // supported list; with a null list only the exact name matches.
                return activeModuleName == ModuleName
                       || (SupportedModules != null
                           && SupportedModules.Contains(activeModuleName));
            }
        }

        private static ILicenseManagerGen3 LicenseManager
        {
            get { return _licenseManagerInstance.Value; }
        }

        public static IModuleLicense License
        {
            // Accessing this creates the shared license pair on first use, so CheckLicense and
            // later reads all hit the same instance.
            get { return _license.Value.Value; }
        }

        public static string VimLicenseType
        {
            get { return _license.Value.Key; }
        }

        /// <summary>
        /// Returns the cached flag after refreshing it; on any failure the cache is left unchanged
        /// and false is returned unless throws asks for the exception, with non-license errors
        /// wrapped in ModuleLicenseException.
        /// </summary>
        public static bool GetIsVimEnabled(bool throws = false)
        {
            try
            {
                UpdateLicenseStatus();
            }
            catch (ModuleLicenseException ex)
            {
                // License exceptions are logged only when debug logging is on, while unexpected
                // exceptions below are always logged.
                if (_log.IsDebugEnabled)
                {
                    _log.Warn("There was an error while checking license.",ex);
                }
                if (throws)
                    throw;

                return false;
            }
            catch (Exception ex)
            {
                //we need to be quite here if something is wrong we do not want to avoid login by users to orion. Just log the error.
                _log.Warn("There was an error while checking license.", ex);
                if (throws)
                    throw new ModuleLicenseException("Unable to check license.", ex);

                return false;
            }

            return _isVimEnabled;
        }

        public static bool UpdateLicenseStatus()
        {
            var licenseStateChanged = false;
            // && binds tighter than ||, so the feature flag alone enables VIM and the license
            // check runs only when it is off; e.g. feature off, licensed, master invalid gives
            // false.
            var newVimEnabled = IsVimFeatureEnabled || GetIsVimLicensed() && IsMasterValid;

            // for any license check, license status may have changed
            if (newVimEnabled != _isVimEnabled)
            {
                licenseStateChanged = true;
                _isVimEnabled = newVimEnabled;

                if (newVimEnabled)
                {
                    _log.Info("VIM is licensed again.");
                }
                else
                {
                    _log.Warn("VIM became unlicensed.");
                }
            }

            // The extension list is re-evaluated on every call, not only when the enabled flag
            // changed; the result is true if either changed.
            return ReevaluateLicensedExtensions() | licenseStateChanged;
        }

        public static bool IsIgnored(string moduleName)
        {
            lock (_lockObject)
            {
                if (_ignoredModuleExtensions == null)
                {
                    // Lazily builds the ignored list so callers that never ran UpdateLicenseStatus
                    // still get an answer, at the cost of a SWIS query inside the lock.
                    ReevaluateLicensedExtensions();                 
                }

                return _ignoredModuleExtensions.Any(x => x.ModuleName == moduleName);
            }
        }

        public static void RegisterModuleExtension(string moduleName, IEnumerable<string> supportedModules)
        {
            lock (_lockObject)
            {
                // Registering a name twice adds a second entry rather than replacing the first;
                // the ignored list is not refreshed here, only on the next evaluation.
                _moduleExtensions.Add(new ModuleExtension(moduleName, supportedModules));
            }
        }

        public static List<string> GetUnlicensedModulesExtension()
        {
            lock (_lockObject)
            {
                // Calls IsIgnored for each extension while holding the lock; duplicate
                // registrations yield duplicate names in the result.
                return new List<string>(_moduleExtensions.Where(me => IsIgnored(me.ModuleName)).Select(x=>x.ModuleName));
            }
        }

        public static bool GetIsVimLicensed()
        {
            try
            {
                // CheckLicense must run before IsLicenseValid is read; license exceptions
                // propagate unchanged and any other error is logged and wrapped.
                License.CheckLicense();
            }
            catch (ModuleLicenseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                _log.Warn("There was an error while checking license.", ex);
                throw new ModuleLicenseException("Unable to check license.", ex);
            }
            
            return License.IsLicenseValid;
        }

        /// <summary>
        /// Determine whether the license for VIM is an evaluation license or a purchased license.
        /// </summary>
        /// <returns>True if a VIM evaluation license is currently active, return false if VIM is not running based on the
        /// evaluation license, or if the VIM license is currently invalid.</returns>
        /// <remarks>Exceptions are suppressed, false is returned instead.</remarks>
        public static bool GetIsVimEval()
        {
            try
            {
                License.CheckLicense();
                return License.IsEvaluation;
            }
            catch (Exception ex)
            {
                _log.Warn("There was an error while checking license.", ex);
                return false;
            }
        }

        /// <exception cref="ModuleLicenseException">If license cannot be validated.</exception>
        public static Models.MasterSlaveLicense GetMasterSlaveLicense()
        {
            try
            {
                var master = new Models.MasterSlaveLicense();
                // Any exception in this block, including a ModuleLicenseException from the license
                // check, is rewrapped with the message below.
                master.IsLicensed = GetIsVimLicensed();
                master.ProductLicenseName = LicenseInfo.LicenseProductName;
                master.LicenseVersion = LicenseInfo.LicenseVersion;
                master.LicensedElements = License.MaxElementCount;
                // Master takes precedence when both features are on; with neither the flag is
                // null.
                master.Flag = IsMasterFeatureEnabled
                    ? "Master"
                    : (IsSlaveFeatureEnabled ? "Slave" : null);

                return master;
            }
            catch (Exception ex)
            {
                throw new ModuleLicenseException("There was an error while retrieving master slave license information", ex);
            }
        }

        public static bool IsValidMasterLicense(Models.MasterSlaveLicense license)
        {
            try
            {
                License.CheckLicense();
                // All five conditions must hold, so a slave flag or any version, product name or
                // element count mismatch yields false; errors also yield false.
                bool isValid = license.IsLicensed
                    && license.Flag == "Master"
                    && license.LicenseVersion == LicenseInfo.LicenseVersion
                    && license.ProductLicenseName == LicenseInfo.LicenseProductName
                    && license.LicensedElements == License.MaxElementCount;

                _log.DebugFormat("Validating VMan master license {0}, license is valid: {1}", license.ToString(), isValid);

                return isValid;
            }
            catch (Exception ex)
            {
                _log.Warn("There was an error while validating master license.", ex);
                return false;
            }
        }

        public static bool IsMasterFeatureEnabled
        {
            get
            {
                // A new FeatureManager is created on each read, so the three feature properties
                // reflect the current feature state every time.
                FeatureManager fMan = new FeatureManager();
                return fMan.IsFeatureEnabled("VM.Master");
            }
        }

        public static bool IsSlaveFeatureEnabled
        {
            get
            {
                FeatureManager fMan = new FeatureManager();
                return fMan.IsFeatureEnabled("VM.Slave");
            }
        }

        public static bool IsVimFeatureEnabled
        {
            get
            {
                FeatureManager fMan = new FeatureManager();
                return fMan.IsFeatureEnabled("Vim");
            }
        }

        public static bool IsMasterValid
        {
            get
            {
                return _isMasterValid;
            }
            set
            {
                // Only real transitions are logged and stored; setting the same value is a no-op.
                if (value != _isMasterValid)
                {
                    _log.Info(value ? "Master license is now valid" : "Master license was invalidated");
                    _isMasterValid = value;
                }
            }
        }

        private static bool _isMasterValid = true;

        private static bool ReevaluateLicensedExtensions()
        {
            // Customer can install new modules so this method can possibly return different value than last time it was used.

            bool isLicensingChanged = false;
            // The SWIS query runs before the lock is taken, so other callers are not blocked by
            // it.
            var activeModules = GetActiveModules();
            var newIgnored = new List<ModuleExtension>();

            lock (_lockObject)
            {
                if (_ignoredModuleExtensions == null)
                {
                    _ignoredModuleExtensions = new List<ModuleExtension>();
                }

                // An extension is ignored when no active module supports it; if the module query
                // failed and returned an empty list, every registered extension becomes ignored.
                newIgnored.AddRange(_moduleExtensions.Where(ext => !activeModules.Any(ext.IsThisModuleSupported)));

                _log.DebugFormat("Ignored module Extensions: {0}", string.Join(",", newIgnored.Select(i => i.ModuleName)));

                // Contains uses reference equality because ModuleExtension does not override
                // Equals; this works since both lists hold instances taken from _moduleExtensions.
                if (_ignoredModuleExtensions.Count != newIgnored.Count || _ignoredModuleExtensions.Any(ext=>!newIgnored.Contains(ext)) || newIgnored.Any(ext => !_ignoredModuleExtensions.Contains(ext)))
                {
                    isLicensingChanged = true;
                    _log.InfoFormat("Licensing change detected.\r\n Registered extensions: [{0}] \r\n From which unlicensed are: [{1}]", string.Join(", ", _moduleExtensions.Select(x => x.ModuleName).ToArray()), string.Join(", ", newIgnored.Select(x => x.ModuleName).ToArray()));
                }

                _ignoredModuleExtensions = newIgnored;
            }

            return isLicensingChanged;
        }

        private static List<string> GetActiveModules()
        {
            try
            {
                using (var pr = new Orion.Core.Common.Swis.SwisConnectionProxyFactory(InformationServiceConnectionProvider.GetMainHostServerName()))
                {
                    using (var proxy = pr.Create())
                    {
                        DataTable modules = proxy.Query("SELECT LicenseName FROM Orion.InstalledModule WHERE IsExpired != True");
                        // Yields the LicenseName column of each non-expired installed module; any
                        // connection or query error is logged and an empty list is returned.
                        return modules.Rows.OfType<DataRow>().Select(dr => dr.Field<string>("LicenseName")).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error("Unable to get active modules", ex);
                return new List<string>();

            }
        }

        /// <summary>
        /// The key is the license type string exposed by VimLicenseType and the value the module
        /// license; both come from one LicenseInfo.CreateModuleLicense call made on first access.
        /// </summary>
        private static readonly Lazy<KeyValuePair<string, IModuleLicense>> _license = new Lazy<KeyValuePair<string, IModuleLicense>>(LicenseInfo.CreateModuleLicense);
    }
}
