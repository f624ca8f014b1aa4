/*
 * Collects forwarding-database entries from the dot1q table columns. It queries each configured
 * VLAN by rewriting the SNMP community or context before each read, and merges all rows into one
 * result. Inventory probes the dot1q port column VLAN by VLAN through DetectOIDSupportForVLANs.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Core.Pollers.Topology.Settings;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    /// <summary>
    /// Poller using dot1q MIB OIDs to retrieve the Forwarding Database
    /// </summary>
    public class Layer2Dot1qTpFdb : Layer2PollerBase
    {
        public const string PollerType = "N.Topology_Layer2.SNMP.Dot1qTpFdb";

        public Layer2Dot1qTpFdb()
            :base(PollerType)
        {

        }

        protected override NodeLayer2Result DoPoll()
        {
            var result = new NodeLayer2Result { Outcome = ResultState.Failed };
            var resultEntries = new List<Layer2TopologyItem>();

            // This must run before InjectVlanInfo, which throws otherwise. Once a save has
            // succeeded on this instance, calling it again throws.
            SaveOriginalCommunityOrContext();

            foreach (int vlanID in PollerSettings.VlanIDs)
            {
                InjectVlanInfo(vlanID);
                GetL2Entries(ref resultEntries, vlanID, "1.3.6.1.2.1.17.7.1.2.2.1.2", "1.3.6.1.2.1.17.7.1.2.2.1.1", "1.3.6.1.2.1.17.7.1.2.2.1.3");
            }

            result.Items = resultEntries.ToArray();

            // Success only when some VLAN returned rows. Otherwise the result stays Failed and
            // carries the no-entries error.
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
            return DetectOIDSupportForVLANs("1.3.6.1.2.1.17.7.1.2.2.1.2", InventorySettings);
        }
    }
}
