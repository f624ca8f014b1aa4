/*
 * Disk volume interface kinds, serialized under a Core schema namespace with each wire value equal
 * to its member name.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Enums
{
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Core", Name = "VolumeInterfaceType")]
	public enum VolumeInterfaceType
	{
		[EnumMember(Value = "IDE")]
		IDE, 
		[EnumMember(Value = "SCSI")]
		SCSI, 
		[EnumMember(Value = "HDC")]
		HDC, 
		[EnumMember(Value = "USB")]
		USB, 
		[EnumMember(Value = "FW1394")]
		FW1394
	}
}
