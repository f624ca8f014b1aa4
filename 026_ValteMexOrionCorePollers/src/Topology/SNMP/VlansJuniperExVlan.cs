/*
 * Collects VLANs along one of three paths chosen by PollerSettings.InventoryPoll and
 * FullL2Inventory. A light inventory walks the VLAN-ID column alone and returns IDs with empty
 * names. Otherwise a two-column table gives each row's name and VLAN ID, and oidLookup records
 * which table index maps to which VLAN ID. A full poll then reads a status and ifIndex table keyed
 * by the same index, and uses oidLookup to update the matching VLANs.
 */
using System.Collections.Generic;
using System.Linq;

using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    public class VlansJuniperExVlan : VlansPollerBase
    {
        public const string PollerType = "N.Topology_Vlans.SNMP.JuniperExVlan";

        protected override string[] VlanInventoryOIDs => new[] { "1.3.6.1.4.1.2636.3.40.1.5.1.5.1.2" };

        public VlansJuniperExVlan()
            : base(PollerType)
        { }

        protected override void DoPollInternal(List<VlanItem> resultList)
        {
            // On this path the VLAN ID is the cell's value, not its OID index. The filter keeps
            // only values from 1 to 4094, and names are left empty.
            if (PollerSettings.InventoryPoll && !FullL2Inventory)
            {
                string oidSubtree = SnmpHelper.CorrectMissingDotInOID("1.3.6.1.4.1.2636.3.40.1.5.1.5.1.5");
                LogPoll(oidSubtree);
                System.Func<COID, bool> filter = oid => IsValidVlanID((int) oid.NumberValue);

                List<COID> ValidVlanOids = GetSubTree(oidSubtree, filter);
               
                resultList.AddRange(ValidVlanOids.Select(o => (int)o.NumberValue).Select(vlanIndexOid => new VlanItem()
                {
                    VlanID = vlanIndexOid,
                    VlanStatus = VlanStatus.Active,
                    VlanName = string.Empty
                }));
                return;
            }

            // Filled from the first table and read during the status pass, so it must be complete
            // before that pass. Rows whose index is absent from it are ignored there.
            var oidLookup = new Dictionary<int, int>(); //juniper oid index -> vlanID
            //JuniperVlanName
            string[] getOids = { VlanInventoryOIDs[0], "1.3.6.1.4.1.2636.3.40.1.5.1.5.1.5" };
            COID[][] table = GetTable(getOids);
            
            if (table != null && table.Length == 3)
            {
                //the outer array is an array of rows
                //the inner array is an array of columns
                for (int i = 0; i < table[0].Length; i++)
                {
                    // Rows without a VLAN ID cell are skipped even if they have a name, and a
                    // missing name gives a null VlanName. No range check is applied on this path.
                    if (table[2][i] != null)
                    {
                        resultList.Add(new VlanItem()
                        {
                            VlanID = (int)table[2][i].NumberValue,
                            VlanStatus = VlanStatus.Active,
                            VlanName = table[1][i] != null ? table[1][i].Value : null,
                            VlanTag = null,
                            VlanIfIndex = null
                        });
                        // The index is taken from the VLAN ID cell, which is present here. If two
                        // rows share an index, the later one overwrites the earlier.
                        oidLookup[SnmpHelper.GetIndexFromOid(table[2][i])] = (int)table[2][i].NumberValue;
                    }
                }
            }

            // Reached with InventoryPoll set only when FullL2Inventory is also set, so such an
            // inventory gets names but no status or ifIndex.
            if (PollerSettings.InventoryPoll)
            {
                return;
            }

            //check vlan status and ifIndex
            getOids = new[] { "1.3.6.1.4.1.2636.3.40.1.5.1.6.1.7", "1.3.6.1.4.1.2636.3.40.1.5.1.6.1.8" };
            table = GetTable(getOids);

            if (table != null && table.Length == 3)
            {
                //the outer array is an array of rows
                //the inner array is an array of columns
                for (int i = 0; i < table[0].Length; i++)
                {
                    // Worked case: a row whose index is 7 finds oidLookup[7], say VLAN 100, and
                    // then updates the first VlanItem whose VlanID is 100.
                    int juniperIndexOid = SnmpHelper.GetIndexFromOid(table[0][i]);
                    if (oidLookup.ContainsKey(juniperIndexOid))
                    {
                        int vlanId = oidLookup[juniperIndexOid];

                        VlanItem vlanItem = resultList.Find(p => p.VlanID == vlanId);
                        if (vlanItem != null)
                        {
                            //.1.3.6.1.4.1.2636.3.40.1.5.1.6.1.7
                            if (table[1][i] != null && table[1][i].NumberValue == 2)
                            {
                                // A status value of 2 marks the VLAN Suspended; any other value
                                // leaves it Active.
                                vlanItem.VlanStatus = VlanStatus.Suspended;
                            }

                            if (table[2][i] != null)
                            {
                                // Unlike the positive-only check in the other VLAN poller, any
                                // value present here is stored, including 0.
                                vlanItem.VlanIfIndex = (int)table[2][i].NumberValue;
                            }
                        }
                    }
                }
            }
        }

        public override bool IsValidVlanID(int vlanID)
        {
            // Accepts 1 through 4094, so 0 and 4095 are both rejected.
            return vlanID > 0 && vlanID < 4095;
        }
    }
}
