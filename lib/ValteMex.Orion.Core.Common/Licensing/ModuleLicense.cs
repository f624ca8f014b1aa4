/*
 * Stores a module's product identity and asks the licence manager for its licence in CheckLicense;
 * the properties read the licence that call cached. Until CheckLicense succeeds, the properties
 * report an invalid, non-evaluation licence with no elements.
 */
using System;
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.Interfaces;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// A module's licence as the licence manager grants it; CheckLicense asks the manager again.
    /// </summary>
    public class ModuleLicense : IModuleLicense
    {
        private readonly string _productName;
        private readonly Version _productVersion;
        private readonly string _productVersionSpecification;
        private readonly int _licenseVersion;
        private readonly DateTime _buildTime;
        private readonly string _elementCountFeatureName;
        /// <summary>
        /// Null until CheckLicense finds a licence, and reset to null at the start of each check.
        /// </summary>
        private IProductLicense _license;

        public ModuleLicense(string productName, Version productVersion, string productVersionSpecification,
            int licenseVersion, DateTime buildTime, string elementCountFeatureName)
        {
            _productName = productName;
            _productVersion = productVersion;
            _productVersionSpecification = productVersionSpecification;
            _licenseVersion = licenseVersion;
            _buildTime = buildTime;
            _elementCountFeatureName = elementCountFeatureName;
        }

        public void CheckLicense()
        {
            // Cleared first so that a failed check leaves the licence invalid rather than keeping
            // a previous result.
            _license = null;
            try
            {
                _license = LicenseManager.GetInstance().GetLicense(_productName, _productVersion,
                    _productVersionSpecification, _licenseVersion, _buildTime, true, false);
            }
            catch (ValteMexLicensingException ex)
            {
                // Licensing errors surface as ModuleLicenseException, carrying the error code and
                // the original exception inside.
                throw new ModuleLicenseException(string.Format("No valid license for {0} {1}: {2}", _productName, _productVersion, ex.ErrorCode), ex);
            }
        }

        public bool IsLicenseValid
        {
            get { return _license != null; }
        }

        public bool IsEvaluation
        {
            get
            {
                return _license != null && (_license.LicenseType == LicenseType.Evaluation || _license.LicenseType == LicenseType.EvalExtension);
            }
        }

        public int MaxElementCount
        {
            // The count is not read from the cached licence; FeatureManager sums it over all
            // active licences.
            get { return _license == null ? 0 : new FeatureManager().GetMaxElementCount(_elementCountFeatureName); }
        }
    }
}
