/*
 * Every derived feature gets the item type name Feature, which is passed to the DiscoveredItem
 * constructor.
 */
namespace ValteMex.Orion.Discovery.Contract.Features
{
    public abstract class DiscoveredFeatureBase : DiscoveredItem
    {
        private const string ItemTypeName = "Feature";

        public DiscoveredFeatureBase() : base(ItemTypeName)
        {
        }
    }
}
