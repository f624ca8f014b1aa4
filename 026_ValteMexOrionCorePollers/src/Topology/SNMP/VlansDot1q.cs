/*
 * Reads VLAN IDs and names from two SNMP table subtrees and turns them into VlanItem entries for
 * VlansPollerBase. The base class uses VlanInventoryOIDs to detect support, and then filters the
 * items by IsValidVlanID and the CollectAll setting.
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
    /// <summary>
    /// Generic SNMP Vlan Poller based on IETF standard MIB (RFC 1213, RFC 2674)
    /// </summary>
    public class VlansDot1q : VlansPollerBase
    {
        /// <summary>
        /// The base DoInventory runs GetNextOids on both OIDs. It reports support only if each
        /// reply starts with its matching OID.
        /// </summary>
        protected override string[] VlanInventoryOIDs => new [] { "1.3.6.1.2.1.17.7.1.4.2.1.3", "1.3.6.1.2.1.17.7.1.4.3.1.1" };

        /// <summary>
        /// Generic Vlans Dot1q Poller type
        /// </summary>
        public const string PollerType = "N.Topology_Vlans.SNMP.Dot1q";

        public VlansDot1q() : base(PollerType) { }

        /// <summary>
        /// Collect Vlans configuration from device by IETF standard 1213 MIB
        /// </summary>
        /// <returns>Results of Vlans Poller discovery according to contextId</returns>
        protected override void DoPollInternal(List<VlanItem> resultList)
        {
            #region Get index list of VLANs

            string oid1 = SnmpHelper.CorrectMissingDotInOID("1.3.6.1.2.1.17.7.1.4.2.1.3");

            LogPoll(oid1);

            Func<COID, bool> filter1 = null;
            if (!PollerSettings.CollectAll)
            {
                // An entry is kept if either its value or its index is a valid VLAN ID. int.Parse
                // throws on a value that is not numeric.
                filter1 = (oid) => IsValidVlanID(int.Parse(oid.Value)) || IsValidVlanID(SnmpHelper.GetIndexFromOid(oid));
            }

            List<COID> vlanIndexOids = GetSubTree(oid1, filter1);

            #endregion

            #region Get Vlan names

            string oid2 = SnmpHelper.CorrectMissingDotInOID("1.3.6.1.2.1.17.7.1.4.3.1.1");

            LogPoll(oid2);

            // Ignore some unexisting Vlan Name records
            Func<COID, bool> filter2 = PollerSettings.CollectAll ? (Func<COID, bool>)null : (oid) => vlanIndexOids.Exists(o => SnmpHelper.GetIndexFromOid(o) == SnmpHelper.GetIndexFromOid(oid));

            var vlanNameOids = GetSubTree(oid2, filter2);

            #endregion

            IEnumerable<KeyValuePair<int, int>> orderedVlanIDs;
            #region Create additional extention of Patch for VLAN recognition behind 4094 via next table context index
            // If any index is above 4095, the VLAN ID is taken from each value. The name key is
            // the index of the first OID in that value's group after ordering. Otherwise each
            // distinct index serves as both the ID and the name key.
            if (vlanIndexOids.Any(oid => SnmpHelper.GetIndexFromOid(oid) > /*0xfff=*/4095))
            {
                orderedVlanIDs = vlanIndexOids.GroupBy(item => item.NumberValue).Select(g => new KeyValuePair<int, int>((int)g.Key, SnmpHelper.GetIndexFromOid(g.OrderBy(i => i).First())));
            }
            else
            {
                orderedVlanIDs = vlanIndexOids.Select(SnmpHelper.GetIndexFromOid).Distinct().Select(index => new KeyValuePair<int, int>(index, index));
            }
            #endregion

            // ToDictionary throws if two name OIDs share an index.
            var vlanNames = vlanNameOids.ToDictionary(SnmpHelper.GetIndexFromOid, p => p.Value);

            foreach (var vlanId in orderedVlanIDs)
            {
                // Status is always Up here. Invalid IDs are removed later by the base DoPoll.
                var vlanResult = new VlanItem {VlanID = vlanId.Key, VlanStatus = VlanStatus.Up};
                var vlanIndex = vlanId.Value;
                if (vlanNames.ContainsKey(vlanIndex))
                {
                    vlanResult.VlanName = vlanNames[vlanIndex];
                }

                resultList.Add(vlanResult);
            }
        }
    }
}
