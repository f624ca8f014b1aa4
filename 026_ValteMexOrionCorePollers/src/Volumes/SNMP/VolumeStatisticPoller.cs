/*
 * Reads allocation unit size, size, used size and allocation failures for one volume from the
 * storage table, and turns the size counts into bytes. The poll fails when the allocation unit
 * size is missing, since no byte value can be derived without it.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.SNMP;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.SNMP
{
	public class VolumeStatisticPoller : VolumePollerBase<SnmpVolumeStatisticResult>
	{
		public const string PollerType = "V.Statistics.SNMP.Generic";

		public VolumeStatisticPoller() : base(PollerType) { }

		protected override void DoPoll(ref SnmpVolumeStatisticResult result)
		{
			string volumeIndex = PollerSettings.VolumeIndex.ToString();
			var oids = new List<string> {
				"1.3.6.1.2.1.25.2.3.1.4." + volumeIndex,//VolumeAllocationUnitSize
				"1.3.6.1.2.1.25.2.3.1.5." + volumeIndex,//VolumeSize
				"1.3.6.1.2.1.25.2.3.1.6." + volumeIndex,//UsedVolumeSize
				"1.3.6.1.2.1.25.2.3.1.7." + volumeIndex //VolumeAllocationFailures
			};
			var returnOids = TryGetOids(oids);
			long? size = null, sizeUsed = null, totalAllocation = null;
			// Replies are matched by OID prefix rather than by request order, so missing or
			// reordered entries are tolerated.
			foreach (var oid in returnOids)
			{
				if (oid.OID.StartsWith("1.3.6.1.2.1.25.2.3.1.7.")) { result.AllocationFailures = (long)oid.NumberValue; }
				else if (oid.OID.StartsWith("1.3.6.1.2.1.25.2.3.1.5.")) { size = (long)oid.NumberValue; }
				else if (oid.OID.StartsWith("1.3.6.1.2.1.25.2.3.1.6.")) { sizeUsed = (long)oid.NumberValue; }
				else if (oid.OID.StartsWith("1.3.6.1.2.1.25.2.3.1.4.")) { totalAllocation = (long)oid.NumberValue; }
			}
			if (totalAllocation == null) { result.Outcome = ResultState.Failed; return; }
			// A missing size or used value leaves that field at zero, and the poll still reports
			// success.
			if (size != null) { result.VolumeSize = ComputeSize(size.Value, totalAllocation.Value); }
			if (sizeUsed != null) { result.VolumeUsed = ComputeSize(sizeUsed.Value, totalAllocation.Value); }
			result.Outcome = ResultState.Success;
		}

		

		private long ComputeSize(long value, long allocation)
		{
			// A negative count is read as an unsigned 32-bit value: 2^31 minus |value| plus 2^31
			// equals value plus 2^32; for example, -1 with 4096-byte units gives 4294967295 *
			// 4096.
			if (value < 0)
			{
				long maxVal = (long)Math.Pow(2, 31);
				return ((maxVal - Math.Abs(value)) + maxVal) * allocation;
			}
			return value * allocation;
		}
	}
}
