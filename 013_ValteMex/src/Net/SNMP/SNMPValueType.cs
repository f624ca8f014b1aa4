namespace ValteMex.Net.SNMP
{

	#region SNMPValueType v1, v2c
	public enum SNMPValueType : byte
	{
		/// <summary>
		/// BOOLEAN and INTEGER share 0x02, so converting 0x02 back to a name can give either.
		/// </summary>
		OID_TYPE_BOOLEAN = 0x02,
		OID_TYPE_INTEGER = 0x02,
		OID_TYPE_BITSTRING = 0x03,
		OID_TYPE_STRING = 0x04,
		OID_TYPE_NULL = 0x05,
		OID_TYPE_OID = 0x06,
		OID_TYPE_IP = 0x40,
		OID_TYPE_COUNTER32 = 0x41,
		OID_TYPE_GAUGE32 = 0x42,
		OID_TYPE_TIMETICKS = 0x43,
		OID_TYPE_OPAQUE = 0x44,
		OID_TYPE_COUNTER64 = 0x46,
		OID_TYPE_UNSIGNED32 = 0x47,
		/// <summary>
		/// 0x80 to 0x82 are exceptions that stand in place of a value rather than being values.
		/// </summary>
		OID_TYPE_NOSUCHOBJECT = 0x80,
		OID_TYPE_NOSUCHINSTANCE = 0x81,
		OID_TYPE_ENDOFMIBVIEW = 0x82,
	}
	#endregion
}
