/*
 * Authentication choices for SNMP, stored as bytes starting at None = 0.
 */
namespace ValteMex.Net.SNMP
{
	public enum SNMPAuth : byte
	{
		None,
		MD5,
		SHA1,
	}
}
