/*
 * Lists ASN.1 tag class bits, the constructed flag and SNMP type tags as byte values.
 */
namespace ValteMex.Net.SNMP
{

	#region SNMPValueTypeASN
	public enum SNMPValueTypeASN: byte
	{
		/// <summary>
		/// Class values occupy the top two bits and ASN_CONSTRUCTOR sets bit 0x20, e.g. 0x20 | 0x10
		/// gives ASN_SEQUENCE 0x30.
		/// </summary>
		ASN_UNIVERSAL	   = 0x00,
		ASN_APPLICATION	   = 0x40,
		ASN_CONTEXT	       = 0x80,
		ASN_PRIVATE	       = 0xC0,

		ASN_PRIMITIVE	   = 0x00,
		ASN_CONSTRUCTOR	   = 0x20,

		ASN_INTEGER	       = 0x02,
		ASN_BITS            = 0x03,
		ASN_OCTETSTRING	= 0x04,
		ASN_NULL	            = 0x05,
		ASN_OBJECTIDENTIFIER	= 0x06,
		ASN_INTEGER32            = 0x02,
		ASN_SEQUENCE             = 0x30,
		ASN_SEQUENCEOF          = 0x30,
		/// <summary>
		/// These are application-class tags, so ASN_IPADDRESS shares 0x40 with ASN_APPLICATION.
		/// </summary>
		ASN_IPADDRESS	         = 0x40,
		ASN_COUNTER32	     = 0x41,
		ASN_GAUGE32	          = 0x42,
		ASN_TIMETICKS	       = 0x43,
		ASN_OPAQUE		        = 0x44,
		ASN_COUNTER64		= 0x46,
		ASN_UINTEGER32	    = 0x47,
		ASN_UNSIGNED32	 = 0x47,
		SNMP_EXCEPTION_NOSUCHOBJECT = 0x80,
		SNMP_EXCEPTION_NOSUCHINSTANCE = 0x81, 
		SNMP_EXCEPTION_ENDOFMIBVIEW = 0x82,
	}
	#endregion
}
