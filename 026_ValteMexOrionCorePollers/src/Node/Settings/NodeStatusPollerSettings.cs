/*
 * Node status poller settings: dynamic address flag, host name, fast poll interval, reverse DNS
 * and NetBIOS switches, preferred address type and current up state. No property has DataMember,
 * so a data contract serializer carries none of them.
 */
using System;
using System.Runtime.Serialization;

using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.Settings
{
	[Serializable]
	[DataContract(
		Name = "NodeStatusPollerSettings",
		Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class NodeStatusPollerSettings : PollerSettingsBase
	{
		public bool IsDynamic { get; set; }

		public string HostName { get; set; }

		public int FastPollInterval { get; set; }

		public bool EnableRDNS { get; set; }

		public bool ResolveByNetbios { get; set; }

		public int PreferredIPAddressType { get; set; }

		public bool NodeStatusIsUp { get; set; }
	}
}
