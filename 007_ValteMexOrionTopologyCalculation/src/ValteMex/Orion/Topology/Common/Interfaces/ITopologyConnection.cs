namespace ValteMex.Orion.Topology.Common.Interfaces
{
	/// <summary>
	/// One calculated connection between two nodes, as it is stored; an interface id of null or
	/// zero means that end has no known interface.
	/// </summary>
	public interface ITopologyConnection
	{
		int SourceNodeID { get; set; }
		int MappedNodeID { get; set; }
		int? SourceInterfaceID { get; set; }
		int? MappedInterfaceID { get; set; }
		string SrcType { get; set; }
		string DestType { get; set; }
		string LayerType { get; set; }

		/// <summary>
		/// How many times the connection was found; the highest count wins among redundant ones.
		/// </summary>
		int Count { get; set; }
	}
}
