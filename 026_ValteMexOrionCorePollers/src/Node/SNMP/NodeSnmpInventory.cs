/*
 * Builds an SNMP node inventory in three stages: a details poll, detection among detail pollers,
 * then detection of uptime pollers. The details poll uses the inherited Globals, Settings and
 * Credentials and the MAC flag from the inventory settings. A failure in either of the first two
 * stages ends the inventory and copies that stage's outcome and error.
 */
using System.Collections.Generic;

using ValteMex.Logging;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.Pollers.Node.Results;
using ValteMex.Orion.Core.Pollers.Node.Settings;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Node.SNMP
{
	public class NodeSnmpInventory : SnmpInventoryBase
	{
		/// <summary>
		/// Candidate detail pollers, with the F5 variant listed ahead of the generic one.
		/// </summary>
		internal List<NodePollerBase> DetectDetailPollers = new List<NodePollerBase>
		{
			new F5NodeDetailsPoller(),
			new NodeDetailsPoller()
		};

		internal List<NodePollerBase> DetectUptimePollers = new List<NodePollerBase>
		{
			new NodeUptimePoller()
		};

		protected override InventoryResultBase CreateResultInstance()
		{
			return new NodeInventoryResult();
		}

		protected override InventoryResultBase DoInventory(
			InventorySettingsBase inventorySettings)
		{
			var result = new NodeInventoryResult();

			var settings = SettingsHelper.ValidateInventorySettings<NodeDetailsInventorySettings>(inventorySettings);
			var collectMac = settings.CollectMAC;

			var detailsPoller = new NodeDetailsPoller();
			// The cast expects NodeDetailsPoller to return a NodeDetailsResult; any other type
			// throws InvalidCastException.
			result.Details = (NodeDetailsResult)detailsPoller.DoPoll(
				Globals,
				Settings,
				new NodeDetailsPollerSettings(collectMac),
				Credentials);

			if (result.Details.Outcome != ResultState.Success)
			{
				result.Outcome = result.Details.Outcome;
				result.Error = result.Details.Error;
				return result;
			}

			var supportedPollers = new List<string>();

			// Passes null and false, so no further settings reach the detection step.
			var detailsResult = DetectSupportedPollers(DetectDetailPollers, null, false);

			if (detailsResult.Outcome != ResultState.Success)
			{
				result.Outcome = detailsResult.Outcome;
				result.Error = detailsResult.Error;
				return result;
			}

			supportedPollers.AddRange(detailsResult.PollerTypes);

			var uptimeResult = DetectSupportedPollers(DetectUptimePollers, null, false);

			if (uptimeResult.Outcome == ResultState.Success)
			{
				supportedPollers.AddRange(uptimeResult.PollerTypes);
			}

			// If uptime detection fails, the result still lists the detail poller types but takes
			// the uptime outcome and error. For example, detail types A and B plus a failed uptime
			// check give PollerTypes [A, B] with a failed Outcome.
			result.PollerTypes = supportedPollers;
			result.Outcome = uptimeResult.Outcome;
			result.Error = uptimeResult.Error;
			return result;
		}
	}
}
