/*
 * Wraps the port-to-interface map entries of one node as a serializable poller result.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	[Serializable]
	[DataContract(Name = "NodePortsMapResult", Namespace = InformationServiceConstants.Namespace)]
	public class NodePortsMapResult : PollerResultBase
	{
		[DataMember]
		public PortInterfaceMapItem[] Map { get; set; }
	}
}
