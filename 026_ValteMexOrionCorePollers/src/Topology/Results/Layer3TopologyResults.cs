/*
 * Groups the layer 3 address entries and the routing poll result for one node into one
 * serializable poller result.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	[Serializable]
	[DataContract(Name = "Layer3TopologyResults", Namespace = InformationServiceConstants.Namespace)]
	public class Layer3TopologyResults : PollerResultBase
	{
		[DataMember]
		public NodeLayer3Result Layer3Result { get; set; }

		[DataMember]
		public RouterPollerResult Layer3RouteResult { get; set; }

		/// <summary>
		/// Returns null, not an empty array, when Layer3Result is missing.
		/// </summary>
		public Layer3TopologyItem[] Layer3Entries
		{
			get { return (Layer3Result == null) ? null : Layer3Result.Items; }
		}
	}
}
