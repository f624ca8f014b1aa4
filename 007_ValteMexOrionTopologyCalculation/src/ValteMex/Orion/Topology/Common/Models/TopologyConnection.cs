using ValteMex.Orion.Topology.Common.Enums;
using ValteMex.Orion.Topology.Common.Interfaces;

namespace ValteMex.Orion.Topology.Common.Models
{
	public class TopologyConnection : ITopologyConnection
	{
		public TopologyConnection()
		{
			// A new connection counts itself once, so Count starts at 1 rather than 0.
			Count = 1;
		}

		public TopologyConnectionType ConnectionType { get; set; }
		public int SourceNodeID { get; set; }
		public int MappedNodeID { get; set; }
		public int DataSourceNodeID { get; set; }
		/// <summary>
		/// Both interface ids are nullable, unlike the node ids.
		/// </summary>
		public int? SourceInterfaceID { get; set; }
		public int? MappedInterfaceID { get; set; }
		public int SourcePort { get; set; }
		public string TargetMac { get; set; }
		public string SubnetCidr { get; set; }
		public string LinkType { get; set; }
		public string SrcType { get; set; }
		public string DestType { get; set; }
		public string LayerType { get; set; }
		public bool IsSourceNodeShadow { get; set; }
		public bool IsMappedNodeShadow { get; set; }
		public int Count { get; set; }

		public override string ToString()
		{
			// A null value prints as empty text: layer "L2", nodes 5 and 7, no source interface,
			// mapped interface 3 and no link type give "L2 5: -> 7:3 ()".
			return string.Format("{0} {1}:{2} -> {3}:{4} ({5})", LayerType, SourceNodeID, SourceInterfaceID, MappedNodeID, MappedInterfaceID, LinkType);
		}
	}
}
