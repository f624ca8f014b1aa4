using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ValteMex.Common.Net;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    /// <summary>
    /// Base class for route pollers
    /// </summary>
    public abstract class IpRoutePollerBase : TopologyPollerBase
    {
        #region Properties

        protected SnmpInventorySettings InventorySettings { get; set; }

        #endregion

        #region Methods
        private readonly List<string> _oids;
        
        /// <summary>
        /// Each converter fills one field of the shared per-row record, keyed by the OID suffix
        /// that follows its column prefix.
        /// </summary>
        private static readonly Action<string, COID, Dictionary<string, object>> ConvertActionIpRouteDest = ConvertCoidToRouteTableDataIpRouteDest;
        private static readonly Action<string, COID, Dictionary<string, object>> ConvertActionIpRouteIfIndex = ConvertCoidToRouteTableDataIpRouteIfIndex;
        private static readonly Action<string, COID, Dictionary<string, object>> ConvertActionIpRouteNextHop = ConvertCoidToRouteTableDataIpRouteNextHop;
        private static readonly Action<string, COID, Dictionary<string, object>> ConvertActionIpRouteType = ConvertCoidToRouteTableDataIpRouteType;
        private static readonly Action<string, COID, Dictionary<string, object>> ConvertActionIpRouteMask = ConvertCoidToRouteTableDataIpRouteMask;
        /// <summary>
        /// The order must match the column OIDs the derived class passes in (destination, interface
        /// index, next hop, type, mask), because each action is paired with a column by its
        /// position.
        /// </summary>
        private static readonly List<Action<string, COID, Dictionary<string, object>>> ConvertActionList = new List<Action<string, COID, Dictionary<string, object>>> {
            ConvertActionIpRouteDest,
            ConvertActionIpRouteIfIndex,
            ConvertActionIpRouteNextHop,
            ConvertActionIpRouteType,
            ConvertActionIpRouteMask
        };

        /// <summary>
        /// Instantiates an <see cref="RouterPollerResult"/> that contains the poller result 
        /// </summary>
        protected override PollerResultBase CreateResultInstance()
        {
            return new RouterPollerResult
            {
                Error = ResultError.NoErrorInstance,
                Outcome = ResultState.Unknown
            };
        }


        /// <summary>
        /// constructor for the route poller base
        /// </summary>
        /// <param name="oids">Otion identifiers needed for polling</param>
        protected IpRoutePollerBase(List<string> oids)
        {
            // Inventory probes only the first OID, so at least one OID is required.
            if (oids == null || oids.Count == 0)
            {
                throw new ArgumentException("oids");
            }
            _oids = oids;
        }
        /// <summary>
        /// Gets the appropriate IpRouteTableData object from the item hash or creates a new one if 
        /// none exists.
        /// </summary>
        /// <param name="columnOid">The column oid for this value</param>
        /// <param name="polledCoid">The parsed coid for this value</param>
        /// <param name="resultSet">The generic object hash containing all the constructed result data</param>
        /// <returns>An empty new object or the one from the results hash</returns>
        private static RouteTableData GetRouteTableDataFromCoid(string columnOid,
                                                                COID polledCoid,
                                                                Dictionary<string, object> resultSet)
        {

            // The key is the row index that remains after the column prefix is stripped. All
            // columns for the same route share this key, so they merge into one record.
            var indexKey = polledCoid.OID.Substring(columnOid.Length);
            object result;
            RouteTableData routeTableData;
            resultSet.TryGetValue(indexKey, out result);
            // A missing key, or one that holds a value of another type, gets a fresh record that
            // replaces it.
            if (result == null || !(result is RouteTableData))
            {
                routeTableData = new RouteTableData();
                resultSet[indexKey] = routeTableData;
            }
            else
            {
                routeTableData = result as RouteTableData;
            }
            return routeTableData;
        }

        /// <summary>
        /// Converts COID data into a RouteTableData item
        /// </summary>
        /// <param name="columnOid">The column data that was queried</param>
        /// <param name="polledCoid">The data returned from the polled oid returned data</param>
        /// <param name="resultSet">Hash containing items and their results</param>
        private static void ConvertCoidToRouteTableDataIpRouteDest(string columnOid, COID polledCoid,
                                                                   Dictionary<string, object> resultSet)
        {
            try
            {
                GetRouteTableDataFromCoid(columnOid, polledCoid, resultSet).IpRouteDest = polledCoid.Value;
            }
            catch (Exception e)
            {
                PollerBase.log.ErrorFormat("ConvertCoidToRouteTableDataIpRouteDest column OID:{0}, Polled OID:{1}, Polled Value:{2}, Error:{3}",
                                           columnOid,
                                           polledCoid.OID,
                                           polledCoid.Value,
                                           e);
                // The error is rethrown after logging, so one bad cell fails the whole conversion
                // rather than leaving a row partly filled.
                throw;
            }
        }

        private static void ConvertCoidToRouteTableDataIpRouteIfIndex(string columnOid, COID polledCoid,
                                                                      Dictionary<string, object> resultSet)
        {
            try
            {
                GetRouteTableDataFromCoid(columnOid, polledCoid, resultSet).IpRouteIfIndex = (int)polledCoid.NumberValue;
            }
            catch (Exception e)
            {
                PollerBase.log.ErrorFormat("ConvertCoidToRouteTableDataIpRouteIfIndex column OID:{0}, Polled OID:{1}, Polled Value:{2}, Error:{3}",
                                           columnOid,
                                           polledCoid.OID,
                                           polledCoid.Value,
                                           e);
                throw;
            }
        }
        private static void ConvertCoidToRouteTableDataIpRouteNextHop(string columnOid, COID polledCoid,
                                                                      Dictionary<string, object> resultSet)
        {
            try
            {
                GetRouteTableDataFromCoid(columnOid,
                                          polledCoid,
                                          resultSet).IpRouteNextHop = polledCoid.Value;
            }
            catch (Exception e)
            {
                PollerBase.log.ErrorFormat("ConvertCoidToRouteTableDataIpRouteNextHop column OID:{0}, Polled OID:{1}, Polled Value:{2}, Error:{3}",
                                           columnOid,
                                           polledCoid.OID,
                                           polledCoid.Value,
                                           e);
                throw;
            }
        }
        private static void ConvertCoidToRouteTableDataIpRouteType(string columnOid, COID polledCoid,
                                                                   Dictionary<string, object> resultSet)
        {
            try
            {
                GetRouteTableDataFromCoid(columnOid,
                                          polledCoid,
                                          resultSet).IpRouteType = (int)polledCoid.NumberValue;
            }
            catch (Exception e)
            {
                PollerBase.log.ErrorFormat("ConvertCoidToRouteTableDataIpRouteType column OID:{0}, Polled OID:{1}, Polled Value:{2}, Error:{3}",
                                           columnOid,
                                           polledCoid.OID,
                                           polledCoid.Value,
                                           e);
                throw;
            }
        }
        private static void ConvertCoidToRouteTableDataIpRouteMask(string columnOid, COID polledCoid,
                                                                   Dictionary<string, object> resultSet)
        {
            try
            {
                GetRouteTableDataFromCoid(columnOid,
                                          polledCoid,
                                          resultSet).IpRouteMask = polledCoid.Value;
            }
            catch (Exception e)
            {
                PollerBase.log.ErrorFormat("ConvertCoidToRouteTableDataIpRouteMask column OID:{0}, Polled OID:{1}, Polled Value:{2}, Error:{3}",
                                           columnOid,
                                           polledCoid.OID,
                                           polledCoid.Value,
                                           e);
                throw;
            }
        }

        /// <summary>
        /// Leaner routing poller
        /// </summary>
        /// <param name="pollerSettings">The poller settings being passed in for polling</param>
        /// <returns>The poller result filled with any data collected</returns>
        private PollerResultBase DoPollLean(PollerSettingsBase pollerSettings)
        {
            LogPoll();
            RouterPollerResult result = CreateResultInstance() as RouterPollerResult;
            // Because this uses the same ID in multiple tables (IPFORWARDING V IpCidrRouteing) this uses 
            // a conversion of the OIDs converted into an OID representation of the same thing in the same table
            Dictionary<string, object> table = GetTable(_oids, ConvertActionList);
     
            if (result != null)
            {
                // A null table returns at once with the error set, so it is not reported as Success.
                if (table == null)
                {
                    result.Error = new ResultError(4000, "No L3 route entries were collected from device");
                    return result;
                }
                else if (table.Count > 0)
                {
                    int i = 0;
                    RouteTableData[] returnValue = new RouteTableData[table.Count];
                    // Dictionary order is not guaranteed, so the order of the routes carries no
                    // meaning. The entries are not filtered, so rows with missing columns are kept
                    // with default field values.
                    foreach (var item in table.Values)
                    {
                        returnValue[i] = item as RouteTableData;
                        i++;
                    }
                    result.RoutingData = returnValue;
                }
                else
                {
                    List<RouteTableData> data = new List<RouteTableData>(table.Count);
                    result.RoutingData = data.ToArray();
                }
                // GetSubnets walks RoutingData, so RoutingData must not be null at this point. Both
                // branches that reach here have set it.
                result.Subnets = GetSubnets(result.RoutingData).ToArray();
                result.Outcome = ResultState.Success;
                result.Error = ResultError.NoErrorInstance;
            }
            
            return result;
        }

        /// <summary>
        /// Original Poller Code
        /// Executed when a Batch Poller with Routing Capabilities is executing the L3Inventory config action.<br/>
        /// The default implementation reads IpCidrRouteDest, IpCidrRouteIfIndex, IpCidrRouteNextHop, IpCidrRouteMask, IpCidrRouteType tables.
        /// </summary>
        /// <param name="pollerSettings">The settings for this poller</param>
        /// <returns>A poller result containing the information read from the device</returns>
        private PollerResultBase DoPollOriginal(PollerSettingsBase pollerSettings)
        {
            LogPoll();
            RouterPollerResult result = CreateResultInstance() as RouterPollerResult;

            COID[][] table = GetTable(_oids);

            // This older path reads columns 1 to 5 by position and skips any row where one of them
            // is missing. It keys rows on table[0], the first OID column.
            if (table.Length > 0)
            {
                List<RouteTableData> data = new List<RouteTableData>(table[0].Length);
                for (int i = 0; i < table[0].Length; i++)
                {
                    if (table[1][i] != null && 
                        table[2][i] != null && 
                        table[3][i] != null && 
                        table[4][i] != null &&
                        table[5][i] != null)
                    {
                        string dest = table[1][i].Value; // destination IP address
                        int ifIndex = (int) table[2][i].NumberValue;
                        string nextHop = table[3][i].Value; // includes nexthops that are seen remote devices that are not directly connected
                        string mask = table[5][i].Value;
                        int type = (int)table[4][i].NumberValue;
                        data.Add(new RouteTableData { IpRouteDest = dest, IpRouteIfIndex = ifIndex, IpRouteNextHop = nextHop, IpRouteMask = mask, IpRouteType = type});
                        
                    }
                }
                result.RoutingData = data.ToArray();
                result.Subnets = GetSubnets(data).ToArray();
                result.Outcome = ResultState.Success;
                result.Error = ResultError.NoErrorInstance;
            }
            else
            {
                result.Error = new ResultError(4000, "No L3 route entries were collected from device");
            }
            return result;
        }
        /// <summary>
        /// Executed when a Batch Poller with Routing Capabilities is executing the L3Inventory config action.<br/>
        /// The default implementation reads IpCidrRouteDest, IpCidrRouteIfIndex, IpCidrRouteNextHop, IpCidrRouteMask, IpCidrRouteType tables.
        /// </summary>
        /// <param name="pollerSettings">The settings for this poller</param>
        /// <returns>A poller result containing the information read from the device</returns>
        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            return DoPollLean(pollerSettings);
        }

        /// <summary>
        /// Takes route entries and returns a collection of configured subnets based on the information returned.
        /// </summary>
        /// <param name="routingData">Collection of route entries</param>
        /// <returns>List of configured subnets interface</returns>
        /// <remarks>The destination address and mask are used to determine the subnet</remarks>
        private List<Subnet> GetSubnets(IEnumerable<RouteTableData> routingData)
        {
            List<Subnet> subnets = new List<Subnet>();
            foreach (RouteTableData data in routingData)
            {
                IPAddress address;
                if (data.IpRouteMask != "255.255.255.255" && 
                    data.IpRouteMask != "0.0.0.0" &&
                    IPAddress.TryParse(data.IpRouteDest, out address) && 
                    !IPAddress.IsLoopback(address) &&
                    HostHelper.IsIpAddress(data.IpRouteDest) && 
                    HostHelper.IsIpAddress(data.IpRouteMask))
                {
                    try
                    {
                        subnets.Add(new Subnet(data.IpRouteDest, data.IpRouteMask));
                    }
                    catch(ArgumentOutOfRangeException ex)
                    {
                        // A destination and mask pair that the Subnet type rejects is logged and
                        // skipped, so the rest of the routes are kept.
                        log.Error($"Error creating subnet from destination {data.IpRouteDest} and mask {data.IpRouteMask}", ex);
                    }
                }
            }
            return subnets;
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

            // The device must report IP forwarding enabled (integer value 1) before the route
            // table is probed. A device that does not forward is treated as not supported.
            if (!GetIpForwarding())
            {
                return InventoryPollerResult.NotSupportedResult;
            }

            try
            {
                List<COID> oids = GetNextOids(new List<string> { _oids[0] });

                if (oids.Any(oid => oid.OID.StartsWith(_oids[0])))
                {
                    return InventoryPollerResult.SupportedResult;
                }
            }
            catch (SnmpResponseException ex)
            {
                if (ex.ErrorNumber == ValteMex.Common.Snmp.ErrorCode.ERROR_CODE_NO_SUCH_NAME)
                {
                    return InventoryPollerResult.NotSupportedResult;
                }
                throw;
            }
            return InventoryPollerResult.NotSupportedResult;
        }

        private bool GetIpForwarding()
        {
            try
            {
                COID coid = GetOid("1.3.6.1.2.1.4.1.0");
                // A value that is not an integer counts as forwarding disabled, not as an error.
                return coid.ValueType == SNMPValueType.Integer && coid.NumberValue == 1;
            }
            catch (SnmpResponseException ex)
            {
                if (ex.ErrorNumber == ValteMex.Common.Snmp.ErrorCode.ERROR_CODE_NO_SUCH_NAME)
                {
                    return false;
                }
                throw;
            }
        }
        #endregion
    }
}
