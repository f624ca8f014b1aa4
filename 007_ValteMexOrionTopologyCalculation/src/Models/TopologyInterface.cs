using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// Interface table of one device.
	/// </summary>
	public class TopologyInterface
	{
		public string IPAddress { get; set; }
		public List<TopologyInterfaceEntry> Entries { get; set; }
	}
}
