/*
 * Keeps string IDs for the core discovery technologies and for the polling methods behind them;
 * each polling ID begins with Core. followed by the matching technology ID, and status and
 * response time has one polling ID for each of the ICMP, SNMP and agent methods.
 */
namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
	public static class CoreWellKnownTechnology
	{
		public const string NodeCpuAndMemory = "Node.CpuAndMemory";
		public const string NodeStatusResponseTime = "Node.StatusResponseTime";
		public const string NodeDetails = "Node.NodeDetails";
		public const string TopologyL2 = "Topology.L2";
		public const string TopologyL3 = "Topology.L3";
		public const string TopologyVlan = "Topology.Vlan";
	}

	/// <summary>
	/// Example: Node.CpuAndMemory is polled as Core.Node.CpuAndMemory.
	/// </summary>
	public static class CoreWellKnownTechnologyPolling
	{
		public const string NodeCpuAnyMemory = "Core.Node.CpuAndMemory";
		public const string NodeDetails = "Core.Node.NodeDetails";
		public const string NodeStatusResponseTimeIcmp = "Core.Node.StatusResponseTime.Icmp";
		public const string NodeStatusResponseTimeSnmp = "Core.Node.StatusResponseTime.Snmp";
		public const string NodeStatusResponseTimeAgent = "Core.Node.StatusResponseTime.Agent";
		public const string TopologyL2 = "Core.Topology.L2";
		public const string TopologyL3 = "Core.Topology.L3";
		public const string TopologyVlan = "Core.Topology.Vlan";
	}
}
