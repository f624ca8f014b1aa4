/*
 * Wraps the layer 2 forwarding entries of one node as a serializable poller result whose contract
 * name is NodeLayer2TopologyResult.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	[Serializable]
	[DataContract(Name = "NodeLayer2TopologyResult", Namespace = InformationServiceConstants.Namespace)]
	public class NodeLayer2Result : PollerResultBase
	{
		[DataMember]
		public Layer2TopologyItem[] Items { get; set; }
	}
}
