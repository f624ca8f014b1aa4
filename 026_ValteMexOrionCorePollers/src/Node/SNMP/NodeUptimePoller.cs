/*
 * Reads a node's SNMP sysUpTime and reports it in seconds with a UTC timestamp; inventory reports
 * the poller as supported without querying the device.
 */
using System;
using System.Collections.Generic;

using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Pollers.Node.Results;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.SNMP
{
	public class NodeUptimePoller : NodePollerBase
	{
		public const string PollerType = "N.Uptime.SNMP.Generic";

		private static readonly PollerDescription _description = new PollerDescription
		{
			PollerType = PollerType,
			ResultType = typeof(NodeUptimeResult).Name
		};

		public override PollerDescription Description
		{
			get { return _description; }
		}

		protected override PollerResultBase CreateResultInstance()
		{
			return new NodeUptimeResult();
		}

		protected override PollerResultBase DoPoll(
			PollerSettingsBase pollerSettings)
		{
			if (log.IsDebugEnabled)
			{
				log.DebugFormat("Job for {0} starting.", Settings.TargetIP);
			}

			var result = new NodeUptimeResult();
			// The only OID requested is the standard MIB-II sysUpTime.0 scalar.
			var oids = new List<string> { "1.3.6.1.2.1.1.3.0" };
			var coids = GetOids(oids);
			double sysUpTime;

			// The value arrives as text, so a non-numeric reply sets -1 and Failed but still gets
			// a timestamp.
			if (!Double.TryParse(coids[0].Value, out sysUpTime))
			{
				log.DebugFormat("Can't convert sysUpTime [{0}] to double. This device may not support SysUpTime. Value will be set to -1.", coids[0].Value);
				sysUpTime = -1;
				result.Outcome = ResultState.Failed;
			}
			else
			{
				// sysUpTime counts hundredths of a second, so a reading of 123456 becomes 1234.56
				// seconds.
				sysUpTime = sysUpTime / 100.0;
				result.Outcome = ResultState.Success;
			}

			result.SysUptime = sysUpTime;
			// UtcNow records when the reading was taken, so it can be compared with later polls
			// regardless of time zone.
			result.TimeStamp = DateTime.UtcNow;
			return result;
		}

		protected override InventoryResultBase DoInventory(
			InventorySettingsBase inventorySettings)
		{
			return new InventoryPollerResult
			{
				IsSupported = true,
				Outcome = ResultState.Success
			};
		}
	}
}
