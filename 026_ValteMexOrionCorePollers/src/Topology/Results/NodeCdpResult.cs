/*
 * Wraps the CDP entries of one node as a serializable poller result.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	[Serializable]
	[DataContract(Name = "NodeCdpResult", Namespace = InformationServiceConstants.Namespace)]
	public class NodeCdpResult : PollerResultBase
	{
		[DataMember]
		public CdpTopologyItem[] Items { get; set; }
	}
}
