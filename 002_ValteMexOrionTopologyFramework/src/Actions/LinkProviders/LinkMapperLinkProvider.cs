/*
 * Wraps another link provider and widens the links it reports: each link from the inner provider
 * is passed through every mapper, and the original links are gathered together with all mapped
 * results. Every other call goes straight to the inner provider, so node generation,
 * actualization, duplicate handling and ToString are unchanged.
 */
using System.Collections.Generic;
using System.Linq;

using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Actions.LinkProviders
{
	public sealed class LinkMapperLinkProvider : ILinkProvider
	{
		private readonly ILinkProvider linkProvider;
		private readonly List<ILinkMapper> mappers;

		public bool CanGenerateNodes => linkProvider.CanGenerateNodes;

		public LinkMapperLinkProvider(ILinkProvider linkProvider, IEnumerable<ILinkMapper> linkMappers)
		{
			this.linkProvider = linkProvider;
			this.mappers = linkMappers.ToList();
		}

		public void Actualize(INode nodeInfo)
		{
			this.linkProvider.Actualize(nodeInfo);
		}

		public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
		{
			var links = this.linkProvider.GetLinksToCurrentNodes(nodeInfo);
			var retVal = new LinksStorage();
			retVal.AddRange(links);

			// Mapping is one level deep: mappers only see the inner provider's links, never a link
			// made by another mapper, so 2 links and 3 mappers give 6 Map calls.
			foreach (var link in links)
			{
				foreach (var mapper in this.mappers)
				{
					var mappedLinks = mapper.Map(link);
					retVal.AddRange(mappedLinks);
				}
			}

			return retVal.GetLinks();
		}

		public Maybe<INode> GetNewNode(INode nodeInfo)
		{
			return this.linkProvider.GetNewNode(nodeInfo);
		}

		public void RejectDuplicate(INode existingNode, INode duplicate)
		{
			this.linkProvider.RejectDuplicate(existingNode, duplicate);
		}

		public override string ToString()
		{
			return this.linkProvider.ToString();
		}
	}
}
