namespace ValteMex.Orion.Topology.Common.Models
{
	/// <summary>
	/// A monitored node with its primary address.
	/// </summary>
	public class NodeTopology
	{
		public int NodeID { get; set; }

		public string IP_Address { get; set; }
	}
}
