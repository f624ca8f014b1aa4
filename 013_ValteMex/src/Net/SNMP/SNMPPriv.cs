/*
 * Privacy cipher choices for SNMP, stored as bytes starting at None = 0.
 */
namespace ValteMex.Net.SNMP
{
	public enum SNMPPriv : byte
	{
		None,
		DES,
		AES,
		AES192,
		AES256,
	}
}
