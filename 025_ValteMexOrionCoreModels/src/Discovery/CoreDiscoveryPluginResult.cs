/*
 * Holds the core discovery results as data-contract members: nodes, volumes, pollers, VLANs, MAC
 * addresses, and per-node objects for CPU/memory, node details, layer 2, layer 3 and node
 * features. MakeSureInitializedMetaObjects derives the per-node meta objects from the poller types
 * of each node. GetDiscoveredObjects and GetFilteredPluginResult call it before they read those
 * objects. GetFilteredPluginResult deep-copies the result, keeps selected nodes and what belongs
 * to them, and pushes each meta object's selection onto the matching pollers of the copy.
 * MergeResults appends another result's objects, renumbering node IDs through a shared mapping,
 * and CheckLicensingStatusForImport compares projected node and volume counts with licensed
 * limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Interfaces;


namespace ValteMex.Orion.Core.Models.Discovery
{
	/// <summary>
	/// The KnownType entries let the data-contract serializer resolve the concrete feature and
	/// node-details types that are stored behind base-typed members such as DiscoveredFeature.
	/// </summary>
	[Serializable]
	[DataContract(Name = "CoreDiscoveryPluginResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[KnownType(typeof(DiscoveredStatusResponseTimeIcmp))]
	[KnownType(typeof(DiscoveredStatusResponseTimeSnmp))]
	[KnownType(typeof(DiscoveredStatusResponseTimeAgent))]
	[KnownType(typeof(DiscoveredNodeDetails))]
	public class CoreDiscoveryPluginResult : DiscoveryPluginResultBase, IDiscoveryPluginResultMerge
	{
		/// <summary>
		/// These keys are looked up in both count dictionaries passed to
		/// CheckLicensingStatusForImport, and a missing key makes that method throw.
		/// </summary>
		private const string NodesElementName = "Nodes";
		private const string VolumesElementName = "Volumes";

		[DataMember]
		public List<DiscoveredNode> DiscoveredNodes { get; set; }

		[DataMember]
		public List<DiscoveredVolume> DiscoveredVolumes { get; set; }

		[DataMember]
		public List<DiscoveredPoller> DiscoveredPollers { get; set; }

		[DataMember]
		public List<DiscoveredVLANs> DiscoveredVlans { get; set; }
	    /// <summary>
	    /// Keyed by the ParentNodeId of the stored object, so there is at most one entry per node;
	    /// the same holds for the other three node-keyed dictionaries below.
	    /// </summary>
	    [DataMember]
		public Dictionary<int, DiscoveredCpuAndMemory> DiscoveredCpuAndMemoryObjects { get; set; }

		[DataMember]
		public Dictionary<int, DiscoveredNodeDetails> DiscoveredNodeDetailsObjects { get; set; }

		[DataMember]
		public Dictionary<int, DiscoveredLayer2> DiscoveredLayer2Objects { get; set; }

		[DataMember]
		public Dictionary<int, DiscoveredLayer3> DiscoveredLayer3Objects { get; set; }

		/// <summary>
		/// Holds features of mixed concrete types, and MakeSureInitializedMetaObjects adds at most
		/// one of each of its three template types per node.
		/// </summary>
		[DataMember]
		public List<DiscoveredNodeFeature> DiscoveredFeature { get; set; }

		[DataMember]
		public List<DiscoveredMACAddress> DiscoveredMACAddresses { get; set; }

		/// <summary>
		/// Starts every collection empty so the methods here can enumerate and add to them
		/// directly.
		/// </summary>
		public CoreDiscoveryPluginResult()
		{
			DiscoveredNodes = new List<DiscoveredNode>();
			DiscoveredVolumes = new List<DiscoveredVolume>();
			DiscoveredPollers = new List<DiscoveredPoller>();
			DiscoveredMACAddresses = new List<DiscoveredMACAddress>();
			DiscoveredVlans = new List<DiscoveredVLANs>();
			DiscoveredCpuAndMemoryObjects = new Dictionary<int, DiscoveredCpuAndMemory>();
			DiscoveredNodeDetailsObjects = new Dictionary<int, DiscoveredNodeDetails>();
			DiscoveredLayer2Objects = new Dictionary<int, DiscoveredLayer2>();
			DiscoveredLayer3Objects = new Dictionary<int, DiscoveredLayer3>();
			DiscoveredFeature = new List<DiscoveredNodeFeature>();
    }

		/// <summary>
		/// Makes a deep copy: every element is rebuilt through its copy constructor or Clone, so
		/// setting IsSelected on the copy's elements leaves the source's element objects unchanged.
		/// </summary>
		public CoreDiscoveryPluginResult(CoreDiscoveryPluginResult source)
			: base(source)
		{
			DiscoveredNodes = new List<DiscoveredNode>();
			DiscoveredVolumes = new List<DiscoveredVolume>();
			DiscoveredPollers = new List<DiscoveredPoller>();
			DiscoveredMACAddresses = new List<DiscoveredMACAddress>();
			DiscoveredVlans = new List<DiscoveredVLANs>();
			DiscoveredCpuAndMemoryObjects = new Dictionary<int, DiscoveredCpuAndMemory>();
			DiscoveredNodeDetailsObjects = new Dictionary<int, DiscoveredNodeDetails>();
			DiscoveredLayer2Objects = new Dictionary<int, DiscoveredLayer2>();
			DiscoveredLayer3Objects = new Dictionary<int, DiscoveredLayer3>();
			DiscoveredFeature = new List<DiscoveredNodeFeature>();

			source.DiscoveredNodes.ForEach(n => DiscoveredNodes.Add(new DiscoveredNode(n)));
			source.DiscoveredVolumes.ForEach(v => DiscoveredVolumes.Add(new DiscoveredVolume(v)));
			source.DiscoveredPollers.ForEach(p => DiscoveredPollers.Add(new DiscoveredPoller(p)));
			source.DiscoveredMACAddresses.ForEach(m => DiscoveredMACAddresses.Add(new DiscoveredMACAddress(m)));
			source.DiscoveredVlans.ForEach(v => DiscoveredVlans.Add(new DiscoveredVLANs(v)));
			// Dictionary entries are re-keyed by the copied value's ParentNodeId rather than the
			// source key, and Dictionary.Add throws if two values share a ParentNodeId.
			source.DiscoveredCpuAndMemoryObjects.Values.ToList().ForEach(
				v => DiscoveredCpuAndMemoryObjects.Add(v.ParentNodeId, new DiscoveredCpuAndMemory(v)));
			source.DiscoveredNodeDetailsObjects.Values.ToList().ForEach(
				v => DiscoveredNodeDetailsObjects.Add(v.ParentNodeId, new DiscoveredNodeDetails(v)));
			source.DiscoveredLayer2Objects.Values.ToList().ForEach(
				v => DiscoveredLayer2Objects.Add(v.ParentNodeId, new DiscoveredLayer2(v)));
			source.DiscoveredLayer3Objects.Values.ToList().ForEach(
				v => DiscoveredLayer3Objects.Add(v.ParentNodeId, new DiscoveredLayer3(v)));
			
			// Clone keeps the concrete feature type, which the type comparisons in
			// MakeSureInitializedMetaObjects rely on.
			DiscoveredFeature.AddRange(source.DiscoveredFeature.Select(n => n.Clone()));
    }

		/// <summary>
		/// Set on the first derivation pass; the copy constructor does not carry it over, so a
		/// fresh copy starts with it false.
		/// </summary>
		private bool metadataInitialized;
		/// <summary>
		/// Runs only once per instance, so nodes or pollers added after the first call get no
		/// derived objects. Existing entries are never replaced, so objects that came from the copy
		/// constructor or MergeResults keep their IsSelected.
		/// </summary>
		private void MakeSureInitializedMetaObjects()
		{
			if (metadataInitialized) return;
			metadataInitialized = true;

			// These are only templates: one is cloned for each matching node, and its PollerTypes
			// decide whether the node qualifies.
			DiscoveredNodeFeature[] dataFeature =
			{
				new DiscoveredStatusResponseTimeIcmp(),
				new DiscoveredStatusResponseTimeSnmp(),
				new DiscoveredStatusResponseTimeAgent(),
      };
      
			// Groups poller types by owning object, for example pollers (5, "N.Cpu.A") and (5,
			// "N.Details.B") give 5 → ["N.Cpu.A", "N.Details.B"].
			IDictionary<int, List<string>> dicNodesPollers = new Dictionary<int, List<string>>();
			foreach (var p in DiscoveredPollers)
			{
				if (!dicNodesPollers.ContainsKey(p.NetObjectID))
					dicNodesPollers[p.NetObjectID] = new List<string> { p.PollerType };
				else
					dicNodesPollers[p.NetObjectID].Add(p.PollerType);
			}

			foreach (DiscoveredNode node in DiscoveredNodes)
			{
				// A node without any pollers gets no meta objects.
				if (!dicNodesPollers.ContainsKey(node.NodeID))
					continue;
				List<string> pollers = dicNodesPollers[node.NodeID];

				foreach (var feature in dataFeature)
				{
					// A feature is added when one of the node's poller types exactly equals one of
					// the template's PollerTypes and the node has no feature of the same concrete
					// type yet.
					if (pollers.Any(p => feature.PollerTypes.Any(q => q == p))
						&& DiscoveredFeature.FirstOrDefault(p => p.ParentNodeId == node.NodeID && p.GetType() == feature.GetType()) == null)
					{
						DiscoveredNodeFeature newMetaObj = feature.Clone();
						newMetaObj.ParentNodeId = node.NodeID;
						
						DiscoveredFeature.Add(newMetaObj);
					}
				}

				if (!DiscoveredCpuAndMemoryObjects.ContainsKey(node.NodeID))
				{
					// Uses a case-insensitive prefix match, so poller "N.Cpu.A" on node 5 creates
					// a CPU/memory object keyed 5.
					if (pollers.Any(p => p.StartsWith("N.Cpu", StringComparison.OrdinalIgnoreCase)
					                    || p.StartsWith("N.Memory", StringComparison.OrdinalIgnoreCase)))
					{
						DiscoveredCpuAndMemoryObjects.Add(node.NodeID, new DiscoveredCpuAndMemory { ParentNodeId = node.NodeID });
					}
				}

				if (!DiscoveredNodeDetailsObjects.ContainsKey(node.NodeID))
				{
					if (pollers.Any(p => p.StartsWith("N.Details", StringComparison.OrdinalIgnoreCase)))
					{
						DiscoveredNodeDetailsObjects.Add(node.NodeID, new DiscoveredNodeDetails { ParentNodeId = node.NodeID });
					}
				}

				if (!DiscoveredLayer2Objects.ContainsKey(node.NodeID))
				{
					// The trailing dots are part of each prefix. This is why
					// "N.Topology_Layer3_IpRouting." must be listed on its own in the layer 3
					// check below: the prefix "N.Topology_Layer3." does not match it.
					if (pollers.Any(p => p.StartsWith("N.Topology_Layer2.", StringComparison.OrdinalIgnoreCase)
					                    || p.StartsWith("N.Topology_CDP.", StringComparison.OrdinalIgnoreCase)
					                    || p.StartsWith("N.Topology_LLDP.", StringComparison.OrdinalIgnoreCase)
					                    || p.StartsWith("N.Topology_STP.", StringComparison.OrdinalIgnoreCase)))
					{
						DiscoveredLayer2Objects.Add(node.NodeID, new DiscoveredLayer2() { ParentNodeId = node.NodeID });
					}
				}

				if (!DiscoveredLayer3Objects.ContainsKey(node.NodeID))
				{
					if (pollers.Any(p => p.StartsWith("N.Topology_Layer3.", StringComparison.OrdinalIgnoreCase)
					                    || p.StartsWith("N.Topology_Layer3_IpRouting.", StringComparison.OrdinalIgnoreCase)))
					{
						DiscoveredLayer3Objects.Add(node.NodeID, new DiscoveredLayer3() { ParentNodeId = node.NodeID });
					}
				}
			}
		}

		/// <summary>
		/// Lists the plain collections first, then derives the meta objects if needed so the
		/// per-node objects and features are included.
		/// </summary>
		public override IEnumerable<IDiscoveredObject> GetDiscoveredObjects()
		{
			var result = new List<IDiscoveredObject>();

			DiscoveredNodes.ForEach(n => result.Add(n));
			DiscoveredVolumes.ForEach(v => result.Add(v));
			DiscoveredPollers.ForEach(p => result.Add(p));
			DiscoveredVlans.ForEach(v => result.Add(v));
			
			MakeSureInitializedMetaObjects();
			
			DiscoveredCpuAndMemoryObjects.Values.ToList().ForEach(v => result.Add(v));
			DiscoveredNodeDetailsObjects.Values.ToList().ForEach(v => result.Add(v));
			DiscoveredLayer2Objects.Values.ToList().ForEach(v => result.Add(v));
			DiscoveredLayer3Objects.Values.ToList().ForEach(v => result.Add(v));
			result.AddRange(DiscoveredFeature);
			
			return result;
		}

		/// <summary>
		/// Check whether imported content does not exceed license limit.
		/// </summary>
		/// <param name="elementCounts">Detected elements counts</param>
		/// <param name="elementMaxCounts">Licensed elements count</param>
		public override bool CheckLicensingStatusForImport(Dictionary<string, int> elementCounts, Dictionary<string, int> elementMaxCounts, out List<ElementLicenseInfo> elementInfos)
		{
			// Both dictionaries must hold the "Nodes" and "Volumes" keys, and the checks throw
			// before any counting is done.
			if (elementCounts == null)
				throw new ArgumentNullException("elementCounts");

			if (!elementCounts.ContainsKey(NodesElementName))
				throw new InvalidOperationException("Unable to find actual count of managed nodes");

			if (!elementCounts.ContainsKey(VolumesElementName))
				throw new InvalidOperationException("Unable to find actual count of managed volumes");

			if (!elementMaxCounts.ContainsKey(NodesElementName))
				throw new InvalidOperationException("Unable to get maximal nodes count");

			if (!elementMaxCounts.ContainsKey(VolumesElementName))
				throw new InvalidOperationException("Unable to get maximal volumes count");

			int maxNodes = elementMaxCounts[NodesElementName];
			int maxVolumes = elementMaxCounts[VolumesElementName];
			elementInfos = new List<ElementLicenseInfo>();
			
			// Only selected discovered items count toward the total. For example, 90 managed
			// nodes, 15 selected and a limit of 100 give 105 > 100, so a nodes entry is added and
			// the method returns false.
			int totalNodes = elementCounts[NodesElementName] + DiscoveredNodes.Where(n => n.IsSelected).Count();
			int totalVolumes = elementCounts[VolumesElementName] + DiscoveredVolumes.Where(v => v.IsSelected).Count();
			
			if (totalNodes > maxNodes)
			{
				// The entry carries the existing count, the projected total and the limit, in that
				// order.
				elementInfos.Add(new ElementLicenseInfo(Core.Strings.Resources.LIBCODE_MZ0_24, elementCounts[NodesElementName], totalNodes, maxNodes));
			}

			if (totalVolumes > maxVolumes)
			{
				elementInfos.Add(new ElementLicenseInfo(Core.Strings.Resources.LIBCODE_MZ0_25, elementCounts[VolumesElementName], totalVolumes, maxVolumes));
			}

			// Returns true only when neither limit is exceeded, and in that case elementInfos is
			// an empty new list.
			return (elementInfos.Count == 0);
		}

		/// <summary>
		/// Works on a deep copy, so this result's collections are not pruned. Poller selections in
		/// the copy are overridden by the meta objects before unselected nodes' dependents are
		/// removed.
		/// </summary>
		public override DiscoveryPluginResultBase GetFilteredPluginResult()
		{
			var newResult = new CoreDiscoveryPluginResult(this);
			//filter Nodes, Volumes&Pollers
			newResult.DiscoveredNodes.RemoveAll(n => !n.IsSelected);
			// NodeID must be unique among the selected nodes, or ToDictionary throws.
			var validNodes = newResult.DiscoveredNodes.ToDictionary(item => item.NodeID);
			// A volume survives only if it is selected and its node is still present.
			newResult.DiscoveredVolumes.RemoveAll(v => !v.IsSelected || !validNodes.ContainsKey(v.DiscoveredNodeID));
			
			// The meta objects are read from this instance, not from the copy, so the IsSelected
			// values set on this result's objects are the ones that drive the copy's pollers.
			MakeSureInitializedMetaObjects();
			
			//Update Pollers Selection statuses by Topology
			foreach (var feature in DiscoveredFeature)
			{
				// Only pollers of the same node whose type is one of the feature's PollerTypes are
				// changed, and the feature's IsSelected wins.
				foreach (var discoveredPoller in newResult.DiscoveredPollers)
				{
					if (discoveredPoller.NetObjectID == feature.ParentNodeId
						&& discoveredPoller.IsSelected != feature.IsSelected
						&& feature.PollerTypes.Any(k => k == discoveredPoller.PollerType))
					{
						discoveredPoller.IsSelected = feature.IsSelected;
					}
				}
			}

			// The four loops below reuse the prefixes from MakeSureInitializedMetaObjects; if a
			// prefix changes in one place, change it in the other too, or selection will no longer
			// reach those pollers.
			foreach (var discoveredCpuAndMemory in DiscoveredCpuAndMemoryObjects.Values)
			{
				foreach (var discoveredPoller in newResult.DiscoveredPollers)
				{
					if (discoveredPoller.NetObjectID == discoveredCpuAndMemory.ParentNodeId
						&& discoveredPoller.IsSelected != discoveredCpuAndMemory.IsSelected)
					{
						if (discoveredPoller.PollerType.StartsWith("N.Cpu", StringComparison.OrdinalIgnoreCase)
						    || discoveredPoller.PollerType.StartsWith("N.Memory", StringComparison.OrdinalIgnoreCase))
						{
							discoveredPoller.IsSelected = discoveredCpuAndMemory.IsSelected;
						}
					}
				}
			}

			foreach (var discoveredNodeDetails in DiscoveredNodeDetailsObjects.Values)
			{
				foreach (var discoveredPoller in newResult.DiscoveredPollers)
				{
					if (discoveredPoller.NetObjectID == discoveredNodeDetails.ParentNodeId
						&& discoveredPoller.IsSelected != discoveredNodeDetails.IsSelected)
					{
						if (discoveredPoller.PollerType.StartsWith("N.Details", StringComparison.OrdinalIgnoreCase))
						{
							discoveredPoller.IsSelected = discoveredNodeDetails.IsSelected;
						}
					}
				}
			}

			foreach (var discoveredLayer2 in DiscoveredLayer2Objects.Values)
			{
				foreach (var discoveredPoller in newResult.DiscoveredPollers)
				{
					if (discoveredPoller.NetObjectID == discoveredLayer2.ParentNodeId
						&& discoveredPoller.IsSelected != discoveredLayer2.IsSelected)
					{
						if (discoveredPoller.PollerType.StartsWith("N.Topology_Layer2.", StringComparison.OrdinalIgnoreCase)
						    || discoveredPoller.PollerType.StartsWith("N.Topology_CDP.", StringComparison.OrdinalIgnoreCase)
						    || discoveredPoller.PollerType.StartsWith("N.Topology_LLDP.", StringComparison.OrdinalIgnoreCase)
						    || discoveredPoller.PollerType.StartsWith("N.Topology_STP.", StringComparison.OrdinalIgnoreCase))
						{
							discoveredPoller.IsSelected = discoveredLayer2.IsSelected;
						}
					}
				}
			}

			foreach (var discoveredLayer3 in DiscoveredLayer3Objects.Values)
			{
				foreach (var discoveredPoller in newResult.DiscoveredPollers)
				{
					if (discoveredPoller.NetObjectID == discoveredLayer3.ParentNodeId
						&& discoveredPoller.IsSelected != discoveredLayer3.IsSelected)
					{
						if (discoveredPoller.PollerType.StartsWith("N.Topology_Layer3.", StringComparison.OrdinalIgnoreCase)
						    || discoveredPoller.PollerType.StartsWith("N.Topology_Layer3_IpRouting.", StringComparison.OrdinalIgnoreCase))
						{
							discoveredPoller.IsSelected = discoveredLayer3.IsSelected;
						}
					}
				}
			}

			// Only node pollers ("N") of removed nodes are dropped; pollers of other object types
			// stay. The meta-object dictionaries and features in the copy are not filtered here.
			newResult.DiscoveredPollers.RemoveAll(p => p.NetObjectType == "N" && !validNodes.ContainsKey(p.NetObjectID));
			newResult.DiscoveredMACAddresses.RemoveAll(m => !validNodes.ContainsKey(m.DiscoveredNodeID));
			newResult.DiscoveredVlans.RemoveAll(v => !validNodes.ContainsKey(v.ParentNodeId));

			return newResult;
		}

		/// <summary>
		/// The core result reports no other plugin result that it depends on.
		/// </summary>
		public override IEnumerable<DiscoveryPluginResultBase> GetPrerequisites(IEnumerable<DiscoveryPluginResultBase> pluginResults)
		{
			return Enumerable.Empty<DiscoveryPluginResultBase>();
		}

		/// <summary>
		/// Ignores results of any other type. Nodes are cloned and mapped first, because every
		/// later loop translates its parent node ID through the entries added there.
		/// </summary>
		public void MergeResults(DiscoveryPluginResultBase otherResults, DiscoveryPluginResultObjectMapping mapping, int? profileId)
		{
			var results = otherResults as CoreDiscoveryPluginResult;
			if (results == null) return;

			// New IDs continue above the current maximum, for example existing IDs 1, 2 and 7 give
			// merged nodes 8, 9 and so on, and each old→new pair is recorded under "N".
			int maxNodeId = DiscoveredNodes.Any() ? DiscoveredNodes.Max(x => x.NodeID) : 0;
			foreach (DiscoveredNode node in results.DiscoveredNodes)
			{
				var clonedNode = new DiscoveredNode(node);
				
				clonedNode.NodeID = ++maxNodeId;
				DiscoveredNodes.Add(clonedNode);
				mapping.AddObjectMapping("N", node.NodeID, clonedNode.NodeID);
			}

			foreach (DiscoveredVolume volume in results.DiscoveredVolumes)
			{
				var clonedVolume = new DiscoveredVolume(volume);
				
				var mappedInfo = mapping.GetMappedObjectInfo("N", volume.DiscoveredNodeID);
				// When no mapping exists, the clone keeps its original node ID.
				clonedVolume.DiscoveredNodeID = mappedInfo != null ? mappedInfo.Id : clonedVolume.DiscoveredNodeID;
				
				DiscoveredVolumes.Add(clonedVolume);
			}

			foreach (DiscoveredMACAddress discoveredMACAddress in results.DiscoveredMACAddresses)
			{
				var clonedNode = new DiscoveredMACAddress(discoveredMACAddress);
				
				var mappedInfo = mapping.GetMappedObjectInfo("N", discoveredMACAddress.DiscoveredNodeID);
				clonedNode.DiscoveredNodeID = mappedInfo != null ? mappedInfo.Id : clonedNode.DiscoveredNodeID;
				
				DiscoveredMACAddresses.Add(clonedNode);
			}

			foreach (var discoveredCpuAndMemory in results.DiscoveredCpuAndMemoryObjects.Values)
			{
				var clonedObj = new DiscoveredCpuAndMemory(discoveredCpuAndMemory);

				var mappedInfo = mapping.GetMappedObjectInfo("N", discoveredCpuAndMemory.ParentNodeId);
				clonedObj.ParentNodeId = mappedInfo != null ? mappedInfo.Id : clonedObj.ParentNodeId;

				// Dictionary.Add throws if this result already holds an object keyed by the mapped
				// node ID.
				DiscoveredCpuAndMemoryObjects.Add(clonedObj.ParentNodeId, clonedObj);
			}

			foreach (var discoveredNodeDetails in results.DiscoveredNodeDetailsObjects.Values)
			{
				var clonedObj = new DiscoveredNodeDetails(discoveredNodeDetails);

				var mappedInfo = mapping.GetMappedObjectInfo("N", discoveredNodeDetails.ParentNodeId);
				clonedObj.ParentNodeId = mappedInfo != null ? mappedInfo.Id : clonedObj.ParentNodeId;

				DiscoveredNodeDetailsObjects.Add(clonedObj.ParentNodeId, clonedObj);
			}

			foreach (var discoveredLayer2 in results.DiscoveredLayer2Objects.Values)
			{
				var clonedObj = new DiscoveredLayer2(discoveredLayer2);

				var mappedInfo = mapping.GetMappedObjectInfo("N", discoveredLayer2.ParentNodeId);
				clonedObj.ParentNodeId = mappedInfo != null ? mappedInfo.Id : clonedObj.ParentNodeId;

				DiscoveredLayer2Objects.Add(clonedObj.ParentNodeId, clonedObj);
    }
    
			foreach (var discoveredLayer3 in results.DiscoveredLayer3Objects.Values)
			{
				var clonedObj = new DiscoveredLayer3(discoveredLayer3);

				var mappedInfo = mapping.GetMappedObjectInfo("N", discoveredLayer3.ParentNodeId);
				clonedObj.ParentNodeId = mappedInfo != null ? mappedInfo.Id : clonedObj.ParentNodeId;

				DiscoveredLayer3Objects.Add(clonedObj.ParentNodeId, clonedObj);
			}

			foreach (DiscoveredPoller discoveredPoller in results.DiscoveredPollers)
			{
				var clonedPoller = new DiscoveredPoller(discoveredPoller);
				
				var mappedInfo = mapping.GetMappedObjectInfo("N", discoveredPoller.NetObjectID);
				clonedPoller.NetObjectID = mappedInfo != null ? mappedInfo.Id : clonedPoller.NetObjectID;
				
				// Only merged pollers receive profileId, which may be null, and existing pollers
				// keep their own value.
				clonedPoller.ProfileID = profileId;

				DiscoveredPollers.Add(clonedPoller);
			}

			foreach (DiscoveredVLANs discoveredVlan in results.DiscoveredVlans)
			{
				var clonedVlan = new DiscoveredVLANs(discoveredVlan);
				
				var mappedInfo = mapping.GetMappedObjectInfo("N", discoveredVlan.ParentNodeId);
				clonedVlan.ParentNodeId = mappedInfo != null ? mappedInfo.Id : clonedVlan.ParentNodeId;
				
				DiscoveredVlans.Add(clonedVlan);
			}

			// Clone keeps each feature's concrete type, and only its ParentNodeId is remapped.
			foreach (DiscoveredNodeFeature nodeMetaObj in results.DiscoveredFeature)
			{
				var clonedMetaObj = nodeMetaObj.Clone();

				var mappedInfo = mapping.GetMappedObjectInfo("N", nodeMetaObj.ParentNodeId);
				clonedMetaObj.ParentNodeId = mappedInfo != null ? mappedInfo.Id : clonedMetaObj.ParentNodeId;
				
				DiscoveredFeature.Add(clonedMetaObj);
      }
    }
	}
}
