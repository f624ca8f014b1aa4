/*
 * Turns a memory poll outcome into volume statistics, using the memory totals as size and used
 * space.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Pollers.Memory;
using ValteMex.Orion.Pollers.Framework;


namespace ValteMex.Orion.Core.Pollers.Volumes.Results
{
	[Serializable]
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "VolumeWmiStatisticsResultBase")]
	public class VolumeWmiStatisticsResult : VolumeStatisticsResultBase
	{
		public static VolumeWmiStatisticsResult CopyFromMemoryResult(string volumeDescriptor, BasicMemoryResult memResult)
		{
			var result = new VolumeWmiStatisticsResult {
				AllocationFailures = 0,
				VolumeDescriptor = volumeDescriptor,
				Outcome = memResult.Outcome,
				Error = memResult.Error
			};
			// Sizes are copied only on success with both totals positive and otherwise stay zero;
			// the positive checks also keep negative values away from Convert.ToUInt64, which
			// throws on them.
			if (result.Outcome == ResultState.Success && memResult.TotalMemory > 0 && memResult.UsedMemory > 0) {
				result.Size = Convert.ToUInt64(memResult.TotalMemory);
				result.UsedSpace = Convert.ToUInt64(memResult.UsedMemory);
			}
			return result;
		}
	}
}
