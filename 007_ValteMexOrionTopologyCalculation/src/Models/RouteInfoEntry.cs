using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// One route: type 3 is a direct (local) route, type 4 an indirect one.
	/// </summary>
	public class RouteInfoEntry
	{
		public string IpDest { get; set; }
		public string Mask { get; set; }
		public string NextHopIp { get; set; }
		public int IfIndex { get; set; }
		public int RouteType { get; set; }
	}
}
