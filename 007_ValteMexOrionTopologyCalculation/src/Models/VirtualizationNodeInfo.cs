using System.Collections.Generic;
using ValteMex.Orion.Topology.Calculation.Features;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// A virtualization host with its guests' addresses.
	/// </summary>
	public class VirtualizationNodeInfo
	{
		public string IPAddress { get; set; }
		public VirtualizationDeviceType Type { get; set; }
		public List<string> GuestIPAddresses { get; set; }
	}
}
