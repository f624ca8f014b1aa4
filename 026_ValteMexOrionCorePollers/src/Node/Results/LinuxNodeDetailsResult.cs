/*
 * Extends the generic node details with machine type, vendor and OS version strings, each
 * exchanged as its own data member.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Pollers.Node.Results
{
	[Serializable]
	[DataContract(
		Name = "LinuxNodeDetailsResult",
		Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class LinuxNodeDetailsResult : NodeDetailsResult
	{
		[DataMember]
		public string MachineType { get; set; }

		[DataMember]
		public string Vendor { get; set; }

		[DataMember]
		public string OSVersion { get; set; }
	}
}
