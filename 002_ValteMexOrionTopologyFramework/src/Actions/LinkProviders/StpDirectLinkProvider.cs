/*
 * Builds STP direct-link providers from a sequence of items, each turned into one pair (bridge ID
 * to MAC, or bridge ID to bridge ID) in a bidirectional map. The providers then record, through
 * Actualize, which node IDs carry each bridge ID and, for the MAC variant, each MAC address.
 * GetLinksToCurrentNodes looks a node's own identifiers up on both sides of the map and links it
 * to recorded nodes holding the far-end identifier, so it can only reach nodes actualized earlier.
 * When enabled, GetNewNode creates one node for a far-end identifier that no recorded node holds
 * yet, and RejectDuplicate files a duplicate's identifiers under the surviving node's ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Links;

namespace ValteMex.Orion.Topology.Framework.Actions.LinkProviders
{
	public static class StpDirectLinkProvider
	{
		public static ILinkProvider CreateByMac<T>(string name,
			bool generateNewNodes,
			INodeFactory nodeFactory,
			IEnumerable<T> items,
			Func<T, StpBridgeID> getBridgeFunc,
			Func<T, MacAddress> getMacFunc)
		{
			// The pair map is fixed once built here; only the node indexes inside the provider
			// grow afterwards.
			var map = new BidirectionalMap<StpBridgeID, MacAddress>();

			foreach (var item in items)
			{
				var id = getBridgeFunc(item);
				var mac = getMacFunc(item);
				map.AddSrcToDestWithNullCheck(id, mac);
			}

			return new StpDirectLinkProviderByMacAddress(name, generateNewNodes, nodeFactory, map);
		}

		public static ILinkProvider CreateByBridgeId<T>(string name,
			bool generateNewNodes,
			INodeFactory nodeFactory,
			IEnumerable<T> items,
			Func<T, StpBridgeID> getBridge1Func,
			Func<T, StpBridgeID> getBridge2Func)
		{
			var map = new BidirectionalMap<StpBridgeID, StpBridgeID>();

			foreach (var item in items)
			{
				var id1 = getBridge1Func(item);
				var id2 = getBridge2Func(item);
				map.AddSrcToDestWithNullCheck(id1, id2);
			}

			return new StpDirectLinkProviderByBridgeId(name, generateNewNodes, nodeFactory, map);
		}

		/// <summary>
		/// Links a node to others through bridge-ID/MAC pairs, so it keeps one node index for each
		/// kind of identifier.
		/// </summary>
		private sealed class StpDirectLinkProviderByMacAddress : ILinkProvider
		{
			private readonly string name;
			private readonly bool generateNewNodes;
			private readonly INodeFactory nodeFactory;
			private readonly BidirectionalMap<StpBridgeID, MacAddress> idToMac;
			/// <summary>
			/// Maps each bridge ID to every node ID recorded with it; filled only by
			/// ActualizeForId.
			/// </summary>
			private readonly MultiDictionary<StpBridgeID, NID> nodesByBridge = new MultiDictionary<StpBridgeID, NID>();
			/// <summary>
			/// Maps each MAC address to every node ID recorded with it; filled only by
			/// ActualizeForId.
			/// </summary>
			private readonly MultiDictionary<MacAddress, NID> nodesByMac = new MultiDictionary<MacAddress, NID>();

			public bool CanGenerateNodes => generateNewNodes;

			public StpDirectLinkProviderByMacAddress(string name,
				bool generateNewNodes,
				INodeFactory nodeFactory,
				BidirectionalMap<StpBridgeID, MacAddress> idToMac)
			{
				this.name = name;
				this.generateNewNodes = generateNewNodes;
				this.nodeFactory = nodeFactory;
				this.idToMac = idToMac;
			}

			public void Actualize(INode nodeInfo)
			{
				ActualizeForId(nodeInfo, nodeInfo.Id);
			}

			/// <summary>
			/// The node ID is passed separately so RejectDuplicate can file a duplicate's
			/// identifiers under the existing node's ID instead of its own.
			/// </summary>
			private void ActualizeForId(INode nodeInfo, NID nodeId)
			{
				var stpBridge = nodeInfo.GetFeature<StpBridgeIDList>(FeatureId.StpBridgeIDList).ToSequence();
				this.nodesByBridge.AddRange(stpBridge, it => it, it => nodeId);
				var macAddresses = nodeInfo.GetFeature<MacAddressList>(FeatureId.MacAddressList).Value;
				this.nodesByMac.AddRange(macAddresses, it => it, it => nodeId);
			}

			public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
			{
				var stpBridge = nodeInfo.GetFeature<StpBridgeIDList>(FeatureId.StpBridgeIDList).ToSequence();
				var macAddresses = nodeInfo.GetFeature<MacAddressList>(FeatureId.MacAddressList).Value;

				// A HashSet keeps one entry for a node found through both directions, so it gets a
				// single link.
				var nids = new HashSet<NID>();
				// Forward direction: the node carries bridge B and the map holds B to M, so any
				// node recorded with MAC M becomes a neighbour.
				var macs = this.idToMac.GetValuesForSourceKeys(stpBridge);
				nids.UnionWith(this.nodesByMac.GetDistinctValuesForSourceKeys(macs));

				// Reverse direction: the node carries MAC M and the map holds B to M, so any node
				// recorded with bridge B becomes a neighbour.
				var buddyStpBridge = this.idToMac.GetValuesForDestinationKeys(macAddresses);
				nids.UnionWith(this.nodesByBridge.GetDistinctValuesForSourceKeys(buddyStpBridge));

				// A node carrying both ends of one pair would find itself, so its own ID is
				// filtered out.
				return
					from nid in nids
					where nid != nodeInfo.Id
					select new Layer2DirectLinkTo(nodeInfo.Id, nid);
			}

			public Maybe<INode> GetNewNode(INode nodeInfo)
			{
				if (!this.generateNewNodes)
				{
					return Maybe.None<INode>();
				}

				var stpBridge = nodeInfo.GetFeature<StpBridgeIDList>(FeatureId.StpBridgeIDList).ToSequence();
				// The first mapped MAC that no recorded node holds is chosen; one call yields at
				// most one new node, so further missing buddies need further calls.
				var buddyMacAddress =
					this.idToMac.GetValuesForSourceKeys(stpBridge)
						.FirstOrDefault(it => this.nodesByMac.DoesNotContainKey(it));

				// FirstOrDefault gives null when nothing maps or every mapped MAC is already
				// known, so the reverse direction is tried next.
				if (buddyMacAddress != null)
				{
					var buddy1 = this.nodeFactory.Create();
					// The new node carries only the MAC, added to the list it already has, while
					// the bridge case below builds and sets a fresh StpBridgeIDList.
					buddy1.GetFeature<MacAddressList>(FeatureId.MacAddressList).Value.Add(buddyMacAddress);
					return Maybe.Some(buddy1);
				}

				MacAddressList macAddresses = nodeInfo.GetFeature<MacAddressList>(FeatureId.MacAddressList).Value;
				var buddy2StpBridge = this.idToMac.GetValuesForDestinationKeys(macAddresses)
					.FirstOrDefault(it => this.nodesByBridge.DoesNotContainKey(it));

				if (buddy2StpBridge != null)
				{
					var buddy = this.nodeFactory.Create();
					var stpBridgeList = new StpBridgeIDList();
					stpBridgeList.Add(buddy2StpBridge);
					buddy.SetFeature(stpBridgeList);
					return Maybe.Some(buddy);
				}

				return Maybe.None<INode>();
			}

			public void RejectDuplicate(INode existingNode, INode duplicate)
			{
				// The existing node's own identifiers are added first, then the duplicate's under
				// the same ID, so later lookups on either node's identifiers lead to the existing
				// node.
				this.ActualizeForId(existingNode, existingNode.Id);
				this.ActualizeForId(duplicate, existingNode.Id);
			}

			public override string ToString()
			{
				return this.name;
			}
		}

		/// <summary>
		/// Same scheme with bridge IDs on both ends of each pair, so one index serves both lookup
		/// directions.
		/// </summary>
		private sealed class StpDirectLinkProviderByBridgeId : ILinkProvider
		{
			private readonly string name;
			private bool generateNewNodes;
			private readonly INodeFactory nodeFactory;
			private readonly BidirectionalMap<StpBridgeID, StpBridgeID> idToId;
			private readonly MultiDictionary<StpBridgeID, NID> nodesByBridge = new MultiDictionary<StpBridgeID, NID>();

			public bool CanGenerateNodes => generateNewNodes;

			public StpDirectLinkProviderByBridgeId(string name,
				bool generateNewNodes,
				INodeFactory nodeFactory,
				BidirectionalMap<StpBridgeID, StpBridgeID> idToId)
			{
				this.name = name;
				this.generateNewNodes = generateNewNodes;
				this.nodeFactory = nodeFactory;
				this.idToId = idToId;
			}

			public void Actualize(INode nodeInfo)
			{
				this.ActualizeForId(nodeInfo, nodeInfo.Id);
			}

			private void ActualizeForId(INode nodeInfo, NID nodeId)
			{
				var stpBridge = nodeInfo.GetFeature<StpBridgeIDList>(FeatureId.StpBridgeIDList).ToSequence();
				this.nodesByBridge.AddRange(stpBridge, it => it, it => nodeId);
			}

			public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
			{
				var stpBridge = nodeInfo.GetFeature<StpBridgeIDList>(FeatureId.StpBridgeIDList).ToSequence();
				var nids = new HashSet<NID>();

				// With the pair A to B, a node carrying A finds nodes recorded with B here, and a
				// node carrying B finds nodes with A in the next lookup.
				var bridgeByDest = this.idToId.GetValuesForSourceKeys(stpBridge);
				nids.UnionWith(this.nodesByBridge.GetDistinctValuesForSourceKeys(bridgeByDest));

				var bridgeBySrc= this.idToId.GetValuesForDestinationKeys(stpBridge);
				nids.UnionWith(this.nodesByBridge.GetDistinctValuesForSourceKeys(bridgeBySrc));

				return
					from nid in nids
					where nid != nodeInfo.Id
					select new Layer2DirectLinkTo(nodeInfo.Id, nid);
			}

			public Maybe<INode> GetNewNode(INode nodeInfo)
			{
				if (!this.generateNewNodes)
				{
					return Maybe.None<INode>();
				}

				var stpBridge = nodeInfo.GetFeature<StpBridgeIDList>(FeatureId.StpBridgeIDList).ToSequence();
				// Source side first: the node's bridge IDs map to far-end bridge IDs, and the
				// first one no recorded node holds becomes the new node's only bridge ID.
				var buddyStpBridge = this.idToId.GetValuesForSourceKeys(stpBridge).FirstOrDefault(it => this.nodesByBridge.DoesNotContainKey(it));

				if (buddyStpBridge != null)
				{
					var buddy = this.nodeFactory.Create();
					var stpBridgeList = new StpBridgeIDList();
					stpBridgeList.Add(buddyStpBridge);
					buddy.SetFeature(stpBridgeList);
					return Maybe.Some(buddy);
				}

				// Reached only when no unrecorded far end exists on the source side; it checks
				// pairs where the node's bridge ID is the destination.
				var buddy2StpBridge = this.idToId.GetValuesForDestinationKeys(stpBridge)
					.FirstOrDefault(it => this.nodesByBridge.DoesNotContainKey(it));

				if (buddy2StpBridge != null)
				{
					var buddy = this.nodeFactory.Create();
					var stpBridgeList = new StpBridgeIDList();
					stpBridgeList.Add(buddy2StpBridge);
					buddy.SetFeature(stpBridgeList);
					return Maybe.Some(buddy);
				}

				return Maybe.None<INode>();
			}

			public void RejectDuplicate(INode existingNode, INode duplicate)
			{
				this.ActualizeForId(existingNode, existingNode.Id);
				this.ActualizeForId(duplicate, existingNode.Id);
			}

			public override string ToString()
			{
				return this.name;
			}
		}
	}
}
