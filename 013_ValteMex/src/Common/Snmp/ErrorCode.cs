namespace ValteMex.Common.Snmp
{
	/// <summary>
	/// Snmp Error/Warning codes provided by the native code for SnmpAccess.
	/// </summary>
	public class ErrorCode
	{
		/// <summary>
		/// The no error
		/// </summary>
		public const int ERROR_CODE_OK = 0;

		/// <summary>
		/// Error code returned back when we ask for a non-existant OID.
		/// </summary>
		public const int ERROR_CODE_NO_SUCH_NAME = 31002;

		/// <summary>
		/// The generic error
		/// </summary>
		public const int ERROR_CODE_GENERROR = 31005;

		/// <summary>
		/// Error code when we attempt to set an OID which is not writable.
		/// </summary>
		public const int ERROR_CODE_NOT_WRITABLE = 31017;

		/// <summary>
		/// The timeout error
		/// </summary>
		public const int ERROR_CODE_TIMEOUT = 31040;

		/// <summary>
		/// Too many simultaneous queries
		/// </summary>
		public const int ERROR_CODE_TOO_MANY_SIMULTANEOUS_QUERIES = 31200;

		/// <summary>
		/// The oid or address missing
		/// </summary>
		public const int ERROR_CODE_OID_OR_ADDRESS_MISSING = 31204;

		/// <summary>
		/// The address port or community missing
		/// </summary>
		public const int ERROR_CODE_ADDRESS_PORT_OR_CUMMITY_MISSING = 31206;

		/// <summary>
		/// The walk only with oid
		/// </summary>
		public const int ERROR_CODE_WALK_ONLY_WITH_OID = 31207;

		/// <summary>
		/// The missing session handle
		/// </summary>
		public const int ERROR_CODE_MISSING_SESSION_HANDLE = 31208;

		/// <summary>
		/// The missing authentication key
		/// </summary>
		public const int ERROR_CODE_NO_AUTHKEY = 31209;

		/// <summary>
		/// The missing encryption key
		/// </summary>
		public const int ERROR_CODE_NO_ENCRYPTION_KEY = 31210;

		/// <summary>
		/// The snmpV3 no permission
		/// </summary>
		public const int ERROR_CODE_SNMPV3_NOT_AUTHORIZED = 31211;

		/// <summary>
		/// The snmpV3 short salt
		/// </summary>
		public const int ERROR_CODE_SNMPV3_SHORT_SALT = 31212;

		/// <summary>
		/// The snmpV3 unsupported security level
		/// </summary>
		public const int ERROR_CODE_SNMPV3_UNSUPPORTED_SECURITY_LEVEL = 31214;

		/// <summary>
		/// The snmpV3 not in time windows
		/// </summary>
		public const int ERROR_CODE_SNMPV3_NOT_IN_TIME_WINDOWS = 31215;

		/// <summary>
		/// The snmpV3 unknown username
		/// </summary>
		public const int ERROR_CODE_SNMPV3_UNKNOWN_USERNAME = 31216;

		/// <summary>
		/// The snmpV3 unknown engine id.
		/// </summary>
		public const int ERROR_CODE_SNMPV3_UNKNOWN_ENGINEID = 31217;

		/// <summary>
		/// The snmpV3 wong digest
		/// </summary>
		public const int ERROR_CODE_SNMPV3_WRONG_DIGESTS = 31218;

		/// <summary>
		/// The snmpV3 decryption error
		/// </summary>
		public const int ERROR_CODE_SNMPV3_DECRYPTION_ERROR = 31219;

		/// <summary>
		/// The request was cancelled
		/// </summary>
		public const int ERROR_CODE_REQUEST_WAS_CANCELLED = 31221;

		/// <summary>
		/// Synchronous walking started in asynchronous mode
		/// </summary>
		public const int ERROR_CODE_SYNCH_WALK = 31222;

		/// <summary>
		/// Error rised by not supported SNMP3 auth password decription
		/// </summary>
		public const int ERROR_CODE_SNMPV3_DECRYPT_ALG = 31224;
		
		/// <summary>
		/// Error rised FIPS mode problem
		/// </summary>
		public const int ERROR_CODE_SNMPV3_FIPS = 31225;
	}
}
