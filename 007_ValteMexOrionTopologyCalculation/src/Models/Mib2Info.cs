using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// System group of one device.
	/// </summary>
	public class Mib2Info
	{
		public string IPAddress { get; set; }
		public string SysName { get; set; }
	}
}
