// Stand-in for the licensing framework's licence manager. No licence exists here: every request is refused
// with NoValidLicense.
using System;
using ValteMex.Licensing.Framework.Interfaces;

namespace ValteMex.Licensing.Framework
{
    public class LicenseManager : ILicenseManager, ILicenseManagerGen3
    {
        private static readonly LicenseManager instance = new LicenseManager();

        public static ILicenseManagerGen3 GetInstance()
        {
            return instance;
        }

        public static LicenseManager GetInstanceInternal()
        {
            return instance;
        }

        public IProductLicense[] GetActiveLicenses(bool refresh)
        {
            throw new ValteMexLicensingException(ErrorCode.NoValidLicense);
        }

        public IProductLicense GetLicense(string productName, Version productVersion, string productVersionSpecification,
            int licenseVersion, DateTime buildTime, bool allowEvaluation, bool allowExpired)
        {
            throw new ValteMexLicensingException(ErrorCode.NoValidLicense);
        }

        public ILicense GetLicense(string productName, int licenseVersion, LicenseType licenseType)
        {
            throw new ValteMexLicensingException(ErrorCode.NoValidLicense);
        }
    }
}
