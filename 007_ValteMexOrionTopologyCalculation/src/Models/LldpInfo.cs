using System.Collections.Generic;
using TopologyData = ValteMex.Orion.Topology.Data.Models.Topology;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// LLDP neighbours one device reported.
	/// </summary>
	public class LldpInfo
	{
		public string IpAddress { get; set; }
		public List<TopologyData.LldpEntry> Entries { get; set; }
	}
}
