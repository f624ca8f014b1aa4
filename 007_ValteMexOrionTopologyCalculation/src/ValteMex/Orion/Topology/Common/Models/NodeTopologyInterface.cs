using ValteMex.Orion.Topology.Common.Interfaces;

namespace ValteMex.Orion.Topology.Common.Models
{
	/// <summary>
	/// Plain data holder; every member is a settable property with no checks.
	/// </summary>
	public class NodeTopologyInterface : INodeTopologyInterface
	{
		public int NodeID { get; set; }
		public int InterfaceID { get; set; }
		public int InterfaceIndex { get; set; }
		public string InterfaceName { get; set; }
		public string IfName { get; set; }
		public string PhysicalAddress { get; set; }
	}
}
