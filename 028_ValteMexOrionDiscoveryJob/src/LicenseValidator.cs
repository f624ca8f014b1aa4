using ValteMex.Orion.Discovery.Job.Discovery;

[assembly: ValteMex.JobEngine.LicenseValidatorType("ValteMex.Orion.Discovery.Job.LicenseValidator, ValteMex.Orion.Discovery.Job")]

namespace ValteMex.Orion.Discovery.Job
{
	/// <summary>
	/// ILicenseValidator implementation that performs no license check
	/// during a discovery job.
	/// </summary>
	public class LicenseValidator : ValteMex.JobEngine.ILicenseValidator
	{
		/// <summary>
		/// Intentionally empty, so license verification never fails a discovery job.
		/// </summary>
		public void VerifyLicense()
		{
		}
	}
}
