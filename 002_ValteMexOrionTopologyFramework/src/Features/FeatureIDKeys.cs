/*
 * Pairs the numeric ids of five common features with their feature types. Typed lookups such as
 * GetFeature with a FeatureID<T> then return the right type without a cast.
 */
namespace ValteMex.Orion.Topology.Framework.Features
{
	public static class FeatureID
	{
		public static readonly FeatureID<NodeID> NODE_ID = new FeatureID<NodeID>(FeatureId.NodeID);
		public static readonly FeatureID<Sysname> SYSNAME = new FeatureID<Sysname>(FeatureId.Sysname);
		public static readonly FeatureID<MacAddressList> MAC_ADDRESS_LIST = new FeatureID<MacAddressList>(FeatureId.MacAddressList);
		public static readonly FeatureID<IpAddressList> IP_ADDRESS_LIST = new FeatureID<IpAddressList>(FeatureId.IpAddressList);
		public static readonly FeatureID<StpBridgeIDList> STP_BRIDGE_ID_LIST = new FeatureID<StpBridgeIDList>(FeatureId.StpBridgeIDList);
	}
}
