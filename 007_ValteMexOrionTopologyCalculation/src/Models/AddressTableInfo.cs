using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// Interface addresses of one device.
	/// </summary>
	public class AddressTableInfo
	{
		public string IpAddress { get; set; }
		public List<AddressTableInfoEntry> Entries { get; set; }
	}
}
