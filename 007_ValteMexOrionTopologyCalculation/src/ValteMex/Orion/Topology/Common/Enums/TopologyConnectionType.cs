namespace ValteMex.Orion.Topology.Common.Enums
{
	public enum TopologyConnectionType
	{
		/// <summary>
		/// Default is value 0, which is what an unassigned field of this type holds.
		/// </summary>
		Default,
		L2,
		L3,
		Virtualization,
		SegmentMembership,
		CustomConnection
	}
}
