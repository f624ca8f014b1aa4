using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// Route table of one device.
	/// </summary>
	public class RouteInfo
	{
		public string IpAddress { get; set; }
		public List<RouteInfoEntry> Entries { get; set; }
	}
}
