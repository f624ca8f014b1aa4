/*
 * Builds layer-2 links from CAM tables. Actualize indexes a node's MAC address list (feature 4)
 * and, when present, its base bridge address (feature 300) under that node's id.
 * GetLinksToCurrentNodes then looks up every MAC in a node's CAM table (feature 310) and emits one
 * link per other node owning that MAC. Links can only point at nodes already actualized, so the
 * index must be filled before lookups find them. The provider never creates new nodes.
 */
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Features;
using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Links;
using System.Linq;

namespace ValteMex.Orion.Topology.Framework.Actions.LinkProviders
{
	public static class CamLinkProvider
	{
		public static ILinkProvider Create(string name)
		{
			return new CamLinkProviderByCamTableFeature(name);
		}

		class CamLinkProviderByCamTableFeature : ILinkProvider, ITopologyPhaseAction
		{
			private readonly string name;

			/// <summary>
			/// One MAC can map to several node ids; each key holds a set, so re-adding the same MAC
			/// and id pair changes nothing.
			/// </summary>
			private readonly MultiDictionary<MacAddress, NID> nodesByMac = new MultiDictionary<MacAddress, NID>();

			public bool CanGenerateNodes => false;

			public CamLinkProviderByCamTableFeature(string name)
			{
				this.name = name;
			}

			public void Actualize(INode nodeInfo)
			{
				ActualizeForId(nodeInfo, nodeInfo.Id);
			}

			private void ActualizeForId(INode nodeInfo, NID nodeId)
			{
				var tadMsRows = nodeInfo.GetFeature<MacAddressList>(4).Value;
				// AddRange drops any pair whose key or value is null.
				nodesByMac.AddRange(tadMsRows, it => it, it => nodeId);

				var baseAddressMaybe = nodeInfo.GetFeature<BaseBridgeAddress>(300);
				if (baseAddressMaybe.HasValue)
				{
					nodesByMac.Add(baseAddressMaybe.Value.ToMAC(), nodeId);
				}
			}

			public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
			{
				var camTableMaybe = nodeInfo.GetFeature<CamTable>(310);
				if (camTableMaybe.IsNone)
				{
					return Enumerable.Empty<ILinkTo>();
				}

				var portInterfaceMapMaybe = nodeInfo.GetFeature<PortInterfaceMap>(250);
				var interfaceIndexMapMaybe = nodeInfo.GetFeature<InterfaceIndexMap>(251);

				// Sized from the record count as a capacity hint only; the final count depends on
				// how many indexed nodes each MAC matches.
				var result = new List<Layer2CamBasedLinkTo>(camTableMaybe.Value.GetRecordsCount());
				foreach (var portId in camTableMaybe.Value.GetPorts())
				{
					var sourcePortInfo = Layer2PortInfo.Make(portId, null, null, null, portInterfaceMapMaybe, interfaceIndexMapMaybe, null);
					foreach (var remoteMac in camTableMaybe.Value.GetAddressesOnPort(portId))
					{
						// Skipping the node's own id keeps its own addresses, seen in its CAM
						// table, from producing a self-link.
						foreach (var nodeId in nodesByMac.GetValuesForKey(remoteMac).Where(it => it != nodeInfo.Id))
						{
							var link = new Layer2CamBasedLinkTo(nodeInfo.Id, nodeId, sourcePortInfo, remoteMac);
							result.Add(link);
						}
					}
				}

				return result;
			}

			public Maybe<INode> GetNewNode(INode nodeInfo)
			{
				return Maybe.None<INode>();
			}

			public void RejectDuplicate(INode existingNode, INode duplicate)
			{
				// Both calls index under the surviving node's id, so MACs known only to the
				// duplicate still resolve to the kept node.
				ActualizeForId(existingNode, existingNode.Id);
				ActualizeForId(duplicate, existingNode.Id);
			}

			public override string ToString()
			{
				return name;
			}
		}
	}
}
