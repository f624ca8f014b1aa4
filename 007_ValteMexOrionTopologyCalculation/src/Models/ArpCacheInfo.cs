using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// ARP cache of one device.
	/// </summary>
	public class ArpCacheInfo
	{
		public string IpAddress { get; set; }
		public List<ArpCacheInfoEntry> Entries { get; set; }
	}
}
