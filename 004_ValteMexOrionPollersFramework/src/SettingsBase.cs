/*
 * Abstract, cloneable root for per-node settings. The KnownType list lets the data contract
 * serializer read and write the SNMP, WMI, ICMP, agent, Meraki and VeloCloud subclasses wherever
 * SettingsBase is the declared type, and any new subclass needs its own entry.
 */
using System;
using System.Runtime.Serialization;

using ValteMex.Orion.Pollers.Framework.Agent;
using ValteMex.Orion.Pollers.Framework.ICMP;
using ValteMex.Orion.Pollers.Framework.SNMP;
using ValteMex.Orion.Pollers.Framework.WMI;
using ValteMex.Orion.Pollers.Framework.Meraki;
using ValteMex.Orion.Pollers.Framework.VeloCloud;
namespace ValteMex.Orion.Pollers.Framework
{
	[DataContract(Name = "SettingsBase", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[Serializable]
	[KnownType(typeof(SnmpSettings))]
	[KnownType(typeof(WmiSettings))]
	[KnownType(typeof(IcmpSettings))]
	[KnownType(typeof(AgentSettings))]
	[KnownType(typeof(MerakiSettings))]
	[KnownType(typeof(VeloCloudSettings))]
	public abstract class SettingsBase : ICloneable
	{
		public abstract object Clone();
	}
}
