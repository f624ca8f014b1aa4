/*
 * Prunes and reroutes pending Layer2CamBasedLinkTo links held in a NewNodeLinksManager. The
 * repository supplies the evidence: existing port-to-port links, direct links, bridge features and
 * virtual-machine links. Each filter first copies the pending CAM links into an array, usually
 * groups them by target node, port, MAC or node pair, and then removes or moves links in the
 * pending storage of the source node. Each removal or move is reported through
 * FilterBase.OnFilterApplied to the listener that Initialize sets from the configuration. Filters
 * that need reachability over direct links share one ITransitiveLinkManager, cached in the
 * IDataContainer under a fixed key. Later filters given the same container therefore reuse the
 * graph the first one built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Engine.Internals;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Links;

namespace ValteMex.Orion.Topology.Framework.Actions.LinkFilters
{
	/// <summary>
	/// Static factory for the CAM link filters. Each Create method returns a new filter instance.
	/// The only state shared between filters is the transitive link manager cached in a
	/// caller-supplied container.
	/// </summary>
	public static class Layer2CamBasedLinksFilter
	{
		/// <summary>
		/// Prefix of each per-filter logger name; every filter appends its class name to it.
		/// </summary>
		private const string filtersLogNamespace = "ValteMex.Orion.Topology.Framework.LinkFilters";

		/// <summary>
		/// General logger used for warnings, listener failures and pass summaries, separate from
		/// the per-filter loggers.
		/// </summary>
		private static readonly Log mainLog = new Log();

		/// <summary>
		/// Container key for the cached ITransitiveLinkManager. Every call to
		/// CreateDirectLinkManager with the same container returns the manager registered under
		/// this key.
		/// </summary>
		private const string DirectLinkGraphManagerKey = "Layer2CamBasedLinksFilter.DirectLinkGraphManagerKey";

		/// <summary>
		/// Resolves duplicities of layer2 cam based links. It keeps only a link with a lowest id.
		/// </summary>
		public static INewLinksFilter CreateByLowestId()
		{
			return new ByLowestId();
		}

		/// <summary>
		/// Resolves links which have the same source port. It keeps only one with lowest id.
		/// </summary>
		public static INewLinksFilter CreateBySharedPort()
		{
			// With keepAtLeastOne false, a target can lose every CAM link if all of them sit on
			// ports already used by port-to-port links.
			return new BySharedPort(false);
		}
		public static INewLinksFilter CreateBySharedPortAndKeepAtLeastOne()
		{
			// With keepAtLeastOne true, the last remaining link to a target is kept and a warning
			// is logged instead of removing it.
			return new BySharedPort(true);
		}

		/// <summary>
		/// <see cref="CreateBySharedPort"/> first takes direct links into accounts, that is if one link is already direct we just remove the transitive one.
		/// </summary>
		public static INewLinksFilter CreateBySharedPortWithDirectLink()
		{
			// Without the keep option, the last link to a target is removed too; a warning records
			// that the target lost all links.
			return new BySharedPortWithDirectLink(false);
		}
		public static INewLinksFilter CreateBySharedPortWithDirectLinkAndKeepAtLeastOne()
		{
			// Same rules as the previous factory, but the final link to each target survives with
			// a warning.
			return new BySharedPortWithDirectLink(true);
		}

		/// <summary>
		/// Removes a CAM link when a port-to-port link on the same source port leads, through
		/// direct links, to the CAM link's target. There is no keep-at-least-one option, so a
		/// target can lose all its links.
		/// </summary>
		public static INewLinksFilter CreateBySharedPortWithDirectLinkTransitively()
		{
			return new SharedPortWithDirectLinkTransitively();
		}

		/// <summary>
		/// If we have a path from source node to target node via direct links and one more path via cam based links we don't need the later one.
		/// </summary>
		public static INewLinksFilter CreateByFoundPathViaDirectLinks()
		{
			return new ByFoundPathViaDirectLinks();
		}

		/// <summary>
		/// If node send cam table we introduce new virtual node. Link to MAC on port but not regular link at once but only to this virtual node. This would
		/// help later resolution if more node are connected to same port.
		/// </summary>
		/// <param name="nodeFactory">Node factory which is used for creating Unknown nodes.</param>
		public static INewLinksFilter CreateMovingLinksToVirtualNode(INodeFactory nodeFactory)
		{
			return new MovingLinksToVirtualNode(nodeFactory);
		}
		
		/// <summary>
		/// Moves CAM links that collide on one source port to the neighbour already known on that
		/// port through a port-to-port link.
		/// </summary>
		public static INewLinksFilter CreateMovingLinksToDirectlyConnectedNode()
		{
			return new MovingLinksToDirectlyConnectedNode();
		}

		/// <summary>
		/// If the target node is processed several times there could be already existing layer 2 cam based link. It is
		/// necessary to remove new one.
		/// </summary>
		public static INewLinksFilter CreateByRemoveOverlappingLinks()
		{
			return new RemoveOverlappingLinks();
		}

		/// <summary>
		/// Remove all links where target node is bridge. This could happen because we read all cam tables and on bridges we know there is directly connected node.
		/// Links to bridges should be removed because from usability point of view it not so usefull.
		/// </summary>
		public static INewLinksFilter CreateByRemoveLinksToBridge()
		{
			return new RemoveLinksToBridge();
		}

		/// <summary>
		/// Remove links which have same target MAC, but different target node id then the others. For example link to core router to some switch can't be same as the link
		/// from some node to node so this example link must be removed.
		/// This filter were introduced in scope of UDT-9905 where we are removing data with MAC id 0000-0000-0000 and resulted cam tables appeared to be less reliable then before.
		/// </summary>
		public static INewLinksFilter CreateByRemoveLinksToDuplicateMacAddress()
		{
			return new RemoveLinksToDuplicateMacAddress();
		}

		/// <summary>
		/// If a node has more links via the same port and there is transitively connection between the targets remove one.
		/// Or remove the target, which is connected only via this source port and it already has a lot of direct links.
		/// </summary>
		public static INewLinksFilter CreateFilterRemoveByTransitiveConnection()
		{
			return new RemoveByTransitiveConnection();
		}

		/// <summary>
		/// Removes links to nodes which are transitively connected via another node from the source link.
		/// The implementation does not take into account direct links, which are targets in creation.
		/// So the result may depend on their creation order.
		/// </summary>
		public static INewLinksFilter RemoveTransitiveLinksFromPureTargets()
		{
			return new RemoveTransitiveLinksFromPureTargetsImpl();
		}

		/// <summary>
		/// Removes every pending CAM link whose target node has a VirtualMachineToHostLinkTo link
		/// in the repository; none is kept per target.
		/// </summary>
		public static INewLinksFilter CreateByRemoveNodesToVirtualMachine()
		{
			return new RemoveNodesToVirtualMachine();
		}

		/// <summary>
		/// Returns the manager cached in the container under DirectLinkGraphManagerKey. If the
		/// lookup reports IsNone, it builds a manager over Layer2PortToPortLinkTo links of the
		/// given repository and registers it before returning it. A cached manager is returned as
		/// it is, without rebuilding it for the repository passed on that call.
		/// </summary>
		private static ITransitiveLinkManager CreateDirectLinkManager(INodeRepository nodes,
			IDataContainer container)
		{
			var directLink = container.GetValue<ITransitiveLinkManager>(DirectLinkGraphManagerKey);
			if(directLink.IsNone)
			{
				var ret = TransitiveLinkManagerFactory.Create<Layer2PortToPortLinkTo>(nodes);
				container.Register(DirectLinkGraphManagerKey, ret);
				return ret;
			}
			return directLink.Value;
		}

		/// <summary>
		/// LogStart and LogEnd bracket every filter run with info messages that carry the runtime
		/// class name.
		/// </summary>
		private static void LogStart(Log logger, Type type)
		{
			logger.Info($"Starting link filter {type.Name}");
		}

		private static void LogEnd(Log logger, Type type)
		{
			logger.Info($"Link filter {type.Name} finished");
		}

		/// <summary>
		/// Base class holding the listener and logging configuration for every filter. Until
		/// Initialize runs, the default listener and an empty logging configuration are in effect.
		/// </summary>
		internal class FilterBase : ITopologyPhaseActionInit
		{
			/// <summary>
			/// Shared fallback listener, used both before Initialize and when the configuration
			/// supplies no listener.
			/// </summary>
			private static readonly ILinksFilterListener
				DefaultListener = new DefaultLinksFilterListener();

			private ILinksFilterListener _listener = DefaultListener;

			/// <summary>
			/// Starts empty so that the LogCfg.LinksFiltering checks have a value even if
			/// Initialize is never called.
			/// </summary>
			private ILoggingConfiguration _logCfg = LoggingConfiguration.CreateEmpty();

			/// <summary>
			/// Catches and logs any exception thrown by the listener. A failing listener therefore
			/// cannot stop a filter partway through its removals and leave the pending links half
			/// processed.
			/// </summary>
			protected void OnFilterApplied(LinksFilterListenerInfo info)
			{
				try
				{
					_listener.FilterApplied(info);
				}
				catch(Exception ex)
				{
					mainLog.Error("Failed to notify links filter listener because of the excpetion.", ex);
				}
			}

			protected ILoggingConfiguration LogCfg => _logCfg;

			/// <summary>
			/// A null LinksFilterListener in the configuration falls back to the default listener.
			/// The parent phase's logging configuration then gates the per-link verbose messages in
			/// every filter.
			/// </summary>
			public void Initialize(TopologyConfiguration configuration, ITopologyPhase parentPhase, TopologyPhaseContext phaseContext)
			{
				_listener = configuration.LinksFilterListener ?? DefaultListener;
				_logCfg = parentPhase.LoggingConfiguration;
			}
		}

		/// <summary>
		/// Keeps, for each target node, only the CAM links coming from the smallest source node id.
		/// </summary>
		private class ByLowestId : FilterBase, INewLinksFilter
		{
			private static Log log = new Log($"{filtersLogNamespace}.{typeof(ByLowestId).Name}");

			/// <summary>
			/// Flattens all pending CAM links and groups them by target. In every group with more
			/// than one link, it removes each link whose source id differs from the group's minimum
			/// source id. Example: links to T from sources 5, 3 and 9 give a minimum of 3, so the
			/// links from 5 and 9 are removed. If source 3 has two links to T, both stay.
			/// </summary>
			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager nodes)
			{
				LogStart(log, this.GetType());
				// The ToArray calls materialise the nodes and links before any RemoveLink call.
				// The groups therefore reflect the pending links as they were when the filter
				// started.
				foreach(var groupByTargetNodeId in nodes.GetNodes()
					.ToArray()
					.Select(up => nodes.GetLinksForNode(up))
					.SelectMany(it => it.Links.GetLinksOfType<Layer2CamBasedLinkTo>())
					.ToArray()
					.GroupBy(it => it.TargetNodeId)
					.Where(it => it.Count() > 1))
				{
					var _ = groupByTargetNodeId.Key;
					var links = groupByTargetNodeId.AsEnumerable();
					var minNodeId = links.Min(it => it.SourceNodeId);
					foreach(var link in links)
					{
						var srcId = link.SourceNodeId;
						if(srcId != minNodeId)
						{
							// The link is removed from the pending storage of its own source node,
							// the place where it was read from.
							nodes.GetLinksForNode(srcId).Links.RemoveLink(link);
							var listenerInfo = CreateListenerInfo(link, srcId);
							OnFilterApplied(listenerInfo);
						}
					}
				}
				LogEnd(log, this.GetType());
			}

			private static LinksFilterListenerInfo CreateListenerInfo(Layer2CamBasedLinkTo link, NID srcId)
			{
				var description =
					"Removed so as there is preserved only one link of type Layer2CamBasedLinkTo (from source to N) and that one with lowest SourceNodeId";
				return new LinksFilterListenerInfo(link, srcId, nameof(ByLowestId), description);
			}
		}

		/// <summary>
		/// Removes CAM links whose source port is already taken, on the same source node, by a
		/// port-to-port link in the repository.
		/// </summary>
		private class BySharedPort : FilterBase, INewLinksFilter
		{
			/// <summary>
			/// When true, a target never drops below one remaining CAM link in this filter.
			/// </summary>
			private readonly bool keepAtLeastOne;

			public BySharedPort(bool keepAtLeastOne)
			{
				this.keepAtLeastOne = keepAtLeastOne;
			}

			private static Log log = new Log($"{filtersLogNamespace}.{typeof(BySharedPort).Name}");

			/// <summary>
			/// For each target group it counts the links, then tests each link's source node in the
			/// repository for a Layer2PortToPortLinkTo whose port IsSimilar to the CAM link's port.
			/// A matching link is removed and the count drops, unless keepAtLeastOne holds and only
			/// one link is left. Example: target T has 3 links, all on used ports. With the keep
			/// option, the first two go (3→2→1) and the third stays with a warning. Without it, all
			/// three go, and the count of 0 triggers the "all removed" warning.
			/// </summary>
			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager)
			{
				LogStart(log, this.GetType());
				foreach(var linksByTargetNode in newLinksManager.GetNodes().ToArray().Select(it => newLinksManager.GetLinksForNode(it)).SelectMany(it => it.Links.GetLinksOfType<Layer2CamBasedLinkTo>()).ToArray().GroupBy(it => it.TargetNodeId))
				{
					var target = linksByTargetNode.Key;
					// Number of links still pending for this target. It is decremented on each
					// removal and drives both keep-at-least-one decisions.
					var countInitialLinks = linksByTargetNode.Count();
					foreach(var link in linksByTargetNode)
					{
						var sourceNodeId = link.SourceNodeId;
						var sourcePort = link.SourcePort;
						// The port check reads the repository node, not the pending links, so only
						// port-to-port links that already exist count as occupying a port.
						if(nodeRepository.GetNodeById(sourceNodeId).GetLinksOfType<Layer2PortToPortLinkTo>().Any(it => it.SourcePort.IsSimilar(sourcePort)))
						{
							var node = newLinksManager.GetLinksForNode(sourceNodeId);
							if(!keepAtLeastOne || countInitialLinks > 1)
							{
								node.Links.RemoveLink(link);
								countInitialLinks--;
								var listenerInfo = CreateListenerInfo(sourcePort, link, sourceNodeId);
								OnFilterApplied(listenerInfo);
							
								// Per-link verbose logging needs verbose level enabled,
								// links-filtering logging enabled, and acceptance of this source,
								// target and link by the configuration.
								if(log.IsVerboseEnabled && LogCfg.LinksFiltering.IsEnabled &&
									LogCfg.LinksFiltering.Accept(nodeRepository.GetNodeById(link.SourceNodeId),
										nodeRepository.GetNodeById(link.TargetNodeId), link)) {
									log.VerboseFormat("Removing link: '{0}' because source port '{1}' is already used on node '{2}'.", link, sourcePort, sourceNodeId);
								}
							}
							else if(keepAtLeastOne && countInitialLinks <= 1)
							{
								mainLog.WarnFormat(
									"One link '{0}' with target node '{1}' has been detected as incorrect but kept there because of required setting.",
									link, target);
							}
						}
					}

					// Reachable only without the keep option, since with it removal stops while
					// one link remains.
					if(countInitialLinks <= 0)
					{
						mainLog.WarnFormat("All links with target node '{0}' has been removed by filter.", target);
					}
				}

				LogEnd(log, this.GetType());
			}

			private static LinksFilterListenerInfo CreateListenerInfo(Layer2PortInfo sourcePort, Layer2CamBasedLinkTo link, NID srcId)
			{
				var description = $"Removed because port {sourcePort} is already used for different link";
				return new LinksFilterListenerInfo(link, srcId, nameof(BySharedPort), description);
			}
		}

		/// <summary>
		/// Removes CAM links whose source port carries a port-to-port link pointing at another
		/// source of the same target, or into a direct-link path that reaches such a source.
		/// </summary>
		private class BySharedPortWithDirectLink : FilterBase, INewLinksFilterEx
		{
			private readonly bool keepAtLeastOne;

			public BySharedPortWithDirectLink(bool keepAtLeastOne)
			{
				this.keepAtLeastOne = keepAtLeastOne;
			}

			private static readonly Log log =
				new Log($"{filtersLogNamespace}.{typeof(BySharedPortWithDirectLink).Name}");

			/// <summary>
			/// This overload passes a new EmptyDataContainer instead of a container shared with
			/// other filters.
			/// </summary>
			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager)
			{
				Filter(nodeRepository, newLinksManager, new EmptyDataContainer());
			}

			/// <summary>
			/// For each CAM link, it walks the repository port-to-port links on a similar source
			/// port. The first rule removes the link when that port-to-port link targets another
			/// node that also has a CAM link to the same target. The second rule removes it when
			/// the direct-link manager finds the port-to-port link's endpoints transitively
			/// connected with any node in that source set. Each branch ends with break, so at most
			/// one existing link decides per CAM link.
			/// </summary>
			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager,
				IDataContainer container)
			{
				LogStart(log, GetType());
				var directLinks = Layer2CamBasedLinksFilter.CreateDirectLinkManager(nodeRepository, container);
				var vertices = newLinksManager.GetNodes().ToList().Select(it => newLinksManager.GetLinksForNode(it));
				// The total count of CAM links pre-sizes the list that the grouping is built from.
				var count = vertices.Sum(it => it.Links.GetLinksOfType<Layer2CamBasedLinkTo>().CountEx());
				foreach(var linksByTargetNode in vertices.SelectMany(it => it.Links.GetLinksOfType<Layer2CamBasedLinkTo>()).ToList(count)
					.GroupBy(it => it.TargetNodeId))
				{
					var target = linksByTargetNode.Key;
					// The source set is fixed before any removal, so sources whose links have
					// already been dropped still count as evidence against later links in the
					// group.
					var sources = linksByTargetNode.Select(it => it.SourceNodeId).ToHashSet();
					var sourcesSet = new ReadOnlySetWrapper<NID>(sources);
					var countInitialLinks = linksByTargetNode.Count();
					foreach(var link in linksByTargetNode)
					{
						var sourceNodeId = link.SourceNodeId;
						var sourcePort = link.SourcePort;
						var node = nodeRepository.GetNodeById(sourceNodeId);
						var newLinks = newLinksManager.GetLinksForNode(sourceNodeId);
						foreach(var existingLink in node.GetLinksOfType<Layer2PortToPortLinkTo>()
							.Where(it => it.SourcePort.IsSimilar(sourcePort)))
						{
							// link from to same node like already existing one is wrong.
							if(sources.Contains(existingLink.TargetNodeId))
							{
								// Keep mode stops at the last link. The break leaves the
								// existing-link loop and moves on to the next CAM link with
								// nothing removed.
								if(countInitialLinks == 1 && keepAtLeastOne)
								{
									mainLog.WarnFormat(
										"All links for target node {0} has been detected as incorrect. Keeping last link '{1}' to make node connected.",
										target, link);
									break;
								}

								// Without keep mode, the last link is still removed, with a
								// warning that the target is left unconnected.
								if(countInitialLinks == 1 && !keepAtLeastOne)
								{
									mainLog.WarnFormat(
										"All links for target node {0} has been detected as incorrect and removed.",
										target);
								}

								newLinks.Links.RemoveLink(link);
								countInitialLinks--;
								var listenerInfo = CreateListenerInfo(sourcePort, link);
								OnFilterApplied(listenerInfo);
								if(log.IsVerboseEnabled && LogCfg.LinksFiltering.IsEnabled && LogCfg.LinksFiltering.Accept(nodeRepository.GetNodeById(link.SourceNodeId), nodeRepository.GetNodeById(link.TargetNodeId), link))
								{
									log.VerboseFormat("Removing link: '{0}' because source port '{1}' is already used on node '{2}' for link '{3}'.", link, sourcePort, sourceNodeId, existingLink);
								}
								break;
							}

							// Second rule: the shared port leads through direct links to some
							// other node that also reports the target in its CAM table.
							if(directLinks.AreTransitivelyConnectedWithSomeNode(existingLink.SourceNodeId,
								existingLink.TargetNodeId, sourcesSet))
							{
								if(countInitialLinks == 1 && keepAtLeastOne)
								{
									mainLog.WarnFormat(
										"All links for target node {0} has been detected as incorrect. Keeping last link '{1}' to make node connected.",
										target, link);
									break;
								}

								if(countInitialLinks == 1 && !keepAtLeastOne)
								{
									mainLog.WarnFormat(
										"All links for target node {0} has been detected as incorrect and removed.",
										target);
								}

								newLinks.Links.RemoveLink(link);
								countInitialLinks--;
								var listenerInfo = CreateListenerInfo(sourcePort, link);
								OnFilterApplied(listenerInfo);
								if(log.IsVerboseEnabled && LogCfg.LinksFiltering.IsEnabled && LogCfg.LinksFiltering.Accept(nodeRepository.GetNodeById(link.SourceNodeId), nodeRepository.GetNodeById(link.TargetNodeId), link))
								{
									log.InfoFormat("Removing link: '{0}' because source port '{1}' is already used on node '{2}' for link '{3}' starting path to another source link..", link, sourcePort, sourceNodeId, existingLink);
								}
								break;
							}
						}
					}
				}
				LogEnd(log, GetType());
			}

			private static LinksFilterListenerInfo CreateListenerInfo(Layer2PortInfo sourcePort, Layer2CamBasedLinkTo link)
			{
				var description = $"Removed because port {sourcePort} is already used for different link";
				return new LinksFilterListenerInfo(link, link.SourceNodeId, nameof(BySharedPortWithDirectLink), description);
			}
		}

		/// <summary>
		/// Removes a CAM link when the port-to-port link on its source port leads through direct
		/// links to the CAM link's target.
		/// </summary>
		private class SharedPortWithDirectLinkTransitively : FilterBase, INewLinksFilterEx
		{
			private static readonly Log log =
				new Log($"{filtersLogNamespace}.{typeof(SharedPortWithDirectLinkTransitively).Name}");

			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager)
			{
				Filter(nodeRepository, newLinksManager, new EmptyDataContainer());
			}

			/// <summary>
			/// For each CAM link, it checks the repository port-to-port links on a similar source
			/// port. The link is removed as soon as the manager reports the port-to-port link's
			/// endpoints transitively connected with the target. No count is kept, so every link to
			/// a target may go; the break stops checking further existing links once the CAM link
			/// is removed.
			/// </summary>
			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager,
				IDataContainer container)
			{
				LogStart(log, GetType());
				var directLinks = Layer2CamBasedLinksFilter.CreateDirectLinkManager(nodeRepository, container);
				foreach(var linksByTargetNode in newLinksManager.GetNodes()
					.ToArray()
					.Select(it => newLinksManager.GetLinksForNode(it))
					.SelectMany(it => it.Links.GetLinksOfType<Layer2CamBasedLinkTo>())
					.ToArray()
					.GroupBy(it => it.TargetNodeId))
				{
					var target = linksByTargetNode.Key;
					foreach(var link in linksByTargetNode)
					{
						var sourceNodeId = link.SourceNodeId;
						var sourcePort = link.SourcePort;
						var node = nodeRepository.GetNodeById(sourceNodeId);
						var newLinks = newLinksManager.GetLinksForNode(sourceNodeId);
						foreach(var existingLink in node.GetLinksOfType<Layer2PortToPortLinkTo>()
							.Where(it => it.SourcePort.IsSimilar(sourcePort)))
						{
							if(directLinks.AreTransitivelyConnected(existingLink.SourceNodeId,
								existingLink.TargetNodeId, target))
							{
								newLinks.Links.RemoveLink(link);
								var listenerInfo = CreateListenerInfo(link);
								OnFilterApplied(listenerInfo);
								break;
							}
						}
					}
				}
				LogEnd(log, GetType());
			}
			private static LinksFilterListenerInfo CreateListenerInfo(Layer2CamBasedLinkTo link)
			{
				var description = "Removed because of existing transitive connection";
				return new LinksFilterListenerInfo(link, link.SourceNodeId, "BySharedPortWithDirectLinkTransitively", description);
			}
		}

		/// <summary>
		/// Drops CAM links when the target's direct links already connect it to the CAM link's
		/// source.
		/// </summary>
		private class ByFoundPathViaDirectLinks : FilterBase, INewLinksFilterEx
		{
			private static readonly Log log = new Log($"{filtersLogNamespace}.{typeof(ByFoundPathViaDirectLinks).Name}");

			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager)
			{
				Filter(nodeRepository, newLinksManager, new EmptyDataContainer());
			}

			/// <summary>
			/// For each target group, it reads the target's Layer2DirectLinkTo links from the
			/// repository and skips the group if there are none. Otherwise each CAM link is removed
			/// when any of those direct links has endpoints that the manager reports transitively
			/// connected with the CAM link's source node.
			/// </summary>
			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager,
				IDataContainer container)
			{
				LogStart(log, GetType());
				var directLinksManager = CreateDirectLinkManager(nodeRepository, container);
				foreach(var groupedByTargetNode in newLinksManager.GetNodes().ToArray()
					.Select(newLinksManager.GetLinksForNode)
					.SelectMany(it => it.Links.GetLinksOfType<Layer2CamBasedLinkTo>())
					.ToArray()
					.GroupBy(it => it.TargetNodeId))
				{
					var targetNid = groupedByTargetNode.Key;
					// Fetched once per target and enumerated again for every CAM link in the group
					// by the Any call below.
					var allDirectlyConnectedLinks = nodeRepository.GetNodeById(targetNid).GetLinksOfType<Layer2DirectLinkTo>();
					if(allDirectlyConnectedLinks.AnyItems())
					{
						foreach(var linkTo in groupedByTargetNode)
						{
							var srcId = linkTo.SourceNodeId;
							var newLink = newLinksManager.GetLinksForNode(srcId);
							if(allDirectlyConnectedLinks.Any(it => directLinksManager.AreTransitivelyConnected(it.SourceNodeId, it.TargetNodeId, srcId)))
							{
								newLink.Links.RemoveLink(linkTo);
								var listenerInfo = CreateListenerInfo(linkTo);
								OnFilterApplied(listenerInfo);
							}
						}
					}
				}
				LogEnd(log, GetType());
			}

			private static LinksFilterListenerInfo CreateListenerInfo(Layer2CamBasedLinkTo link)
			{
				var description = "CAM link was removed because there exist direct path on Layer2.";
				return new LinksFilterListenerInfo(link, link.SourceNodeId, "FoundPathViaDirectLinks", description);
			}
		}

		/// <summary>
		/// Moves CAM links that collide on an unlinked port onto a newly created proxy node.
		/// </summary>
		private sealed class MovingLinksToVirtualNode : FilterBase, INewLinksFilter
		{
			/// <summary>
			/// Produces one new node for each colliding port that has no port-to-port link.
			/// </summary>
			private readonly INodeFactory nodeFactory;

			public MovingLinksToVirtualNode(INodeFactory nodeFactory)
			{
				this.nodeFactory = nodeFactory;
			}

			private static readonly Log log =
				new Log($"{filtersLogNamespace}.{typeof(MovingLinksToVirtualNode).Name}");

			/// <summary>
			/// For each pending node, it finds source ports carrying more than one CAM link with no
			/// port-to-port link on that port in the repository. The port's CAM links are
			/// re-created from a new proxy node and removed from the original. The original node
			/// keeps a single CAM link to the proxy on that port, and the proxy's links are added
			/// to the manager. Example: node A has CAM links to X, Y and Z on port 7, and no
			/// port-to-port link on port 7. A is left with A→P on port 7, and P gets P→X, P→Y and
			/// P→Z.
			/// </summary>
			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager)
			{
				LogStart(log, GetType());
				// The node list is copied before the loop, so proxy nodes added with AddNode
				// during the loop are not visited in this run.
				var sourceNodesWithNewLink = newLinksManager.GetNodes().ToArray().Select(it => newLinksManager.GetLinksForNode(it));
				using(var enumerator = sourceNodesWithNewLink.GetEnumerator())
				{
					while(enumerator.MoveNext())
					{
						var nodeWithNewLink = enumerator.Current;
						// all port which have more than just one link to cam
						var collidingPorts = nodeWithNewLink.Links.GetLinksOfType<Layer2CamBasedLinkTo>().GroupBy(it => it.SourcePort).Where(it => it.Count() > 1);
						// Ports that already carry a port-to-port link are left alone here; only
						// ports without a known neighbour get a proxy. Unlike the port-to-port
						// check in BySharedPort, this test uses set membership rather than
						// IsSimilar.
						var targetPorts = nodeWithNewLink.Node.GetLinksOfType<Layer2PortToPortLinkTo>().Select(it => it.SourcePort).ToReadOnlySet();
						foreach(var camLinks in collidingPorts)
						{
							var collidingPort = camLinks.Key;
							if(targetPorts.DoesNotContain(collidingPort))
							{
								var newUnknownNode = nodeFactory.Create();
								newUnknownNode.SetFeature(ProxyNode.Instance);
								var newNodeLinks = new NewNodeLinks(newUnknownNode, new LinksStorage());

								// The moved links keep their target node and MAC, but use
								// Layer2PortInfo.Unknown because the proxy has no known ports.
								newNodeLinks.Links.AddRange(camLinks.Select(it => new Layer2CamBasedLinkTo(newUnknownNode.Id, it.TargetNodeId, Layer2PortInfo.Unknown, it.TargetMac)));
								camLinks.ForEachItem(it => nodeWithNewLink.Links.RemoveLink(it));
								// The link to the proxy carries MacAddress.Empty, as no MAC
								// belongs to the created node.
								nodeWithNewLink.Links.AddLinkTo(new Layer2CamBasedLinkTo(nodeWithNewLink.Node.Id, newUnknownNode.Id, collidingPort, MacAddress.Empty));
								newLinksManager.AddNode(newNodeLinks);
								var listenerInfo = CreateListenerInfo(collidingPort, nodeWithNewLink, newUnknownNode);
								OnFilterApplied(listenerInfo);
								log.VerboseFormat("Links from node {0} moved to virtual node {1} via port {2}.", nodeWithNewLink.Node.Id, newUnknownNode.Id, collidingPort);
							}
						}
					}
				}
				LogEnd(log, GetType());
			}

			private static LinksFilterListenerInfo CreateListenerInfo(Layer2PortInfo srcPort, NewNodeLinks nodeWithNewLink, INode newUnknownNode)
			{
				var description = $"This connection was moved from DataSource node to Shadow Node because there were more possible connections on port {srcPort} from DataSource node";
				return new LinksFilterListenerInfo(nodeWithNewLink, newUnknownNode.Id, nodeWithNewLink.Node.Id, "LinksToVirtualNode", description);
			}
		}

		/// <summary>
		/// Moves CAM links that collide on one port to the node that a port-to-port link on that
		/// port already reaches.
		/// </summary>
		private sealed class MovingLinksToDirectlyConnectedNode : FilterBase, INewLinksFilter
		{
			private static readonly Log log =
				new Log($"{filtersLogNamespace}.{typeof(MovingLinksToDirectlyConnectedNode).Name}");

			/// <summary>
			/// For ports carrying more than one CAM link and also having port-to-port links, it
			/// re-creates those CAM links from the first neighbour on that port, with an Unknown
			/// port, and removes them from the original node. Unlike the proxy filter, no link from
			/// the original node to the neighbour is added.
			/// </summary>
			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager)
			{
				LogStart(log, GetType());
				var sourceNodesWithNewLink = newLinksManager.GetNodes().ToArray().Select(it => newLinksManager.GetLinksForNode(it));
				using(var enumerator = sourceNodesWithNewLink.GetEnumerator())
				{
					while(enumerator.MoveNext())
					{
						var nodeWithNewLink = enumerator.Current;
						{
							// all port which have more than just one link to cam
							var collidingPorts = nodeWithNewLink.Links.GetLinksOfType<Layer2CamBasedLinkTo>().GroupBy(it => it.SourcePort).Where(it => it.Count() > 1);
							var directConnections = nodeWithNewLink.Node.GetLinksOfType<Layer2PortToPortLinkTo>();
							// Maps each source port of the node's port-to-port links to its
							// neighbour ids; port lookup here uses key equality, not IsSimilar.
							var portsToTargetNodes = new MultiDictionary<Layer2PortInfo, NID>();

							directConnections.ForEachItem(it =>
							{
								portsToTargetNodes.Add(it.SourcePort, it.TargetNodeId);
							});
							foreach(var camLinks in collidingPorts)
							{
								var collidingPort = camLinks.Key;
								if(portsToTargetNodes.ContainsKey(collidingPort))
								{
									// When several neighbours share the port, only the first one
									// returned receives the moved links.
									var destinationNodeId = portsToTargetNodes.GetValuesForKey(collidingPort).First();
									var destinationNode = nodeRepository.GetNodeById(destinationNodeId);
									NewNodeLinks destinationNodeNewLink = newLinksManager.GetLinksForNode(destinationNode.Id);
									// If the neighbour has no pending entry yet, a new empty one
									// is created and registered so the moved links have somewhere
									// to live.
									if(destinationNodeNewLink == null)
									{
										destinationNodeNewLink = new NewNodeLinks(destinationNode, new LinksStorage());
										newLinksManager.AddNode(destinationNodeNewLink);
									}
									destinationNodeNewLink.Links.AddRange(camLinks.Select(it => new Layer2CamBasedLinkTo(destinationNode.Id, it.TargetNodeId, Layer2PortInfo.Unknown, it.TargetMac)));
									camLinks.ForEachItem(it => nodeWithNewLink.Links.RemoveLink(it));
									var listenerInfo = CreateListenerInfo(collidingPort, nodeWithNewLink, destinationNode);
									OnFilterApplied(listenerInfo);
									log.VerboseFormat("Links from node {0} moved to node {1} via port {2}.", nodeWithNewLink.Node.Id, destinationNode.Id, collidingPort.ToString());
								}
							}
						}
					}
				}
				LogEnd(log, GetType());
			}

			private static LinksFilterListenerInfo CreateListenerInfo(Layer2PortInfo srcPort, NewNodeLinks nodeWithNewLink, INode destinationNode)
			{
				var description = $"This connection was moved from DataSource node to SourceNode because there were more possible connections on port {srcPort} from DataSource node";
				return new LinksFilterListenerInfo(nodeWithNewLink, destinationNode.Id, nodeWithNewLink.Node.Id, "LinksToDirectlyConnectedNode", description);
			}
		}

		/// <summary>
		/// Removes all but one of several pending CAM links that connect the same pair of nodes.
		/// </summary>
		private sealed class RemoveOverlappingLinks : FilterBase, INewLinksFilter
		{
			private static readonly Log log = new Log($"{filtersLogNamespace}.{typeof(RemoveOverlappingLinks).Name}");

			/// <summary>
			/// Groups all pending CAM links by an Int64 key built from the source and target id
			/// values. For every key with at least two links, it keeps the first link in group
			/// order and removes the rest. Example: two links A→T on different ports share a key,
			/// so the second is removed.
			/// </summary>
			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager)
			{
				LogStart(log, GetType());
				foreach(var group in newLinksManager.GetNodes().ToArray().Select(it => newLinksManager.GetLinksForNode(it)).SelectMany(it => it.Links.GetLinksOfType<Layer2CamBasedLinkTo>()).ToArray().GroupBy(it => ArithmeticHelper.CreateInt64(it.SourceNodeId.Value, it.TargetNodeId.Value)).Where(it => it.AtLeast(2)))
				{
					// The logged link is the one kept; the links removed after it are logged per
					// link only at verbose level.
					log.InfoFormat("Removing following links except '{0}' because they connect same node.", group.FirstOrDefault());

					foreach(var item in group.Skip(1))
					{
						var srcId = item.SourceNodeId;
						newLinksManager.GetLinksForNode(srcId).Links.RemoveLink(item);
						var listenerInfo = CreateListenerInfo(item);
						OnFilterApplied(listenerInfo);
						if(log.IsVerboseEnabled && LogCfg.LinksFiltering.IsEnabled && LogCfg.LinksFiltering.Accept(nodeRepository.GetNodeById(item.SourceNodeId), nodeRepository.GetNodeById(item.TargetNodeId), item))
						{
							log.VerboseFormat("Removed link: '{0}'.", item.ToString());
						}
					}
				}
				LogEnd(log, GetType());
			}

			private static LinksFilterListenerInfo CreateListenerInfo(Layer2CamBasedLinkTo item)
			{
				// PortId may be null; the null-conditional leaves the port blank in the
				// description instead of throwing.
				var description = $"Removed following link because there already exists Layer2Cam link which connects same node. Source Port: {item.SourcePort.PortId?.Value} Target MAC {item.TargetMac}";
				return new LinksFilterListenerInfo(item, item.SourceNodeId, "RemoveOverlapingLinks", description);
			}
		}

		/// <summary>
		/// Removes CAM links whose target is a node with the bridge feature.
		/// </summary>
		private sealed class RemoveLinksToBridge : FilterBase, INewLinksFilter
		{
			private static readonly Log log = new Log($"{filtersLogNamespace}.{typeof(RemoveLinksToBridge).Name}");

			/// <summary>
			/// Builds, once, the set of repository nodes for which HasFeature(310) is true. It then
			/// removes every pending CAM link whose target is in that set, with no
			/// keep-at-least-one limit.
			/// </summary>
			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager)
			{
				LogStart(log, GetType());
				var camLinks = newLinksManager.GetNodes().ToArray().Select(newLinksManager.GetLinksForNode)
					.SelectMany(it => it.Links.GetLinksOfType<Layer2CamBasedLinkTo>()).ToArray();
				var nodesWithCamTable =
					nodeRepository.AllNodes().Where(it => it.HasFeature(310)).Select(it => it.Id)
						.ToReadOnlySet();
				foreach(var item in camLinks.Where(it => nodesWithCamTable.Contains(it.TargetNodeId)))
				{
					newLinksManager.GetLinksForNode(item.SourceNodeId).Links.RemoveLink(item);
					var listenerInfo = CreateListenerInfo(item);
					OnFilterApplied(listenerInfo);
					if(log.IsVerboseEnabled && LogCfg.LinksFiltering.IsEnabled && LogCfg.LinksFiltering.Accept(nodeRepository.GetNodeById(item.SourceNodeId), nodeRepository.GetNodeById(item.TargetNodeId), item))
					{
						log.VerboseFormat("Removed link '{0}' because target node '{1}' is bridge.", item, item.TargetNodeId);
					}
				}
				LogEnd(log, GetType());
			}

			private static LinksFilterListenerInfo CreateListenerInfo(Layer2CamBasedLinkTo link)
			{
				var description = "Removed following link because target node has bridge, too.";
				return new LinksFilterListenerInfo(link, link.SourceNodeId, nameof(RemoveLinksToBridge), description);
			}
		}


		/// <summary>
		/// Removes CAM links through a MAC seen on several nodes, when the target is also reachable
		/// through another MAC.
		/// </summary>
		private sealed class RemoveLinksToDuplicateMacAddress : FilterBase, INewLinksFilter
		{
			private static readonly Log log =
				new Log($"{filtersLogNamespace}.{typeof(RemoveLinksToDuplicateMacAddress).Name}");


			/// <summary>
			/// A MAC is suspicious when pending links map it to at least two distinct target nodes.
			/// For each target node, it counts that node's links through non-suspicious MACs. A
			/// link through a suspicious MAC is removed only when its target has at least one such
			/// other link, so no target loses all its links here. Example: MAC M points to T1 and
			/// T2, and T1 is also reached through MAC N. The counts are T1=1 and T2=0, so M→T1 is
			/// removed and M→T2 stays.
			/// </summary>
			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager)
			{
				LogStart(log, GetType());
				var camLinks = newLinksManager.GetNodes().ToArray().Select(it => newLinksManager.GetLinksForNode(it))
					.SelectMany(it => it.Links.GetLinksOfType<Layer2CamBasedLinkTo>()).ToArray();

				var byMacAddresses = camLinks
					.GroupBy(it => it.TargetMac)
					.Where(it => it.Select(it2 => it2.TargetNodeId).Distinct().AtLeast(2)).ToList();
				var suspiciousMacs = byMacAddresses.Select(it => it.Key).ToReadOnlySet();

				// Counts are computed once before the loop. Only suspicious-MAC links are removed,
				// so the counted non-suspicious links stay valid throughout.
				var byTargetNode = camLinks
					.GroupBy(it => it.TargetNodeId)
					.ToDictionary(it => it.Key,
						it => it.Count(it2 => !suspiciousMacs.Contains(it2.TargetMac)));
				foreach(var linksToMac in byMacAddresses)
				{
					// The dictionary lookup cannot miss, because every link's target was a
					// grouping key when byTargetNode was built.
					foreach(var link in linksToMac.Where(it => byTargetNode[it.TargetNodeId] > 0))
					{
						newLinksManager.GetLinksForNode(link.SourceNodeId).Links.RemoveLink(link);
						var listenerInfo = CreateListenerInfo(linksToMac, link);
						OnFilterApplied(listenerInfo);
						if(log.IsVerboseEnabled && LogCfg.LinksFiltering.IsEnabled && LogCfg.LinksFiltering.Accept(nodeRepository.GetNodeById(link.SourceNodeId), nodeRepository.GetNodeById(link.TargetNodeId), link))
						{
							log.VerboseFormat(
								"Removing link '{0}' because MAC '{1}' is registered on more nodes and target node '{2}' is connected also via different MAC address.",
								link, linksToMac.Key, link.TargetNodeId);
						}
					}
				}
				LogEnd(log, GetType());
			}

			private static LinksFilterListenerInfo CreateListenerInfo(IGrouping<MacAddress, Layer2CamBasedLinkTo> linksToMac, Layer2CamBasedLinkTo additionalLink)
			{
				var description = $"Removed following link because MAC {linksToMac.Key} is registred on more nodes and target node is connected also via different MAC address";
				return new LinksFilterListenerInfo(additionalLink, additionalLink.SourceNodeId, nameof(RemoveLinksToDuplicateMacAddress), description);
			}
		}

		/// <summary>
		/// Removes CAM links to nodes that never send CAM links themselves, when the source's port
		/// leads to another CAM source that also sees the same target.
		/// </summary>
		private sealed class RemoveTransitiveLinksFromPureTargetsImpl : FilterBase, INewLinksFilterEx
		{
			private static readonly Log log = new Log($"{filtersLogNamespace}.{typeof(RemoveByTransitiveConnection).Name}");

			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager)
			{
				Filter(nodeRepository, newLinksManager, new EmptyDataContainer());
			}

			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager,
				IDataContainer container)
			{
				LogStart(log, GetType());
				
				DoFilter(nodeRepository, newLinksManager, container);
				
				LogEnd(log, GetType());
			}

			/// <summary>
			/// Source CAM nodes are the sources of any pending CAM link, and pure targets are
			/// targets never found among them. Bridged links are CAM links with a known PortId
			/// between two source CAM nodes; they fill a map from (source, port) to the ids they
			/// reach. A link S→T on port p is removed when that map entry intersects T's set of
			/// sources. Example: B1 on port 3 reaches B2, and both B1 and B2 report H. The entry
			/// for (B1,3) holds B2, which is in H's sources, so B1→H is removed.
			/// </summary>
			private void DoFilter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager,
				IDataContainer container)
			{
				mainLog.InfoFormat("Starting filter RemoveTransitiveLinksFromPureTargets.");
				var camLinks = newLinksManager.GetNodes().ToArray().Select(it => newLinksManager.GetLinksForNode(it))
					.SelectMany(it => it.Links.GetLinksOfType<Layer2CamBasedLinkTo>())
					.ToArray();
				mainLog.InfoFormat("Input links: {0}", camLinks.Length);
				var sourceCamNodes = camLinks.Select(it => it.SourceNodeId).ToReadOnlySet();
				// Grouping runs over the copied array, so removals made while iterating do not
				// change the groups or their members.
				var pureTargets = camLinks.GroupBy(it => it.TargetNodeId).Where(it => !sourceCamNodes.Contains(it.Key));
				var linksBridgedFromSourceCamNode = camLinks
					.Where(it => it.SourcePort.PortId != null)
					.Where(it => sourceCamNodes.Contains(it.SourceNodeId) && sourceCamNodes.Contains(it.TargetNodeId));

				// Keys come from the source node id and port id values, so the same port number on
				// different nodes gives different keys.
				var linkToSourcePortCounts = new MultiDictionary<long, int>();

				linkToSourcePortCounts.AddRange(
					linksBridgedFromSourceCamNode,
					it => ArithmeticHelper.CreateInt64(it.SourceNodeId.Value, it.SourcePort.PortId.Value),
					it => it.TargetNodeId.Value);

				var linksRemoved = 0;

				foreach (var targetGroup in pureTargets)
				{
					var target = targetGroup.Key;
					// Holds raw id values so it can be intersected with the map's integer values.
					var targetSet = targetGroup.Select(it => it.SourceNodeId.Value).ToReadOnlySet();
					var incomesCount = targetGroup.Count();
					foreach (var link in targetGroup)
					{
						var sourceNodeId = link.SourceNodeId;
						// Links with no PortId are never removed by this filter, since they have
						// no key in the map.
						if(link.SourcePort.PortId != null && linkToSourcePortCounts
								.GetValuesForKey(ArithmeticHelper.CreateInt64(link.SourceNodeId.Value,
									link.SourcePort.PortId.Value)).IsIntersection(targetSet))
						{
							// The last remaining link to a target is always kept. The break stops
							// checking the target's other links, not just this one.
							if (incomesCount <= 1) {
								break;
							}

							incomesCount--;
							linksRemoved++;
							
							newLinksManager.GetLinksForNode(sourceNodeId).Links.RemoveLink(link);
							var listenerInfo = CreateListenerInfo(link);
							OnFilterApplied(listenerInfo);

							if(log.IsVerboseEnabled && LogCfg.LinksFiltering.IsEnabled &&
								LogCfg.LinksFiltering.Accept(nodeRepository.GetNodeById(link.SourceNodeId),
									nodeRepository.GetNodeById(link.TargetNodeId), link)) {
								log.VerboseFormat(
									"Link '{0}' removed because source bridge port is connected to another bridge also connected to link's target.",
									link.ToString(), link.TargetNodeId);
							}
						}
					}
				}

				mainLog.InfoFormat("Filter RemoveTransitiveLinksFromPureTargets finished. Removed links: {0}", linksRemoved);
			}

			private static LinksFilterListenerInfo CreateListenerInfo(Layer2CamBasedLinkTo link)
			{
				var description =
					$"Link was removed because SourceNode Port {link.SourcePort.PortId.Value} is connected also to another node with bridge which has also connection" +
					$" to the TargetNode.";
				return new LinksFilterListenerInfo(link, link.SourceNodeId, nameof(RemoveTransitiveLinksFromPureTargets), description);
			}
		}

		/// <summary>
		/// Combines three transitive-connection passes into one filter.
		/// </summary>
		private sealed class RemoveByTransitiveConnection : FilterBase, INewLinksFilterEx
		{
			private static readonly Log log = new Log($"{filtersLogNamespace}.{typeof(RemoveByTransitiveConnection).Name}");


			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager)
			{
				Filter(nodeRepository, newLinksManager, new EmptyDataContainer());
			}

			/// <summary>
			/// The passes run in a fixed order, and each re-reads the pending links, so later
			/// passes only see what earlier ones left. The first pass runs on a new instance of the
			/// pure-targets filter without the container. The other two share the manager cached in
			/// the container passed here.
			/// </summary>
			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager, IDataContainer container)
			{
				LogStart(log, GetType());
				RemoveTransitiveLinksFromPureTargets().Filter(nodeRepository, newLinksManager);
				RemoveTransitiveLinksViaPathCoveredByDirectLinks(nodeRepository, newLinksManager, container);
				RemoveTransitiveLinksFromTargetsWithCamTable(nodeRepository, newLinksManager, container);
				LogEnd(log, GetType());
			}

			/// <summary>
			/// Groups every pending CAM link by target; this variable covers all targets, not only
			/// pure ones. Each source port is mapped to the targets of its CAM links that duplicate
			/// a repository direct link. A CAM link S→T on port p is removed when some neighbour N
			/// on (S, p) satisfies the manager's transitive-connection check for S, N and T.
			/// Example: S reaches N on port 5 by CAM and also by a direct link, and S→T uses port
			/// 5. If that path leads to T, S→T is dropped.
			/// </summary>
			private void RemoveTransitiveLinksViaPathCoveredByDirectLinks(INodeRepository nodeRepository,
				NewNodeLinksManager newLinksManager, IDataContainer container)
			{
				mainLog.InfoFormat(
					$"Starting filter RemoveByTransitiveConnection.RemoveTransitiveLinksViaPathCoveredByDirectLinks.");
				var camLinks = newLinksManager.GetNodes().ToArray().Select(it => newLinksManager.GetLinksForNode(it))
					.SelectMany(it => it.Links.GetLinksOfType<Layer2CamBasedLinkTo>())
					.ToArray();
				mainLog.InfoFormat("Input links: {0}", camLinks.Length);

				var pureTargets =
					camLinks.GroupBy(it => it.TargetNodeId);

				// Tuple compares its components with their default equality, so the set matches
				// direct links by their source and target ids.
				var directLinks = new HashSet<Tuple<NID, NID>>();
				nodeRepository.AllNodes().SelectMany(it => it.GetLinksOfType<Layer2DirectLinkTo>()).Select(it => Tuple.Create(it.SourceNodeId, it.TargetNodeId)).ForEachItem(it =>
				{
					directLinks.Add(it);
				});

				var fromSrcToDestViaPort = new MultiDictionary<NodePort, NID>();
				// Only CAM links with a known port that also exist as direct links define the
				// neighbours reachable on a port.
				camLinks.Where(it => it.SourcePort.IsUnknown() == false).Where(it => directLinks.Contains(Tuple.Create(it.SourceNodeId, it.TargetNodeId))).ForEachItem(it =>
				{
					fromSrcToDestViaPort.Add(new NodePort(it.SourceNodeId, it.SourcePort), it.TargetNodeId);
				});

				var directLinksConnections = CreateDirectLinkManager(nodeRepository, container);

				var linksRemoved = 0;

				foreach (var camLinkWithTargetGroup in pureTargets)
				{
					var targetId = camLinkWithTargetGroup.Key;
					foreach (var link in camLinkWithTargetGroup)
					{
						var sourceId = link.SourceNodeId;
						var viaPort = link.SourcePort;
						var commonTargets =
							fromSrcToDestViaPort.GetValuesForKey(new NodePort(sourceId, viaPort));

						// When no candidate matches, FirstOrDefault yields the default NID; the
						// test below on its Value is what separates a found neighbour from no
						// match.
						var neighbourId = commonTargets.FirstOrDefault(it =>
							directLinksConnections.AreTransitivelyConnected(sourceId, it, targetId));

						if (neighbourId.Value != 0)
						{
							newLinksManager.GetLinksForNode(sourceId).Links.RemoveLink(link);
							linksRemoved++;
							var listenerInfo = CreateListenerInfo(link, sourceId, neighbourId,
								"RemoveByTransitiveConnection.RemoveTransitiveLinksViaPathCoveredByDirectLinks");
							OnFilterApplied(listenerInfo);
						}
					}
				}
				mainLog.InfoFormat("Filter RemoveByTransitiveConnection.RemoveTransitiveLinksViaPathCoveredByDirectLinks finished. Removed links: {0}", linksRemoved);
			}

			/// <summary>
			/// Restricted to targets that themselves send CAM links. The port map also includes
			/// every repository port-to-port link. A link S→T on port p is removed when some
			/// neighbour N on (S, p), with S, passes the transitive check toward any node among T's
			/// own pending CAM targets.
			/// </summary>
			private void RemoveTransitiveLinksFromTargetsWithCamTable(INodeRepository nodeRepository,
				NewNodeLinksManager newLinksManager, IDataContainer container)
			{
				mainLog.InfoFormat("Starting filter RemoveByTransitiveConnection.RemoveTransitiveLinksFromTargetsWithCamTable.");
				var camLinks = newLinksManager.GetNodes().ToArray().Select(it => newLinksManager.GetLinksForNode(it))
					.SelectMany(it => it.Links.GetLinksOfType<Layer2CamBasedLinkTo>())
					.ToArray();
				var sourceCamNodes = camLinks.Select(it => it.SourceNodeId).ToReadOnlySet();
				var camLinksWithTargetOfCamNode =
					camLinks.GroupBy(it => it.TargetNodeId).Where(it => sourceCamNodes.Contains(it.Key));

				var directLinks = new HashSet<Tuple<NID, NID>>();
				nodeRepository.AllNodes().SelectMany(it => it.GetLinksOfType<Layer2DirectLinkTo>())
					.Select(it => Tuple.Create(it.SourceNodeId, it.TargetNodeId)).ForEachItem(it =>
					{
						directLinks.Add(it);
					});

				var fromSrcToDestViaPort = new MultiDictionary<NodePort, NID>();
				camLinks.Where(it => it.SourcePort.IsUnknown() == false).Where(it =>
						directLinks.Contains(Tuple.Create(it.SourceNodeId, it.TargetNodeId))).ForEachItem(it =>
					{
						fromSrcToDestViaPort.Add(new NodePort(it.SourceNodeId, it.SourcePort), it.TargetNodeId);
					});

				// Adding all port-to-port links lets ports known only from physical links also
				// supply neighbours.
				nodeRepository.AllNodes().SelectMany(it => it.GetLinksOfType<Layer2PortToPortLinkTo>()).ForEachItem(it =>
					fromSrcToDestViaPort.Add(new NodePort(it.SourceNodeId, it.SourcePort), it.TargetNodeId));

				var directLinksConnections = CreateDirectLinkManager(nodeRepository, container);

				foreach (var camLinkWithTargetGroup in camLinksWithTargetOfCamNode)
				{
					var targetId = camLinkWithTargetGroup.Key;
					foreach (var link in camLinkWithTargetGroup)
					{
						var sourceId = link.SourceNodeId;
						var viaPort = link.SourcePort;
						var commonTargets = fromSrcToDestViaPort.GetValuesForKey(new NodePort(sourceId, viaPort));
						// Evaluated lazily for each candidate neighbour, so it reads T's pending
						// links as they are at that moment, including removals made earlier in
						// this pass.
						var targetsOfCurrentTarget =
							newLinksManager.GetLinksForNode(targetId).Links
								.GetLinksOfType<Layer2CamBasedLinkTo>().Select(it => it.TargetNodeId);

						var neighbourId = commonTargets.FirstOrDefault(it =>
							targetsOfCurrentTarget.Any(it2 =>
								directLinksConnections.AreTransitivelyConnected(sourceId, it, it2)));
							
						if (neighbourId.Value != 0)
						{
							newLinksManager.GetLinksForNode(sourceId).Links.RemoveLink(link);
							var listenerInfo = CreateListenerInfo(link, sourceId, neighbourId,
								"RemoveByTransitiveConnection.RemoveTransitiveLinksFromTargetsWithCamTable");
							OnFilterApplied(listenerInfo);
						}
					}
				}

				mainLog.InfoFormat(
					$"Filter RemoveByTransitiveConnection.RemoveTransitiveLinksFromTargetsWithCamTable finished.");
			}

			private static LinksFilterListenerInfo CreateListenerInfo(Layer2CamBasedLinkTo link, NID srcId,
				NID neighbourId, string filterId)
			{
				var description =
					$"Removed because the node is transitivly connected via node {neighbourId.Value}";
				return new LinksFilterListenerInfo(link, srcId, filterId, description);
			}

			/// <summary>
			/// Dictionary key pairing a node with a source port. Equality checks both fields, but
			/// the hash uses only the node id. Ports of one node therefore share a hash bucket
			/// while still comparing as distinct keys.
			/// </summary>
			private sealed class NodePort: IEquatable<NodePort>
			{
				private readonly NID NodeId;
				private readonly Layer2PortInfo Port;

				public NodePort(NID nodeId, Layer2PortInfo port)
				{
					NodeId = nodeId;
					Port = port;
				}

				public bool Equals(NodePort other)
				{
					if (other == null)
					{
						return false;
					}

					return NodeId == other.NodeId && Port.Equals(other.Port);
				}

				public override bool Equals(object obj) => Equals(obj as NodePort);

				public override int GetHashCode() => NodeId.GetHashCode();

				public override string ToString() => $"Node: {NodeId} Port: {Port}";
			}
		}


		/// <summary>
		/// Drops CAM links to any node that the repository links to a host as a virtual machine.
		/// </summary>
		private sealed class RemoveNodesToVirtualMachine : FilterBase, INewLinksFilter
		{
			private static readonly Log log =
				new Log($"{filtersLogNamespace}.{typeof(RemoveNodesToVirtualMachine).Name}");

			/// <summary>
			/// Looks up each distinct target once and collects the nodes with at least one
			/// VirtualMachineToHostLinkTo link. Every pending CAM link to those nodes is then
			/// removed, whatever its source or port.
			/// </summary>
			public void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager)
			{
				LogStart(log, GetType());
				var camLinks = newLinksManager.GetNodes().ToArray().Select(it => newLinksManager.GetLinksForNode(it))
					.SelectMany(it => it.Links.GetLinksOfType<Layer2CamBasedLinkTo>())
					.ToArray();
				var nodesWithVirtualLink =
					camLinks.Select(it => it.TargetNodeId).Distinct().Select(nodeRepository.GetNodeById)
						.Where(it => it.GetLinksOfType<VirtualMachineToHostLinkTo>().AnyItems()).Select(it => it.Id).ToReadOnlySet();

				foreach(var linksByTarget in camLinks.GroupBy(it => it.TargetNodeId).Where(it => nodesWithVirtualLink.Contains(it.Key)))
				{
					foreach(var link in linksByTarget)
					{
						newLinksManager.GetLinksForNode(link.SourceNodeId).Links.RemoveLink(link);
						var listenerInfo = CreateListenerInfo(link, link.SourceNodeId);
						OnFilterApplied(listenerInfo);
						if(log.IsVerboseEnabled && LogCfg.LinksFiltering.IsEnabled && LogCfg.LinksFiltering.Accept(nodeRepository.GetNodeById(link.SourceNodeId), nodeRepository.GetNodeById(link.TargetNodeId), link))
						{
							log.VerboseFormat("Link '{0}' because node '{1}' is virtual machine linked from host.", link.ToString(), link.TargetNodeId);
						}
					}
				}
				LogEnd(log, GetType());
			}

			private static LinksFilterListenerInfo CreateListenerInfo(Layer2CamBasedLinkTo link, NID srcId)
			{
				var description = "Removed because node is virtual machine linked from host";
				return new LinksFilterListenerInfo(link, srcId, nameof(RemoveNodesToVirtualMachine), description);
			}
		}


	}
}
