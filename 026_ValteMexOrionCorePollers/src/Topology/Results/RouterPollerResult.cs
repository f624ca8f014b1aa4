/*
 * A serializable poller result that carries the subnets and routing table data found on one node.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	[Serializable]
	[DataContract(Name = "RouterPollerResult", Namespace = InformationServiceConstants.Namespace)]
	public class RouterPollerResult : PollerResultBase
	{
		[DataMember]
		public Subnet[] Subnets { get; set; }

		[DataMember]
		public RouteTableData[] RoutingData { get; set; }
	}
}
