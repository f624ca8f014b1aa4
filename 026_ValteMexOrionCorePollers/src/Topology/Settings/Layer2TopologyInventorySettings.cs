/*
 * Serializable SNMP inventory settings that add a flag marking a one-shot layer 2 topology
 * inventory.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.Pollers.Topology.Settings
{
	/// <summary>
	/// Parameters of one shot layer2 topology inventory
	/// </summary>
	[Serializable]
	[DataContract(Name = "Layer2TopologyInventorySettings", Namespace = InformationServiceConstants.Namespace)]
	public class Layer2TopologyInventorySettings : SnmpInventorySettings
	{
		[DataMember]
		public bool IsOneShotInventory { get; set; }

		/// <summary>
		/// Only SysObjectID is taken from baseSettings and handed to the other constructor, so
		/// baseSettings must not be null.
		/// </summary>
		public Layer2TopologyInventorySettings (SnmpInventorySettings baseSettings, bool isOneShot) : this(baseSettings.SysObjectID, isOneShot)
		{
		}

		public Layer2TopologyInventorySettings (string sysObjectId, bool isOneShot) : base(sysObjectId)
		{
			IsOneShotInventory = isOneShot;
		}
	}
}
