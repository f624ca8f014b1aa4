/*
 * A serializable data-contract record for one CDP neighbor entry: the local interface index, the
 * neighbor's address and its type, and the neighbor's device and port identifiers.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	[Serializable]
	[DataContract(Name = "CdpTopologyItem", Namespace = InformationServiceConstants.Namespace)]
	public class CdpTopologyItem
	{
		[DataMember]
		public int IfIndex { get; set; }

		[DataMember]
		public int CacheAddressType { get; set; }

		[DataMember]
		public string IpAddress { get; set; }

		[DataMember]
		public string DeviceId { get; set; }

		[DataMember]
		public string DevicePort { get; set; }

		public override string ToString()
		{
			// The address type is labelled AddressType here, and null strings print as empty text.
			return string.Format("IfIndex: {0}, AddressType: {1}, IPAddress: {2}, DeviceID: {3}, DevicePort: {4}", IfIndex, CacheAddressType, IpAddress, DeviceId, DevicePort);
		}
	}
}
