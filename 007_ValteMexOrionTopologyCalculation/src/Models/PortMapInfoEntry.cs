using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// One bridge port and its interface.
	/// </summary>
	public class PortMapInfoEntry
	{
		public int Port { get; set; }
		public int InterfaceIndex { get; set; }
	}
}
