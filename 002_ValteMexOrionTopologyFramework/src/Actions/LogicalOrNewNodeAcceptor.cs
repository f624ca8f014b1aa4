/*
 * Accepts a node if any wrapped acceptor does, stopping at the first acceptance. With no acceptors
 * it rejects every node; the input sequence is copied at construction.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Actions
{
	public sealed class LogicalOrNewNodeAcceptor : INewNodeAcceptor
	{
		private readonly List<INewNodeAcceptor> acceptors;

		public LogicalOrNewNodeAcceptor(IEnumerable<INewNodeAcceptor> acceptors)
		{
			this.acceptors = new List<INewNodeAcceptor>(acceptors);
		}

		public bool Accepts(INode newNode)
		{
			return acceptors.Any(it => it.Accepts(newNode));
		}
	}
}
