/*
 * Collects bridge forwarding-database entries for every configured VLAN. Before each read it
 * switches the SNMP community or context to that VLAN, then reads three table columns through the
 * shared GetL2Entries helper. Inventory reports support when a get-next on the port column stays
 * inside that column on some VLAN.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    /// <summary>
    /// Poller using base MIB OIDs to retrieve the Forwarding Database
    /// </summary>
    public class Layer2Dot1dTpFdb : Layer2PollerBase
    {
        public const string PollerType = "N.Topology_Layer2.SNMP.Dot1dTpFdb";

        public Layer2Dot1dTpFdb()
            :base(PollerType)
        {

        }

        protected override NodeLayer2Result DoPoll()
        {
            var result = new NodeLayer2Result { Outcome = ResultState.Failed };
            var resultEntries = new List<Layer2TopologyItem>();

            SaveOriginalCommunityOrContext();

            foreach (int vlanID in PollerSettings.VlanIDs)
            {
                InjectVlanInfo(vlanID);
                // The three OIDs are passed as the port, MAC and status columns, in that parameter
                // order. Entries from all VLANs build up in one list, each tagged with its VLAN
                // ID.
                GetL2Entries(ref resultEntries, vlanID, "1.3.6.1.2.1.17.4.3.1.2", "1.3.6.1.2.1.17.4.3.1.1", "1.3.6.1.2.1.17.4.3.1.3");
            }

            result.Items = resultEntries.ToArray();

            // Success needs at least one entry from any VLAN. An empty VlanIDs list, or tables
            // with no rows, leave the outcome Failed with this error.
            if (result.Items.Length > 0)
            {
                result.Outcome = ResultState.Success;
            }
            else
            {
                result.Error = new ResultError(0x0fa0, "No L2 entries were collected from device");
            }

            return result;
        }

        protected override InventoryPollerResult DoInventory()
        {
            return DetectOIDSupportForVLANs("1.3.6.1.2.1.17.4.3.1.2", InventorySettings);
        }
    }
}
