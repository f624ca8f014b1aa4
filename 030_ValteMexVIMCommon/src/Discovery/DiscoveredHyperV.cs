/*
 * Links a Hyper-V role to its discovered node by node ID; the object is never a root, is listed as
 * a resource and shows a localized display name.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Interfaces;
using Resources = ValteMex.VIM.Strings.Resources;

namespace ValteMex.VIM.Common.Discovery
{
    /// <summary>
    /// The Hyper-V role of a discovered node, selected when the node is to be managed as a Hyper-V host.
    /// </summary>
    [Serializable]
    [DataContract(Name = "DiscoveredHyperV", Namespace = Strings.VirtualizationServiceNamespace)]
    public class DiscoveredHyperV : DiscoveredObjectBase
    {
        [DataMember]
        public int DiscoveredNodeID { get; set; }

        public override bool IsChildOf(IDiscoveredObject parent)
        {
            // A parent that is not a DiscoveredNode, null included, gives null here and so false;
            // with DiscoveredNodeID 12, only a node whose NodeID is 12 is the parent.
            var parentNode = parent as DiscoveredNode;
            return parentNode != null && parentNode.NodeID == DiscoveredNodeID;
        }

        public override bool IsRootObject
        {
            get { return false; }
        }

        public override bool IsListedAsResource
        {
            get { return true; }
        }

        public override string DisplayName
        {
            get { return Resources.DiscoveredHyperV_DisplayName; }
        }
    }
}
