/*
 * Holds the data-contract sub-type of a discovered node, serialized under its member names, and
 * the polling methods that can be preferred.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Enums
{
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "DiscoveredNodeSubType")]
	public enum DiscoveredNodeSubType
	{
		[EnumMember(Value = "None")]
		None,
		[EnumMember(Value = "SNMP")]
		SNMP,
		[EnumMember(Value = "ICMP")]
		ICMP,
		[EnumMember(Value = "WMI")]
		WMI,
		[EnumMember(Value = "Agent")]
		Agent
	}

	public enum PreferredPollingMethod
	{
		SNMP, WMI 
	}
}
