/*
 * Builds link providers that connect topology nodes through CDP device ids, using a lookup table
 * that the public Create methods fill from caller items. Each private provider pairs device ids
 * with a second key (a NodeID, a Sysname, another device id or an IP address). Actualize indexes a
 * node's keys under its NID. GetLinksToCurrentNodes follows the node's own keys through the table
 * in both directions and links the node to every indexed NID it reaches except itself, so links
 * only appear to nodes actualized earlier. When generation is enabled, GetNewNode proposes one
 * node for the first mapped key that no actualized node carries yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValteMex.Orion.Topology.Framework.Links;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;

namespace ValteMex.Orion.Topology.Framework.Actions.LinkProviders
{
  public static class CdpDirectLinkProvider
  {
    /// <summary>
    /// Resolves neighbours by pairing CDP device ids with NodeIDs. It keeps one index per side of
    /// the table, so a link is found whichever side the table reaches.
    /// </summary>
    private class CdpDirectLinkProviderByNodeId : ILinkProvider, ITopologyPhaseAction
    {
      private readonly string name;
      private readonly bool generateNewNodes;
      /// <summary>
      /// Device id to the NIDs of actualized nodes that reported it. A NID can appear under many
      /// device ids.
      /// </summary>
      private readonly MultiDictionary<CdpDeviceID, NID> nodesByDeviceId = new MultiDictionary<CdpDeviceID, NID>();
      /// <summary>
      /// NodeID to the NIDs of actualized nodes carrying it. After RejectDuplicate, one NodeID may
      /// point at the surviving node through a duplicate's key.
      /// </summary>
      private readonly MultiDictionary<NodeID, NID> nodesByNodeId = new MultiDictionary<NodeID, NID>();
      /// <summary>
      /// Built once by CreateByNodeId and only read here.
      /// </summary>
      private readonly BidirectionalMap<CdpDeviceID, NodeID> deviceIdToNodeId;

      private readonly INodeFactory nodeFactory;

      public bool CanGenerateNodes
      {
        get { return generateNewNodes; }
      }

      public CdpDirectLinkProviderByNodeId(string name, bool generateNewNodes, INodeFactory nodeFactory, BidirectionalMap<CdpDeviceID, NodeID> deviceIdToNodeId)
      {
        this.name = name;
        this.generateNewNodes = generateNewNodes;
        this.deviceIdToNodeId = deviceIdToNodeId;
        this.nodeFactory = nodeFactory;
      }

      public void Actualize(INode nodeInfo)
      {
        ActualizeForId(nodeInfo, nodeInfo.Id);
      }

      /// <summary>
      /// Indexes the node's device ids and its NodeID under nodeId. Taking the id as a parameter
      /// lets RejectDuplicate file a duplicate's keys under the surviving node's id.
      /// </summary>
      private void ActualizeForId(INode nodeInfo, NID nodeId)
      {
        var deviceIds = nodeInfo.GetFeature<CdpDeviceIDList>(FeatureId.CdpDeviceIDList);
        var ownNodeId = nodeInfo.GetFeature<NodeID>(FeatureId.NodeID);
        this.nodesByDeviceId.AddRange<CdpDeviceID>(deviceIds.ToSequence<CdpDeviceID>(), it => it, it => nodeId);
        this.nodesByNodeId.Add<NodeID, NID>(ownNodeId, nodeId);
      }

      public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
      {
        var deviceIds = nodeInfo.GetFeature<CdpDeviceIDList>(FeatureId.CdpDeviceIDList);
        var ownNodeId = nodeInfo.GetFeature<NodeID>(FeatureId.NodeID);
        HashSet<NID> nidSet = new HashSet<NID>();
        // Forward direction: the node's device ids map to NodeIDs, and any actualized node holding
        // one of those NodeIDs is a neighbour.
        IEnumerable<NodeID> result1 = this.deviceIdToNodeId.GetValuesForSourceKeys<CdpDeviceID, NodeID>(deviceIds.ToSequence<CdpDeviceID>());
        nidSet.UnionWith(this.nodesByNodeId.GetDistinctValuesForSourceKeys<NodeID, NID>(result1));
        // Reverse direction: device ids that the table maps to this node's NodeID lead to the
        // actualized nodes that reported them. For example, with d1→n7 and d5→n1, a node with ids
        // {d1} and NodeID n1 reaches the holders of n7 and the reporters of d5.
        IReadOnlySet<CdpDeviceID> result2 = this.deviceIdToNodeId.GetValuesForDestination<CdpDeviceID, NodeID>(ownNodeId);
        nidSet.UnionWith(this.nodesByDeviceId.GetDistinctValuesForSourceKeys<CdpDeviceID, NID>(result2));
        // The HashSet keeps a neighbour reached by both directions to one link. The filter drops a
        // self-link, which arises when the node's own keys map to each other.
        return nidSet.Where<NID>(it => it != nodeInfo.Id).Select<NID, Layer2DirectLinkTo>(it => new Layer2DirectLinkTo(nodeInfo.Id, it));
      }

      /// <summary>
      /// Returns at most one node per call. A key counts as unknown until a node carrying it is
      /// actualized, so the same key is proposed again on the next call until then.
      /// </summary>
      public Maybe<INode> GetNewNode(INode nodeInfo)
      {
        if (!generateNewNodes)
          return Maybe.None<INode>();
        var deviceIds = nodeInfo.GetFeature<CdpDeviceIDList>(FeatureId.CdpDeviceIDList);
        var ownNodeId = nodeInfo.GetFeature<NodeID>(FeatureId.NodeID);
        var source1 = this.deviceIdToNodeId.GetValuesForSourceKeys<CdpDeviceID, NodeID>(deviceIds.ToSequence<CdpDeviceID>());
        Func<NodeID, bool> predicate1 = it => this.nodesByNodeId.DoesNotContainKey(it);
        // Forward direction first: null means every NodeID mapped from this node's device ids is
        // already indexed, or none are mapped.
        var unknownNodeId = Enumerable.FirstOrDefault<NodeID>(source1, predicate1);
        if (unknownNodeId != null)
        {
          var newNode = this.nodeFactory.Create();
          newNode.SetFeature<NodeID>(unknownNodeId);
          return Maybe.Some<INode>(newNode);
        }
        // Only tried when no forward key is missing. Here the device ids mapped to this node's
        // NodeID are checked against the device id index.
        var source2 = this.deviceIdToNodeId.GetValuesForDestination<CdpDeviceID, NodeID>(ownNodeId);
        Func<CdpDeviceID, bool> predicate2 = it => this.nodesByDeviceId.DoesNotContainKey(it);
        var unknownDeviceId = Enumerable.FirstOrDefault<CdpDeviceID>(source2, predicate2);
        if (unknownDeviceId != null)
        {
          var newNode = this.nodeFactory.Create();
          // The new node carries just this single device id as its whole CdpDeviceIDList.
          CdpDeviceIDList node = HashSetBasedFeature<CdpDeviceID>.FromItem<CdpDeviceIDList>(unknownDeviceId);
          newNode.SetFeature<CdpDeviceIDList>(node);
          return Maybe.Some<INode>(newNode);
        }
        return Maybe.None<INode>();
      }

      /// <summary>
      /// Re-indexes the existing node, then indexes the duplicate's device ids and NodeID under the
      /// existing node's NID. Lookups through either node's keys then resolve to the surviving
      /// node.
      /// </summary>
      public void RejectDuplicate(INode existingNode, INode duplicate)
      {
        ActualizeForId(existingNode, existingNode.Id);
        ActualizeForId(duplicate, existingNode.Id);
      }

      public override string ToString()
      {
        return name;
      }
    }

    /// <summary>
    /// The same scheme as the NodeID provider, with Sysname as the second key.
    /// </summary>
    private class CdpDirectLinkProviderBySysname : ILinkProvider, ITopologyPhaseAction
    {
      private readonly string name;
      private readonly bool generateNewNodes;
      private readonly MultiDictionary<CdpDeviceID, NID> nodesByDeviceId = new MultiDictionary<CdpDeviceID, NID>();
      private readonly MultiDictionary<Sysname, NID> nodesBySysname = new MultiDictionary<Sysname, NID>();
      private readonly BidirectionalMap<CdpDeviceID, Sysname> deviceIdToSysname;

      private readonly INodeFactory nodeFactory;

      public bool CanGenerateNodes
      {
        get { return generateNewNodes; }
      }

      public CdpDirectLinkProviderBySysname(string name, bool generateNewNodes, INodeFactory nodeFactory, BidirectionalMap<CdpDeviceID, Sysname> deviceIdToSysname)
      {
        this.name = name;
        this.generateNewNodes = generateNewNodes;
        this.deviceIdToSysname = deviceIdToSysname;
        this.nodeFactory = nodeFactory;
      }

      public void Actualize(INode nodeInfo)
      {
        ActualizeForId(nodeInfo, nodeInfo.Id);
      }

      private void ActualizeForId(INode nodeInfo, NID nodeId)
      {
        var deviceIds = nodeInfo.GetFeature<CdpDeviceIDList>(FeatureId.CdpDeviceIDList);
        var sysname = nodeInfo.GetFeature<Sysname>(FeatureId.Sysname);
        this.nodesByDeviceId.AddRange<CdpDeviceID>(deviceIds.ToSequence<CdpDeviceID>(), it => it, it => nodeId);
        this.nodesBySysname.Add<Sysname, NID>(sysname, nodeId);
      }

      public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
      {
        var deviceIds = nodeInfo.GetFeature<CdpDeviceIDList>(FeatureId.CdpDeviceIDList);
        var sysname = nodeInfo.GetFeature<Sysname>(FeatureId.Sysname);
        HashSet<NID> nidSet = new HashSet<NID>();
        // Forward: the node's device ids map to sysnames, and nodes indexed under those sysnames
        // become neighbours.
        IEnumerable<Sysname> result1 = this.deviceIdToSysname.GetValuesForSourceKeys<CdpDeviceID, Sysname>(deviceIds.ToSequence<CdpDeviceID>());
        nidSet.UnionWith(this.nodesBySysname.GetDistinctValuesForSourceKeys<Sysname, NID>(result1));
        // Reverse: device ids mapped to this node's sysname lead to the nodes that reported them.
        IReadOnlySet<CdpDeviceID> result2 = this.deviceIdToSysname.GetValuesForDestination<CdpDeviceID, Sysname>(sysname);
        nidSet.UnionWith(this.nodesByDeviceId.GetDistinctValuesForSourceKeys<CdpDeviceID, NID>(result2));
        return nidSet.Where<NID>(it => it != nodeInfo.Id).Select<NID, Layer2DirectLinkTo>(it => new Layer2DirectLinkTo(nodeInfo.Id, it));
      }

      public Maybe<INode> GetNewNode(INode nodeInfo)
      {
        if (!generateNewNodes)
          return Maybe.None<INode>();
        var deviceIds = nodeInfo.GetFeature<CdpDeviceIDList>(FeatureId.CdpDeviceIDList);
        var sysname = nodeInfo.GetFeature<Sysname>(FeatureId.Sysname);
        var source1 = this.deviceIdToSysname.GetValuesForSourceKeys<CdpDeviceID, Sysname>(deviceIds.ToSequence<CdpDeviceID>());
        // A sysname counts as unknown until some actualized node carries it. The new node gets
        // only that Sysname feature.
        Func<Sysname, bool> predicate1 = it => this.nodesBySysname.DoesNotContainKey(it);
        var unknownSysname = Enumerable.FirstOrDefault<Sysname>(source1, predicate1);
        if (unknownSysname != null)
        {
          var newNode = this.nodeFactory.Create();
          newNode.SetFeature<Sysname>(unknownSysname);
          return Maybe.Some<INode>(newNode);
        }
        var source2 = this.deviceIdToSysname.GetValuesForDestination<CdpDeviceID, Sysname>(sysname);
        Func<CdpDeviceID, bool> predicate2 = it => this.nodesByDeviceId.DoesNotContainKey(it);
        var unknownDeviceId = Enumerable.FirstOrDefault<CdpDeviceID>(source2, predicate2);
        if (unknownDeviceId != null)
        {
          var newNode = this.nodeFactory.Create();
          CdpDeviceIDList node = HashSetBasedFeature<CdpDeviceID>.FromItem<CdpDeviceIDList>(unknownDeviceId);
          newNode.SetFeature<CdpDeviceIDList>(node);
          return Maybe.Some<INode>(newNode);
        }
        return Maybe.None<INode>();
      }

      /// <summary>
      /// Folds the duplicate's device ids and sysname into the existing node's NID, as in the
      /// NodeID provider.
      /// </summary>
      public void RejectDuplicate(INode existingNode, INode duplicate)
      {
        ActualizeForId(existingNode, existingNode.Id);
        ActualizeForId(duplicate, existingNode.Id);
      }

      public override string ToString()
      {
        return name;
      }
    }

    /// <summary>
    /// Pairs device ids with other device ids. There is only one index, so both directions of the
    /// table are looked up in the same nodesByDeviceId.
    /// </summary>
    private class CdpDirectLinkProviderByCdpDeviceId : ILinkProvider, ITopologyPhaseAction
    {
      private readonly string name;
      private readonly bool generateNewNodes;
      private readonly INodeFactory nodeFactory;
      private readonly MultiDictionary<CdpDeviceID, NID> nodesByDeviceId = new MultiDictionary<CdpDeviceID, NID>();
      /// <summary>
      /// Holds source-to-target device id pairs from CreateByCdpDeviceID.
      /// </summary>
      private readonly BidirectionalMap<CdpDeviceID, CdpDeviceID> deviceIdToDeviceId;

      public bool CanGenerateNodes
      {
        get { return generateNewNodes; }
      }

      public CdpDirectLinkProviderByCdpDeviceId(string name, bool generateNewNodes, INodeFactory nodeFactory, BidirectionalMap<CdpDeviceID, CdpDeviceID> deviceIdToDeviceId)
      {
        this.name = name;
        this.generateNewNodes = generateNewNodes;
        this.nodeFactory = nodeFactory;
        this.deviceIdToDeviceId = deviceIdToDeviceId;
      }

      public void Actualize(INode nodeInfo)
      {
        ActualizeForId(nodeInfo, nodeInfo.Id);
      }

      private void ActualizeForId(INode nodeInfo, NID nodeId)
      {
        var deviceIds = nodeInfo.GetFeature<CdpDeviceIDList>(FeatureId.CdpDeviceIDList);
        // Identity keys each device id as itself, and Fixed files every one under the same nodeId.
        this.nodesByDeviceId.AddRange<CdpDeviceID>(deviceIds.ToSequence<CdpDeviceID>(), new Func<CdpDeviceID, CdpDeviceID>(Lambdas.Identity<CdpDeviceID>), Lambdas.Fixed<CdpDeviceID, NID>(nodeId));
      }

      public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
      {
        var deviceIDs = nodeInfo.GetFeature<CdpDeviceIDList>(FeatureId.CdpDeviceIDList);
        HashSet<NID> nidSet = new HashSet<NID>();
        // Reverse lookup: source ids whose targets are among this node's ids. Nodes reporting
        // those sources are neighbours.
        var source1 = this.deviceIdToDeviceId.GetValuesForDestinationKeys<CdpDeviceID, CdpDeviceID>(deviceIDs.ToSequence<CdpDeviceID>());
        // Forward lookup: targets of this node's ids, resolved through the same index.
        var source2 = this.deviceIdToDeviceId.GetValuesForSourceKeys<CdpDeviceID, CdpDeviceID>(deviceIDs.ToSequence<CdpDeviceID>());
        
        nidSet.UnionWith(this.nodesByDeviceId.GetDistinctValuesForSourceKeys<CdpDeviceID, NID>(source1));
        nidSet.UnionWith(this.nodesByDeviceId.GetDistinctValuesForSourceKeys<CdpDeviceID, NID>(source2));
        return nidSet.Where<NID>(it => it != nodeInfo.Id).Select<NID, Layer2DirectLinkTo>(it => new Layer2DirectLinkTo(nodeInfo.Id, it));
      }

      public Maybe<INode> GetNewNode(INode nodeInfo)
      {
        if (!generateNewNodes)
          return Maybe.None<INode>();
        var deviceIds = nodeInfo.GetFeature<CdpDeviceIDList>(FeatureId.CdpDeviceIDList);
        // Targets are checked before sources. Whichever yields the first id missing from the index
        // becomes the lone device id of the new node.
        var source1 = this.deviceIdToDeviceId.GetValuesForSourceKeys<CdpDeviceID, CdpDeviceID>(deviceIds.ToSequence<CdpDeviceID>());
        Func<CdpDeviceID, bool> predicate1 = it => this.nodesByDeviceId.DoesNotContainKey(it);
        var unknownTargetId = Enumerable.FirstOrDefault<CdpDeviceID>(source1, predicate1);
        CdpDeviceIDList node1;
        if (unknownTargetId != null)
        {
          var newNode = this.nodeFactory.Create();
          node1 = HashSetBasedFeature<CdpDeviceID>.FromItem<CdpDeviceIDList>(unknownTargetId);
          newNode.SetFeature<CdpDeviceIDList>(node1);
          return Maybe.Some<INode>(newNode);
        }
        var deviceIdSequence = deviceIds.ToSequence<CdpDeviceID>();
        // Reached only when every target of this node's ids is already indexed or none exist.
        var source2 = this.deviceIdToDeviceId.GetValuesForDestinationKeys<CdpDeviceID, CdpDeviceID>(deviceIdSequence);
        Func<CdpDeviceID, bool> predicate2 = it => this.nodesByDeviceId.DoesNotContainKey(it);
        var unknownSourceId = Enumerable.FirstOrDefault<CdpDeviceID>(source2, predicate2);
        if (unknownSourceId != null)
        {
          var newNode = this.nodeFactory.Create();
          CdpDeviceIDList node2 = HashSetBasedFeature<CdpDeviceID>.FromItem<CdpDeviceIDList>(unknownSourceId);
          newNode.SetFeature<CdpDeviceIDList>(node2);
          return Maybe.Some<INode>(newNode);
        }
        return Maybe.None<INode>();
      }

      /// <summary>
      /// The duplicate's device ids are filed under the existing NID, so both id sets lead to the
      /// surviving node.
      /// </summary>
      public void RejectDuplicate(INode existingNode, INode duplicate)
      {
        ActualizeForId(existingNode, existingNode.Id);
        ActualizeForId(duplicate, existingNode.Id);
      }

      public override string ToString()
      {
        return name;
      }
    }

    /// <summary>
    /// Pairs IP addresses with device ids. It indexes actualized nodes both by their device ids and
    /// by the entries of their IpAddressList.
    /// </summary>
    private class CdpDirectLinkProviderByIpAddress : ILinkProvider, ITopologyPhaseAction
    {
      private readonly string name;
      private readonly bool generateNewNodes;
      private readonly MultiDictionary<CdpDeviceID, NID> nodesByDeviceId = new MultiDictionary<CdpDeviceID, NID>();
      private readonly MultiDictionary<IpAddress, NID> nodesByIp = new MultiDictionary<IpAddress, NID>();
      /// <summary>
      /// IP addresses are sources and device ids are destinations, as built by CreateByIpAddress.
      /// </summary>
      private readonly BidirectionalMap<IpAddress, CdpDeviceID> ipToDeviceId;

      private readonly INodeFactory nodeFactory;

      public bool CanGenerateNodes
      {
        get { return this.generateNewNodes; }
      }

      public CdpDirectLinkProviderByIpAddress(string name, bool generateNewNodes, INodeFactory nodeFactory, BidirectionalMap<IpAddress, CdpDeviceID> ipToDeviceId)
      {
        this.name = name;
        this.generateNewNodes = generateNewNodes;
        this.ipToDeviceId = ipToDeviceId;
        this.nodeFactory = nodeFactory;
      }

      public void Actualize(INode nodeInfo)
      {
        ActualizeForId(nodeInfo, nodeInfo.Id);
      }

      private void ActualizeForId(INode nodeInfo, NID nodeId)
      {
        var deviceIds = nodeInfo.GetFeature<CdpDeviceIDList>(FeatureId.CdpDeviceIDList);
        // The IpAddressList is enumerated through its Value, while device ids go through
        // ToSequence. Both are filed under the same nodeId.
        var value = nodeInfo.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value;
        this.nodesByDeviceId.AddRange<CdpDeviceID>(deviceIds.ToSequence<CdpDeviceID>(), new Func<CdpDeviceID, CdpDeviceID>(Lambdas.Identity<CdpDeviceID>), Lambdas.Fixed<CdpDeviceID, NID>(nodeId));
        this.nodesByIp.AddRange<IpAddress>(value, new Func<IpAddress, IpAddress>(Lambdas.Identity<IpAddress>), Lambdas.Fixed<IpAddress, NID>(nodeId));
      }

      public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
      {
        var value = nodeInfo.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value;
        var deviceIds = nodeInfo.GetFeature<CdpDeviceIDList>(FeatureId.CdpDeviceIDList);
        HashSet<NID> nidSet = new HashSet<NID>();
        // Forward: the node's IPs map to device ids, and nodes that reported those ids are
        // neighbours.
        IEnumerable<CdpDeviceID> result1 = this.ipToDeviceId.GetValuesForSourceKeys<IpAddress, CdpDeviceID>(value);
        nidSet.UnionWith(this.nodesByDeviceId.GetDistinctValuesForSourceKeys<CdpDeviceID, NID>(result1));
        // Reverse: the node's device ids map back to IPs, and nodes holding those IPs are
        // neighbours.
        IEnumerable<IpAddress> result2 = this.ipToDeviceId.GetValuesForDestinationKeys<IpAddress, CdpDeviceID>(deviceIds.ToSequence<CdpDeviceID>());
        nidSet.UnionWith(this.nodesByIp.GetDistinctValuesForSourceKeys<IpAddress, NID>(result2));
        return nidSet.Where<NID>(it => it != nodeInfo.Id).Select<NID, Layer2DirectLinkTo>(it => new Layer2DirectLinkTo(nodeInfo.Id, it));
      }

      public Maybe<INode> GetNewNode(INode nodeInfo)
      {
        if (!generateNewNodes)
          return Maybe.None<INode>();
        var deviceIds = nodeInfo.GetFeature<CdpDeviceIDList>(FeatureId.CdpDeviceIDList);
        var value = nodeInfo.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value;

        {
          // First candidate: an IP that the table maps from this node's device ids and that no
          // actualized node holds.
          var source = this.ipToDeviceId.GetValuesForDestinationKeys<IpAddress, CdpDeviceID>(deviceIds.ToSequence<CdpDeviceID>());
          IpAddress ip = source.FirstOrDefault(it => nodesByIp.DoesNotContainKey(it));
          if (ip != null)
          {
            var node = this.nodeFactory.Create();

            // Adds the address to the list that the freshly created node already exposes, instead
            // of setting a new feature.
            node.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value.Add(ip);

            Maybe<CdpEntryItemList> f = nodeInfo.GetFeature<CdpEntryItemList>(FeatureId.CdpEntryItemList);
            // Finds this node's CDP entry whose address parses to the chosen IP. Its CacheVersion
            // and DeviceId fill the new node's SysDescription and Sysname, and each is set only
            // when non-empty.
            CdpEntryItem cdp = f.IsNone ? null : f.Value.FirstOrDefault(i => ip.Equals(IpAddress.TryCreate(i.IpAddress)));
            if (cdp != null)
            {
              if (!string.IsNullOrEmpty(cdp.CacheVersion))
                node.SetFeature<SysDescription>(SysDescription.TryCreate(cdp.CacheVersion));
              if (!string.IsNullOrEmpty(cdp.DeviceId))
                node.SetFeature<Sysname>(Sysname.TryCreate(cdp.DeviceId));
            }
            
            return Maybe.Some<INode>(node);
          }
        }

        {
          // Second candidate, tried only if no IP was missing: a device id mapped from this node's
          // IPs that no actualized node reported.
          var source = this.ipToDeviceId.GetValuesForSourceKeys<IpAddress, CdpDeviceID>(value);
          CdpDeviceID unknownDeviceId = source.FirstOrDefault(it => nodesByDeviceId.DoesNotContainKey(it));
          if (unknownDeviceId != null)
          {
            var node = this.nodeFactory.Create();
            CdpDeviceIDList deviceId = HashSetBasedFeature<CdpDeviceID>.FromItem<CdpDeviceIDList>(unknownDeviceId);
            node.SetFeature<CdpDeviceIDList>(deviceId);

            Maybe<CdpEntryItemList> cdpEntryItemList = nodeInfo.GetFeature<CdpEntryItemList>(FeatureId.CdpEntryItemList);
            // The matching CDP entry here is found by device id rather than by address, and only
            // its CacheVersion is used.
            CdpEntryItem cdpEntryItem = cdpEntryItemList.IsNone ? null : cdpEntryItemList.Value.FirstOrDefault(i => unknownDeviceId.Equals(CdpDeviceID.TryCreate(i.DeviceId)));
            if(cdpEntryItem != null && !String.IsNullOrEmpty(cdpEntryItem.CacheVersion))
              node.SetFeature<SysDescription>(SysDescription.TryCreate(cdpEntryItem.CacheVersion));

            // The Sysname comes from the device id's string form, whether or not a CDP entry
            // matched.
            node.SetFeature<Sysname>(Sysname.TryCreate(unknownDeviceId.ToString()));
            return Maybe.Some<INode>(node);
          }
        }

        return Maybe.None<INode>();
      }

      /// <summary>
      /// The duplicate's IPs and device ids are filed under the existing NID alongside the existing
      /// node's own keys.
      /// </summary>
      public void RejectDuplicate(INode existingNode, INode duplicate)
      {
        ActualizeForId(existingNode, existingNode.Id);
        ActualizeForId(duplicate, existingNode.Id);
      }

      public override string ToString()
      {
        return name;
      }
    }

    /// <summary>
    /// Reads items once, pairing each item's device id with its NodeID into a new table. The table
    /// is handed to the provider and cannot change afterwards through this class.
    /// </summary>
    public static ILinkProvider CreateByNodeId<T>(string name, bool generateNewNodes, INodeFactory nodeFactory, IEnumerable<T> items, Func<T, CdpDeviceID> getDeviceIdFunc, Func<T, NodeID> getNodeIdFunc)
    {
      var mapping = new BidirectionalMap<CdpDeviceID, NodeID>();
      foreach (var item in items)
      {
        var deviceId = getDeviceIdFunc(item);
        var nodeId = getNodeIdFunc(item);
        // The device id is the source side and the NodeID the destination side, which is the
        // orientation the provider's forward and reverse lookups assume.
        mapping.AddSrcToDestWithNullCheck(deviceId, nodeId);
      }

      return new CdpDirectLinkProviderByNodeId(name, generateNewNodes, nodeFactory, mapping);
    }

    /// <summary>
    /// Same as CreateByNodeId, pairing each item's device id with a Sysname.
    /// </summary>
    public static ILinkProvider CreateBySysname<T>(string name, bool generateNewNodes, INodeFactory nodeFactory, IEnumerable<T> items, Func<T, CdpDeviceID> getDeviceIdFunc, Func<T, Sysname> getSysnameFunc)
    {
      var mapping = new BidirectionalMap<CdpDeviceID, Sysname>();
      foreach (var item in items)
      {
        var deviceId = getDeviceIdFunc(item);
        var sysname = getSysnameFunc(item);
        mapping.AddSrcToDestWithNullCheck(deviceId, sysname);
      }

      return new CdpDirectLinkProviderBySysname(name, generateNewNodes, nodeFactory, mapping);
    }

    /// <summary>
    /// The first function gives the source side and the second the target side. Swapping them
    /// reverses which ids GetNewNode proposes first.
    /// </summary>
    public static ILinkProvider CreateByCdpDeviceID<T>(string name, bool generateNewNodes, INodeFactory nodeFactory, IEnumerable<T> items, Func<T, CdpDeviceID> getSourceDeviceIdFunc, Func<T, CdpDeviceID> getTargetDeviceIdFunc)
    {
      var mapping = new BidirectionalMap<CdpDeviceID, CdpDeviceID>();
      foreach (var item in items)
      {
        var sourceDeviceId = getSourceDeviceIdFunc(item);
        var targetDeviceId = getTargetDeviceIdFunc(item);
        mapping.AddSrcToDestWithNullCheck(sourceDeviceId, targetDeviceId);
      }

      return new CdpDirectLinkProviderByCdpDeviceId(name, generateNewNodes, nodeFactory, mapping);
    }

    /// <summary>
    /// Here the IP is the source and the device id the destination, the reverse of the other
    /// factories, matching how the IP provider queries the table.
    /// </summary>
    public static ILinkProvider CreateByIpAddress<T>(string name, bool generateNewNodes, INodeFactory nodeFactory, IEnumerable<T> items, Func<T, IpAddress> getIpFunc, Func<T, CdpDeviceID> getDeviceIdFunc)
    {
      var mapping = new BidirectionalMap<IpAddress, CdpDeviceID>();
      foreach (var item in items)
      {
        var ip = getIpFunc(item);
        var cdpDeviceId = getDeviceIdFunc(item);
        mapping.AddSrcToDestWithNullCheck(ip, cdpDeviceId);
      }

      return new CdpDirectLinkProviderByIpAddress(name, generateNewNodes, nodeFactory, mapping);
    }
  }
}
