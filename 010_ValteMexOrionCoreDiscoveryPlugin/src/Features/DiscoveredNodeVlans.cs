/*
 * Endpoint feature that carries the VLAN and port-map data discovered on a node, named by a fixed
 * element name and summarised as two counts by ToString.
 */
using System;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Discovery.Contract.Features;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Features
{
    public class DiscoveredNodeVlans : DiscoveredFeatureBase
    {
        /// <summary>
        /// Returned as ElementName, so every instance reports this same fixed name.
        /// </summary>
        public const string NodeVlansFeatureName = "NodeVlans";

        public DiscoveredVLANs Vlans { get; set; }

        public override string ElementName
        {
            get { return NodeVlansFeatureName; }
        }

        public override String ToString()
        {
            int vlanCount = 0;
            // A null Vlans object gives zero for both counts instead of throwing, e.g. "VLANs
            // Count: 0 PortMap Count: 0".
            if (Vlans != null && Vlans.VlanItems.Count > 0)
            {
                vlanCount = Vlans.VlanItems.Count;
            }

            int portMapCount = 0;
            if (Vlans != null && Vlans.PortMapItems.Count > 0)
            {
                portMapCount = Vlans.PortMapItems.Count;
            }
            return string.Format("VLANs Count: {0} PortMap Count: {1}", vlanCount, portMapCount);
        }
    }
}
