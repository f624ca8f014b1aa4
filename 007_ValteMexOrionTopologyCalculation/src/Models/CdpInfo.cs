using System.Collections.Generic;
using TopologyData = ValteMex.Orion.Topology.Data.Models.Topology;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// CDP neighbours one device reported.
	/// </summary>
	public class CdpInfo
	{
		public string IpAddress { get; set; }
		public List<TopologyData.CdpEntry> Entries { get; set; }
	}
}
