using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public interface INodeRepository
	{
		/// <summary>
		/// Looks up a node by its id; AllNodes enumerates every node held.
		/// </summary>
		INode GetNodeById(NID id);
		IEnumerable<INode> AllNodes();
	}
}
