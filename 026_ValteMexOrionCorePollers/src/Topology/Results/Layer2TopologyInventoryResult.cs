/*
 * A serializable inventory result for layer 2 topology that adds a VLAN collection to the base
 * inventory result.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	[Serializable]
	[DataContract(Name = "Layer2TopologyInventoryResult", Namespace = InformationServiceConstants.Namespace)]
	public class Layer2TopologyInventoryResult : InventoryPollersResult
	{
		public Layer2TopologyInventoryResult ()
		{
			// Vlans starts as an empty collection, so a freshly built result never exposes null
			// here unless a caller sets it.
			Vlans = new DiscoveredVLANs();
		}

		[DataMember]
		public DiscoveredVLANs Vlans { get; set; }
	}
}
