namespace ValteMex.Common.Snmp
{
	/// <summary>
	/// Ordered like SNMPQueryType, which adds NotSet at the end; keep the shared members in the
	/// same order.
	/// </summary>
	public enum RequestType
	{
		/// <summary>
		/// 'GET' request Type
		/// </summary>
		Get,

		/// <summary>
		/// 'GETNEXT' request type
		/// </summary>
		GetNext,

		/// <summary>
		/// 'SET' request type
		/// </summary>
		Set,

		/// <summary>
		/// 'WALK' Request Type
		/// </summary>
		Walk,

		/// <summary>
		/// 'GETBULK' Request Type
		/// </summary>
		GetBulk,

		/// <summary>
		/// Trap Request Type
		/// </summary>
		Trap,

		/// <summary>
		/// Discovery Request Type
		/// </summary>
		Discovery
	}
	
	/// <summary>
	/// Values are the SNMP wire tags; several are written in decimal.
	/// </summary>
	public enum ValueType
	{
		OID_TYPE_NONE = 0,
		OID_TYPE_INTEGER = 2,
		/// <summary>
		/// Shares tag 2 with INTEGER, so a boolean cannot be told apart from an integer by value.
		/// </summary>
		OID_TYPE_BOOLEAN = 2,
		OID_TYPE_BIT_STRING = 3,
		OID_TYPE_STRING = 4,
		OID_TYPE_NULL = 5,
		OID_TYPE_OID = 6,
		OID_TYPE_IP = 0x40,
		OID_TYPE_COUNTER32 = 0x41,
		OID_TYPE_GAUGE32 = 0x42,
		OID_TYPE_TIMETICKS = 0x43,
		OID_TYPE_OPAQUE = 0x44,
		/// <summary>
		/// 70 is 0x46; 130 below is 0x82.
		/// </summary>
		OID_TYPE_COUNTER64 = 70,
		OID_TYPE_UNSIGNED32 = 0x47,
		OID_TYPE_NOSUCHOBJECT = 0x80,
		OID_TYPE_NOSUCHINSTANCE = 0x81,
		OID_TYPE_ENDOFMIBVIEW = 130,
	}

	public enum SecurityType
	{
		/// <summary>
		/// Numbers match the SNMPv3 message flags: bit 0 is auth, bit 1 is privacy, so privacy
		/// without auth has no value.
		/// </summary>
		noAuthNoPriv = 0,
		authNoPriv = 1,
		authPriv = 3
	}

	public enum AuthType
	{
		Auth_None = 0,
		Auth_MD5 = 1,
		Auth_SHA1 = 2
	}

	public enum PrivacyType
	{
		Priv_None = 0,
		Priv_DES = 1,
		Priv_AES = 2
	}
}
