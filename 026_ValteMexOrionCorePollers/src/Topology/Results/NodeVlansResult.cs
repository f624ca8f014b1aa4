/*
 * Wraps the VLAN entries of one node as a serializable poller result.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	[Serializable]
	[DataContract(Name = "NodeVlansResult", Namespace = InformationServiceConstants.Namespace)]
	public class NodeVlansResult : PollerResultBase
	{
		[DataMember]
		public VlanItem[] Vlans { get; set; }
	}
}
