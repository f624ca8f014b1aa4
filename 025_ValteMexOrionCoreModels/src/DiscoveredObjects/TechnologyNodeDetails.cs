/*
 * Exports the node-details technology as an ITechnology parented to DiscoveredNode. Through
 * IDiscoveredObjectGroupWithSelectionMode it reports a fixed Single selection mode with selection
 * always disabled. It keeps the base empty icon and order of 100.
 */
using System.ComponentModel.Composition;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Export(typeof(ITechnology))]
    public class TechnologyNodeDetails : TechnologyBase<DiscoveredNode>, IDiscoveredObjectGroupWithSelectionMode
    {
        public override string TechnologyID
        {
            get { return "Node.NodeDetails"; }
        }


        public override string DisplayName
        {
            get { return Strings.Resources.LIBCODE_GK0_1; }
        }

        #region Implementation of IDiscoveredObjectGroupWithSelectionMode

        public bool SelectionDisabled
        {
            // Read-only and fixed at true, unlike TechnologyDiscoveryGroup, where this value can
            // be set.
            get { return true; }
        }

        public GroupSelectionMode SelectionMode
        {
            get { return GroupSelectionMode.Single; }
        }

        #endregion
    }
}
