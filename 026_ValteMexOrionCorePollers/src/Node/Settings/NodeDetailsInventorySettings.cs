/*
 * Inventory settings with one flag that says whether to collect MAC addresses, false by default.
 * NodeSnmpInventory copies this flag into NodeDetailsPollerSettings for the details poll.
 */
using System;
using System.Runtime.Serialization;

using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.Settings
{
	[Serializable]
	[DataContract(
		Name = "NodeDetailsInventorySettings",
		Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class NodeDetailsInventorySettings : InventorySettingsBase
	{
		[DataMember]
		public bool CollectMAC { get; set; }

		public NodeDetailsInventorySettings()
			: this(false)
		{ }

		public NodeDetailsInventorySettings(bool collectMac)
		{
			CollectMAC = collectMac;
		}
	}
}
