using ValteMex.JobEngine;

[assembly: LicenseValidatorType("ElroZa.Tests.TestLicenseValidator, ElroZa.Tests")]

namespace ElroZa.Tests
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
