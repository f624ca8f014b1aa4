/*
 * Indexes NewNodeLinks entries by their node's id and reports the link total across all of them.
 * AddNode uses Dictionary.Add, so a second entry for the same node id throws ArgumentException.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public sealed class NewNodeLinksManager
	{
		readonly Dictionary<NID, NewNodeLinks> byNode = new Dictionary<NID, NewNodeLinks>();

		public void AddNode(NewNodeLinks nodeLinks)
		{
			byNode.Add(nodeLinks.Node.Id, nodeLinks);
		}

		public IEnumerable<NID> GetNodes()
		{
			return byNode.Keys;
		}

		public IEnumerable<NewNodeLinks> GetLinkStorages()
		{
			return byNode.Values;
		}

		/// <summary>
		/// An id with no entry is handled through GetValueOrNull rather than the throwing indexer.
		/// </summary>
		public NewNodeLinks GetLinksForNode(NID nodeId)
		{
			return byNode.GetValueOrNull(nodeId);
		}

		internal int GetTotalLinksCount()
		{
			return byNode.Values.Select(it => it.Links.GetTotalLinksCount()).Sum();
		}
	}
}
