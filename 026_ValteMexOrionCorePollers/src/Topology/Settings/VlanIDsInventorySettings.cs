using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.Pollers.Topology.Settings
{
	/// <summary>
	/// Parameters for VLAN IDs inventory
	/// </summary>
	[Serializable]
	[DataContract(Name = "VlanIDsInventorySettings", Namespace = InformationServiceConstants.Namespace)]
	public class VlanIDsInventorySettings : SnmpInventorySettings
	{
		/// <summary>
		/// VLAN IDs that the inventory targets.
		/// </summary>
		[DataMember]
		public int[] VlanIDs { get; set; }

		/// <summary>
		/// The status of support VLAN indexing (VLAN Name, VLAN State querying)
		/// </summary>
		[DataMember]
		public IndexingSupportOptions SupportsIndexing { get; set; }

		/// <summary>
		/// Defines how plugin detection support VLAN index polling
		/// </summary>
		public enum IndexingSupportOptions
		{
			/// <summary>
			/// This is the default value, so settings deserialized without this member read as
			/// NotDetected.
			/// </summary>
			NotDetected,
			Supported,
			NotSupported
		}
	}
}
