/*
 * SNMPv3 security levels; authPriv is 0x03, with both the auth and privacy bits set.
 */
namespace ValteMex.Net.SNMP
{
	public enum SNMPv3SecurityOption : byte
	{
		noAuthNoPriv = 0,
		authNoPriv = 0x01,
		authPriv = 0x03,
	}
}
