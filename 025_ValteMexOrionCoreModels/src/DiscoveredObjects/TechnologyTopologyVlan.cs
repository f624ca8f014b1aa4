/*
 * Exports the VLAN topology technology as an ITechnology parented to DiscoveredNode. It shares its
 * display name resource and icon with DiscoveredVLANs.
 */
using System.ComponentModel.Composition;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Export(typeof(ITechnology))]
    public class TechnologyTopologyVlan : TechnologyBase<DiscoveredNode>
    {
        public override string TechnologyID
        {
            get { return "Topology.Vlan"; }
        }


        public override string DisplayName
        {
            get { return Strings.Resources.LIBCODE_PS1_1; }
        }

        public override string Icon
        {
            get { return "/Orion/images/TopologyItems/icon_vlan.png"; }
        }
    }
}
