/*
 * Names this class in an assembly-level attribute by its assembly-qualified type name, so it can
 * be resolved from that string.
 */
using ValteMex.JobEngine;

[assembly: LicenseValidatorType("ValteMex.VIM.VMware.Jobs.LicenseValidator, ValteMex.VIM.VMware.Jobs")]

namespace ValteMex.VIM.VMware.Jobs
{
    public class LicenseValidator : ILicenseValidator
    {
        public void VerifyLicense()
        {
        }
    }
}
