/*
 * A serializable pair that links a local interface index to an IP address and prints both for
 * logging.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	[Serializable]
	[DataContract(Name = "LldpRemoteManAddrEntry", Namespace = InformationServiceConstants.Namespace)]
	public class LldpRemoteManAddrEntry
	{
		[DataMember]
		public int IfIndex { get; set; }

		[DataMember]
		public string IpAddress { get; set; }

		public override string ToString()
		{
			return string.Format("IfIndex: {0}, IpAddress: {1}", IfIndex, IpAddress);
		}
	}
}
