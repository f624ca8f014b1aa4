using ValteMex.Logging;

namespace ValteMex.Net.SNMP
{
	/// <summary>
	/// Context-class constructed tags that start each PDU.
	/// </summary>
	enum SNMPPDUType : byte
	{
		Get = 0xA0,
		GetNext = 0xA1,
		Response = 0xA2,
		Set = 0xA3,
		GetBulk = 0xA5, // Introduced in V2
		Trap = 0xA7, // Introduced in V2
	}
}
