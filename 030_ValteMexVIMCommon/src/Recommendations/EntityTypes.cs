/*
 * Short string codes, one for each virtualization entity kind, used by recommendations code.
 */
namespace ValteMex.VIM.Common.Recommendations
{
	public static class EntityTypes
	{
		public const string Host = "VH";
		public const string ResourcePool = "VRP";
		public const string VirtualMachine = "VVM";
		public const string DataStore = "VMS";
		public const string Cluster = "VMC";
	}
}
