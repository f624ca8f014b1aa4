/*
 * Pairs a node with the storage of links gathered for it; both arguments pass through
 * ParameterCheck.IsNotNull before being kept.
 */
using ValteMex.Orion.Topology.Framework.Common;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public sealed class NewNodeLinks
	{

		public INode Node { get; private set; }
		public LinksStorage Links { get; private set; }

		public NewNodeLinks(INode node, LinksStorage links)
		{
			ParameterCheck.IsNotNull(node, "node");
			ParameterCheck.IsNotNull(links, "links");

			Node = node;
			Links = links;
		}
	
	}
}
