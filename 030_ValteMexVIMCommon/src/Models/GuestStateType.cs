using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	/// <summary>
	/// Virtual machine guest state codes.
	/// </summary>
	[DataContract(Name = "GuestStateType", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public enum GuestStateType
	{
		/// <summary>
		/// Unknown
		/// </summary>
		[EnumMember(Value = "Unknown")] Unknown = 0,

		/// <summary>
		/// Not Running
		/// </summary>
		[EnumMember(Value = "NotRunning")] NotRunning,

		/// <summary>
		/// Resetting
		/// </summary>
		[EnumMember(Value = "Resetting")] Resetting,

		/// <summary>
		/// Running
		/// </summary>
		[EnumMember(Value = "Running")] Running,

		/// <summary>
		/// Shutting Down
		/// </summary>
		[EnumMember(Value = "ShuttingDown")] ShuttingDown,

		/// <summary>
		/// Standby
		/// </summary>
		[EnumMember(Value = "Standby")] Standby,

		/// <summary>
		/// VM Tools not Installed
		/// </summary>
		[EnumMember(Value = "VMToolsNotInstalled")] VMToolsNotInstalled,

		[EnumMember(Value = "Recovery")] Recovery,

		[EnumMember(Value = "Crashed")] Crashed,

		[EnumMember(Value = "CrashedDumping")] CrashedDumping
	}
}
