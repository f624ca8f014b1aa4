namespace ValteMex.Net.SNMP
{
	internal static class SNMPLib
	{
		/// <summary>
		/// ASN.1 SEQUENCE tag that starts each message and varbind.
		/// </summary>
		public const byte SEQ = 0x30;
	}
}
