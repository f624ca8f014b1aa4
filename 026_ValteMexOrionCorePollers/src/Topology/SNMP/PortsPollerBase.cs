/*
 * Serves as the shared base for SNMP port-map pollers. It validates incoming poller or inventory
 * settings into typed properties, then hands off to the subclass's parameterless DoPoll or
 * DoInventory. GetPortMappings reads a two-column table and appends one PortInterfaceMapItem per
 * row to the caller's list, which subclasses turn into NodePortsMapResult maps.
 */
using System;
using System.Collections.Generic;

using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Core.Pollers.Topology.Settings;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    public abstract class PortsPollerBase : TopologyPollerBase, IInventory
    {
        /// <summary>
        /// Built anew on every read, from the poller type passed to the constructor and with
        /// NodePortsMapResult as the result type.
        /// </summary>
        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription()
                {
                    PollerType = pollerType,
                    ResultType = typeof(NodePortsMapResult).Name
                };
            }
        }

        private readonly string pollerType;        
        protected VlanIDsPollerSettings PollerSettings { get; set; }
        protected VlanIDsInventorySettings InventorySettings { get; set; }

        protected PortsPollerBase(string pollerType)
        {
            // Null and empty strings are both rejected, so Description always carries a non-empty
            // poller type.
            if (string.IsNullOrEmpty(pollerType)) throw new ArgumentNullException(nameof(pollerType));
            this.pollerType = pollerType;
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new NodePortsMapResult();
        }

        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            PollerSettings = SettingsHelper.ValidatePollerSettings<VlanIDsPollerSettings>(pollerSettings);
            // Overwrites Globals.MaxReplies on every poll, before control passes to the subclass.
            Globals.MaxReplies = 5;

            return DoPoll();
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            InventorySettings = SettingsHelper.ValidateInventorySettings<VlanIDsInventorySettings>(inventorySettings);
            return DoInventory();
        }

        protected abstract NodePortsMapResult DoPoll();
        protected abstract InventoryPollerResult DoInventory();

        /// <summary>
        /// Both columns are read as one table. table[0] sets the row count, table[1] supplies
        /// IfIndex and table[2] supplies PortID, and a missing cell is stored as 0. Items are
        /// appended without touching existing ones, and each carries the given vlanID, which may be
        /// null.
        /// </summary>
        protected void GetPortMappings(ref List<PortInterfaceMapItem> mappings, int? vlanID, string ifIndexOID, string portOID)
        {
            COID[][] snmpResult = null;            
            string ifIndexCorrectOID = SnmpHelper.CorrectMissingDotInOID(ifIndexOID);
            string portCorrectOID = SnmpHelper.CorrectMissingDotInOID(portOID);

            snmpResult = GetTable(new[] { ifIndexCorrectOID, portCorrectOID });

            if (snmpResult != null && snmpResult.Length > 0)
            {
                for (int i = 0; i < snmpResult[0].Length; i++)
                {
                    mappings.Add(new PortInterfaceMapItem()
                    {
                        IfIndex = snmpResult[1][i] == null ? 0 : Convert.ToInt32(snmpResult[1][i].NumberValue),
                        PortID = snmpResult[2][i] == null ? 0 : Convert.ToInt32(snmpResult[2][i].NumberValue),
                        VlanID = vlanID
                    });
                }
            }
        }
    }
}
