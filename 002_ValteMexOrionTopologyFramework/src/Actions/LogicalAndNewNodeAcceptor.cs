/*
 * Combines acceptors so a node is accepted only if all of them accept it. Checking stops at the
 * first rejection, and an empty list accepts every node.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Actions
{
	public sealed class LogicalAndNewNodeAcceptor : INewNodeAcceptor
	{
		private readonly List<INewNodeAcceptor> acceptors;

		public LogicalAndNewNodeAcceptor(IEnumerable<INewNodeAcceptor> acceptors)
		{
			this.acceptors = new List<INewNodeAcceptor>(acceptors);
		}

		public bool Accepts(INode newNode)
		{
			return acceptors.All(it => it.Accepts(newNode));
		}
	}
}
