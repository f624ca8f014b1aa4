using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// One forwarding table row: the port and the hardware address seen behind it.
	/// </summary>
	public class BridgeInfoEntry
	{
		public string Port { get; set; }

		public string MacAddress { get; set; }

		/// <summary>
		/// A row is used only when both its port and its address can be read.
		/// </summary>
		public bool IsValid()
		{
			return PortID.TryCreate(Port) != null && ValteMex.Orion.Topology.Framework.Features.MacAddress.TryCreate(MacAddress) != null;
		}
	}
}
