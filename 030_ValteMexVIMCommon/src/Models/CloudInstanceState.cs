using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	/// <summary>
	/// AWS Cloud instance state code.
	/// </summary>
	[DataContract(Name = "CloudInstanceState", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public enum CloudInstanceState
	{
		/// <summary>
		/// Unknown
		/// </summary>
		[EnumMember(Value = "Unknown")] Unknown = -1,

		/// <summary>
		/// Pending
		/// </summary>
		[EnumMember(Value = "Pending")] Pending = 0,

		/// <summary>
		/// Running
		/// </summary>
		[EnumMember(Value = "Running")] Running = 16,

		/// <summary>
		/// Shutting down
		/// </summary>
		[EnumMember(Value = "ShuttingDown")] ShuttingDown = 32,

		/// <summary>
		/// Terminated
		/// </summary>
		[EnumMember(Value = "Terminated")] Terminated = 48,

		/// <summary>
		/// Stopping
		/// </summary>
		[EnumMember(Value = "Stopping")] Stopping = 64,

		/// <summary>
		/// Stopped
		/// </summary>
		[EnumMember(Value = "Stopped")] Stopped = 80,

		UnknownState = Unknown
	}
}
