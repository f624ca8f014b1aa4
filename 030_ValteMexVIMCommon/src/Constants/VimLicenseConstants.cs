namespace ValteMex.VIM.Common.Constants
{
	/// <summary>
	/// Licensing constants.
	/// </summary>
	public static class VimLicenseConstants
	{
		/// <summary>
		/// Contain product keys in the licensing XML.
		/// </summary>
		public const string VimFeatureName = "Vim";
		/// <summary>
		/// These values are looked up by key in the licensing XML, so they must match it exactly.
		/// </summary>
		public const string VimMasterFeatureName = "VM.Master";
		public const string VimSlaveFeatureName = "VM.Slave";
		public const string LicenseMasterFlag = "Master";
		public const string LicenseSlaveFlag = "Slave";
		/// <summary>
		/// The sockets and VMs keys are the names of counted limits, not feature names.
		/// </summary>
		public const string Sockets = "HostSockets";
		public const string VMs = "PoweredOnVM";
	}
}
