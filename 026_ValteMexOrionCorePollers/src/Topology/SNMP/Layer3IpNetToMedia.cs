/*
 * Polls a device's IP-to-media (ARP-style) table over SNMP and checks whether the device supports
 * that table. DoPoll walks four columns with GetTable and turns each row into a
 * Layer3TopologyItem. The result is marked as a success only when at least one row was read.
 * DoInventory probes one column with GetNextOids and reports the device as supported if any
 * returned OID falls under that column. A general SNMP error means not supported, and any other
 * SNMP error is passed on.
 */
namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ValteMex.Net.SNMP;
    using ValteMex.Orion.Core.Pollers.Topology.Results;
    using ValteMex.Orion.Pollers.Framework;
    using ValteMex.Orion.Pollers.Framework.SNMP;

    public class Layer3IpNetToMedia : TopologyPollerBase
    {
        public const string PollerType = "N.Topology_Layer3.SNMP.ipNetToMedia";

        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription
                {
                    PollerType = PollerType,
                    ResultType = typeof(NodeLayer3Result).Name
                };
            }
        }

        protected SnmpInventorySettings InventorySettings { get; set; }

        protected override PollerResultBase CreateResultInstance()
        {
            return new NodeLayer3Result();
        }

        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            LogPoll();

            // The outcome starts as Failed and changes only when items are found, so an empty walk
            // reports failure without any further step.
            var pollerResult = new NodeLayer3Result { Outcome = ResultState.Failed };

            var table = GetTable(new List<string>
                                 {
                                     // 1.3.6.1.2.1.4.22.1.i.1     Interface index of this entry
                                     "1.3.6.1.2.1.4.22.1.1",

                                     // 1.3.6.1.2.1.4.22.1.i.2     MAC address
                                     "1.3.6.1.2.1.4.22.1.2",

                                     // 1.3.6.1.2.1.4.22.1.i.3     IP address
                                     "1.3.6.1.2.1.4.22.1.3",

                                     // 1.3.6.1.2.1.4.22.1.i.4     Type (static/dynamic)
                                     "1.3.6.1.2.1.4.22.1.4"
                                 });

            // The row count comes from the first column; every other column is read at the same
            // row index i.
            pollerResult.Items = new Layer3TopologyItem[table[0].Length];

            if (table.Length > 0)
            {
                // Each missing cell gets a default instead of throwing: 0 for the interface index
                // and type, and an empty string for MAC and IP. For example, a row whose MAC cell
                // is null still yields an item with MacAddress "".
                for (int i = 0; i < table[0].Length; i++)
                {
                    pollerResult.Items[i] = new Layer3TopologyItem
                    {
                        IfIndex = table[1][i] != null ? Convert.ToInt32(table[1][i].NumberValue) : 0,
                        MacAddress = table[2][i] != null ? table[2][i].HexValue : string.Empty,
                        IpAddress = table[3][i] != null ? table[3][i].Value : string.Empty,
                        Type = table[4][i] != null ? Convert.ToInt32(table[4][i].NumberValue) : 0
                    };
                }
            }

            // Zero rows gives Failed with error 4000 and the message below. One or more rows gives
            // Success, even if every field in them fell back to its default.
            if (pollerResult.Items.Length > 0)
            {
                pollerResult.Outcome = ResultState.Success;
            }
            else
            {
                pollerResult.Error = new ResultError(4000, string.Format("No L3 entries were collected from device"));
            }

            return pollerResult;
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            // The validated settings are stored on the instance, where other members of this
            // poller can read them.
            this.InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

            // just one OID for snmp walk is needed
            var topologyOidCollection = new List<string> { "1.3.6.1.2.1.4.22.1.1" };

            try
            {
                var result = GetNextOids(topologyOidCollection);
                // GetNextOids returns OIDs beyond the one requested. The device is supported only
                // if at least one returned OID still begins with this column's prefix.
                return result.Any(oid => oid.OID.StartsWith("1.3.6.1.2.1.4.22.1.1")) ? InventoryPollerResult.SupportedResult : InventoryPollerResult.NotSupportedResult;
            }
            catch (SnmpResponseException ex)
            {
                // A general SNMP error from the device counts as not supported. Any other SNMP
                // response error is rethrown to the caller.
                if (ex.ErrorNumber == ValteMex.Common.Snmp.ErrorCode.ERROR_CODE_GENERROR)
                {
                    return InventoryPollerResult.NotSupportedResult;
                }

                throw;
            }
        }
    }
}
