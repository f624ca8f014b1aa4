/*
 * Bundles the separate VLAN, layer 2 forwarding, port map, CDP, spanning tree and LLDP results for
 * one node into one serializable poller result. Only the six sub-results are data members. The
 * read-only properties are recomputed from them on each read and are not serialized. Each property
 * returns null, not an empty array, when its sub-result is missing, so callers must check for
 * null.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	[Serializable]
	[DataContract(Name = "Layer2TopologyResults", Namespace = InformationServiceConstants.Namespace)]
	public class Layer2TopologyResults : PollerResultBase
	{
		[DataMember]
		public NodeVlansResult VlansResult { get; set; }

		[DataMember]
		public NodeLayer2Result Layer2Result { get; set; }

		[DataMember]
		public NodePortsMapResult PortsResult { get; set; }

		[DataMember]
		public NodeCdpResult CdpResult { get; set; }

		[DataMember]
		public SpanningTreeResult SPTreeResult { get; set; }

		[DataMember]
		public NodeLldpResult LldpResult { get; set; }

		public VlanItem[] Vlans
		{
			get { return (VlansResult == null) ? null: VlansResult.Vlans; }
		}

		public Layer2TopologyItem[] Layer2Connections
		{
			get { return (Layer2Result == null) ? null : Layer2Result.Items; }
		}

		public PortInterfaceMapItem[] NodePortInterfaceMap
		{
			get { return (PortsResult == null) ? null : PortsResult.Map;  }
		}

		public CdpTopologyItem[] CdpConnections
		{
			get { return (CdpResult == null) ? null : CdpResult.Items; }
		}

		public SpanningTreePortItem[] SpanningTreePortItems
		{
			get
			{
				// This property builds new SpanningTreePortItem copies on every read and stamps
				// each one with the result's BridgeID. For example, two ports under bridge X give
				// two items whose BridgeId is X. Edits to the returned items do not reach
				// PortInfo, and PortInfo must be non-null whenever SPTreeResult is set.
				return SPTreeResult == null ? null :
					SPTreeResult.PortInfo
						.Select(
							pf =>
								new SpanningTreePortItem
								{
									BridgeId = SPTreeResult.BridgeID,
									Port = pf.Port,
									PortState = pf.PortState,
									PortEnable = pf.PortEnable,
									PortDesignatedRoot = pf.PortDesignatedRoot,
									PortDesignatedBridge = pf.PortDesignatedBridge,
									PortDesignatedPort = pf.PortDesignatedPort
								})
						.ToArray();
			}
		}

		public LldpTopologyItem[] LldpEntries
		{
			get { return (LldpResult == null) ? null : LldpResult.Items; }
		}
	}
}
