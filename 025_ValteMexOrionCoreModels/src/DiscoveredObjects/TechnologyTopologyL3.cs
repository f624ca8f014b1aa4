/*
 * Exports the layer-3 topology technology as an ITechnology under DiscoveredNode. Its display name
 * resource and icon are the same as those of DiscoveredLayer3.
 */
using System.ComponentModel.Composition;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Export(typeof(ITechnology))]
    public class TechnologyTopologyL3 : TechnologyBase<DiscoveredNode>
    {
        public override string TechnologyID
        {
            get { return "Topology.L3"; }
        }


        public override string DisplayName
        {
            get { return Strings.Resources.LIBCODE_TM0_20; }
        }

        public override string Icon
        {
            get { return "/Orion/images/TopologyItems/icon_indirect.png"; }
        }
    }
}
