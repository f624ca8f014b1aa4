/*
 * Poller settings that pass the MAC collection flag to the details poller; the parameterless
 * constructor turns collection off.
 */
using System;
using System.Runtime.Serialization;

using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.Settings
{
	[Serializable]
	[DataContract(
		Name = "NodeDetailsPollerSettings",
		Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class NodeDetailsPollerSettings : PollerSettingsBase
	{
		[DataMember]
		public bool CollectMAC { get; set; }

		public NodeDetailsPollerSettings()
			: this(false)
		{ }

		public NodeDetailsPollerSettings(bool collectMac)
		{
			CollectMAC = collectMac;
		}
	}
}
