using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Enums
{
	/// <summary>
	/// Poll status.
	/// </summary>
	[DataContract(Name = "PollStatus", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	[Serializable]
	public enum PollStatus
	{
		/// <summary>
		/// Unknown
		/// </summary>
		[EnumMember(Value = "Unknown")] Unknown = 0,

		/// <summary>
		/// Success
		/// </summary>
		[EnumMember(Value = "Success")] Success = 1,

		/// <summary>
		/// Error
		/// </summary>
		[EnumMember(Value = "Error")] Error = 2
	}
}
