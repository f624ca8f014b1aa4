/*
 * Wraps one shared SNMPManager behind ISnmpManager and writes a debug-level dump of each request
 * and response around the synchronous and asynchronous queries. The one instance is created lazily
 * by Instance under a lock, and all callers share it. Dispose releases the wrapped manager but
 * leaves the static instance in place.
 */
using ValteMex.Logging;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ValteMex.Net.SNMP;

namespace ValteMex.Orion.Pollers.Framework.SNMP
{
	/// <summary>
	/// SNMP manager adapter.
	/// </summary>
	public class SnmpManagerAdapter : ISnmpManager, IDisposable
	{
		/// <summary>
		/// One static logger shared by every query; its debug flag decides whether any dump is
		/// built.
		/// </summary>
		private static readonly Log log = new Log();

		/// <summary>
		/// Utlizies the SNMP manager.
		/// </summary>
		private SNMPManager manager;

		/// <summary>
		/// Private constructor 
		/// </summary>
		SnmpManagerAdapter()
		{
			// With no access modifier the constructor is private, so adapters are created only
			// through Instance.
			manager = new SNMPManager();
		}

		/// <summary>
		/// Singelton object.
		/// </summary>
		public static ISnmpManager Instance
		{
			get
			{
				// The outer check skips the lock once the adapter exists; the inner check stops
				// two threads that both saw null from each creating an adapter.
				if (adapterInstance == null)
				{
					lock (_sync)
					{
						if (adapterInstance == null)
						{
							adapterInstance = new SnmpManagerAdapter();
						}
					}
				}

				return adapterInstance;
			}
		}

		static ISnmpManager adapterInstance = null;
		static object _sync = new object();

		/// <summary>
		/// Asynchronous query.
		/// </summary>
		/// <param name="request">SNMP request.</param>
		/// <returns>A task with SNMP response.</returns>
		public async Task<SNMPResponse> QueryAsync(SNMPRequest request)
		{
			if (log.IsDebugEnabled)
			{
				// The dump string is built only when debug logging is on, so normal polling pays
				// no formatting cost.
				log.DebugFormat("in-{0}", DumpRequestToString(request, true));
			}

			var response = await manager.QueryAsync(request);

			if (log.IsDebugEnabled)
			{
				log.DebugFormat("out-{0}", DumpRequestToString(response, false));
			}

			return response;
		}

		/// <summary>
		/// Query.
		/// </summary>
		/// <param name="request">The SNMP request.</param>
		/// <returns>SNMP response.</returns>
		public SNMPResponse Query(SNMPRequest request)
		{
			return Query(request, false);
		}

		/// <summary>
		/// Query with default or passed credentials.
		/// </summary>
		/// <param name="request">SNMP request.</param>
		/// <param name="useDefaultInfo">useDefaultInfo.</param>
		/// <returns>SNMP response.</returns>
		public SNMPResponse Query(SNMPRequest request, bool useDefaultInfo)
		{
			if (log.IsDebugEnabled)
			{
				log.DebugFormat("in-{0}", DumpRequestToString(request, true));
			}
			// useDefaultInfo is passed unchanged to the wrapped manager.
			var response = manager.Query(request, useDefaultInfo);

			if (log.IsDebugEnabled)
			{
				log.DebugFormat("out-{0}", DumpRequestToString(response, false) );
			}

			return response;
		}

		private string DumpRequestToString(SNMPRequestBase request, bool input)
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("ip: {0}\t", request.IP);
			sb.AppendFormat("version: {0}\t", request.SNMPVersion);
			sb.AppendFormat("queryType: {0}\t", request.QueryType);
			sb.AppendFormat("timeout: {0}\t", request.Timeout);
			sb.AppendFormat("error: {0}\t", request.ErrorNumber);

			// Only response dumps carry the SNMP error status and index.
			if (!input)
				sb.AppendFormat("errStatus:{0}, errIndex:{1}\t", request.SNMPErrorStatus, request.SNMPErrorIndex);

			sb.AppendFormat("OIDs: ");

			foreach (var coid in request.OIDs)
			{
				if (input)
				{
					sb.AppendFormat("{0}|", coid.OID);
				}
				else
				{
					// For a response, each OID is written as "oid = type: value (number) [hex]|".
					sb.AppendFormat("{0} = {1}: {2} ({3}) [{4}]|", coid.OID, coid.ValueType, coid.Value, coid.NumberValue, coid.HexValue);
				}
			}

			// Drops the trailing separator, so "a|b|" becomes "a|b"; with no OIDs the dump ends at
			// "OIDs: ".
			if (request.OIDs.Count > 0)
				sb.Remove(sb.Length - 1, 1);

			return sb.ToString();
		}

		#region IDisposable Members

		/// <summary>
		/// Interface implementation.
		/// </summary>
		public void Dispose()
		{
			manager.Dispose();
			manager = null;
		}

		#endregion
	}
}
