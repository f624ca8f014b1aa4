/*
 * Shared base for topology connection calculators. It builds edges through a configured connection
 * builder, resolves interface IDs by index, name or MAC, and collapses duplicate edges. Derived
 * classes choose links with FilterLinks and turn them into edges with CreateTopologyEdge. They
 * then pass the edge list through RemoveRedundancy, which sends each node-pair group to a thread
 * pool and collects one winner per interface group into a list guarded by a lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Amib.Threading;
using ValteMex.Logging;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Common.Enums;
using ValteMex.Orion.Topology.Common.Interfaces;
using ValteMex.Orion.Topology.Common.Models;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Links;

namespace ValteMex.Orion.Topology.Calculation.ResultProcessors
{
	public abstract class ConnectionsCalculator
	{
		protected ITopologyConnectionBuilder TopologyConnectionBuilder;
    
		protected readonly ValteMex.Logging.Log Log = new Log();
		private object root = new object();

		/// <summary>
		/// Throws ArgumentNullException when the configuration yields no connection builder, so
		/// later calls can use TopologyConnectionBuilder without a null check.
		/// </summary>
		protected ConnectionsCalculator(List<ProviderConfig> dataProviderConfig)
		{
			TopologyConnectionBuilder = ConfigObjectTypeFactory.CreateInstanse<ITopologyConnectionBuilder>(dataProviderConfig, KnownConfigs.TopologyConnectionBuilder);
			if (TopologyConnectionBuilder == null)
			{
				throw new ArgumentNullException(nameof(TopologyConnectionBuilder));
			}
		}

		/// <summary>
		/// The layer name is derived from type, so an unmapped type throws here before the builder
		/// is called.
		/// </summary>
		protected ITopologyConnection CreateTopologyEdge(TopologyConnectionType type, int sourceNodeId, int targetNodeId, int? sourceInterface, int? targetInterface, int sourcePort, string targetMac, string subnetCidr, string linkType, bool isSrcNodeShadow = false, bool isTargetNodeShadow = false)
		{
			return TopologyConnectionBuilder.CreateTopologyEdge(type, sourceNodeId, targetNodeId, sourceInterface, targetInterface, sourcePort, targetMac, subnetCidr, linkType, GetLayerTypeName(type), isSrcNodeShadow, isTargetNodeShadow);
		}

		/// <summary>
		/// An index match wins. The name is tried only when there is no index or no interface has
		/// that index, and it may match either InterfaceName or IfName. Returns null when the list
		/// is null or nothing matches.
		/// </summary>
		protected int? GetInterfaceId(IList<INodeTopologyInterface> nodeInterfaces, IfIndex ifIndex, IfName ifName)
		{
			INodeTopologyInterface nodeInterface = null;
			if (ifIndex != null && nodeInterfaces != null)
			{
				nodeInterface = nodeInterfaces.FirstOrDefault(i => i.InterfaceIndex == ifIndex.Value);
			}
			if (ifName != null && nodeInterface == null && nodeInterfaces != null)
			{
				nodeInterface = nodeInterfaces.FirstOrDefault(i => i.InterfaceName == ifName.ToString() || i.IfName == ifName.ToString());
			}
			return nodeInterface?.InterfaceID;
		}

		/// <summary>
		/// Builds a new list and leaves the input edges unchanged; the order of the result depends
		/// on thread scheduling.
		/// </summary>
		protected List<ITopologyConnection> RemoveRedundancy(List<ITopologyConnection> edges, bool removePairGroup)
		{
			var sw = new Stopwatch();
			sw.Start();
			var result = new List<ITopologyConnection>();
			// Starts at 1 so AddCount can be called while queuing, since a CountdownEvent at zero
			// rejects AddCount, and so Wait cannot return before the loop ends.
			using (var finished = new CountdownEvent(1))
			{
				var groupedDictionary = edges.GroupBy(e => new Tuple<int, int>(e.SourceNodeID, e.MappedNodeID)).ToDictionary(g => g.Key, g => g.ToList());
				// A missing or non-numeric app setting falls back to 50 worker threads.
				if (!int.TryParse(ConfigurationManager.AppSettings.Get("RemoveRedundancyMaxThreads"), out var maxWorkerThreads))
				{
					maxWorkerThreads = 50;
				}
				using (var stp = new SmartThreadPool(new STPStartInfo(){MaxWorkerThreads = maxWorkerThreads}))
				{
					var wig = stp.CreateWorkItemsGroup(maxWorkerThreads);
					while (groupedDictionary.Count != 0)
					{
						// Counted before queuing so that the Signal in the item's finally block
						// always has a matching count, even if the item throws.
						finished.AddCount();
						var pair = groupedDictionary.First();
						// Key of the opposite direction, e.g. (7,5) for the pair (5,7), used below
						// when removePairGroup is set.
						var pairKey = new Tuple<int, int>(pair.Key.Item2, pair.Key.Item1);
						wig.QueueWorkItem<object>(state =>
							{
								try
								{
									if (!(state is List<ITopologyConnection> subEdges))
										return;

									var edgesBySourceInterface =
										subEdges.GroupBy(d => d.SourceInterfaceID);
									foreach (var group in edgesBySourceInterface)
									{
										// Edges with no source interface are split again by mapped
										// interface. Where neither interface is known, only the
										// first edge is kept; otherwise the highest Count wins.
										if (!group.Key.HasValue)
										{
											var edgesByMappedInterface = group.GroupBy(g => g.MappedInterfaceID);
											foreach (var subGroup in edgesByMappedInterface)
											{
												if (!subGroup.Key.HasValue)
												{
													lock (root)
													{
														result.Add(subGroup.First());
													}
												}
												else
												{
													var maxCountInSubGroup = subGroup.Max(i => i.Count);
													var edgeWithMaxCountInSubGroup = subGroup.First(i => i.Count == maxCountInSubGroup);
													lock (root)
													{
														result.Add(edgeWithMaxCountInSubGroup);
													}
												}
											}
											continue;
										}

										// With a source interface, the whole group yields one
										// edge: the first with the highest Count, e.g. Counts 3,
										// 9, 9 keep the first 9.
										var maxCount = group.Max(i => i.Count);
										var edgeWithMaxCount = @group.First(i => i.Count == maxCount);
										lock (root)
										{
											result.Add(edgeWithMaxCount);
										}
									}
								}
								finally
								{
									finished.Signal();
								}
							}, pair.Value
						);
						groupedDictionary.Remove(pair.Key);
						if (removePairGroup)
						{
							// The reverse group is discarded without being processed, so for 5->7
							// and 7->5 only the group that comes first in the dictionary survives.
							// For a self-loop, pairKey equals the key that was already removed.
							groupedDictionary.Remove(pairKey);
						}
					}
					// Releases the initial count, then blocks until every queued item has
					// signalled.
					finished.Signal();
					finished.Wait();
				}
			}

			sw.Stop();
			Log.InfoFormat("Remove redundancy took {0} seconds", sw.Elapsed.TotalSeconds);
			return result;
		}

		protected int? GetInterfaceIdByMac(IList<INodeTopologyInterface> nodeInterfaces, MacAddress targetMac)
		{
			INodeTopologyInterface nodeInterface = null;
			if (targetMac != null && nodeInterfaces != null)
			{
				nodeInterface = nodeInterfaces.FirstOrDefault(i => !string.IsNullOrEmpty(i.PhysicalAddress) && i.PhysicalAddress.Equals(targetMac.ToString()));
			}
			return nodeInterface?.InterfaceID;
		}

		/// <summary>
		/// Swaps endpoints and interfaces, and DataSourceNodeID becomes the new source node. Only
		/// the listed properties are carried over.
		/// </summary>
		protected TopologyConnection InvertToplogyEdge(TopologyConnection edge)
		{
			var inverted = new TopologyConnection()
			{
				LayerType = edge.LayerType,
				SourceNodeID = edge.MappedNodeID,
				MappedNodeID = edge.SourceNodeID,
				DataSourceNodeID = edge.MappedNodeID,
				SourceInterfaceID = edge.MappedInterfaceID,
				MappedInterfaceID = edge.SourceInterfaceID,
				SrcType = edge.SrcType,
				DestType = edge.DestType
			};
			return inverted;
		}

		/// <summary>
		/// True for the same directed node pair when the source interfaces match and at least one
		/// mapped interface is null, or when the mapped interfaces match and at least one source
		/// interface is null (&amp;&amp; binds before ||). Two nulls compare equal, so edges with
		/// no interfaces at all are similar.
		/// </summary>
		protected bool AreSimilar(TopologyConnection edge1, TopologyConnection edge2)
		{
			if (edge1.SourceNodeID == edge2.SourceNodeID && edge1.MappedNodeID == edge2.MappedNodeID)
			{
				if (edge1.SourceInterfaceID == edge2.SourceInterfaceID &&
				    (edge1.MappedInterfaceID == null || edge2.MappedInterfaceID == null) ||
				    edge1.MappedInterfaceID == edge2.MappedInterfaceID &&
				    (edge1.SourceInterfaceID == null || edge2.SourceInterfaceID == null))
				{
					return true;
				}
			}
			return false;
		}

		public abstract IEnumerable<ILinkTo> FilterLinks(IEnumerable<INode> nodes);

		public string GetLayerTypeName(TopologyConnectionType type)
		{
			switch (type)
			{
				case TopologyConnectionType.L2:
					return "L2";
				case TopologyConnectionType.L3:
					return "L3";
				case TopologyConnectionType.Virtualization:
					return "Virtualization";
				case TopologyConnectionType.SegmentMembership:
					return "SegmentMembership";
				case TopologyConnectionType.CustomConnection:
					return "CustomConnection";
				default:
					throw new InvalidEnumArgumentException("Unknown connection type!");
			}
		}
	}
}
