/*
 * Builds lookup tables from any sequence of items, using getter functions supplied by the caller,
 * and wraps them in feature providers that give a node a sysname through its IP addresses or its
 * node id. The IP-based provider works in both directions: it first adds the IPs known for the
 * node's current sysname, then derives a sysname from the node's IP list. In the node-id table the
 * first sysname given for an id is kept. Both providers set a sysname only when the node has none,
 * so an existing sysname is never replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Actions.FeatureProviders
{
    public static class SysNameFeatureProvider
    {
        static Log log = new Log();

        public static IFeatureProvider CreateByIpAddress<T>(IEnumerable<T> items, Func<T, IpAddress> addressGetFunc, Func<T, Sysname> sysnameGetFunc)
        {
            var ipToSysname = new BidirectionalMap<IpAddress, Sysname>();

            foreach (var item in items)
            {
                var address = addressGetFunc.Invoke(item);
                var sysname = sysnameGetFunc.Invoke(item);
                ipToSysname.AddSrcToDestWithNullCheck(address, sysname);
            }
            return new SysNameFeatureProviderByIp(ipToSysname);
        }

        public static IFeatureProvider CreateByNodeID<T>(IEnumerable<T> items, Func<T, NodeID> nodeIDGetFunc, Func<T, Sysname> sysnameGetFunc)
        {
            var idToSysname = new Dictionary<NodeID, Sysname>();
            foreach (var item in items)
            {
                var nodeID = nodeIDGetFunc(item);
                var nodeSysname = sysnameGetFunc(item);
                // Items missing either the node id or the sysname are skipped.
                if (!nodeID.IsNull() && !nodeSysname.IsNull())
                {
                    // Any repeat of a node id is logged and dropped, even when it carries the same
                    // sysname as the stored one.
                    if (idToSysname.ContainsKey(nodeID))
                    {
                        log.WarnFormat("NodeID {0} is already mapped to SysName {1}, cannot accept {2}.", nodeID, idToSysname[nodeID], nodeSysname);
                    }
                    else
                    {
                        idToSysname.Add(nodeID, nodeSysname);
                    }
                }
            }
            return new SysNameFeatureProviderByNodeID(idToSysname);
        }

        private class SysNameFeatureProviderByIp : IFeatureProvider
        {
            private readonly BidirectionalMap<IpAddress, Sysname> ipToSysname;

            public SysNameFeatureProviderByIp(BidirectionalMap<IpAddress, Sysname> ipToSysname)
            {
                this.ipToSysname = ipToSysname;
            }

            public bool AddFeatures(INode node)
            {
                var srcSysname = node.GetFeature(FeatureID.SYSNAME);
                bool anyModified = false;

                // Passes null when the node has no sysname, and the IPs found are added to the
                // node's IP list.
                var ipsFromSysname = ipToSysname.GetValuesForDestinationWithNullCheck(srcSysname.GetValueOrDefault(null));
                var nodeIPs = node.GetFeature(FeatureID.IP_ADDRESS_LIST).Value;
                anyModified |= nodeIPs.AddRange(ipsFromSysname);

                var ip_list = node.GetFeature(FeatureID.IP_ADDRESS_LIST).Value;
                // The sysname is derived from the IP list as read after the step above, which can
                // have added IPs to it.
                var sysname_from_ip_list = ipToSysname.GetDistinctValuesForSourceKeys(ip_list);
                // Conflicting sysnames are only warned about and, at info level, listed; the first
                // one returned is still used.
                if (sysname_from_ip_list.Count > 1)
                {
                    log.WarnFormat("Found more than one Sysname for node {0}.", node.Id);
                    if (log.IsInfoEnabled)
                    {
                        foreach (var sysnameInfo in sysname_from_ip_list)
                        {
                            log.Info(sysnameInfo.ToString());
                        }
                    }
                }
                var sysname = sysname_from_ip_list.FirstOrDefault();
                if (sysname.IsNotNull())
                {
                    // An existing sysname is kept, so a node that is already named stays unchanged
                    // even if its IPs map to another name.
                    anyModified |= node.SetFeatureIfMissing(sysname);
                }
                return anyModified;
            }
        }

        private class SysNameFeatureProviderByNodeID : IFeatureProvider
        {
            private readonly Dictionary<NodeID, Sysname> idToSysname;

            public SysNameFeatureProviderByNodeID(Dictionary<NodeID, Sysname> idToSysname)
            {
                this.idToSysname = idToSysname;
            }

            public bool AddFeatures(INode node)
            {
                var nodeID = node.GetFeature(FeatureID.NODE_ID);
                bool anyModified = false;
                if (nodeID.HasValue)
                {
                    // A node id with no entry in the table yields null, which leaves the node
                    // unchanged.
                    var sysname = idToSysname.GetValueOrNull(nodeID.Value);
                    if (sysname.IsNotNull())
                    {
                        anyModified |= node.SetFeatureIfMissing(sysname);
                    }
                }
                return anyModified;
            }
        }
    }
}
