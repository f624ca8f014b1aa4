/*
 * Inventory step for endpoints that carry an SNMP context, which adds any switch-related devices
 * it finds as new discovery endpoints. ShouldExecuteSafe limits the step to endpoints with a
 * DiscoveredSnmpContext, which RequestedResultTypes asks for. ExecuteSafe stops unless IsItSwitch
 * accepts the endpoint. It then raises the "Switches" progress count by one and queues one
 * endpoint for each address GetSwitchDevices yields, each inheriting the parent's hop budget.
 */
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Protocols;
using ValteMex.Logging;
using System;
using System.Net;
using Regex = System.Text.RegularExpressions.Regex;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Activities
{
    public partial class SwitchSnmpInventoryStep : InventoryStepConditional
    {
        private static readonly Log log = new Log();

        private const string NetObjectTypes_Switches = "Switches";

        protected override DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
        {
            // The step works on the endpoint itself rather than on a child element of it.
            return endpoint;//This step workd directly with endpoint objects
        }

        public override bool ShouldExecuteSafe(DiscoveredEndpointSafe endpoint)
        {
            // The step runs only when at least one DiscoveredSnmpContext protocol was attached to
            // the endpoint by earlier steps.
            return null != endpoint.GetFirstProtocolOfType<DiscoveredSnmpContext>();
        }

        public override void ExecuteSafe(ValteMex.Orion.Discovery.Contract.ActivityContext activityContext, DiscoveredEndpointSafe endpoint)
        {
            if(null == activityContext)
                throw new ArgumentNullException("activityContext");
            if(null == endpoint)
                throw new ArgumentNullException("endpoint");


            log.DebugFormat("Checking switch inventory on {0}", endpoint.IPAddress);

            //Do nothing if device is not a switch
            if (!IsItSwitch(endpoint))
                return;

            log.DebugFormat("Device {0} is a switch", endpoint.IPAddress);
            //Update pgress
            this.RaiseActivityProgress(
                orionDiscoveryJobProgressInfo =>
                {
                    // The first switch creates the counter at 1 and later ones increment it, so a
                    // missing key is never read.
                    if (orionDiscoveryJobProgressInfo.DiscoveredNetObjects.ContainsKey(NetObjectTypes_Switches))
                        orionDiscoveryJobProgressInfo.DiscoveredNetObjects[NetObjectTypes_Switches]++;
                    else
                        orionDiscoveryJobProgressInfo.DiscoveredNetObjects[NetObjectTypes_Switches] = 1;

                }
           );           



            //Place new device endpoint into activity context
            foreach (var newdevice in GetSwitchDevices(endpoint))
            {
                // The new endpoint is named by the address text and keeps the parent's
                // HopLeftCount, so discovery from these devices stays within the same hop limit.
                activityContext.NewEndPoints.AddNewEndpoint(new DiscoveredEndpoint(newdevice.ToString())
                {
                    IPAddress = newdevice,
                    HopLeftCount = endpoint.HopLeftCount
                });
            }
        }

        public override Type[] PublishedResultTypes
        {
            get
            {
                // The step publishes no result types of its own.
                return new Type[0];
            }
        }

        public override Type[] RequestedResultTypes
        {
            get
            {
                // Declaring this dependency makes the SNMP context available to ShouldExecuteSafe.
                return new[] { typeof(DiscoveredSnmpContext) };
            }
        }
    }
}
