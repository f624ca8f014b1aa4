// Stand-in for the licensing framework's third generation licence manager contract.
using System;

namespace ValteMex.Licensing.Framework.Interfaces
{
    public interface ILicenseManagerGen3
    {
        IProductLicense GetLicense(string productName, Version productVersion, string productVersionSpecification,
            int licenseVersion, DateTime buildTime, bool allowEvaluation, bool allowExpired);
    }
}
