/*
 * Polls a bridge forwarding table through the three Dot1dTpFdb columns and checks whether a node
 * answers for that table. DoPoll passes the port, address and status column OIDs to the base
 * class's GetL2Entries, which fills a shared list. DoInventory sends one GetNext on the port
 * column and reports support only when the reply stays under that column.
 */
using System;
using System.Collections.Generic;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    public class Layer2Dot1dTpFdbNoVLANs : Layer2PollerBase
    {
        public const string PollerType = "N.Topology_Layer2.SNMP.Dot1dTpFdbNoVLANs";
        // .1.3.6.1.2.1.17.4.3.1.2 – Dot1dTpFdbPort
        // .1.3.6.1.2.1.17.4.3.1.1 – Dot1dTpFdbAddress
        // .1.3.6.1.2.1.17.4.3.1.3 – Dot1dTpFdbStatus

        public Layer2Dot1dTpFdbNoVLANs() : base(PollerType)
        { }
        
        protected override NodeLayer2Result DoPoll()
        {
            // Outcome starts as Failed and becomes Success only when at least one entry was
            // collected.
            var result = new NodeLayer2Result { Outcome = ResultState.Failed };
            var layer2Items = new List<Layer2TopologyItem>();

            // The null second argument and the column order (port, address, status) are passed as
            // they stand; GetL2Entries adds its entries to layer2Items through the ref parameter.
            GetL2Entries(ref layer2Items, null, "1.3.6.1.2.1.17.4.3.1.2", "1.3.6.1.2.1.17.4.3.1.1", "1.3.6.1.2.1.17.4.3.1.3");

            result.Items = layer2Items.ToArray();

            if (result.Items.Length > 0)
            {
                result.Outcome = ResultState.Success;
            }
            else
            {
                // An empty table counts as a failure with error code 4000, not as a successful
                // empty result.
                result.Error = new ResultError(4000u, "No L2 entries were collected from device");
            }

            return result;
        }

        protected override InventoryPollerResult DoInventory()
        {
            const string oid = "1.3.6.1.2.1.17.4.3.1.2";                                            // Try to get first port number using GetNext method 
            try
            {
                var oidFixed = SnmpHelper.CorrectMissingDotInOID(oid);
                var coids = GetNextOids(new List<string> { oidFixed });
                // GetNext returns the first OID after the one asked for, so a node that has rows
                // in this column answers with an OID under it, while a node without them answers
                // with an OID from elsewhere and fails the prefix check; exactly one returned OID
                // is required.
                if (coids.Count == 1 && coids[0].OID.StartsWith(oidFixed, StringComparison.OrdinalIgnoreCase))
                {
                    return InventoryPollerResult.SupportedResult;
                }
                return InventoryPollerResult.NotSupportedResult;
            }
            catch (SnmpResponseException ex)
            {
                if (ex.ErrorNumber == 31002u)                                   // Most common non critical error that means that OID is not supported by node
                {
                    return InventoryPollerResult.NotSupportedResult;
                }
                // Any other SNMP response error goes on to the caller.
                throw;
            }
        }
    }
}
