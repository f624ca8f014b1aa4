using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// One ARP cache row.
	/// </summary>
	public class ArpCacheInfoEntry
	{
		public string IpAddress { get; set; }
		public string MacAddress { get; set; }
	}
}
