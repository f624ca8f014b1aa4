using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	/// <summary>
	/// Virtual machine power state codes as described in VMware ESX API
	/// </summary>
	[DataContract(Name = "VirtualMachineStateType", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public enum VirtualMachineStateType
	{
		/// <summary>
		/// Unknown
		/// </summary>
		[EnumMember(Value = "Unknown")] Unknown = 0,

		/// <summary>
		/// Powered Off
		/// </summary>
		[EnumMember(Value = "PoweredOff")] PoweredOff,

		/// <summary>
		/// Powered On
		/// </summary>
		[EnumMember(Value = "PoweredOn")] PoweredOn,

		/// <summary>
		/// Suspended
		/// </summary>
		[EnumMember(Value = "Suspended")] Suspended,

		/// <summary>
		/// Paused
		/// </summary>
		[EnumMember(Value = "Paused")] Paused,

		/// <summary>
		/// Starting
		/// </summary>
		[EnumMember(Value = "Starting")] Starting,

		/// <summary>
		/// Snapshotting
		/// </summary>
		[EnumMember(Value = "Snapshotting")] Snapshotting,

		/// <summary>
		/// Saving
		/// </summary>
		[EnumMember(Value = "Saving")] Saving,

		/// <summary>
		/// Stopping
		/// </summary>
		[EnumMember(Value = "Stopping")] Stopping,

		/// <summary>
		/// Pausing
		/// </summary>
		[EnumMember(Value = "Pausing")] Pausing,

		/// <summary>
		/// Resuming
		/// </summary>
		[EnumMember(Value = "Resuming")] Resuming,

		[EnumMember(Value = "PoweringOn")] PoweringOn,

		[EnumMember(Value = "ShuttingDown")] ShuttingDown,

		[EnumMember(Value = "Reset")] Reset,

		[EnumMember(Value = "ServiceState")] ServiceState,

		Off = PoweredOff,
		On = PoweredOn,
	}
}
