using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.Settings
{
	/// <summary>
	/// Settings naming the SNMP volume to poll; the description is used to find it again if the
	/// index changes.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "SnmpVolumePollerSetting")]
	public class SnmpVolumePollerSetting : PollerSettingsBase
	{
		/// <summary>
		/// A string that represents the volume description.
		/// </summary>
		[DataMember]
		public string VolumeDescription { get; set; }

		/// <summary>
		/// A integer value represents the volume index id.
		/// </summary>
		[DataMember]
		public int VolumeIndex { get; set; }
	}
}
