/*
 * Reports whether a volume is up as a single Status flag, which ToString puts in front of the
 * inherited descriptor text.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.Results
{
	[Serializable]
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "VolumeStatusResultBase")]
	public class VolumeStatusResultBase : VolumeResultBase
	{
		[DataMember]
		public bool Status { get; set; }

		public override string ToString()
		{
			var volumeResult = base.ToString();
			return $"VolumeStatus:{Status},{volumeResult}";
		}
	}
}
