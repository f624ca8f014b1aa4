/*
 * Details result for a Windows node, sent as WinNodeDetailsPollerResult, holding vendor, machine
 * type, location, description, OS version, a Version object, system name, domain and MAC list.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.Results
{
	[Serializable]
	[DataContract(
		Name = "WinNodeDetailsPollerResult",
		Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class WinNodeDetailsResult : PollerResultBase
	{
		public WinNodeDetailsResult()
		{
			Vendor = null;
			MachineType = null;
			Location = null;
			Description = null;
			OSVersion = null;
			Version = null;
			SysName = null;
			// A list rather than an array, so pollers can add MACs one at a time; it starts empty,
			// so HasMACs is false until one is added.
			MAC = new List<String>();
			Domain = null;
		}

		[DataMember]
		public string Vendor { get; set; }

		[DataMember]
		public string MachineType { get; set; }

		[DataMember]
		public string Location { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string OSVersion { get; set; }

		[DataMember]
		public Version Version { get; set; }

		[DataMember]
		public string SysName { get; set; }

		[DataMember]
		public List<String> MAC { get; set; }

		/// <summary>
		/// Without DataMember, Domain is not part of the data contract and does not survive
		/// DataContractSerializer serialization.
		/// </summary>
		public string Domain { get; set; }

		public bool HasMACs()
		{
			return MAC != null && MAC.Count > 0;
		}
	}
}
