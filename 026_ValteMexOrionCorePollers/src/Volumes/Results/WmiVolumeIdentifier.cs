/*
 * Splits an encoded volume descriptor into caption, name and serial number through
 * VolumePropertiesHelper, and can encode those three back. Equality compares all four fields
 * ignoring case, so two identifiers match only if their volume types match too.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common;

namespace ValteMex.Orion.Core.Pollers.Volumes.Results
{
	public class WmiVolumeIdentifier : IEquatable<WmiVolumeIdentifier>
	{
		[DataMember]
		public string VolumeCaption { get; set; }

		[DataMember]
		public string VolumeName { get; set; }

		[DataMember]
		public string VolumeSerialNumber { get; set; }

		[DataMember]
		public string VolumeType { get; set; }

		/// <summary>
		/// The type is not part of the encoded string, so it comes from the optional argument and
		/// stays null when that is omitted.
		/// </summary>
		public static WmiVolumeIdentifier From(string strEncodedIDentifier , string volumeType=null)
		{
			var retVal = new WmiVolumeIdentifier();
			retVal.Decode(strEncodedIDentifier);
			retVal.VolumeType = volumeType;
			return retVal;
		}

		public void Decode(string strEncodedIDentifier)
		{
			string strCaption;
			string strName;
			string strSerial;
			VolumePropertiesHelper.Decode(strEncodedIDentifier, out strCaption, out strName, out strSerial);
			VolumeCaption = strCaption;
			VolumeName = strName;
			VolumeSerialNumber = strSerial;
	    }

		/// <summary>
		/// VolumeType is left out, so decoding this string gives an identifier with a null type.
		/// </summary>
		public string Encode()
		{
			return VolumePropertiesHelper.Encode(VolumeCaption, VolumeName, VolumeSerialNumber);
		}

		public bool Equals(WmiVolumeIdentifier descriptor)
		{
			// The same instance returns early; otherwise each of the four fields must match under
			// ordinal, case-insensitive comparison, and two nulls count as equal.
			if (this == descriptor) {
				return true;
			}
			if (String.Equals(VolumeCaption, descriptor.VolumeCaption, StringComparison.OrdinalIgnoreCase)
				&& String.Equals(VolumeName, descriptor.VolumeName, StringComparison.OrdinalIgnoreCase)
				&& String.Equals(VolumeSerialNumber, descriptor.VolumeSerialNumber, StringComparison.OrdinalIgnoreCase)
				&& String.Equals(VolumeType, descriptor.VolumeType, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			return false;
		}


		public override string ToString()
		{
			return string.Format(
				"VolumeCaption:{0},VolumeName:{1},VolumeSerialNumber:{2},VolumeType:{3}",
					VolumeCaption, VolumeName, VolumeSerialNumber, VolumeType);
		}
	}
}
