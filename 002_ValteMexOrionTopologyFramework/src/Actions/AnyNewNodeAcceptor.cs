/*
 * Accepts every candidate node unconditionally, so no new node is ever filtered out.
 */
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Actions
{
	public class AnyNewNodeAcceptor : INewNodeAcceptor
	{
		public bool Accepts(INode newNode)
		{
			return true;
		}
	}
}
