/*
 * Base for layer-2 forwarding-table pollers. The framework entry points validate and store VLAN-ID
 * settings, then call the subclass's parameterless DoPoll or DoInventory. Subclasses read a port,
 * status and MAC column per VLAN through GetL2Entries, which turns each table row into a
 * Layer2TopologyItem. When a row has no MAC cell, GetMacAddressesFromPortOID rebuilds the address
 * from the last six components of the port cell's OID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ValteMex.Logging;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Core.Pollers.Topology.Settings;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    public abstract class Layer2PollerBase : TopologyPollerBase
    {
        private string pollerType;

        protected VlanIDsPollerSettings PollerSettings { get; set; }

        protected VlanIDsInventorySettings InventorySettings { get; set; }

        /// <summary>
        /// A new description is built on each read, from the constructor's poller type and the
        /// NodeLayer2Result type name.
        /// </summary>
        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription
                {
                    PollerType = pollerType,
                    ResultType = typeof (NodeLayer2Result).Name
                };
            }
        }

        protected Layer2PollerBase(string pollerType)
        {
            // An empty string is rejected too, with ArgumentNullException rather than
            // ArgumentException.
            if (String.IsNullOrEmpty(pollerType))
            {
                throw new ArgumentNullException("pollerType");
            }

            this.pollerType = pollerType;
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new NodeLayer2Result();
        }

        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            // The validated settings are stored so that the subclass DoPoll can read VlanIDs from
            // PollerSettings.
            PollerSettings = SettingsHelper.ValidatePollerSettings<VlanIDsPollerSettings>(pollerSettings);

            return DoPoll();
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            InventorySettings = SettingsHelper.ValidateInventorySettings<VlanIDsInventorySettings>(inventorySettings);

            return DoInventory();
        }

        protected abstract NodeLayer2Result DoPoll();

        protected abstract InventoryPollerResult DoInventory();

        /// <summary>
        /// Appends to entries rather than replacing them, so repeated calls, one per VLAN, build up
        /// rows.
        /// </summary>
        protected void GetL2Entries(ref List<Layer2TopologyItem> entries, int? vlanID, string portOID, string macOID, string statusOID)
        {
            var portOIDCorrected = SnmpHelper.CorrectMissingDotInOID(portOID);
            // Columns are read at offsets 1 to 3 in the requested order (port, status, MAC), so
            // table[0] is used only for the row count. A missing port or status cell becomes 0. A
            // missing MAC cell falls back to decoding the port cell's OID.
            COID[][] table = GetTable(new[] { portOID, statusOID, macOID });
            if (table != null && table.Length > 0)
            {
                for (var i = 0; i < table[0].Length; i++)
                {
                    entries.Add(new Layer2TopologyItem
                    {
                        VlanId = vlanID,
                        Port = table[1][i] != null ? Convert.ToInt32(table[1][i].NumberValue) : 0,
                        Status = table[2][i] != null ? Convert.ToInt32(table[2][i].NumberValue) : 0,
                        MacAddress = table[3][i] != null
                            ? table[3][i].HexValue
                            : (table[1][i] != null ? GetMacAddressesFromPortOID(portOIDCorrected, table[1][i].OID) : string.Empty),
                    });
                }
            }
        }
        
        /// <summary>
        /// Returns the MAC from the last six dot-separated numbers after prefix, two uppercase hex
        /// digits per number under 256. It returns an empty string if oid is empty, lacks the
        /// prefix, has fewer than six parts, or any of those six fails to parse.
        /// </summary>
        internal static string GetMacAddressesFromPortOID(string prefix, string oid)
        {
            if (!String.IsNullOrEmpty(oid) && oid.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                var parts = oid.Substring(prefix.Length).Split('.');
                if (parts.Length >= 6)
                {
                    StringBuilder builder = new StringBuilder();
                    int i = 1;
                    int j = 0;

                    // Walks the parts from the end and inserts each byte at the front, so the
                    // original order is kept. A suffix ending 0.80.86.171.205.239 gives
                    // 005056ABCDEF.
                    for (; i <= 6; i++)
                    {
                        if (parts.Length - i >= 0)
                        {
                            int num;
                            if (int.TryParse(parts[parts.Length - i], out num))
                            {
                                string str = num.ToString("X").PadLeft(2, '0');
                                builder.Insert(0, str);
                                j++;
                            }
                        }
                    }

                    // j counts the parts that parsed, so a single bad part among the six yields an
                    // empty string.
                    if (j == 6)
                    {
                        return builder.ToString();
                    }
                }
            }

            return String.Empty;
        }
    }
}
