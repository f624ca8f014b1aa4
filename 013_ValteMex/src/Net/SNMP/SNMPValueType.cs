/*
 * Maps SNMP v1/v2c value tags to byte codes, with aliases that give more names to the same codes.
 */
namespace ValteMex.Net.SNMP
{

	#region SNMPValueType v1, v2c
	public enum SNMPValueType : byte
	{
		/// <summary>
		/// BOOLEAN and INTEGER share 0x02, so a comparison against either matches both, and code
		/// cannot tell them apart.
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
		OID_TYPE_NOSUCHOBJECT = 0x80,
		OID_TYPE_NOSUCHINSTANCE = 0x81,
		OID_TYPE_ENDOFMIBVIEW = 0x82,

		OID_TYPE_INT = OID_TYPE_INTEGER,
		Integer = OID_TYPE_INTEGER,
		INTEGER = OID_TYPE_INTEGER,
		OctetString = OID_TYPE_STRING,
		STRING = OID_TYPE_STRING,
		Null = OID_TYPE_NULL,
		ObjectIdentifier = OID_TYPE_OID,
		ObjectID = OID_TYPE_OID,
		/// <summary>
		/// Sequence (0x30) is the only alias here with its own literal code rather than another
		/// member's value.
		/// </summary>
		Sequence = 0x30,
		SNMPNullValue = OID_TYPE_NULL,
		SNMPNoSuchObjectValue = OID_TYPE_NOSUCHOBJECT,
		SNMPNoSuchInstanceValue = OID_TYPE_NOSUCHINSTANCE,
		SNMPEndOfMibViewValue = OID_TYPE_ENDOFMIBVIEW,
		/// <summary>
		/// Error markers for a value that could not be read; no tag on the wire has these values.
		/// </summary>
		SNMPERROR = 0xF0,
		SNMPINTERROR = 0xF1,
		SNMPSTRINGERROR = 0xF2,
		SNMPVALUEERROR = 0xF3,
	}
	#endregion
}
