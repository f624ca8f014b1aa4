/*
 * Defines a discovery feature whose only addition to DiscoveredFeatureBase is the element name
 * "VIM.HyperV".
 */
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Features;

namespace ValteMex.VIM.Contract.Model
{
    public class DiscoveredHyperVFeatureModel : DiscoveredFeatureBase
    {
        public DiscoveredHyperVFeatureModel()
            : base()
        { }

        public override string ElementName
        {
            get { return "VIM.HyperV"; }
        }

    }
}
