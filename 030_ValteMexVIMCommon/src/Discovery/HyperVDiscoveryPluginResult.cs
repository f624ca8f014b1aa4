using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.VIM.Common.Discovery
{
    /// <summary>
    /// The Hyper-V hosts that a discovery found, one node each.
    /// </summary>
    [Serializable]
    [DataContract(Name = "HyperVDiscoveryPluginResult", Namespace = Strings.VirtualizationServiceNamespace)]
    public class HyperVDiscoveryPluginResult : DiscoveryPluginResultBase
    {
        public HyperVDiscoveryPluginResult()
        {
            Nodes = new List<VimDiscoveryPluginNode>();
        }

        [DataMember]
        public List<VimDiscoveryPluginNode> Nodes { get; set; }

        /// <summary>
        /// The nodes are imported with their Orion nodes; they offer nothing of their own to select.
        /// </summary>
        public override IEnumerable<IDiscoveredObject> GetDiscoveredObjects()
        {
            return Enumerable.Empty<IDiscoveredObject>();
        }

        public override DiscoveryPluginResultBase GetFilteredPluginResult()
        {
            return new HyperVDiscoveryPluginResult { ProfileId = ProfileId, PluginTypeName = PluginTypeName, Nodes = new List<VimDiscoveryPluginNode>(Nodes) };
        }
    }
}
