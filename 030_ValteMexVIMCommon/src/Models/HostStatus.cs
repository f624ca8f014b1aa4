using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	/// <summary>
	/// Host status.
	/// </summary>
	[DataContract(Name = "HostStatus", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	[Serializable]
	public enum HostStatus
	{
		/// <summary>
		/// Unknown
		/// </summary>
		[EnumMember(Value = "Unknown")] Unknown = 0,

		/// <summary>
		/// Credentials are missing.
		/// </summary>
		[EnumMember(Value = "NeedCredentials")] NeedCredentials = 1,

		/// <summary>
		/// Should be polled
		/// </summary>
		[EnumMember(Value = "Polling")] Polling = 2,

		/// <summary>
		/// Should not be polled, some info might not be complete
		/// </summary>
		[EnumMember(Value = "Disabled")] Disabled = 3,

		/// <summary>
		/// Credentials are bad and user should change them
		/// </summary>
		[EnumMember(Value = "BadCredentials")] BadCredentials = 4,
		/// <summary>
		/// Node is unmanaged in Orion, so host will be too
		/// </summary>
		[EnumMember(Value = "NodeUnmanaged")] NodeUnmanaged = 5,

		[EnumMember(Value = "Manageable")] Manageable = 6,
	}
}
