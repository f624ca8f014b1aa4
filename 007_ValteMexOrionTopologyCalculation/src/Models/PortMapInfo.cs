using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// Map of bridge ports to interfaces of one device.
	/// </summary>
	public class PortMapInfo
	{
		public string IPAddress { get; set; }
		public List<PortMapInfoEntry> Entries { get; set; }
	}
}
