/*
 * Wraps the LLDP neighbor entries of one node as a serializable poller result.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	[Serializable]
	[DataContract(Name = "NodeLldpResult", Namespace = InformationServiceConstants.Namespace)]
	public class NodeLldpResult : PollerResultBase
	{
		[DataMember]
		public LldpTopologyItem[] Items { get; set; }
	}
}
