/*
 * States of an SNMPv3 session, from initialization to discovery success or failure.
 */
namespace ValteMex.Net.SNMP
{
	public enum SNMPv3SessionState : byte
	{
		Init=0x00,
		Init2=0x01,
		DiscoveryComplete=0x02,
		DiscoveryFailed=0x03
	}
}
