/*
 * SNMP details poller for one volume; once the base class has checked the volume index, it reports
 * success without reading any further values.
 */
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.SNMP;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.SNMP
{
	/// <summary>
	/// Not Implemented
	/// </summary>
	public class VolumeDetailsPoller : VolumePollerBase<SnmpVolumeResult>
	{
		public const string PollerType = "V.Details.SNMP.Generic";

		public VolumeDetailsPoller() : base(PollerType) { }

		protected override void DoPoll(ref SnmpVolumeResult result)
		{
			result.Outcome = ResultState.Success;
		}
	}
}
