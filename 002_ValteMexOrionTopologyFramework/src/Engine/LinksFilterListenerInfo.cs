/*
 * Carries the details of one link-filter decision to a listener: the action taken, source and
 * target node ids as plain ints, the data source id, the filter name and a description. One
 * constructor records a removed link and keeps the link itself. The other records a node moved to
 * another target and leaves Link null, so readers should check Action before using Link.
 */
using ValteMex.Orion.Topology.Framework.Links;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public sealed class LinksFilterListenerInfo
	{
		/// <summary>
		/// The link must not be null, because both node ids are read from it straight away.
		/// </summary>
		public LinksFilterListenerInfo(Layer2CamBasedLinkTo link, NID dataSource, string filterName, string description)
		{
			Action = LinkFilterAction.Removed;
			Link = link;
			SourceNodeId = link.SourceNodeId.Value;
			TargetNodeId = link.TargetNodeId.Value;
			DataSource = dataSource.Value;
			FilterName = filterName;
			Description = description;
		}

		/// <summary>
		/// The source id comes from the new node rather than from a link, and the given targetNode
		/// supplies the target id.
		/// </summary>
		public LinksFilterListenerInfo(NewNodeLinks newNodeLinks, NID targetNode, NID dataSource, string filterName, string description)
		{
			Action = LinkFilterAction.Moved;
			Link = null;
			SourceNodeId = newNodeLinks.Node.Id.Value;
			TargetNodeId = targetNode.Value;
			DataSource = dataSource.Value;
			FilterName = filterName;
			Description = description;
		}

		public LinkFilterAction Action { get; private set; }
		public ILinkTo Link { get; private set; }
		public int SourceNodeId { get; private set; }
		public int TargetNodeId { get; private set; }
		public int DataSource { get; private set; }
		public string FilterName { get; private set; }
		public string Description { get; private set; }
	}
}
