/*
 * Checks whether an SNMP endpoint is a router and, if it is, widens discovery to the subnets
 * behind it. ExecuteSafe stops with OtherNode when scope extension is disabled, when forwarding is
 * off or the poll failed, or when no hops remain. Otherwise it queues each subnet that does not
 * hold the endpoint's address as a new endpoint range with one hop fewer. It adds the subnet count
 * to the job progress and then reports Router. The inventory can be swapped through the
 * constructor; the default is RouterSnmpInventory.
 */
using System;
using System.Linq;
using System.Net;
using ValteMex.Logging;
using ValteMex.Orion.Core.Models;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Pollers.Node;
using ValteMex.Orion.Core.Pollers.Node.Results;
using ValteMex.Orion.Core.Pollers.Node.SNMP;
using ValteMex.Orion.Core.Pollers.Node.Settings;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Models;
using ValteMex.Orion.Discovery.Contract.Protocols;
using ValteMex.Orion.Pollers.Framework;
using IPAddressRange = ValteMex.Orion.Discovery.Contract.Models.IPAddressRange;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Activities
{
    public class RouterSnmpInventoryStep : InventoryStepConditional
    {
        private static readonly Log log = new Log();

        public RouterSnmpInventoryStep()
            : this(new RouterSnmpInventory())
        {
        }

        /// <summary>
        /// Rejects a null inventory, so ExecuteSafe never has to check it.
        /// </summary>
        public RouterSnmpInventoryStep(IInventory inventory)
        {
            if (inventory == null)
            {
                throw new ArgumentNullException("inventory");
            }

            Inventory = inventory;
        }

        public IInventory Inventory { get; private set; }

        protected override DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
        {
            return endpoint;
        }

        /// <summary>
        /// Key under which subnet counts accumulate in the job's discovered net objects.
        /// </summary>
        private const string NetObjectTypes_Subnets = "Subnets";

        public override void ExecuteSafe(ActivityContext activityContext, DiscoveredEndpointSafe endpoint)
        {
            if (activityContext == null)
            {
                throw new ArgumentNullException("activityContext");
            }
            if (endpoint == null)
            {
                throw new ArgumentNullException("endpoint");
            }

            // With scope extension off, routers may not add subnets, so the endpoint is marked
            // OtherNode before any SNMP polling.
            if (activityContext.DiscoveryFlags.DisableScopeExtension)
            {
                log.DebugFormat("Router inventory skipped on {0}", endpoint.IPAddress);
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.OtherNode));
                return;
            }

            log.DebugFormat("Checking router inventory on {0}", endpoint.IPAddress);
            try
            {
                var snmpContext = endpoint.GetFirstProtocolOfType<DiscoveredSnmpContext>();
                // No node settings are passed to the inventory. A result that is not a
                // RouterInventoryResult becomes null, and the dereference below then throws into
                // the catch.
                var result = Inventory.DoInventory(snmpContext.GlobalSettings, snmpContext.Settings.CloneWithDifferentIp(endpoint.IPAddress), null, snmpContext.Credentials) as RouterInventoryResult;

                // A device counts as a router only when the poll succeeded and IP forwarding is
                // on.
                if ((!result.IpForwarding) || (result.Outcome != ResultState.Success))
                {
                    endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.OtherNode));
                    return;
                }

                // From here on the device is a router, and the hop count decides whether its
                // subnets are followed. For example, HopLeftCount 2 queues subnets with 1, routers
                // found there queue theirs with 0, and routers at 0 stop below.
                log.DebugFormat("Device {0} is a router", endpoint.IPAddress);

                // Subnets are only added if current device is not the last device in the "hop"
                if (endpoint.HopLeftCount <= 0)
                {
                    log.DebugFormat("Device {0} - no hops remaining", endpoint.IPAddress);
                    endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.OtherNode));
                    return;
                }

                var ranges = result.Subnets.Where(subnet => !subnet.AdressInSubnet(endpoint.IPAddress))
                                           .Select(subnet => IPAddressRange.RangeFromSubnet(subnet));

                // Adds this router's subnet count to any earlier total, and creates the key on
                // first use. For example, 3 already recorded plus 2 here gives 5.
                RaiseActivityProgress(orionDiscoveryJobProgressInfo =>
                {
                    if (orionDiscoveryJobProgressInfo.DiscoveredNetObjects.ContainsKey(NetObjectTypes_Subnets))
                        orionDiscoveryJobProgressInfo.DiscoveredNetObjects[NetObjectTypes_Subnets] += ranges.Count();
                    else
                        orionDiscoveryJobProgressInfo.DiscoveredNetObjects[NetObjectTypes_Subnets] = ranges.Count();
                });

                foreach (var range in ranges)
                {
                    log.DebugFormat("Device {0} - adding subnet {1}", endpoint.IPAddress, range.ToString());
                    // Each range is queued with one hop fewer than this router, which bounds how
                    // far discovery spreads.
                    activityContext.NewEndPoints.AddEndPointEnumerator(new DiscoveredEndpointRange(range, endpoint.HopLeftCount - 1));
                }

                // An empty subnet list is only logged; the device is still reported as Router.
                if (ranges.Count() == 0)
                {
                    log.DebugFormat("Device {0} - no subnets found", endpoint.IPAddress);
                }

                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Router));
            }
            catch (Exception ex)
            {
                // The log gets the full exception, while the endpoint result keeps only the
                // message.
                log.ErrorFormat("Device {0} - error during discovery: {1}", endpoint.IPAddress.ToString(), ex);
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.EndpointUnreachable, ex.Message));
            }
        }

        public override bool ShouldExecuteSafe(DiscoveredEndpointSafe endpoint)
        {
            return endpoint.GetFirstProtocolOfType<DiscoveredSnmpContext>() != null;
        }

        /// <summary>
        /// The step adds no features; its effects are the new endpoint ranges and the Router
        /// outcome.
        /// </summary>
        public override Type[] PublishedResultTypes
        {
            get { return new Type[0]; }
        }

        public override Type[] RequestedResultTypes
        {
            get
            {
                return new[]
                {
                    typeof (DiscoveredSnmpContext)
                };
            }
        }
    }
}
