/*
 * Builds link mappers that turn a bare direct layer‑2 link between two nodes into port‑to‑port
 * links, using link records gathered from an arbitrary item collection. Each factory method reads
 * a source key, a target key and two ports from every item, stores LinkInfo records in a
 * MultiDictionary keyed by the source side, and hands that index to a private mapper class. At
 * mapping time the mapper loads both nodes from the repository and reads their identity features:
 * bridge IDs, IP lists, NodeID or Sysname. It keeps only records whose target identity belongs to
 * the target node, then resolves each stored port through that node's port, interface and
 * physical‑address maps. The bridge‑ID and IP variants index both directions of a link; the NodeID
 * and Sysname variants index only the source side.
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
	/// <summary>
	/// Holds no state itself; each factory call enumerates its items once and builds its own index,
	/// so later changes to the items do not reach a mapper already created.
	/// </summary>
	public static class Layer2PortLinkMapper
	{
		/// <summary>
		/// Each item produces two records, one under each bridge ID, so a link is found whichever
		/// end Map receives as its source. Example: item A→B with ports pa and pb stores (pa, B,
		/// pb) under A and (pb, A, pa) under B.
		/// </summary>
		public static ILinkMapper CreateStpBridgeIdToStpBridgeId<T>(string name, INodeRepository nodeRepository, IEnumerable<T> items,
			Func<T, StpBridgeID> getIdSource, Func<T, StpBridgeID> getIdTarget, Func<T, Layer2PortInfo> getPortSource, Func<T, Layer2PortInfo> getPortTarget)
		{
			var linksByBridgeId = new MultiDictionary<StpBridgeID, LinkInfo<StpBridgeID>>();

			foreach (T it in items)
			{
				StpBridgeID idSource = getIdSource(it);
				StpBridgeID idTarget = getIdTarget(it);
				Layer2PortInfo portSource = getPortSource(it);
				Layer2PortInfo portTarget = getPortTarget(it);

				// Create returns null when a port or the target is missing, or when both ports are
				// unknown; such results are passed on to AddWithNullCheck rather than to a plain
				// add.
				LinkInfo<StpBridgeID> linkInfoToTarget = LinkInfo<StpBridgeID>.Create(portSource, idTarget, portTarget);
				// The reverse record swaps the two ports so that SourcePort always belongs to the
				// node the key identifies.
				LinkInfo<StpBridgeID> linkInfoToSource = LinkInfo<StpBridgeID>.Create(portTarget, idSource, portSource);
				linksByBridgeId.AddWithNullCheck(idSource, linkInfoToTarget);
				linksByBridgeId.AddWithNullCheck(idTarget, linkInfoToSource);
			}

			return new Layer2PortLinkMapperBridgeIdToBridgeId(name, nodeRepository, linksByBridgeId);
		}

		/// <summary>
		/// Same two‑way indexing as the bridge‑ID factory, keyed by IP address; the reverse record
		/// again swaps the ports.
		/// </summary>
		public static ILinkMapper CreateIpToIp<T>(string name, INodeRepository nodeRepository, IEnumerable<T> items,
			Func<T, IpAddress> getIpSource, Func<T, IpAddress> getIpTarget, Func<T, Layer2PortInfo> getPortSource, Func<T, Layer2PortInfo> getPortTarget)
		{
			var linksByIp = new MultiDictionary<IpAddress, LinkInfo<IpAddress>>();

			foreach (T it in items)
			{
				IpAddress ipSource = getIpSource(it);
				IpAddress ipTarget = getIpTarget(it);
				Layer2PortInfo portSource = getPortSource(it);
				Layer2PortInfo portTarget = getPortTarget(it);

				LinkInfo<IpAddress> linkInfoToTarget = LinkInfo<IpAddress>.Create(portSource, ipTarget, portTarget);
				LinkInfo<IpAddress> linkInfoToSource = LinkInfo<IpAddress>.Create(portTarget, ipSource, portSource);
				linksByIp.AddWithNullCheck(ipSource, linkInfoToTarget);
				linksByIp.AddWithNullCheck(ipTarget, linkInfoToSource);
			}

			return new Layer2PortLinkMapperIpToIp(name, nodeRepository, linksByIp);
		}

		/// <summary>
		/// Indexes in one direction only: a record is found only when Map's source node carries the
		/// NodeID feature equal to the key and its target node lists the target IP. A direct link
		/// given the other way round matches nothing here.
		/// </summary>
		public static ILinkMapper CreateNodeIdToIp<T>(string name, INodeRepository nodeRepository, IEnumerable<T> items,
			Func<T, NodeID> getNodeIdSource, Func<T, IpAddress> getIpTarget, Func<T, Layer2PortInfo> getPortSource, Func<T, Layer2PortInfo> getPortTarget)
		{
			var linksByIp = new MultiDictionary<NodeID, LinkInfo<IpAddress>>();

			foreach (T it in items)
			{
				NodeID nodeIdSource = getNodeIdSource(it);
				IpAddress ipTarget = getIpTarget(it);
				Layer2PortInfo portSource = getPortSource(it);
				Layer2PortInfo portTarget = getPortTarget(it);

				LinkInfo<IpAddress> linkInfo = LinkInfo<IpAddress>.Create(portSource, ipTarget, portTarget);
				linksByIp.AddWithNullCheck(nodeIdSource, linkInfo);
			}

			return new Layer2PortLinkMapperNodeIdToIp(name, nodeRepository, linksByIp);
		}

		/// <summary>
		/// One‑way like the NodeID factory, keyed by the source Sysname and matched against the
		/// target node's IP list.
		/// </summary>
		public static ILinkMapper CreateSysnameToIp<T>(string name, INodeRepository nodeRepository, IEnumerable<T> items,
			Func<T, Sysname> getSysnameSource, Func<T, IpAddress> getIpTarget, Func<T, Layer2PortInfo> getPortSource, Func<T, Layer2PortInfo> getPortTarget)
		{
			var linksBySysname = new MultiDictionary<Sysname, LinkInfo<IpAddress>>();

			foreach (T it in items)
			{
				Sysname sysnameSource = getSysnameSource(it);
				IpAddress ipTarget = getIpTarget(it);
				Layer2PortInfo portSource = getPortSource(it);
				Layer2PortInfo portTarget = getPortTarget(it);

				LinkInfo<IpAddress> linkInfo = LinkInfo<IpAddress>.Create(portSource, ipTarget, portTarget);
				linksBySysname.AddWithNullCheck(sysnameSource, linkInfo);
			}

			return new Layer2PortLinkMapperIpToSysname(name, nodeRepository, linksBySysname);
		}

		/// <summary>
		/// Resolves direct links between STP bridges by matching the bridge‑ID lists of both nodes
		/// against the two‑way index.
		/// </summary>
		private sealed class Layer2PortLinkMapperBridgeIdToBridgeId : ILinkMapper
		{
			private readonly INodeRepository nodes;
			private readonly string name;

			private readonly MultiDictionary<StpBridgeID, LinkInfo<StpBridgeID>> linksByBridgeId;

			public Layer2PortLinkMapperBridgeIdToBridgeId(string name, INodeRepository nodeRepository, MultiDictionary<StpBridgeID, LinkInfo<StpBridgeID>> linksByBridgeId)
			{
				this.name = name;
				this.nodes = nodeRepository;
				this.linksByBridgeId = linksByBridgeId;
			}

			/// <summary>
			/// Links of any type other than Layer2DirectLinkTo yield an empty sequence, so this
			/// mapper leaves them for other mappers. Both endpoints are fetched by ID before
			/// matching.
			/// </summary>
			public IEnumerable<ILinkTo> Map(ILinkTo unknownLink)
			{
				var directLink = unknownLink as Layer2DirectLinkTo;
				if (directLink == null) return Enumerable.Empty<ILinkTo>();

				INode source = nodes.GetNodeById(directLink.SourceNodeId);
				INode target = nodes.GetNodeById(directLink.TargetNodeId);

				return GetLinks(source, target);
			}

			private IEnumerable<ILinkTo> GetLinks(INode source, INode target)
			{
				Maybe<StpBridgeIDList> sourceIds = source.GetFeature<StpBridgeIDList>(FeatureId.StpBridgeIDList);
				Maybe<StpBridgeIDList> targetIds = target.GetFeature<StpBridgeIDList>(FeatureId.StpBridgeIDList);

				// A node without a bridge‑ID list cannot be matched, so the whole result is empty
				// rather than partial.
				if (sourceIds.IsNone || targetIds.IsNone) return Enumerable.Empty<ILinkTo>();

				Maybe<PortInterfaceMap> sourcePortMap = source.GetFeature<PortInterfaceMap>(FeatureId.PortInterfaceMap);
				Maybe<InterfaceIndexMap> sourceInterfaceMap = source.GetFeature<InterfaceIndexMap>(FeatureId.InterfaceIndexMap);
				Maybe<PortInterfaceMap> targetPortMap = target.GetFeature<PortInterfaceMap>(FeatureId.PortInterfaceMap);
				Maybe<InterfaceIndexMap> targetInterfaceMap = target.GetFeature<InterfaceIndexMap>(FeatureId.InterfaceIndexMap);

				// A node can hold several bridge IDs, and all of them are looked up; the distinct
				// lookup relies on LinkInfo's Equals and GetHashCode to merge equal records.
				// Keeping only records whose Target is one of the target node's IDs picks the side
				// of the link that points at this particular neighbour.
				IEnumerable<LinkInfo<StpBridgeID>> linkInfos =
					linksByBridgeId.GetDistinctValuesForSourceKeys(sourceIds.Value)
					               .Where(it => targetIds.Value.Contains(it.Target));

				// Bridge‑based ports are resolved without a physical‑address map; only the port
				// and interface maps go to Layer2PortInfo.Make.
				Maybe<PhysicalAddressMap> noPhysicalMap = null;

				// The result is built into a list, so the features read above are used once and
				// the caller gets a finished collection.
				var result = new List<ILinkTo>();
				foreach (LinkInfo<StpBridgeID> linkInfo in linkInfos)
				{
					var sourcePort = Layer2PortInfo.Make(linkInfo.SourcePort, sourcePortMap, sourceInterfaceMap, noPhysicalMap);
					var targetPort = Layer2PortInfo.Make(linkInfo.TargetPort, targetPortMap, targetInterfaceMap, noPhysicalMap);
					// Every produced link carries the mapper's name, which tells apart links
					// coming from different mappers.
					var linkTo = new Layer2PortToPortLinkTo(source.Id, target.Id, sourcePort, targetPort, name);

					result.Add(linkTo);
				}
				return result;
			}
		}

		/// <summary>
		/// Resolves direct links by matching the IP lists of both nodes against the two‑way IP
		/// index.
		/// </summary>
		private sealed class Layer2PortLinkMapperIpToIp : ILinkMapper
		{
			private readonly INodeRepository nodes;
			private readonly string name;

			private readonly MultiDictionary<IpAddress, LinkInfo<IpAddress>> linksByIp;

			public Layer2PortLinkMapperIpToIp(string name, INodeRepository nodeRepository, MultiDictionary<IpAddress, LinkInfo<IpAddress>> linksByIp)
			{
				this.name = name;
				this.nodes = nodeRepository;
				this.linksByIp = linksByIp;
			}

			public IEnumerable<ILinkTo> Map(ILinkTo unknownLink)
			{
				var directLink = unknownLink as Layer2DirectLinkTo;
				if (directLink == null) return Enumerable.Empty<ILinkTo>();

				INode source = nodes.GetNodeById(directLink.SourceNodeId);
				INode target = nodes.GetNodeById(directLink.TargetNodeId);

				return GetLinks(source, target);
			}

			private IEnumerable<ILinkTo> GetLinks(INode source, INode target)
			{
				IpAddressList sourceIps = source.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value;
				IpAddressList targetIps = target.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value;

				Maybe<PortInterfaceMap> sourcePortMap = source.GetFeature<PortInterfaceMap>(FeatureId.PortInterfaceMap);
				Maybe<InterfaceIndexMap> sourceInterfaceMap = source.GetFeature<InterfaceIndexMap>(FeatureId.InterfaceIndexMap);
				Maybe<PhysicalAddressMap> sourcePhysicalMap = source.GetFeature<PhysicalAddressMap>(FeatureId.PhysicalAddressMap);
				Maybe<PortInterfaceMap> targetPortMap = target.GetFeature<PortInterfaceMap>(FeatureId.PortInterfaceMap);
				Maybe<InterfaceIndexMap> targetInterfaceMap = target.GetFeature<InterfaceIndexMap>(FeatureId.InterfaceIndexMap);
				Maybe<PhysicalAddressMap> targetPhysicalMap = target.GetFeature<PhysicalAddressMap>(FeatureId.PhysicalAddressMap);

				IEnumerable<LinkInfo<IpAddress>> linkInfos =
					linksByIp.GetDistinctValuesForSourceKeys(sourceIps)
					         .Where(it => targetIps.Contains(it.Target));

				var result = new List<ILinkTo>();
				foreach (LinkInfo<IpAddress> linkInfo in linkInfos)
				{
					// Unlike the bridge mapper, each side also passes its physical‑address map to
					// Make.
					var sourcePort = Layer2PortInfo.Make(linkInfo.SourcePort, sourcePortMap, sourceInterfaceMap, sourcePhysicalMap);
					var targetPort = Layer2PortInfo.Make(linkInfo.TargetPort, targetPortMap, targetInterfaceMap, targetPhysicalMap);
					var linkTo = new Layer2PortToPortLinkTo(source.Id, target.Id, sourcePort, targetPort, name);

					result.Add(linkTo);
				}
				return result;
			}
		}

		/// <summary>
		/// Matches the source node by its NodeID feature and the target node by its IP list.
		/// </summary>
		private sealed class Layer2PortLinkMapperNodeIdToIp : ILinkMapper
		{
			private readonly INodeRepository nodes;
			private readonly string name;

			private readonly MultiDictionary<NodeID, LinkInfo<IpAddress>> linksByNode;

			public Layer2PortLinkMapperNodeIdToIp(string name, INodeRepository nodeRepository, MultiDictionary<NodeID, LinkInfo<IpAddress>> linksByNode)
			{
				this.name = name;
				this.nodes = nodeRepository;
				this.linksByNode = linksByNode;
			}

			public IEnumerable<ILinkTo> Map(ILinkTo unknownLink)
			{
				var directLink = unknownLink as Layer2DirectLinkTo;
				if (directLink == null) return Enumerable.Empty<ILinkTo>();

				INode source = nodes.GetNodeById(directLink.SourceNodeId);
				INode target = nodes.GetNodeById(directLink.TargetNodeId);

				return GetLinks(source, target);
			}

			private IEnumerable<ILinkTo> GetLinks(INode source, INode target)
			{
				Maybe<NodeID> sourceNodeId = source.GetFeature<NodeID>(FeatureId.NodeID);
				// Without a NodeID on the source there is no key to look up, so nothing is
				// returned.
				if (sourceNodeId.IsNone) return Enumerable.Empty<ILinkTo>();

				IpAddressList targetIps = target.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value;

				Maybe<PortInterfaceMap> sourcePortMap = source.GetFeature<PortInterfaceMap>(FeatureId.PortInterfaceMap);
				Maybe<InterfaceIndexMap> sourceInterfaceMap = source.GetFeature<InterfaceIndexMap>(FeatureId.InterfaceIndexMap);
				Maybe<PhysicalAddressMap> sourcePhysicalMap = source.GetFeature<PhysicalAddressMap>(FeatureId.PhysicalAddressMap);
				Maybe<PortInterfaceMap> targetPortMap = target.GetFeature<PortInterfaceMap>(FeatureId.PortInterfaceMap);
				Maybe<InterfaceIndexMap> targetInterfaceMap = target.GetFeature<InterfaceIndexMap>(FeatureId.InterfaceIndexMap);
				Maybe<PhysicalAddressMap> targetPhysicalMap = target.GetFeature<PhysicalAddressMap>(FeatureId.PhysicalAddressMap);

				// A single key is looked up here, so the plain per‑key lookup is used instead of
				// the distinct multi‑key one.
				IEnumerable<LinkInfo<IpAddress>> linkInfos =
					linksByNode.GetValuesForKey(sourceNodeId.Value)
					           .Where(it => targetIps.Contains(it.Target));

				var result = new List<ILinkTo>();
				foreach (LinkInfo<IpAddress> linkInfo in linkInfos)
				{
					var sourcePort = Layer2PortInfo.Make(linkInfo.SourcePort, sourcePortMap, sourceInterfaceMap, sourcePhysicalMap);
					var targetPort = Layer2PortInfo.Make(linkInfo.TargetPort, targetPortMap, targetInterfaceMap, targetPhysicalMap);
					var linkTo = new Layer2PortToPortLinkTo(source.Id, target.Id, sourcePort, targetPort, name);

					result.Add(linkTo);
				}
				return result;
			}
		}

		/// <summary>
		/// Matches the source node by its Sysname feature and the target node by its IP list, using
		/// the one‑way index built by CreateSysnameToIp.
		/// </summary>
		private sealed class Layer2PortLinkMapperIpToSysname : ILinkMapper
		{
			private readonly INodeRepository nodes;
			private readonly string name;

			private readonly MultiDictionary<Sysname, LinkInfo<IpAddress>> linksBySysname;

			public Layer2PortLinkMapperIpToSysname(string name, INodeRepository nodeRepository, MultiDictionary<Sysname, LinkInfo<IpAddress>> linksBySysname)
			{
				this.name = name;
				this.nodes = nodeRepository;
				this.linksBySysname = linksBySysname;
			}

			public IEnumerable<ILinkTo> Map(ILinkTo unknownLink)
			{
				var directLink = unknownLink as Layer2DirectLinkTo;
				if (directLink == null) return Enumerable.Empty<ILinkTo>();

				INode source = nodes.GetNodeById(directLink.SourceNodeId);
				INode target = nodes.GetNodeById(directLink.TargetNodeId);

				return GetLinks(source, target);
			}

			private IEnumerable<ILinkTo> GetLinks(INode source, INode target)
			{
				Maybe<Sysname> sourceSysname = source.GetFeature<Sysname>(FeatureId.Sysname);
				IpAddressList targetIps = target.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value;

				Maybe<PortInterfaceMap> sourcePortMap = source.GetFeature<PortInterfaceMap>(FeatureId.PortInterfaceMap);
				Maybe<InterfaceIndexMap> sourceInterfaceMap = source.GetFeature<InterfaceIndexMap>(FeatureId.InterfaceIndexMap);
				Maybe<PhysicalAddressMap> sourcePhysicalMap = source.GetFeature<PhysicalAddressMap>(FeatureId.PhysicalAddressMap);
				Maybe<PortInterfaceMap> targetPortMap = target.GetFeature<PortInterfaceMap>(FeatureId.PortInterfaceMap);
				Maybe<InterfaceIndexMap> targetInterfaceMap = target.GetFeature<InterfaceIndexMap>(FeatureId.InterfaceIndexMap);
				Maybe<PhysicalAddressMap> targetPhysicalMap = target.GetFeature<PhysicalAddressMap>(FeatureId.PhysicalAddressMap);

				// The Sysname value read from the source node is the only key looked up; the
				// target filter works as in the other mappers.
				IEnumerable<LinkInfo<IpAddress>> linkInfos =
					linksBySysname.GetValuesForKey(sourceSysname)
					              .Where(it => targetIps.Contains(it.Target));

				var result = new List<ILinkTo>();
				foreach (LinkInfo<IpAddress> linkInfo in linkInfos)
				{
					var sourcePort = Layer2PortInfo.Make(linkInfo.SourcePort, sourcePortMap, sourceInterfaceMap, sourcePhysicalMap);
					var targetPort = Layer2PortInfo.Make(linkInfo.TargetPort, targetPortMap, targetInterfaceMap, targetPhysicalMap);
					var linkTo = new Layer2PortToPortLinkTo(source.Id, target.Id, sourcePort, targetPort, name);

					result.Add(linkTo);
				}
				return result;
			}
		}

		/// <summary>
		/// Immutable record of one side of a link: the port on the keyed node, the neighbour's
		/// identity and the neighbour's port. TTarget must be a reference type so a missing target
		/// can be checked against null.
		/// </summary>
		private sealed class LinkInfo<TTarget> : IEquatable<LinkInfo<TTarget>> where TTarget : class, IEquatable<TTarget>
		{
			public readonly TTarget Target;
			public readonly Layer2PortInfo SourcePort;
			public readonly Layer2PortInfo TargetPort;

			public static LinkInfo<TTarget> Create(Layer2PortInfo sourcePort, TTarget target, Layer2PortInfo targetPort)
			{
				if (sourcePort == null || targetPort == null || target == null) return null;
				// A record with one known port is still kept; only a pair in which both ports are
				// unknown is dropped.
				if (sourcePort.IsUnknown() && targetPort.IsUnknown()) return null;
				return new LinkInfo<TTarget>(sourcePort, target, targetPort);
			}

			/// <summary>
			/// The private constructor forces every instance through Create, so a stored record
			/// never has a null target or null ports.
			/// </summary>
			private LinkInfo(Layer2PortInfo sourcePort, TTarget target, Layer2PortInfo targetPort)
			{
				SourcePort = sourcePort;
				Target = target;
				TargetPort = targetPort;
			}

			/// <summary>
			/// Two records are equal only when target and both ports all match, so two links to the
			/// same neighbour over different ports stay separate.
			/// </summary>
			public bool Equals(LinkInfo<TTarget> other)
			{
				if (other == null) return false;

				return Target.IsEqual(other.Target)
					&& SourcePort.IsEqual(other.SourcePort)
					&& TargetPort.IsEqual(other.TargetPort);
			}

			public override bool Equals(Object obj)
			{
				return Equals(obj as LinkInfo<TTarget>);
			}

			/// <summary>
			/// Hashes the target alone; records that differ only in their ports fall into the same
			/// bucket and are then told apart by Equals.
			/// </summary>
			public override int GetHashCode()
			{
				return Target.GetHashCode();
			}
		}
	}
}
