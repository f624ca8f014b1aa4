using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.Results
{
	/// <summary>
	/// Base SNMP volume result. The index is set only after a rediscovery, 0 when it failed and
	/// null otherwise.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "SnmpVolumeResult")]
	public class SnmpVolumeResult : PollerResultBase
	{
		/// <summary>
		/// A integer value represents the volume index id.
		/// </summary>
		[DataMember]
		public int? VolumeIndex { get; set; }
	}
}
