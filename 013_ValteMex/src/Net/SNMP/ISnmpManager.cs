/*
 * Disposable SNMP query service that answers a request synchronously, optionally with default
 * info, or as a task.
 */
using System;
using System.Threading.Tasks;

namespace ValteMex.Net.SNMP
{
	public interface ISnmpManager : IDisposable
	{
		SNMPResponse Query(SNMPRequest request);
		SNMPResponse Query(SNMPRequest request, bool useDefaultInfo);
		Task<SNMPResponse> QueryAsync(SNMPRequest request);
	}
}
