namespace ValteMex.JobEngine
{
    /// <summary>
    /// Named by a job assembly's <see cref="LicenseValidatorTypeAttribute"/>; VerifyLicense throws
    /// when the jobs of that assembly may not run.
    /// </summary>
    public interface ILicenseValidator
    {
        void VerifyLicense();
    }
}
