/*
 * Wraps the layer 3 address entries of one node as a serializable poller result.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	[Serializable]
	[DataContract(Name = "NodeLayer3Result", Namespace = InformationServiceConstants.Namespace)]
	public class NodeLayer3Result : PollerResultBase
	{
		[DataMember]
		public Layer3TopologyItem[] Items { get; set; }
	}
}
