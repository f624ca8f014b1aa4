/*
 * Holds the final node set, which the constructor copies into a new list.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public sealed class Result
	{
		public IEnumerable<INode> Nodes { get; private set; }

		public Result(IEnumerable<INode> nodes)
		{
			Nodes = new List<INode>(nodes);
		}
	}
}
