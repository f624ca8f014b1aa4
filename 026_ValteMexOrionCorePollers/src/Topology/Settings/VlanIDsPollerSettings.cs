/*
 * Serializable poller settings that carry a list of VLAN IDs for the VLAN ID pollers.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.Settings
{
	/// <summary>
	/// Parameters for VLAN IDs pollers
	/// </summary>
	[Serializable]
	[DataContract(Name = "VlanIDsPollerSettings", Namespace = InformationServiceConstants.Namespace)]
	public class VlanIDsPollerSettings : PollerSettingsBase
	{
		/// <summary>
		/// The array can be null or empty, since nothing here sets a default.
		/// </summary>
		[DataMember]
		public int[] VlanIDs { get; set; }
	}
}
