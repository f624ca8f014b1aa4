using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// One interface with its number, names, type and hardware address.
	/// </summary>
	public class TopologyInterfaceEntry
	{
		public int InterfaceIndex { get; set; }
		public string InterfaceName { get; set; }
		public int InterfaceType { get; set; }
		public string PhysicalAddress { get; set; }
	}
}
