/*
 * Exports the status and response-time technology as an ITechnology under DiscoveredNode, with its
 * own icon. Like TechnologyNodeDetails, it presents fixed selection settings: Single mode with
 * selection disabled. Its subclass features, ICMP and SNMP, carry the polling IDs
 * "Core.Node.StatusResponseTime.Icmp" and "Core.Node.StatusResponseTime.Snmp".
 */
using System.ComponentModel.Composition;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Export(typeof(ITechnology))]
    public class TechnologyNodeStatusResponseTime : TechnologyBase<DiscoveredNode>, IDiscoveredObjectGroupWithSelectionMode
    {
        public override string TechnologyID
        {
            get { return "Node.StatusResponseTime"; }
        }


        public override string DisplayName
        {
            get { return Strings.Resources.LIBCODE_ET0_01; }
        }

        public override string Icon
        {
            get { return "/Orion/images/Status_ListResources_16x16_b.png"; }
        }

        #region Implementation of IDiscoveredObjectGroupWithSelectionMode

        public bool SelectionDisabled
        {
            // Getter only, so this stays true and callers cannot turn selection on.
            get { return true; }
        }

        public GroupSelectionMode SelectionMode
        {
            get { return GroupSelectionMode.Single; }
        }

        #endregion
    }
}
