using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	/// <summary>
	/// The explicit DataMember names fix the wire format. BridgeId serializes as "BridgeID", so
	/// renaming the property does not change the XML.
	/// </summary>
	[Serializable]
	[DataContract(Name = "SpanningTreePortItem", Namespace = InformationServiceConstants.Namespace)]
	public class SpanningTreePortItem
	{

		/* ID of the bridge containing the port */
		[DataMember(Name = "BridgeID")]
		public string BridgeId { get; set; }

		/* Port number designated */
		[DataMember(Name = "Port")]
		public int Port { get; set; }

		/* Port State: Disabled(1),Blocking(2), Listening(3), Learning(4), Forwarding(5), and Broken(6)) */
		[DataMember(Name = "PortState")]
		public int PortState { get; set; }

		/* Indicates whether you interface is expecting Spanning Tree Protocol packets or not */
		[DataMember(Name = "PortEnable")]
		public bool PortEnable { get; set; }

		/* Port designated Root */
		[DataMember(Name = "PortDesignatedRoot")]
		public string PortDesignatedRoot { get; set; }

		/* Port designated Bridge */
		[DataMember(Name = "PortDesignatedBridge")]
		public string PortDesignatedBridge { get; set; }

		/* Port Designated Port */
		[DataMember(Name = "PortDesignatedPort")]
		public string PortDesignatedPort { get; set; }

		public override string ToString()
		{
			return string.Format("Port: {0}, PortState: {1}, PortEnable: {2}, PortDesignatedRoot: {3}, PortDesignatedBridge: {4}, PortDesignatedPort: {5}, BridgeID: {6}", 
				Port, PortState, PortEnable, PortDesignatedRoot, PortDesignatedBridge, PortDesignatedPort, BridgeId);
		}

	}

	/// <summary>
	/// PortInfo is shared by all ports in the result. Layer2TopologyResults expects it to be
	/// non-null when this result is present.
	/// </summary>
	[Serializable]
	[DataContract(Name = "SpanningTreeResult", Namespace = InformationServiceConstants.Namespace)]
	public class SpanningTreeResult : PollerResultBase
	{

		[DataMember(Name = "BridgeID")]
		public string BridgeID { get; set; }

		[DataMember(Name = "PortInfo")]
		public SpanningTreePortItem[] PortInfo { get; set; }
	}
}
