/*
 * Forwards every provider call to the wrapped provider unchanged and only replaces its ToString
 * text with a fixed name, so the same provider can appear under a chosen label.
 */
using System.Collections.Generic;

using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Actions.LinkProviders
{
	public sealed class NamedProxyLinkProvider : ILinkProvider
	{
		private readonly string name;
		private readonly ILinkProvider linkProvider;

		public bool CanGenerateNodes => linkProvider.CanGenerateNodes;

		public NamedProxyLinkProvider(string name, ILinkProvider linkProvider)
		{
			// Both arguments go through ParameterCheck before anything is stored, so the checks
			// run at construction rather than on the first forwarded call.
			ParameterCheck.IsNonEmptyString(name, "name");
			ParameterCheck.IsNotNull(linkProvider, "linkProvider");
			this.name = name;
			this.linkProvider = linkProvider;
		}

		public void Actualize(INode nodeInfo)
		{
			this.linkProvider.Actualize(nodeInfo);
		}

		public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
		{
			return this.linkProvider.GetLinksToCurrentNodes(nodeInfo);
		}

		public Maybe<INode> GetNewNode(INode nodeInfo)
		{
			return this.linkProvider.GetNewNode(nodeInfo);
		}

		public void RejectDuplicate(INode existingNode, INode duplicate)
		{
			this.linkProvider.RejectDuplicate(existingNode, duplicate);
		}

		/// <summary>
		/// The stored name is returned instead of the inner provider's text, whereas
		/// LinkMapperLinkProvider forwards ToString to its inner provider.
		/// </summary>
		public override string ToString()
		{
			return this.name;
		}
	}
}
