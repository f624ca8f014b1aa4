using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	/// <summary>
	/// Type of host nodes.
	/// </summary>
	[DataContract(Name = "HostPollingMethod", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	[Serializable]
	public enum HostPollingMethod
	{
		/// <summary>
		/// Poll host through VCenter
		/// </summary>
		[EnumMember(Value = "ThroughVCenter")] ThroughVCenter,

		/// <summary>
		/// Poll host directly
		/// </summary>
		[EnumMember(Value = "Directly")] Directly,

		[EnumMember(Value = "WMI")] WMI,

		HyperV = WMI
	}
}
