/*
 * Maps a memory poll outcome onto a volume status, with Status true only when the outcome is
 * Success.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Pollers.Memory;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.Results
{
	[Serializable]
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "VolumeWmiStatusResult")]
	public class VolumeWmiStatusResult : VolumeStatusResultBase
	{
		public static VolumeWmiStatusResult CopyFromMemoryResult(string volumeDescriptor, BasicMemoryResult memResult)
		{
			// Only the descriptor and outcome are copied here; Error keeps its default.
			var result = new VolumeWmiStatusResult() {
				VolumeDescriptor=volumeDescriptor,
				Outcome = memResult.Outcome
			};
			if (result.Outcome == ResultState.Success) {
				result.Status = true;
			}
			return result;
		}
	}
}
