/*
 * Collects VLANs by walking one SNMP subtree, taking each VLAN ID from the OID index and the name
 * from the value, and marking all of them Active. Inventory polls stop there. A full poll then
 * reads a status column and an ifIndex column and updates the matching VLANs in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    public class Vlans3Com : VlansPollerBase
    {
        public const string PollerType = "N.Topology_Vlans.SNMP.3Com";

        protected override string[] VlanInventoryOIDs => new[] { "1.3.6.1.4.1.43.45.1.2.23.1.2.1.1.1.2", "1.3.6.1.4.1.43.45.1.2.23.1.2.1.2.1.5" };

        public Vlans3Com()
            : base(PollerType)
        { }

        protected override void DoPollInternal(List<VlanItem> resultList)
        {
            Func<COID, bool> validVlanIdFilterPredicate = null;
            
            // Unless CollectAll is set, entries whose index falls outside 1 to 4094 are filtered
            // out during the walk, so they never become VlanItems.
            if (!PollerSettings.CollectAll)
            {
                validVlanIdFilterPredicate = oid => IsValidVlanID(SnmpHelper.GetIndexFromOid(oid));
            }

            List<COID> vlanOIDs = GetSubTree(SnmpHelper.CorrectMissingDotInOID(VlanInventoryOIDs[0]), validVlanIdFilterPredicate);
            resultList.AddRange(vlanOIDs.Select(p => new VlanItem()
            {
                VlanID = SnmpHelper.GetIndexFromOid(p),
                VlanName = p.Value,
                VlanStatus = VlanStatus.Active,
                VlanIfIndex = null,
                VlanTag = null
            }));

            if (PollerSettings.InventoryPoll)
            {
                // Inventory polls end here, leaving every VLAN Active with a null VlanIfIndex.
                return;
            }

            string[] oids = { VlanInventoryOIDs[1], "1.3.6.1.4.1.43.45.1.2.23.1.2.1.2.1.9" };
            //the outer array is an array of rows
            //the inner array is an array of columns
            COID[][] table = GetTable(oids);
            if (table != null && table.Length == 3)
            {
                for (int i = 0; i < table[0].Length; i++)
                {
                    // The VLAN ID comes from the index of the first column's OID, or of the ifIndex
                    // column's OID when that cell is missing. Rows with no
                    // VLAN collected by the name walk are ignored.
                    int vlanId = SnmpHelper.GetIndexFromOid(table[1][i] ?? table[2][i]);
                    // Find returns the first item with this ID, so if the walk produced duplicate
                    // IDs, only that first item gets updated.
                    VlanItem vlanItem = resultList.Find(p => p.VlanID == vlanId);

                    if (vlanItem != null)
                    {
                        //OID: ".1.3.6.1.4.1.43.45.1.2.23.1.2.1.2.1.5"
                        if (table[1][i] != null && table[1][i].NumberValue == 2)
                        {
                            // Worked case: a status cell of 2 marks the VLAN Suspended, while any
                            // other value or a missing cell leaves it Active.
                            vlanItem.VlanStatus = VlanStatus.Suspended;
                        }

                        if (table[2][i] != null && table[2][i].NumberValue > 0)
                        {
                            // Only positive values are stored, so an ifIndex of 0 leaves
                            // VlanIfIndex null.
                            vlanItem.VlanIfIndex = (int)table[2][i].NumberValue;
                        }
                    }
                }
            }
        }

        public override bool IsValidVlanID(int vlanID)
        {
            // Accepts 1 through 4094; for example, both 0 and 4095 return false.
            return vlanID > 0 && vlanID < 4095;
        }
    }
}
