using System;
using ValteMex.Logging;
using ValteMex.Net;
using ValteMex.Net.SNMP;
using System.Threading.Tasks;

namespace ValteMex.Orion.Pollers.Framework.SNMP
{
	internal static class SnmpTaskExtension
	{
		/// <summary>
		/// The callback runs only when the task finishes successfully; on fault the returned task
		/// faults with the request's exception, on cancel it is cancelled.
		/// </summary>
		public static Task<T> ContinueSnmp<T>(this Task<SNMPResponse> response, Func<SNMPResponse, T> callback)
		{
			return response.ContinueWith((Task<SNMPResponse> parent) => callback(parent.GetAwaiter().GetResult()), TaskContinuationOptions.NotOnCanceled);
		}
	}
}
