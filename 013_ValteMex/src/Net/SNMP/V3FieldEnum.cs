/*
 * Numbers, in order, the fields of an SNMPv3 message, from the outer sequence to the scoped PDU
 * sequence.
 */
namespace ValteMex.Net.SNMP
{
	enum V3FieldEnum
	{
		feFirstSeq = 0,
		feSNMPVersion=1,
		feGlobalHeaderSeq=2,

		feMessageId=3,
		feMaxSize=4,
		feFlags=5,
		feSecModel=6,

		feSecParamsStringSeq=7,
		feSecParamsSeq=8,
		feAuthEngineID=9,
		feAuthEngineBoots=10,
		feAuthEngineTime=11,
		feUsername=12,
		feAuthParams=13,
		fePrivacyParams=14,

		feScopedPDUSeq=15
	}
}
