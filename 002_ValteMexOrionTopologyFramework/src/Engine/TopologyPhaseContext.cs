/*
 * Holds a phase's input nodes, copied at construction so later changes to the caller's sequence
 * are not seen.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public sealed class TopologyPhaseContext
	{
		public IEnumerable<INode> InputNodes { get; private set; }
		
		public TopologyPhaseContext(IEnumerable<INode> inputNodes)
		{
			InputNodes = new List<INode>(inputNodes);
		}
	}
}
