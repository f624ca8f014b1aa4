/*
 * Serializable agent settings that hold an address string and optional SNMP settings. Clone gives
 * a copy whose SNMP settings are a separate clone, not a shared reference.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Pollers.Framework.Agent
{
	[Serializable]
	[DataContract(Name = "AgentSettings", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class AgentSettings : SettingsBase
	{
		[DataMember(Name = "AgentAddress")]
		public string AgentAddress { get; set; }

		/// <summary>
		/// EmitDefaultValue false leaves a null SnmpSettings out of the serialized data.
		/// </summary>
		[DataMember(Name = "SnmpSettings", EmitDefaultValue =  false)]
		public SnmpSettings SnmpSettings { get; set; }

		public override object Clone()
		{
			var newAgentSettings = new AgentSettings();
			newAgentSettings.AgentAddress = AgentAddress;

			if (SnmpSettings != null)
				newAgentSettings.SnmpSettings = (SnmpSettings)SnmpSettings.Clone();

			return newAgentSettings;
		}
	}
}
