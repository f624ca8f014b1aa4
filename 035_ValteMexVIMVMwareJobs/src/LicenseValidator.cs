using ValteMex.JobEngine;

namespace ValteMex.VIM.VMware.Jobs
{
    /// <summary>
    /// Verification is a no-op, so this job never fails on licensing.
    /// </summary>
    public class LicenseValidator : ILicenseValidator
    {
        public void VerifyLicense()
        {
        }
    }
}
