/*
 * Provides two link filters that prune newly proposed network segment membership links. Both walk
 * every node held by the NewNodeLinksManager, group that node's new segment membership links by
 * target node, and remove some groups or links from the node's new links. The first drops a whole
 * group when the target already has a link of another type. The second keeps only links whose
 * source is the segment containing one of the target's IP addresses. Both write start and end
 * messages through one shared logger.
 */
using System;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Topology.Calculation.Features;
using ValteMex.Orion.Topology.Calculation.Links;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Calculation.Filters
{
	public static class NetworkSegmentFilter
	{
        private const string FiltersLogNamespace = "ValteMex.Orion.Topology.Framework.LinkFilters";
		/// <summary>
		/// One logger serves both filters, and its name ends with the first filter's type name, so
		/// SingleLinkToSegment messages also appear under that name.
		/// </summary>
		private static readonly Log log = new Log(FiltersLogNamespace + "." + typeof(RemoveSegmentLinksWhenOtherPresent).Name);

		public static INewLinksFilter CreateRemoveSegmentLinksWhenOtherPresent()
        {
            return new RemoveSegmentLinksWhenOtherPresent();
        }
        
        public static INewLinksFilter CreateSingleLinkToSegment()
		{
			return new SingleLinkToSegment();
		}

		private class RemoveSegmentLinksWhenOtherPresent : INewLinksFilter, ITopologyPhaseAction
		{
			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager)
			{
                NetworkSegmentFilter.LogStart(log, GetType());

				// ToArray takes a snapshot of the node IDs before the loop, so iteration runs over
				// a fixed list while links are being removed.
				foreach (var newNodeLinks in newLinksManager.GetNodes().ToArray().Select(newLinksManager.GetLinksForNode))
				{
					var linksByDestination = newNodeLinks.Links.GetLinksOfType<NetworkSegmentMembershipLink>().GroupBy(it => it.TargetNodeId);
					foreach (var linkDestinationGroup in linksByDestination)
					{
						var destinationNode = nodeRepository.GetNodeById(linkDestinationGroup.Key);
						// The group is kept when every existing link of the target is a segment
						// membership link, or when it has none. The comparison checks exact types,
						// so a subclass of NetworkSegmentMembershipLink counts as another link.
						if (!destinationNode.GetLinks().Any(l => l.GetType() != typeof(NetworkSegmentMembershipLink)))
							continue;

						foreach (var linkToRemove in linkDestinationGroup)
							newNodeLinks.Links.RemoveLink(linkToRemove);
					}
				}

                NetworkSegmentFilter.LogEnd(log, GetType());
            }
        }
        
        private class SingleLinkToSegment : INewLinksFilter, ITopologyPhaseAction
		{
			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager)
			{
                NetworkSegmentFilter.LogStart(log, GetType());

				var nidsToProcess = newLinksManager.GetNodes().ToArray();
				// The candidate segments are the repository nodes whose IDs are among the nodes
				// with new links; the next loop matches targets against their NetworkSegment
				// feature.
				var nodesWithSegments = nodeRepository.AllNodes().Where(node => nidsToProcess.Any(nid => nid.Equals(node.Id))).ToList();
				foreach (var newNodeLinks in nidsToProcess.Select(newLinksManager.GetLinksForNode))
				{
					var linksByDestination = newNodeLinks.Links.GetLinksOfType<NetworkSegmentMembershipLink>().GroupBy(it => it.TargetNodeId);
					foreach (var linkDestinationGroup in linksByDestination)
					{
						var target = nodeRepository.GetNodeById(linkDestinationGroup.Key);
						var targetSegment = nodesWithSegments.FirstOrDefault(s =>
							target.GetFeature<IpAddressList>().Value.Any(ip => s.GetFeature<NetworkSegment>().Value.ContainsIP(ip)));

						foreach (var linkToRemove in linkDestinationGroup)
						{
							if (targetSegment != null)
							{
								// Only links coming from the matched segment survive. With no
								// match, every link in the group is removed, so a target keeps
								// links from one segment at most.
								if (linkToRemove.SourceNodeId.Equals(targetSegment.Id))
									continue;
							}
							newNodeLinks.Links.RemoveLink(linkToRemove);
						}
					}
				}

                NetworkSegmentFilter.LogEnd(log, GetType());
            }
        }

        private static void LogStart(Log logger, Type type) => logger.Info("Starting link filter " + type.Name);
        private static void LogEnd(Log logger, Type type) => logger.Info("Link filter " + type.Name + " finished");
    }
}
