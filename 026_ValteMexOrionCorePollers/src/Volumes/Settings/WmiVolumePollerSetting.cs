/*
 * Settings for a WMI volume poll, naming the volume by caption, name, serial number and type, plus
 * a flag for collecting disk drive details. The three naming fields can be filled from one encoded
 * descriptor.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.Settings
{
	[Serializable]
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "WmiVolumePollerSetting")]
	public class WmiVolumePollerSetting : PollerSettingsBase
	{
		public WmiVolumePollerSetting() { }
		[DataMember]
		public string Caption { get; set; }
		[DataMember]
		public string VolumeName { get; set; }
		[DataMember]
		public string VolumeSerialNumber { get; set; }

		[DataMember]
		public string VolumeType { get; set; }

		/// <summary>
		/// This property controls if the poller will attempt to collect physical disk and controller data for volumes.
		/// </summary>
		[DataMember]
		public bool PollDiskDriveDetails { get; set; }

		public bool PopulateVolumeFromEncodedCaption(string encodedCaption)
		{
			string strCaption, strName, strSerial;
			// The three fields are overwritten whatever Decode returns; VolumeType is left alone
			// because the encoding carries only caption, name and serial.
			bool blnRetVal = VolumePropertiesHelper.Decode(encodedCaption, out strCaption, out strName, out strSerial);
			Caption = strCaption;
			VolumeName = strName;
			VolumeSerialNumber = strSerial;
			return blnRetVal;
		}

		public override string ToString()
		{
			return $"Caption:{Caption},VolumeName:{VolumeName},VolumeSerialNumber:{VolumeSerialNumber},VolumeType:{VolumeType},PollDiskDriveDetails:{PollDiskDriveDetails}";
		}
	}
}
