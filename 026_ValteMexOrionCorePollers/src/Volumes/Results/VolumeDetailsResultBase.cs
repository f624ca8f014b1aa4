/*
 * Carries the result of a volume details poll: the volume type, whether the volume was found, and
 * the descriptor seen now beside the inherited one it started from.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.Results
{
	[Serializable]
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "VolumeDetailsResultBase")]
	public class VolumeDetailsResultBase : VolumeResultBase
	{
		[DataMember]
		public string VolumeType { get; set; }
		[DataMember]
		public bool VolumeFound { get; set; }
		[DataMember]
		public string NewVolumeDescriptor { get; set; }

		public override string ToString()
		{
			var volumeResult = base.ToString();
			// The fields of this class are written first, and the inherited descriptor and poller
			// text is appended after them.
			return $"VolumeType:{VolumeType},VolumeFound:{VolumeFound},NewVolumeDescriptor:{NewVolumeDescriptor},{volumeResult}";

		}
	}
}
