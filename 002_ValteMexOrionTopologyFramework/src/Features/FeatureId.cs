/*
 * Lists the integer ids under which features are stored on a node. Each feature class returns its
 * own constant from FeatureID, and the merge code looks features up by these same values. A
 * feature is therefore found only under the id its class returns.
 */
namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// Ids under which the features are stored on a node.
	/// </summary>
	public static class FeatureId
	{
		public const int NodeID = 1;
		public const int Sysname = 2;
		public const int MacAddressList = 4;
		public const int IpAddressList = 6;
		public const int CdpDeviceIDList = 101;
		public const int StpBridgeIDList = 102;
		public const int CdpEntryItemList = 103;
		public const int PortInterfaceMap = 250;
		public const int InterfaceIndexMap = 251;
		public const int PhysicalAddressMap = 252;
		public const int L3_AddressList = 260;
		public const int L3_RouteTable = 270;
		public const int L3_SubnetMembership = 280;
		public const int L3_SubnetGateway = 290;
		public const int BaseBridgeAddress = 300;
		public const int CamTable = 310;
		public const int ProxyNode = 320;
		public const int VirtualMachine = 330;
		public const int VirtualHost = 340;
		public const int SysDescription = 350;
		public const int FromRandomSources = 360;
	}
}
