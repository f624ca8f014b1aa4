namespace ValteMex.Orion.Topology.Common.Interfaces
{
	/// <summary>
	/// A monitored interface of a node, as the connections are mapped onto it.
	/// </summary>
	public interface INodeTopologyInterface
	{
		int NodeID { get; }
		int InterfaceID { get; }
		int InterfaceIndex { get; }
		string InterfaceName { get; }
		string IfName { get; }
		string PhysicalAddress { get; }
	}
}
