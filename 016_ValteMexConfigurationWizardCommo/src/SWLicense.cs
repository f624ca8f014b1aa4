/*
 * Reads and writes the evaluation install type under the Orion Core key of the 32-bit software
 * hive, and answers licensing questions through the licensing framework's license manager.
 * Registry and licensing failures are logged and turned into fixed fallback answers instead of
 * being thrown. The commercial-support answer is cached in a static field for the life of the
 * process. The valid-license check asks the license manager again on each call.
 */
using System.Linq;
using Microsoft.Win32;
using ValteMex.Common.Utility;
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.Interfaces;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using System;

namespace ValteMex.ConfigurationWizard.Common
{
    public static class SWLicense
    {
        private static readonly Log m_log = new Log();

        /// <summary>
        /// Returns true only when EvalInstallType reads "simple" in any letter case. An absent
        /// value defaults to "Advanced". A missing Core key leaves key null, so the call throws,
        /// lands in the catch and yields false.
        /// </summary>
        public static bool IsSimpleEvalMode()
        {
            try
            {
                const string corePath = @"ValteMex\Orion\Core";
                using (RegistryKey key = RegistryHelper.LocalMachineSoftware32.OpenSubKey(corePath, false))
                {
                    switch (key.GetValue("EvalInstallType", "Advanced").ToString().ToLowerInvariant())
                    {
                        case "advanced": 
                            return false;
                        case "simple": 
                            return true;
                        default: 
                            return false;
                    }
                }
            }
            catch (Exception ex)
            {
                m_log.Debug("Unable to determine orion mode.", ex);
            }
            return false;
        }

        /// <summary>
        /// Plain negation, so any failure to read the mode counts as advanced.
        /// </summary>
        public static bool IsAdvancedEvalMode()
        {
            return !IsSimpleEvalMode();
        }

        [Obsolete("Use ValteMex.Orion.Core.Common.RegistrySettings")]
        public static bool IsAdditionalPoller()
        {
            return RegistrySettings.IsAdditionalPoller();
        }

        [Obsolete("Use ValteMex.Orion.Core.Common.RegistrySettings")]
        public static bool isHotStandby()
        {
            return RegistrySettings.IsHotStandby();
        }

        [Obsolete("Use ValteMex.Orion.Core.Common.RegistrySettings")]
        public static bool IsWebOnly()
        {
            return RegistrySettings.IsWebOnly();
        }

        [Obsolete("Use ValteMex.Orion.Core.Common.RegistrySettings")]
        public static bool IsFullOrion()
        {
            return RegistrySettings.IsFullOrion();
        }

        /// <summary>
        ///  This run just one time on the first run of the configuration wizard in orion installation
        ///  process.
        /// </summary>
        public static void SetAdvancedEvalMode()
        {
            try
            {
                const string corePath = @"ValteMex\Orion\Core";
                // Opened writable because SetValue needs write access; if the key is missing, key
                // is null and the resulting exception is logged at Debug level and swallowed.
                using (RegistryKey key = RegistryHelper.LocalMachineSoftware32.OpenSubKey(corePath, true))
                {
                    key.SetValue("EvalInstallType", "Advanced");
                }
            }
            catch (Exception ex)
            {
                m_log.Debug("Unable to Set Advanced Eval Mode.", ex);
            }
        }

        /// <summary>
        /// Cache for IsCommercialSupport: null until first computed, then fixed for the rest of the
        /// process.
        /// </summary>
        static bool? isCommercialSupport = null;

        public static bool IsCommercialSupport
        {
            get
            {
                #region check for licensed or maintenance active
                try
                {
                    if (!isCommercialSupport.HasValue)
                    {
                        IProductLicense[] licenses = ((ILicenseManager)LicenseManager.GetInstance()).GetActiveLicenses(true);

                        // True when any active license is Commercial or Technical; with no active
                        // licenses Any returns false.
                        isCommercialSupport = licenses.Any(license => 
                            license.LicenseType == ValteMex.Licensing.Framework.LicenseType.Commercial ||
                            license.LicenseType == ValteMex.Licensing.Framework.LicenseType.Technical);
                    }
                }
                catch (Exception ex)
                {
                    // The fallback value is cached as well, so later reads do not retry the
                    // license manager.
                    m_log.Error("Error when obtaining license information.", ex);
                    isCommercialSupport = true; // let's not disable network discovery if bug in licensing framework occurs
                }

                #endregion check for licensed or maintenance active

                return isCommercialSupport.Value;
            }
        }

        /// <summary>
        /// Returns either if there is basic valid license or not.
        /// </summary>
        public static bool HasValidLicense
        {
            get
            {
                // The returned licenses are ignored; the call serves only to see whether it
                // throws.
                try
                {
                    ((ILicenseManager)LicenseManager.GetInstance()).GetActiveLicenses(true);
                }
                catch (ValteMexLicensingException ex)
                {
                    // Only the NoValidLicense error code yields false. Other licensing error codes
                    // fall through to true, and exceptions of any other type propagate to the
                    // caller.
                    if (ex.ErrorCode == ValteMex.Licensing.Framework.ErrorCode.NoValidLicense)
                    {
                        m_log.Error("Error when obtaining license information.", ex);
                        return false;
                    }
                }
                return true;
            }
        }

    }
}
