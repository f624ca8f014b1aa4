using ValteMex.JobEngine;

[assembly: LicenseValidatorType("ValteMex.JobEngineService.v2.Tests.TestLicenseValidator, SWJobEngineSvc2.Tests")]

namespace ValteMex.JobEngineService.v2.Tests
{
    /// <summary>
    /// Licenses the test job plug-in of this assembly.
    /// </summary>
    public class TestLicenseValidator : ILicenseValidator
    {
        public void VerifyLicense()
        {
        }
    }
}
