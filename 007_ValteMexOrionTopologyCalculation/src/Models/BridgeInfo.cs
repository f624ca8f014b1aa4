using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// Forwarding table of one bridge, keyed by the bridge's address.
	/// </summary>
	public class BridgeInfo
	{
		public string IpAddress { get; set; }
		public List<BridgeInfoEntry> Entries { get; set; }
	}
}
