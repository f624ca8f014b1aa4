namespace ValteMex.Net.SNMP
{
	/// <summary>
	/// NotSet is last, so every earlier member keeps the same number as the matching RequestType.
	/// </summary>
	public enum SNMPQueryType : byte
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
		Discovery,

		/// <summary>
		/// Unknown Request Type
		/// </summary>
		NotSet,

		SNMPGet = Get,
		SNMPGetNext = GetNext,
		SNMPGetBulk = GetBulk,
	}
}
