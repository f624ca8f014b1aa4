/*
 * Callback contract through which an SNMP response is handed to a receiver.
 */
namespace ValteMex.Net.SNMP
{
	public interface ISNMPReply
	{
		void OnSNMPReply(SNMPResponse response);
	}
}
