/*
 * Poll outcomes, serialized by their EnumMember string values. Unknown is declared first, so it is
 * the value zero that an unassigned field holds.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Pollers.Framework
{
	[Serializable]
	public enum ResultState
	{
		[EnumMember(Value = "Unknown")]
		Unknown,
		[EnumMember(Value = "Success")]
		Success,
		[EnumMember(Value = "Failed")]
		Failed,
		[EnumMember(Value = "Canceled")]
		Canceled,
		[EnumMember(Value = "NotSupported")]
		NotSupported,
		[EnumMember(Value = "ResourceNotFound")]
		ResourceNotFound,
		[EnumMember(Value = "ErrorNotSending")]
		ErrorNotSending
	}
}
