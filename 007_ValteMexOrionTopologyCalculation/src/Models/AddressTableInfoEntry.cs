using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// One interface address: the address, its mask and its interface.
	/// </summary>
	public class AddressTableInfoEntry
	{
		public string IpAddress { get; set; }
		public string Mask { get; set; }
		public int IfIndex { get; set; }
	}
}
