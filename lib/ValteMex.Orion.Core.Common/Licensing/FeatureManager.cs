/*
 * Sums a named feature's value over all active licences and derives on/off and element-count
 * limits from that sum. A licensing error while fetching the licences counts as having no licence.
 * Also builds ModuleLicense objects for modules.
 */
using System;
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.Interfaces;
using ValteMex.Logging;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// Reads licence features from the active licences; with no active licence every feature is off.
    /// </summary>
    public class FeatureManager
    {
        private static readonly Log log = new Log();

        public bool IsFeatureEnabled(string featureName)
        {
            // Any positive total enables the feature, e.g. two licences with values 0 and 1 give
            // 1.
            return GetFeatureValue(featureName) > 0;
        }

        public int GetMaxElementCount(string featureName)
        {
            // Clamped so that a ulong total above int.MaxValue reads as int.MaxValue instead of
            // wrapping to a negative number.
            return (int)Math.Min(GetFeatureValue(featureName), int.MaxValue);
        }

        public IModuleLicense GetModuleLicense(string productName, Version productVersion, string productVersionSpecification,
            int licenseVersion, DateTime buildTime, string elementCountFeatureName)
        {
            return new ModuleLicense(productName, productVersion, productVersionSpecification, licenseVersion, buildTime, elementCountFeatureName);
        }

        private static ulong GetFeatureValue(string featureName)
        {
            IProductLicense[] licenses;
            try
            {
                licenses = LicenseManager.GetInstanceInternal().GetActiveLicenses(false);
            }
            catch (ValteMexLicensingException ex)
            {
                log.DebugFormat("No active license, feature {0} is off: {1}", featureName, ex.ErrorCode);
                return 0;
            }

            ulong value = 0;
            foreach (IProductLicense license in licenses)
            {
                // Licences that are not ILicense, or that have no feature set, contribute nothing.
                var withFeatures = license as ILicense;
                IFeature feature;
                if (withFeatures != null && withFeatures.Features != null && withFeatures.Features.TryGet(featureName, out feature))
                    value += feature.FeatureValue;
            }
            return value;
        }
    }
}
