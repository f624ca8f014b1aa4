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
		/// The callback runs only when the task finishes successfully; on fault or cancel the
		/// returned task is cancelled instead.
		/// </summary>
		public static Task<T> ContinueSnmp<T>(this Task<SNMPResponse> response, Func<SNMPResponse, T> callback)
		{
			return response.ContinueWith((Task<SNMPResponse> parent) => callback(parent.Result), TaskContinuationOptions.OnlyOnRanToCompletion);
		}
	}
}
