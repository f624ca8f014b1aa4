/*
 * Exports the layer-2 topology technology as an ITechnology parented to DiscoveredNode. It reuses
 * the display name resource and icon of DiscoveredLayer2.
 */
using System.ComponentModel.Composition;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Export(typeof(ITechnology))]
    public class TechnologyTopologyL2 : TechnologyBase<DiscoveredNode>
    {
        public override string TechnologyID
        {
            get { return "Topology.L2"; }
        }


        public override string DisplayName
        {
            get { return Strings.Resources.LIBCODE_TM0_19; }
        }

        public override string Icon
        {
            get { return "/Orion/images/TopologyItems/icon_direct.png"; }
        }
    }
}
