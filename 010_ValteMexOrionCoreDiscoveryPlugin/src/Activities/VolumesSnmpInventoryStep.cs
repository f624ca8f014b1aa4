/*
 * Discovers SNMP volumes on an endpoint and attaches them, together with fixed generic volume
 * poller type names, as a DiscoveredSnmpVolumes feature. ExecuteSafe runs the inventory through
 * DoSnmpVolumesInventory, wrapped in RunAndWatch for one-shot discovery jobs. It records one
 * activity result: a default one on success, or an Error after logging.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Core.DiscoveryPlugin.Devices;
using ValteMex.Orion.Core.Pollers.Volumes;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Protocols;
using ValteMex.Logging;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Activities
{
	public class VolumesSnmpInventoryStep : InventoryStepConditional
	{
		public override void ExecuteSafe(ActivityContext activityContext, DiscoveredEndpointSafe endpoint)
		{
			if (activityContext == null)
				throw new ArgumentNullException("activityContext");
			if (endpoint == null)
				throw new ArgumentNullException("endpoint");

			try
			{
				var snmpContext = endpoint.GetFirstProtocolOfType<DiscoveredSnmpContext>();
				List<Models.DiscoveredObjects.DiscoveredVolume> foundVolumes = null;
				VolumesSnmpInventory inventorer = new VolumesSnmpInventory();
				// One-shot jobs route the same inventory call through RunAndWatch under the label
				// "Volumes"; other jobs call it directly.
				if (activityContext.DiscoveryFlags.IsOneShotDiscoveryJob)
					RunAndWatch(inventorer, "Volumes", () => foundVolumes = DoSnmpVolumesInventory(inventorer, snmpContext, endpoint.IPAddress));
				else
					foundVolumes = DoSnmpVolumesInventory(inventorer, snmpContext, endpoint.IPAddress);

				// An empty volume list adds no feature, but the step still reports the default
				// result below.
				if (foundVolumes.Count > 0)
					endpoint.AddFeature(new DiscoveredSnmpVolumes { Volumes = foundVolumes, PollerTypes = new List<string> { "V.Details.SNMP.Generic", "V.Statistics.SNMP.Generic", "V.Status.SNMP.Generic" } });
			}
			catch (Exception e)
			{
				const string message = "Unable to discover SNMP volumes on endpoint {0}: {1}";
				var msg = string.Format(message, endpoint.Name, e.Message);
				log.Info(msg);
				endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Error, msg));
				// Returning here keeps the default result from being added after the Error result.
				return;
			}

			endpoint.AddActivityResult(GetBasicResult());
		}

		private List<Models.DiscoveredObjects.DiscoveredVolume> DoSnmpVolumesInventory(VolumesSnmpInventory inventorer, DiscoveredSnmpContext snmpContext, System.Net.IPAddress ip)
		{
			// No inventory-specific settings are passed. The direct cast throws if the result has
			// a different type, and the caller's catch reports that as an Error.
			VolumesSnmpInventoryResult result = (VolumesSnmpInventoryResult)inventorer.DoInventory(snmpContext.GlobalSettings, snmpContext.Settings.CloneWithDifferentIp(ip), null, snmpContext.Credentials);
			return result.Volumes;
		}

		protected override DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
		{
			return endpoint;
		}

		public override bool ShouldExecuteSafe(DiscoveredEndpointSafe endpoint)
		{
			// This step requires only an SNMP context, which is also the only type it requests.
			return endpoint.GetFirstProtocolOfType<DiscoveredSnmpContext>() != null;
		}

		public override Type[] PublishedResultTypes
		{
			get
			{
				return new Type[] {
					typeof(DiscoveredSnmpVolumes)
				};
			}
		}	

		public override Type[] RequestedResultTypes
		{
			get
			{
				return new Type[] {
					typeof(DiscoveredSnmpContext)
				};
			}
		}

		private static readonly Log log = new Log();
	}
}
