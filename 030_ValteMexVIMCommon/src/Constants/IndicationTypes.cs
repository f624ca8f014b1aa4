/*
 * Dotted string names of indication types: three under the Orion.VIM prefix and one under
 * Orion.Cloud.Aws.
 */
namespace ValteMex.VIM.Common.Constants
{
	public static class IndicationTypes
	{
		public static readonly string VMwareManagedStatusChanged = "Orion.VIM.VMwareManagedStatusChanged";
		public static readonly string VMwareThresholdChanged = "Orion.VIM.VMwareThresholdChanged";
		public static readonly string VmManagement = "Orion.VIM.VmManagement";
		public static readonly string CloudInstanceManagement = "Orion.Cloud.Aws.Management";
	}
}
