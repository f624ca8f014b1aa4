/*
 * Reads the CDP cache table over SNMP and turns each row into a CdpTopologyItem held in a
 * NodeCdpResult. DoInventory probes the first cache column with a GETNEXT to decide whether the
 * device supports the poller. DoPoll fetches several cache columns in one table request and builds
 * one item per row. Address cells arrive as hex and go through GetIPAddressFromHexValue, which
 * uses ReverseBytes to put the bytes in the order IPAddress expects. The result is marked Success
 * only when at least one row came back.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;
using System.Net;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Common.Net;
using ValteMex.Net.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    /// <summary>
    /// Poller for the CDP Cache Table
    /// </summary>
    public class CdpTopology : TopologyPollerBase
    {
        #region Constants
        public const string PollerType = "N.Topology_CDP.SNMP.cdpCacheTable";
        #endregion
        #region Poller Operations
		/// <summary>
		/// Instantiates an <see cref="NodeCdpResult"/> that contains the poller result
		/// </summary>
        protected override PollerResultBase CreateResultInstance()
        {
            return new NodeCdpResult();
        }

		/// <summary>
		/// Polls the device for relevant information on Cdp Connections
		/// </summary>
		/// <param name="pollerSettings"> reference to the object containing the needed polling settings <see cref="PollerSettingsBase"/></param>
		/// <returns>A <see cref="NodeCdpResult"/> containing the poller result</returns>
        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            LogPoll();
            // Starts as Failed; only a non-empty item array at the end switches it to Success.
            NodeCdpResult result = new NodeCdpResult {Outcome = ResultState.Failed};

            var table = GetTable(
                              new[]
                                  {
                                      "1.3.6.1.4.1.9.9.23.1.2.1.1.3.", "1.3.6.1.4.1.9.9.23.1.2.1.1.4.",
                                      "1.3.6.1.4.1.9.9.23.1.2.1.1.6.", "1.3.6.1.4.1.9.9.23.1.2.1.1.7."
                                  });

            result.Items = new CdpTopologyItem[table[0].Length];
            if (table.Length > 0)
            {

                for (int i = 0; i < table[0].Length; i++)
                {
                    // A cell can be null when a row lacks that column, so each field falls back to
                    // 0 or String.Empty. The interface index is the first dot-separated segment of
                    // the cell's OID.
                    result.Items[i] = new CdpTopologyItem
                    {
                        IfIndex = table[0][i] != null ? int.Parse(table[0][i].OID.Split('.').First()) : 0,
                        CacheAddressType = table[1][i] != null ? Convert.ToInt32(table[1][i].NumberValue) : 0,
                        IpAddress = table[2][i] != null && !string.IsNullOrEmpty(table[2][i].HexValue)
                                                ? GetIPAddressFromHexValue(table[2][i].HexValue)
                                                : String.Empty,
                        DeviceId = table[3][i] != null ? table[3][i].Value : String.Empty,
                        DevicePort = table[4][i] != null ? table[4][i].Value : String.Empty
                    };
                }
            }

            if (result.Items.Length != 0)
            {
                result.Outcome = ResultState.Success;
            }
            else
            {
                // Uses the same 4000 code as the other topology pollers use for an empty table.
                result.Error = new ResultError(4000, "No CDP entries were collected from device");
            }
            return result;
        }
		/// <summary>
		/// The inventory test return one OId, which is compared witht the root of the CdpCache OId.
		/// </summary>
		/// <returns><see cref="InventoryPollerResult.SupportedResult"/> or <see cref="InventoryPollerResult.NotSupportedResult"/></returns>
        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

            try
            {
                // A GETNEXT on the column root returns the first row of that column when the
                // column has any rows.
                List<COID> oids = GetNextOids(new List<string> { "1.3.6.1.4.1.9.9.23.1.2.1.1.3." });

                // If the returned OID has left the column prefix, the column had no rows and the
                // device falls through to NotSupported.
                if (oids.Any(oid => oid.OID.StartsWith("1.3.6.1.4.1.9.9.23.1.2.1.1.3.")))
                {
                    return InventoryPollerResult.SupportedResult;
                }
            }
            catch (SnmpResponseException ex)
            {
                // NoSuchName means the device lacks the table; any other SNMP error is rethrown to
                // the caller.
                if (ex.ErrorNumber == ValteMex.Common.Snmp.ErrorCode.ERROR_CODE_NO_SUCH_NAME)
                {
                    return InventoryPollerResult.NotSupportedResult;
                }
                throw;
            }
            return InventoryPollerResult.NotSupportedResult;
        }

        private static string GetIPAddressFromHexValue(string hexValue)
        {
            string value = null;

            if (!string.IsNullOrEmpty(hexValue))
            {
                if (hexValue.Length == 8)
                {
                    value = new System.Net.IPAddress(
                        (long)
                        ReverseBytes(uint.Parse(hexValue, NumberStyles.AllowHexSpecifier))).ToString();
                }
                else
                {
                    // Any other length is returned unchanged as hex, while null or empty input
                    // leaves the result null.
                    value = hexValue;
                }
            }

            return value;
        }

        public static uint ReverseBytes(uint value)
        {
            // Swaps the outer and inner byte pairs, for example 0x11223344 becomes 0x44332211.
            return (value & 0x000000FF) << 24 |
                   (value & 0x0000FF00) <<  8 |
                   (value & 0x00FF0000) >>  8 |
                   (value & 0xFF000000) >> 24;
        }
        #endregion
        #region Properties
		/// <summary>
		/// Contains the poller description for the CDP poller
		/// </summary>
        public override PollerDescription Description
        {
            get 
            {
                // A new description is built on every get, pairing PollerType with the
                // NodeCdpResult type name.
                return new PollerDescription
                           {
                               PollerType = PollerType,
                               ResultType = typeof(NodeCdpResult).Name
                           };
            }
        }

        /// <summary>
        /// Set by DoInventory from the validated settings before any SNMP probe is made.
        /// </summary>
        protected SnmpInventorySettings InventorySettings { get; set; }
        #endregion
    }
}
