/*
 * Describes one VCenter node as a serializable data contract. It holds identity, product and
 * hardware details, credential and service URI references, and connection and managed status. It
 * shares two of Host's interfaces but carries no metrics or collections.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.VIM.Common.Enums;

namespace ValteMex.VIM.Common.Models
{
	[Serializable]
	[DataContract(Name = "VCenter", Namespace = "http://schemas.valtemex.example/2008/Virtualization")]
	public class VCenter : IVMwareNode, IGetIdentifier<int>
	{
		public VCenter()
		{
		}

		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public int? NodeID { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string VMwareProductName { get; set; }

		[DataMember]
		public string VMwareProductVersion { get; set; }

		[DataMember]
		public long? ServiceURIID { get; set; }

		[DataMember]
		public long? CredentialID { get; set; }

		[DataMember]
		public HostStatus HostStatus { get; set; }

		[DataMember]
		public string Model { get; set; }

		[DataMember]
		public string Vendor { get; set; }

		[DataMember]
		public string BuildNumber { get; set; }

		[DataMember]
		public string BiosSerial { get; set; }

		[DataMember]
		public string IPAddress { get; set; }

		[DataMember]
		public string ConnectionState { get; set; }
		
		[DataMember]
		public VimManagedStatus ManagedStatus { get; set; }

		[DataMember]
		public string ManagedStatusMessage { get; set; }

		/// <summary>
		/// Fixed to Directly and not a data member, so it is never serialized and cannot differ
		/// between instances.
		/// </summary>
		public HostPollingMethod PollingMethod => HostPollingMethod.Directly;

		[DataMember]
		public string TriggeredAlarmDescription { get; set; }

		[DataMember]
		public PollingSource PollingSource { get; set; }
	}
}
