using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.Settings
{
	/// <summary>
	/// Parameters for VLAN pollers
	/// </summary>
	[Serializable]
	[DataContract(Name = "VlanPollerSettings", Namespace = InformationServiceConstants.Namespace)]
	public class VlanPollerSettings : PollerSettingsBase
	{
		/// <summary>
		/// Defaults to a full, unfiltered poll; set InventoryPoll to read names only.
		/// </summary>
		public VlanPollerSettings ()
		{
			InventoryPoll = false;
			// When this is false, the poller drops VLAN IDs that fail validity checks.
			CollectAll = true;
		}

		/// <summary>
		/// Define whether poller collects all VLANs without filtering by VLAN ID validity
		/// </summary>
		[DataMember]
		public bool CollectAll { get; set; }

		/// <summary>
		/// Define whether poller polling inventory data
		/// </summary>
		[DataMember]
		public bool InventoryPoll { get; set; }
	}
}
