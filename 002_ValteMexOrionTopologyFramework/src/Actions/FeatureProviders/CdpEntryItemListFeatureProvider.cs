/*
 * Builds a provider that copies CDP entries onto nodes whose IP addresses match the IP each source
 * item is reported under. The factory flattens every item's CdpEntryItemList into a
 * multi-dictionary keyed by that item's IP. AddFeatures looks up each of the node's IPs, merges
 * what it finds into the node's list, and sets the list back only when something was added.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Actions.FeatureProviders
{
    public static class CdpEntryItemListFeatureProvider
    {
        public static IFeatureProvider CreateByNodeIdFeature<T>(IEnumerable<T> items, Func<T, IpAddress> ipGetFunc, Func<T, CdpEntryItemList> cdpFeature)
        {
            var nodeIdToEntry = new MultiDictionary<IpAddress, CdpEntryItem>();

            foreach (var item in items)
            {
                var ip = ipGetFunc(item);
                var list = cdpFeature(item);

                // The key selector ignores the entry, so every entry of the list is stored under
                // the same item IP.
                nodeIdToEntry.AddRange(list, it => ip, it => it);
            }

            return new CdpDataFeatureProviderByNodeId(nodeIdToEntry);
        }

        private class CdpDataFeatureProviderByNodeId : IFeatureProvider
        {
            private readonly MultiDictionary<IpAddress, CdpEntryItem> _ipToEntry;

            public CdpDataFeatureProviderByNodeId(MultiDictionary<IpAddress, CdpEntryItem> ipToEntry)
            {
                _ipToEntry = ipToEntry;
            }

            public bool AddFeatures(INode node)
            {
                var nodeIpAddressList = node.GetFeature<IpAddressList>().Value;

                // A node without CDP data gets an empty list, which is attached only if it gains
                // entries.
                var cdpEntryItemList = node.GetFeature<CdpEntryItemList>().MakeIfNone(() => new CdpEntryItemList());
                bool hasChanged = false;

                // IPs are looked up one by one, so an entry stored under two of the node's IPs is
                // passed to AddRange once for each IP.
                foreach (var ip in nodeIpAddressList)
                {
                    var foundCdpEntries = _ipToEntry.GetValuesForKey(ip);
                    if (foundCdpEntries.AnyItems())
                    {
                        hasChanged |= cdpEntryItemList.Value.AddRange(foundCdpEntries);
                    }
                }

                // The list is written back only on change, so an empty list made above is not
                // attached.
                if (hasChanged)
                    node.SetFeature(cdpEntryItemList.Value);

                return hasChanged;
            }
        }
    }
}
