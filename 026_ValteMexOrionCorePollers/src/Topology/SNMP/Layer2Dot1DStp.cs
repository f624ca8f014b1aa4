/*
 * Collects spanning-tree data over SNMP: a bridge identifier built from priority and base bridge
 * address, and a per-port table of state, enable flag and designated root, bridge and port.
 * DoInventory reports support only when GETNEXT probes on both the base bridge address and the STP
 * port columns land inside those columns. DoPoll first reads priority and bridge address; if
 * nothing comes back it fails with error 4000 and skips the port table. Otherwise it fetches the
 * port columns, accepts a partial table when the table request reports an error, and turns rows
 * into items through ParsePortInformation and GetValue. Only the rows that
 * FilterValidPortInformation accepts are kept.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;
using ValteMex.Common.Net;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Net.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    /// <summary>
    /// Poller for the STD Port and Bridge Table
    /// </summary>
    /// <remarks>Collects information about STP port and bridge table.</remarks>
    public class Layer2Dot1DStp : TopologyPollerBase
    {
        #region Constants
        /// <summary>
        /// String identifying this type of poller
        /// </summary>
        public const string PollerType = "N.Topology_STP.SNMP.Dot1dStp";
        #endregion

        #region Poller Operations
        /// <summary>
        /// Instantiates a SpanningTreeResult which is the poller result
        /// </summary>
        protected override PollerResultBase CreateResultInstance()
        {
            return new SpanningTreeResult();
        }

        /// <summary>
        /// Descriptor for this poller
        /// </summary>
        public override  PollerDescription Description
        {
            get 
            {
                return new  PollerDescription
                           {
                               PollerType = PollerType,
                               ResultType = typeof(SpanningTreeResult).Name
                           }; 
            }
        }

        protected SnmpInventorySettings InventorySettings { get; set; }

		/// <param name="inventorySettings">the inventory settings from the element level</param>
		/// <returns>Returns the result either "supported" or "not supported" for STP</returns>
        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            // The validated settings are stored before any SNMP request is made.
            InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

            try
            {
                List<string> oidsStp = new List<string>
                                           {
                                               OIDs.Topology.Stp.Dot1DBaseBridgeAddress,
                                               OIDs.Topology.Stp.Dot1DStpPort
                                           };

                // Issues one GETNEXT per column root; each returned OID points at the first row of
                // its column when that column has rows.
                List<COID> oids = GetNextOids(oidsStp);

                bool dot1DBaseBridgeAddress = oids.Any(
                    oid => oid.OID.StartsWith(OIDs.Topology.Stp.Dot1DBaseBridgeAddress));
                bool dot1DStpPort = oids.Any(oid => oid.OID.StartsWith(OIDs.Topology.Stp.Dot1DStpPort));

                // Both columns must have rows; if either is missing, control falls through to
                // NotSupported.
                if (dot1DBaseBridgeAddress && dot1DStpPort)
                {
                    return InventoryPollerResult.SupportedResult;
                }
            }
            catch (SnmpResponseException ex)
            {
                // NoSuchName means the device lacks STP data; any other SNMP error is rethrown.
                if (ex.ErrorNumber == ValteMex.Common.Snmp.ErrorCode.ERROR_CODE_NO_SUCH_NAME)
                {
                    return InventoryPollerResult.NotSupportedResult;
                }
                throw;
            }
            return InventoryPollerResult.NotSupportedResult;
        }

		/// <summary>
		/// The main functionality for this poller. dot1dBaseBridgeAddress, dot1dStpPriority, dot1dStpPortPriority, dot1dStpPortState, dot1dStpPortEnable,  
        ///  dot1dStpPortDesignatedRoot, dot1dStpPortDesignatedBridge and dot1dStpPortDesignatedPort 
		/// </summary>
		/// <param name="pollerSettings">The basic settings class shared by all pollers</param>
		/// <returns>Returns The STP poller result </returns>
		protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            LogPoll();
            // Starts as Failed; Success is set only after the port table has been processed.
            SpanningTreeResult result = new SpanningTreeResult { Outcome = ResultState.Failed };

            var spanningTreeOids = new[]
                     {
                         OIDs.Topology.Stp.Dot1DStpPriority, 
                         OIDs.Topology.Stp.Dot1DBaseBridgeAddress
                     };

            var priorityAndBridgeAddress = GetNextOids(spanningTreeOids.ToList());

            if (priorityAndBridgeAddress.Count > 0)
            {
                // Concatenates the hex of the first returned value with the hex of the second,
                // relying on the results following the request order of priority, then bridge
                // address. For example, "AB" and "CDEF" give "ABCDEF".
                string bridgeID = priorityAndBridgeAddress[0].HexValue + priorityAndBridgeAddress[1].HexValue;
                result.BridgeID = bridgeID;

                var portInformation = new[]
            {
                OIDs.Topology.Stp.Dot1DStpPort,
                OIDs.Topology.Stp.Dot1DStpPortState,
                OIDs.Topology.Stp.Dot1DStpPortEnable,
                OIDs.Topology.Stp.Dot1DStpPortDesignedRoot,
                OIDs.Topology.Stp.Dot1DStpPortDesignedBridge,
                OIDs.Topology.Stp.Dot1DStpPortDesignedPort
            };

                COID[][] portInformationTable;
                
                // On a SnmpTableResponseException the poll continues with the rows the exception
                // carries and logs a warning, instead of failing outright.
                try
                {
                    portInformationTable = GetTable(portInformation);
                }
                catch (SnmpTableResponseException ex)
                {
                    PollerBase.log.Warn("Using partial STP results", ex);
                    portInformationTable = ex.PartialResult;
                }

                // If the exception carried no partial table, ParsePortInformation throws
                // ArgumentNullException here.
                var items = ParsePortInformation(portInformationTable);


                result.PortInfo = FilterValidPortInformation(items).ToArray();
                // Success is reported even when filtering leaves no ports.
                result.Outcome = ResultState.Success;
            }
            else
            {
                result.Error = new ResultError(4000, "No STP entries were collected from device");
            }
            return result;
        }

        /// <summary>
        /// Parses column oids and returns port information
        /// </summary>
        /// <param name="oids">Table that represents port information</param>
        /// <returns>Port information</returns>
        private IEnumerable<SpanningTreePortItem> ParsePortInformation(IList<COID[]> oids)
        {
            // A null table is rejected; an empty list yields no items.
            if (oids == null)
            {
                throw new ArgumentNullException("oids");
            }

            List<SpanningTreePortItem> returnItems = new List<SpanningTreePortItem>();

            if (oids.Count > 0)
            {
                // The row count comes from the first column, and the other columns are read at the
                // same row position. Each column must therefore hold at least that many cells.
                for (int i = 0; i < oids[0].Length; i++)
                {
                    // A missing cell gives port and state the value 0; a later filter drops rows
                    // whose state is 0.
                    int port = GetValue(oids[1][i], noidColumn => (int)noidColumn.NumberValue, 0);
                    int portState = GetValue(oids[2][i], noidColumn => (int)noidColumn.NumberValue, 0);
                    // PortEnable is true only when the number is exactly 1; a missing cell gives
                    // false.
                    bool portEnable = GetValue(oids[3][i], noidColumn => 1 == (int)noidColumn.NumberValue, false);
                    // The designated values default to null when absent, which makes the filter
                    // drop the row.
                    string portDesignatedRoot = GetValue(oids[4][i], noidColumn => noidColumn.HexValue, null);
                    string portDesignatedBridge = GetValue(oids[5][i], noidColumn => noidColumn.HexValue, null);
                    string portDesignatedPort = GetValue(oids[6][i], noidColumn => noidColumn.HexValue, null);

                    var item = new SpanningTreePortItem
                                   {
                                       Port = port,
                                       PortState = portState,
                                       PortEnable = portEnable,
                                       PortDesignatedRoot = portDesignatedRoot,
                                       PortDesignatedBridge = portDesignatedBridge,
                                       PortDesignatedPort = portDesignatedPort
                                   };

                    returnItems.Add(item);
                }
            }

            return returnItems;
        }

        private static T GetValue<T>(COID oid, Func<COID, T> func, T defaultValue)
        {
            // The converter runs only for a non-null cell, so the lambdas above never receive
            // null.
            return oid == null ? defaultValue : func(oid);
        }

        /// <summary>
        /// Filters port information
        /// </summary>
        /// <param name="source">Enumerable port information</param>
        /// <returns>Only valid port information</returns>
        /// <remarks>Removes all port information entries that contains at least one filed null or empty</remarks>
        private IEnumerable<SpanningTreePortItem> FilterValidPortInformation(IEnumerable<SpanningTreePortItem> source)
        {
            // The first Where drops rows with any null designated value or a state of 0. Because
            // the second Where runs after that check, it never sees a null bridge. It removes a
            // bridge that is empty or made only of '0' characters: "0000000000000000" is removed,
            // while "0000000000000001" is kept.
            return source.Where(item => item.PortDesignatedBridge != null &&
                                  item.PortDesignatedRoot != null &&
                                  item.PortDesignatedPort != null &&
                                  item.PortState != 0)
                .Where(item => item.PortDesignatedBridge.Any(symbol => symbol != '0'));
        }

        #endregion
    }
}
