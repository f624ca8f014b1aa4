/*
 * SNMP status poller: a poll succeeds once the base class has confirmed or rediscovered the volume
 * index, and fails when no matching volume is found.
 */
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.SNMP;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.SNMP
{
	public class VolumeStatusPoller : VolumePollerBase<SnmpVolumeResult>
	{
		public const string PollerType = "V.Status.SNMP.Generic";
		public VolumeStatusPoller() : base(PollerType) { }

		protected override void DoPoll(ref SnmpVolumeResult result)
		{
			result.Outcome = ResultState.Success;
		}
	}
}
