/*
 * A serializable record for one LLDP neighbor entry: the local port and entry index, plus the
 * remote port, system name, address and interface index.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	[Serializable]
	[DataContract(Name = "LldpTopologyItem", Namespace = InformationServiceConstants.Namespace)]
	public class LldpTopologyItem
	{
		[DataMember]
		public int LocalPortNumber { get; set; }

		[DataMember]
		public int Index { get; set; }

		[DataMember]
		public string RemotePortId { get; set; }

		[DataMember]
		public string RemotePortDescription { get; set; }

		[DataMember]
		public string RemoteSystemName { get; set; }

		[DataMember]
		public string RemoteIpAddress { get; set; }

		[DataMember]
		public int RemoteIfIndex { get; set; }

		public override string ToString()
		{
			// Index fills placeholder {6}, so it prints second although it is passed last. Any new
			// field needs its placeholder and its argument renumbered together.
			return string.Format("LocalPortNumber: {0}, Index: {6}, RemotePortId: {1}, RemotePortDescription: {2}, RemoteSystemName: {3}, RemoteIpAddress: {4}, RemoteIfIndex: {5}",
				LocalPortNumber,
				RemotePortId,
				RemotePortDescription,
				RemoteSystemName,
				RemoteIpAddress,
				RemoteIfIndex,
				Index);
		}
	}
}
