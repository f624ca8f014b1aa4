/*
 * Wraps an injectable SNMP manager with helpers that build requests from global and per-node
 * settings, attach v1/v2c community or v3 session credentials, send Get, GetNext or GetBulk
 * queries and check the responses, each in a synchronous and an async form. Single and multi-OID
 * reads send one request and fail on any error or exception value. The TryGetOids paths drop
 * unreadable OIDs instead: on v1 by sending one request per OID, otherwise by removing the OID
 * named in the error index and retrying. Subtree walks keep continuing from the last returned OID
 * until the results leave the subtree, an OID repeats, the end of the MIB view is reached, a stop
 * condition or result limit fires, or an error occurs; a bulk walk whose first query fails
 * restarts with GetNext. Table reads walk each column OID in turn and either align the values by
 * index suffix into a column-major array or pass each value to a caller's converter that fills one
 * shared dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ValteMex.Logging;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Pollers.Framework.SNMP
{
	/// <summary>
	/// All members are static and several are extension methods, so the class has to stay static
	/// and top-level. The only mutable shared state is the manager field, which every query reads
	/// through Manager at call time.
	/// </summary>
	public static class SnmpHelper
	{
		/// <summary>
		/// Used only by the subtree walks, to warn about repeated or out-of-order OIDs.
		/// </summary>
		private static readonly Log log = new Log();

		/// <summary>
		/// Stays null until a caller assigns a manager, for example a test double; while null,
		/// Manager falls back to the adapter singleton.
		/// </summary>
		private static ISnmpManager snmpmanager = null;
		/// <summary>
		/// Assigning null restores the default SnmpManagerAdapter.Instance. A replacement affects
		/// every later query from every caller, because the backing field is static.
		/// </summary>
		public static ISnmpManager Manager
		{
			get { return (snmpmanager != null) ? snmpmanager : SnmpManagerAdapter.Instance; }
			set { snmpmanager = value; }
		}

		/// <summary>
		/// Throws SnmpResponseException for a non-zero ErrorNumber, or for any returned varbind
		/// whose type is noSuchObject, noSuchInstance, endOfMibView or null. One bad varbind
		/// therefore fails the whole multi-OID response. An empty OID list passes if ErrorNumber is
		/// 0.
		/// </summary>
		public static void ValidateResponse(SNMPResponse response)
		{
			if (response.ErrorNumber != 0)
			{
				throw new SnmpResponseException(response);
			}

			foreach (var oid in response.OIDs)
			{
				if (oid.ValueType == SNMPValueType.SNMPNoSuchObjectValue 
					|| oid.ValueType == SNMPValueType.SNMPNoSuchInstanceValue
					|| oid.ValueType == SNMPValueType.SNMPEndOfMibViewValue
					|| oid.ValueType == SNMPValueType.SNMPNullValue)
				{
					throw new SnmpResponseException(response);
				}
			}
		}

		/// <summary>
		/// Builds a Get request and then attaches the credentials, so the version-specific security
		/// branch sees the node's ProtocolVersion.
		/// </summary>
		public static SNMPRequest GetRequest(SnmpGlobalSettings global, SnmpSettings settings, SnmpCredentials credentials)
		{
			SNMPRequest request = GetRequest(global, settings);
			SetSecuritySettings(request, settings, credentials);

			return request;
		}

		/// <summary>
		/// Overloads without credentials leave Community and SessionHandle unset; callers must call
		/// SetSecuritySettings themselves before querying.
		/// </summary>
		public static SNMPRequest GetRequest(SnmpGlobalSettings global, SnmpSettings settings)
		{
			return GetRequest(global, settings, SNMPQueryType.SNMPGet);
		}

		public static SNMPRequest GetRequest(SnmpGlobalSettings global, SnmpSettings settings, SNMPQueryType type)
		{
			return GetRequest(global, settings, type, false);
		}

		/// <summary>
		/// Only this overload can turn on duration measurement, and only the GetResponseTime
		/// methods pass true. Every request, whatever overload is used, gets its version, port,
		/// timeout, retries and target IP here.
		/// </summary>
		private static SNMPRequest GetRequest(SnmpGlobalSettings global, SnmpSettings settings, SNMPQueryType type, bool measureDuration)
		{
			if (global == null)
				throw new ArgumentNullException("global");

			if (settings == null)
				throw new ArgumentNullException("settings");

			SNMPRequest request = new SNMPRequest(measureDuration);
			request.QueryType = type;
			// The SNMPVersion enum is passed on by its numeric value.
			request.SNMPVersion = (int)settings.ProtocolVersion;
			request.TargetPort = settings.AgentPort;
			// RequestTimeout is read as milliseconds; a setting of 5000 becomes a five-second
			// timeout.
			request.Timeout = TimeSpan.FromMilliseconds(global.RequestTimeout);
			request.Retries = global.RequestRetries;
			request.IP = settings.TargetIP;

			return request;
		}

		/// <summary>
		/// Chooses the credential type from the node's protocol version and throws
		/// InvalidCastException if the supplied credentials are the other kind. For any version
		/// other than None, SNMP1, SNMP2c or SNMP3, nothing is set and no error is raised.
		/// </summary>
		public static void SetSecuritySettings(SNMPRequest request, SnmpSettings settings, SnmpCredentials credentials)
		{
			if (request == null)
				throw new ArgumentNullException("request");

			if (settings == null)
				throw new ArgumentNullException("settings");

			if (credentials == null)
				throw new ArgumentNullException("credentials");

			// SNMPVersion.None is handled like v1/v2c, so it needs community credentials.
			if (settings.ProtocolVersion == SNMPVersion.SNMP1 ||
			    settings.ProtocolVersion == SNMPVersion.SNMP2c ||
			    settings.ProtocolVersion == SNMPVersion.None)
			{
				SnmpCredentialsV2 snmpCredentials = credentials as SnmpCredentialsV2;
				if (snmpCredentials == null)
					throw new InvalidCastException("Unable to cast credentials to SnmpCredentialsV2");

				request.Community = snmpCredentials.Community;
			}
			else if (settings.ProtocolVersion == SNMPVersion.SNMP3)
			{
				SnmpCredentialsV3 snmpCredentials = credentials as SnmpCredentialsV3;
				if (snmpCredentials == null)
					throw new InvalidCastException("Unable to cast credentials to SnmpCredentialsV3");

				// Each call creates a new session handle, so an earlier v3 configuration on the
				// same request is replaced, not merged.
				request.SessionHandle = new CV3SessionHandle();

				request.SessionHandle.Username = snmpCredentials.UserName;

				// The same stored secret is passed either as a password or as a key, depending on
				// the flag. Only one of AuthPassword/AuthKey (and of
				// EncryptionPassword/EncryptionKey) is assigned.
				if (snmpCredentials.AuthenticationKeyIsPassword)
					request.SessionHandle.AuthPassword = snmpCredentials.AuthenticationPassword;
				else
					request.SessionHandle.AuthKey = snmpCredentials.AuthenticationPassword;

				if (snmpCredentials.PrivacyKeyIsPassword)
					request.SessionHandle.EncryptionPassword = snmpCredentials.PrivacyPassword;
				else
					request.SessionHandle.EncryptionKey = snmpCredentials.PrivacyPassword;

				// Authentication and privacy types are mapped between the two enums by integer
				// value, so the two enums must keep matching numbers for each algorithm.
				request.SessionHandle.AuthType = (SNMPAuth)Enum.ToObject(typeof(SNMPAuth), (int)snmpCredentials.AuthenticationType);
				request.SessionHandle.EncryptionType = (SNMPPriv)Enum.ToObject(typeof(SNMPPriv), (int)snmpCredentials.PrivacyType);
				request.SessionHandle.ContextName = snmpCredentials.Context;
			}
		}

		/// <summary>
		/// Returns the number after the last dot: "1.3.6.1.2.1.2.2.1.1.7" gives 7. An OID that ends
		/// in a dot leaves an empty last part, and a non-numeric or oversized last part also fails,
		/// so int.Parse throws for all of these.
		/// </summary>
		public static int GetIndexFromOid(this COID oid)
		{
			if (oid == null || string.IsNullOrEmpty(oid.OID))
				throw new ArgumentException("Invalid OID parameter", "oid");

			string[] parts = oid.OID.Split('.');
			return int.Parse(parts[parts.Length - 1]);
		}

		/// <summary>
		/// The single point through which all async queries reach the current Manager.
		/// </summary>
		private static Task<SNMPResponse> QueryTaskAsync(SNMPRequest request)
		{
			return Manager.QueryAsync(request);
		}

		/// <summary>
		/// Sends a one-OID Get with duration measurement turned on and returns the measured round
		/// trip together with the returned varbind. ValidateResponse runs first, so any error or
		/// exception value throws instead of producing a timing.
		/// </summary>
		public static Tuple<TimeSpan, COID> GetResponseTime(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings, SnmpCredentials credentials)
		{
			if (oid == null)
				throw new ArgumentNullException("oid");

			SNMPRequest request = GetRequest(globalSettings, nodeSettings, SNMPQueryType.SNMPGet, true);
			SetSecuritySettings(request, nodeSettings, credentials);

			request.OIDs.Add(oid);

			SNMPResponse response = Manager.Query(request);

			ValidateResponse(response);

			// Safe to index because ValidateResponse passed; a response with no varbinds would
			// still fail here with an index exception.
			return new Tuple<TimeSpan, COID>(response.Duration, response.OIDs[0]);
		}

		/// <summary>
		/// Same as GetResponseTime, but awaits the manager's QueryAsync instead of blocking.
		/// </summary>
		public static async Task<Tuple<TimeSpan, COID>> GetResponseTimeAsync(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings, SnmpCredentials credentials)
		{
			if (oid == null)
				throw new ArgumentNullException("oid");

			SNMPRequest request = GetRequest(globalSettings, nodeSettings, SNMPQueryType.SNMPGet, true);
			SetSecuritySettings(request, nodeSettings, credentials);

			request.OIDs.Add(oid);

			var response = await QueryTaskAsync(request);

			ValidateResponse(response);

			return new Tuple<TimeSpan, COID>(response.Duration, response.OIDs[0]);
		}

		/// <summary>
		/// Single-OID Get. After validation, any count other than exactly one returned varbind
		/// yields null instead of an exception.
		/// </summary>
		public static COID GetOid(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings, SnmpCredentials credentials)
		{
			if (oid == null)
				throw new ArgumentNullException("oid");

			SNMPRequest request = GetRequest(globalSettings, nodeSettings, credentials);
			// GetRequest already sets SNMPGet; this assignment only restates it.
			request.QueryType = SNMPQueryType.SNMPGet;
			request.OIDs.Add(oid);

			SNMPResponse response = Manager.Query(request);

			ValidateResponse(response);

			return response.OIDs.Count == 1 ? response.OIDs[0] : null;
		}

		/// <summary>
		/// Async twin of GetOid with the same null-on-unexpected-count rule.
		/// </summary>
		public static async Task<COID> GetOidAsync(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings, SnmpCredentials credentials)
		{
			if (oid == null)
				throw new ArgumentNullException("oid");

			SNMPRequest request = GetRequest(globalSettings, nodeSettings, credentials);
			request.QueryType = SNMPQueryType.SNMPGet;
			request.OIDs.Add(oid);

			SNMPResponse response = await QueryTaskAsync(request);

			ValidateResponse(response);

			return response.OIDs.Count == 1 ? response.OIDs[0] : null;
		}

		/// <summary>
		/// Plain Get of several OIDs in one request; either all values come back valid or the call
		/// throws.
		/// </summary>
		public static List<COID> GetOids(List<string> oids, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials)
		{
			return GetOidsInternal(oids, SNMPQueryType.SNMPGet, globalSettings, nodeSettings, credentials);
		}

		public static Task<List<COID>> GetOidsAsync(List<string> oids, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials)
		{
			return GetOidsInternalAsync(oids, SNMPQueryType.SNMPGet, globalSettings, nodeSettings, credentials);
		}

		/// <summary>
		/// GetNext for each listed OID in one request; each returned varbind is the successor of
		/// the matching input OID, not the OID itself.
		/// </summary>
		public static List<COID> GetNextOids(List<string> oids, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials)
		{
			return GetOidsInternal(oids, SNMPQueryType.SNMPGetNext, globalSettings, nodeSettings, credentials);
		}

		public static Task<List<COID>> GetNextOidsAsync(List<string> oids, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials)
		{
			return GetOidsInternalAsync(oids, SNMPQueryType.SNMPGetNext, globalSettings, nodeSettings, credentials);
		}

		/// <summary>
		/// Returns a list even for one OID, so callers share the multi-OID result shape and its
		/// count check.
		/// </summary>
		public static List<COID> GetNextOid(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials)
		{
			return GetOidsInternal(new List<string> { oid }, SNMPQueryType.SNMPGetNext, globalSettings, nodeSettings, credentials);
		}

		public static Task<List<COID>> GetNextOidAsync(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials)
		{
			return GetOidsInternalAsync(new List<string> { oid }, SNMPQueryType.SNMPGetNext, globalSettings, nodeSettings, credentials);
		}

		/// <summary>
		/// Shared body of the Get/GetNext list helpers. It checks the varbind count before
		/// ValidateResponse, so a response with too few varbinds is reported as 31002 "Missing
		/// OIDs" even if it also has a protocol error. An empty oids list still sends a request and
		/// needs an empty response to pass.
		/// </summary>
		private static List<COID> GetOidsInternal(List<string> oids, SNMPQueryType queryType, SnmpGlobalSettings globalSettings,
			SnmpSettings nodeSettings, SnmpCredentials credentials)
		{
			if (oids == null)
				throw new ArgumentNullException("oids");

			SNMPRequest request = GetRequest(globalSettings, nodeSettings, credentials);
			request.QueryType = queryType;

			foreach (var oid in oids)
			{
				request.OIDs.Add(oid);
			}

			SNMPResponse response = Manager.Query(request);

			if (response.OIDs.Count != oids.Count)
				throw new SnmpResponseException(31002, "Missing OIDs");

			ValidateResponse(response);

			// Copies into a new list so the caller does not hold the response's own OID
			// collection.
			var result = new List<COID>();
			foreach (var oid in response.OIDs)
			{
				result.Add(oid);
			}

			return result;
		}

		/// <summary>
		/// Async twin of GetOidsInternal; same order of checks and the same result-copy step.
		/// </summary>
		private static async Task<List<COID>> GetOidsInternalAsync(List<string> oids, SNMPQueryType queryType, SnmpGlobalSettings globalSettings,
			SnmpSettings nodeSettings, SnmpCredentials credentials)
		{
			if (oids == null)
				throw new ArgumentNullException("oids");

			SNMPRequest request = GetRequest(globalSettings, nodeSettings, credentials);
			request.QueryType = queryType;

			foreach (var oid in oids)
			{
				request.OIDs.Add(oid);
			}

			SNMPResponse response = await QueryTaskAsync(request);

			if (response.OIDs.Count != oids.Count)
				throw new SnmpResponseException(31002, "Missing OIDs");

			ValidateResponse(response);

			var result = new List<COID>(response.OIDs.Count);
			foreach (var oid in response.OIDs)
			{
				result.Add(oid);
			}

			return result;
		}

		/// <summary>
		/// Best-effort read that leaves out OIDs it cannot read instead of throwing for them. The
		/// result keeps input order but can be shorter, so positions do not line up with the input
		/// list. nodeSettings is dereferenced before any null check.
		/// </summary>
		public static List<COID> TryGetOids(List<string> oids, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials)
		{
			// On v1 each OID gets its own request, so one unreadable OID does not fail the others.
			if (nodeSettings.ProtocolVersion == SNMPVersion.SNMP1)
			{
				if (oids == null)
					throw new ArgumentNullException("oids");

				SNMPResponse response = null;
				var result = new List<COID>();
				foreach (var oid in oids)
				{
					// A fresh request per OID carries the same settings and credentials each time.
					SNMPRequest request = GetRequest(globalSettings, nodeSettings, credentials);
					request.QueryType = SNMPQueryType.SNMPGet;
					request.OIDs.Add(oid);

					response = Manager.Query(request);

					// ErrorNumber 31002 and 31005 are tolerated and only skip this OID; any other
					// non-zero error aborts the whole call.
					if (response.ErrorNumber != 0 && response.ErrorNumber != 31002 && response.ErrorNumber != 31005)
						throw new SnmpResponseException(response);

					// The value is kept only if the agent reported no error status and returned
					// exactly one varbind with a real value type.
					if (response.SNMPErrorStatus == 0 && response.OIDs.Count == 1
						&& response.OIDs[0].ValueType != SNMPValueType.SNMPNullValue
						&& response.OIDs[0].ValueType != SNMPValueType.SNMPNoSuchObjectValue
						&& response.OIDs[0].ValueType != SNMPValueType.SNMPNoSuchInstanceValue
						&& response.OIDs[0].ValueType != SNMPValueType.SNMPEndOfMibViewValue)
					{
						result.Add(response.OIDs[0]);
					}
				}

				return result;
			}

			// Every other version, including None, uses the batched retry path.
			return TryGetOids_V2_V3(oids, globalSettings, nodeSettings, credentials);
		}

		/// <summary>
		/// Async twin of TryGetOids with the same per-OID v1 handling.
		/// </summary>
		public static async Task<List<COID>> TryGetOidsAsync(List<string> oids, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials)
		{
			if (nodeSettings.ProtocolVersion == SNMPVersion.SNMP1)
			{
				if (oids == null)
					throw new ArgumentNullException("oids");

				SNMPResponse response = null;
				var result = new List<COID>();
				foreach (var oid in oids)
				{
					SNMPRequest request = GetRequest(globalSettings, nodeSettings, credentials);
					request.QueryType = SNMPQueryType.SNMPGet;
					request.OIDs.Add(oid);

					response = await QueryTaskAsync(request);

					if (response.ErrorNumber != 0 && response.ErrorNumber != 31002 && response.ErrorNumber != 31005)
						throw new SnmpResponseException(response);

					// only in case of success
					if (response.SNMPErrorStatus == 0 && response.OIDs.Count == 1
						&& response.OIDs[0].ValueType != SNMPValueType.SNMPNullValue
						&& response.OIDs[0].ValueType != SNMPValueType.SNMPNoSuchObjectValue
						&& response.OIDs[0].ValueType != SNMPValueType.SNMPNoSuchInstanceValue
						&& response.OIDs[0].ValueType != SNMPValueType.SNMPEndOfMibViewValue)
					{
						result.Add(response.OIDs[0]);
					}
				}

				return result;
			}

			return await TryGetOids_V2_V3Async(oids, globalSettings, nodeSettings, credentials);
		}

		/// <summary>
		/// Sends every OID in one Get. When the agent reports an error status with a usable 1-based
		/// error index, it drops that OID and resends the rest, repeating until a response has no
		/// error status, the index is out of range, or no OIDs remain. Only ErrorNumber 31002 is
		/// tolerated here; any other non-zero error throws.
		/// </summary>
		private static List<COID> TryGetOids_V2_V3(List<string> oids, SnmpGlobalSettings globalSettings,
			SnmpSettings nodeSettings, SnmpCredentials credentials)
		{
			if (oids == null)
				throw new ArgumentNullException("oids");

			SNMPRequest request = GetRequest(globalSettings, nodeSettings, credentials);
			request.QueryType = SNMPQueryType.SNMPGet;

			oids.ForEach(n =>
			{
				request.OIDs.Add(n);
			});

			SNMPResponse response = null;

			do
			{
				response = Manager.Query(request);

				if (response.ErrorNumber != 0 && response.ErrorNumber != 31002)
					throw new SnmpResponseException(response);

				// An error index of 0 or beyond the request's OID count cannot name an OID to
				// drop, so the loop stops and the current response is used as it is.
				if (response.SNMPErrorStatus == 0 || response.SNMPErrorIndex <= 0 || response.SNMPErrorIndex > request.OIDs.Count)
					break;

				// The error index is 1-based: with request [a, b, c] and index 2, the next request
				// is [a, c].
				int index = response.SNMPErrorIndex - 1;

				// Cloning keeps target, version, timeouts and security settings; only the OID list
				// is rebuilt.
				SNMPRequest newRequest = request.Clone();
				newRequest.OIDs.Clear();

				for (int i = 0; i < request.OIDs.Count; i++)
				{
					if (i != index)
					{
						newRequest.OIDs.Add(request.OIDs[i].OID);
					}
				}

				request = newRequest;
			} while (request.OIDs.Count > 0);

			// create the response with non exception values
			var result = new List<COID>();
			// Reads the last response by the positions of the last request; if every OID was
			// dropped the loop ends with an empty request and the result is empty. Exception-typed
			// values are filtered out here, since the retry loop only reacts to error status.
			for (int i = 0; i < request.OIDs.Count; i++)
			{
				COID oid = response.OIDs[i];

				if (oid.ValueType != SNMPValueType.SNMPNoSuchInstanceValue
					&& oid.ValueType != SNMPValueType.SNMPNoSuchObjectValue
					&& oid.ValueType != SNMPValueType.SNMPEndOfMibViewValue
					&& oid.ValueType != SNMPValueType.SNMPNullValue)
				{
					result.Add(oid);
				}
			}

			return result;
		}

		/// <summary>
		/// Async twin of TryGetOids_V2_V3 with the same drop-and-retry loop.
		/// </summary>
		private static async Task<List<COID>> TryGetOids_V2_V3Async(List<string> oids, SnmpGlobalSettings globalSettings,
			SnmpSettings nodeSettings, SnmpCredentials credentials)
		{
			if (oids == null)
				throw new ArgumentNullException("oids");

			SNMPRequest request = GetRequest(globalSettings, nodeSettings, credentials);
			request.QueryType = SNMPQueryType.SNMPGet;

			oids.ForEach(n =>
			{
				request.OIDs.Add(n);
			});

			SNMPResponse response = null;

			do
			{
				response = await QueryTaskAsync(request);

				if (response.ErrorNumber != 0 && response.ErrorNumber != 31002)
					throw new SnmpResponseException(response);

				if (response.SNMPErrorStatus == 0 || response.SNMPErrorIndex <= 0 || response.SNMPErrorIndex > request.OIDs.Count)
					break;

				int index = response.SNMPErrorIndex - 1;

				SNMPRequest newRequest = request.Clone();
				newRequest.OIDs.Clear();

				for (int i = 0; i < request.OIDs.Count; i++)
				{
					if (i != index)
					{
						newRequest.OIDs.Add(request.OIDs[i].OID);
					}
				}

				request = newRequest;
			} while (request.OIDs.Count > 0);

			// create the response with non exception values
			var result = new List<COID>();
			for (int i = 0; i < request.OIDs.Count; i++)
			{
				COID oid = response.OIDs[i];

				if (oid.ValueType != SNMPValueType.SNMPNoSuchInstanceValue
					&& oid.ValueType != SNMPValueType.SNMPNoSuchObjectValue
					&& oid.ValueType != SNMPValueType.SNMPEndOfMibViewValue
					&& oid.ValueType != SNMPValueType.SNMPNullValue)
				{
					result.Add(oid);
				}
			}

			return result;
		}

		/// <summary>
		/// Walks with GetBulk unless the node is v1, where GetNext is used. No stop condition and
		/// no result limit.
		/// </summary>
		public static List<COID> GetSubTree(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings, SnmpCredentials credentials)
		{
			return GetSubTreeInternal(oid, nodeSettings.ProtocolVersion != SNMPVersion.SNMP1, globalSettings, nodeSettings, credentials, null);
		}

		public static Task<List<COID>> GetSubTreeAsync(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings, SnmpCredentials credentials)
		{
			return GetSubTreeInternalAsync(oid, nodeSettings.ProtocolVersion != SNMPVersion.SNMP1, globalSettings, nodeSettings, credentials, null);
		}

		/// <summary>
		/// Same walk, but it stops once maxResults values have been collected; 0 or less means no
		/// limit.
		/// </summary>
		public static List<COID> GetSubTree(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings, SnmpCredentials credentials, int maxResults)
		{
			return GetSubTreeInternal(oid, nodeSettings.ProtocolVersion != SNMPVersion.SNMP1, globalSettings, nodeSettings, credentials, null, maxResults);
		}

		public static Task<List<COID>> GetSubTreeAsync(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings, SnmpCredentials credentials, int maxResults)
		{
			return GetSubTreeInternalAsync(oid, nodeSettings.ProtocolVersion != SNMPVersion.SNMP1, globalSettings, nodeSettings, credentials, null, maxResults);
		}

		/// <summary>
		/// stopFunc is called on every valid value in the subtree; the walk ends after the current
		/// response once it has returned true.
		/// </summary>
		public static List<COID> GetSubTree(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials, Func<COID, bool> stopFunc)
		{
			return GetSubTreeInternal(oid, nodeSettings.ProtocolVersion != SNMPVersion.SNMP1, globalSettings, nodeSettings, credentials, stopFunc);
		}

		public static Task<List<COID>> GetSubTreeAsync(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials, Func<COID, bool> stopFunc)
		{
			return GetSubTreeInternalAsync(oid, nodeSettings.ProtocolVersion != SNMPVersion.SNMP1, globalSettings, nodeSettings, credentials, stopFunc);
		}

		/// <summary>
		/// Forces GetNext even on v2c/v3 agents.
		/// </summary>
		public static List<COID> GetSubTreeGetNext(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials)
		{
			return GetSubTreeInternal(oid, false, globalSettings, nodeSettings, credentials, null);
		}

		public static Task<List<COID>> GetSubTreeGetNextAsync(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials)
		{
			return GetSubTreeInternalAsync(oid, false, globalSettings, nodeSettings, credentials, null);
		}

		public static List<COID> GetSubTreeGetNext(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials, Func<COID, bool> stopFunc)
		{
			return GetSubTreeInternal(oid, false, globalSettings, nodeSettings, credentials, stopFunc);
		}

		public static Task<List<COID>> GetSubTreeGetNextAsync(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials, Func<COID, bool> stopFunc)
		{
			return GetSubTreeInternalAsync(oid, false, globalSettings, nodeSettings, credentials, stopFunc);
		}

		/// <summary>
		/// Forces GetBulk even on v1 nodes; if the first bulk query fails, the walk restarts with
		/// GetNext.
		/// </summary>
		public static List<COID> GetSubTreeBulk(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials)
		{
			return GetSubTreeInternal(oid, true, globalSettings, nodeSettings, credentials, null);
		}

		public static Task<List<COID>> GetSubTreeBulkAsync(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials)
		{
			return GetSubTreeInternalAsync(oid, true, globalSettings, nodeSettings, credentials, null);
		}

		public static List<COID> GetSubTreeBulk(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials, Func<COID, bool> stopFunc)
		{
			return GetSubTreeInternal(oid, true, globalSettings, nodeSettings, credentials, stopFunc);
		}

		public static Task<List<COID>> GetSubTreeBulkAsync(string oid, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials, Func<COID, bool> stopFunc)
		{
			return GetSubTreeInternalAsync(oid, true, globalSettings, nodeSettings, credentials, stopFunc);
		}

		/// <summary>
		/// Convenience overload that walks without a converter, so values are gathered into the
		/// returned list.
		/// </summary>
		private static List<COID> GetSubTreeInternal(string oid, bool useBulk, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials, Func<COID, bool> stopFunc, int maxResults = 0)
		{
			return GetSubTreeInternal(oid, useBulk, globalSettings, nodeSettings, credentials, stopFunc, null, null, maxResults);
		}

		private static Task<List<COID>> GetSubTreeInternalAsync(string oid, bool useBulk, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings, SnmpCredentials credentials, Func<COID, bool> stopFunc, int maxResults = 0)
		{
			return GetSubTreeInternalAsync(oid, useBulk, globalSettings, nodeSettings, credentials, stopFunc, null, null, maxResults);
		}

		/// <summary>
		/// Core walk. Each round queries from the last OID seen, keeps values whose OIDs start with
		/// the subtree prefix, and stops when a response is empty, an OID repeats, the first
		/// response has nothing in the subtree, or the last varbind is outside the subtree or
		/// endOfMibView. When convertFunc and resultSet are both given, values go to convertFunc
		/// and the returned list stays empty.
		/// </summary>
		private static List<COID> GetSubTreeInternal(string oid, bool useBulk, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials,
			Func<COID, bool> stopFunc,
			Action<string, COID, Dictionary<string, object>> convertFunc, Dictionary<string, object> resultSet, int maxResults = 0)
		{
			if (String.IsNullOrEmpty(oid))
				throw new ArgumentNullException("oid");

			// The trailing dot makes the prefix test exact: a walk of "1.3.6.1.2.1.2" matches
			// "1.3.6.1.2.1.2.1" but not "1.3.6.1.2.1.25.1".
			string subTreeStartOid = oid.EndsWith(".", StringComparison.InvariantCulture) ? oid : string.Concat(oid, ".");
			List<COID> result = new List<COID>();

			SNMPRequest request = GetRequest(globalSettings, nodeSettings, credentials);
			// The first query is sent on the OID as given; the dotted form is used only for prefix
			// matching and the seen set.
			request.QueryType = (useBulk ? SNMPQueryType.SNMPGetBulk : SNMPQueryType.SNMPGetNext);
			request.OIDs.Add(oid);

			if (useBulk)
			{
				// MaxReps is assigned again before every later bulk query, so each round asks for
				// the same number of repetitions.
				request.MaxReps = globalSettings.MaxReplies;
			}

			// continue only if the stop function isn't defined or 
			// if there isn't any OID that meets the given condition
			bool subtreeStartOidFound = false, shouldStop = false, firstResponseArrived = false, warnUnsortedListOfResults = false;
			// Seeded with the dotted start OID. Any OID returned twice ends the walk.
			var seenOids = new HashSet<string>(StringComparer.Ordinal);
			seenOids.Add(subTreeStartOid);
			do
			{
				SNMPResponse response = Manager.Query(request);

				if (response.ErrorNumber != 0)
				{
					// Only a failure before any response has succeeded triggers the GetNext
					// restart; values gathered so far in this call are dropped, and the restart
					// collects them again from the start.
					if (useBulk && !firstResponseArrived)
					{
						// fallback to SNMP GetNext
						return GetSubTreeInternal(oid, false, globalSettings, nodeSettings, credentials, stopFunc, convertFunc,
							resultSet, maxResults);
					}
					// On v1, error 31002 ends the walk quietly and returns what was gathered,
					// including an empty list on the first round.
					if (nodeSettings.ProtocolVersion == SNMPVersion.SNMP1 && response.ErrorNumber == 31002)
					{
						// end of mib view, we can receive some results, need to return them
						return result;
					}
					// Any other error throws, and the exception carries the values gathered so far
					// so table callers can keep them.
					throw new SnmpSubTreeResponseException(response, result);
				}

				// After this, errors no longer fall back to GetNext.
				firstResponseArrived = true;

				if (response.OIDs.Count <= 0)
				{
					// nothing more was returned
					break;
				}

				// looking for result that has oid prefixed with action oid
				// and also save last processed oid

				COID lastOid = null;
				// Seeds the ordering check with the OID this round asked from, so the first
				// returned varbind is compared with the request.
				var lastOidStr = (request.OIDs.Count > 0) ? request.OIDs[0].OID : null;
				var breakForError = false;
				foreach (COID currOid in response.OIDs)
				{
					// An endOfMibView varbind is exempt, since it may repeat the requested OID.
					if (seenOids.Contains(currOid.OID) && currOid.ValueType != SNMPValueType.SNMPEndOfMibViewValue)
					{
						// protection against cycles - if the device starts sending the same OIDs again
						// like when sending us data from the first OID of the device
						breakForError = true;
						log.WarnFormat("OID {0} was already seen in tree, stopped reading to prevent cycles.", currOid.OID);
						break;
					}
					seenOids.Add(currOid.OID);

					// A returned OID that is not greater than the one before it is kept but marks
					// the list for sorting once the walk finishes.
					if (SNMPHelper.CompareOIDs(currOid.OID, lastOidStr) < 1 && currOid.ValueType != SNMPValueType.SNMPEndOfMibViewValue)
					{
						// the response OID should be after the request OID
						// just print a warning and sort it at the end
						warnUnsortedListOfResults = true;
						log.WarnFormat("OID {0} is not heigher that OID {1}.", currOid.OID, lastOidStr);
					}

					// Varbinds outside the subtree, and endOfMibView markers, are not collected;
					// they still advance lastOid below.
					if (currOid.ValueType != SNMPValueType.SNMPEndOfMibViewValue &&
						currOid.OID.StartsWith(subTreeStartOid, StringComparison.InvariantCulture))
					{
						subtreeStartOidFound = true;

						if (currOid.ValueType != SNMPValueType.SNMPNoSuchInstanceValue
							&& currOid.ValueType != SNMPValueType.SNMPNoSuchObjectValue
							&& currOid.ValueType != SNMPValueType.SNMPNullValue)
						{
							// for 31002(end of mib view) we just skip call of stopFunc.
							//If we would return true, it would end loop.
							if (stopFunc != null)
							{
								// Once stopFunc returns true it is not called again, but the rest
								// of this response is still processed and collected.
								shouldStop = shouldStop || stopFunc(currOid);
							}

							// With a converter, result stays empty, so maxResults (which counts
							// result) never ends such a walk.
							if (convertFunc != null && resultSet != null)
							{
								convertFunc(oid, currOid, resultSet);
							}
							else
							{
								result.Add(currOid);
							}
						}
					}

					// Every varbind, inside the subtree or not, becomes the continuation point and
					// the comparison base for the next one.
					lastOid = currOid;
					lastOidStr = lastOid.OID; // don't get field from the structure inside of the loop

					// Checked after each varbind, so the list never holds more than maxResults
					// items; a limit of 3 ends the walk as soon as the third value is added.
					if (maxResults > 0 && result.Count >= maxResults)
					{
						shouldStop = true;
						break;
					}
				}

				// subtreeStartOidFound stays true once set, so a later round ends only on the last
				// varbind's position or type, a repeat, or an empty response.
				if (breakForError || !subtreeStartOidFound || lastOid == null
					|| !lastOid.OID.StartsWith(subTreeStartOid, StringComparison.InvariantCulture) ||
					lastOid.ValueType == SNMPValueType.SNMPEndOfMibViewValue)
				{
					// we should end if last oid is end of mib view or isn't under subTreeStartOid
					break;
				}

				// The next query continues from the last OID of this response, whether or not it
				// was collected.
				request.OIDs.Clear();
				request.OIDs.Add(lastOid.OID);

				if (useBulk)
				{
					request.MaxReps = globalSettings.MaxReplies;
				}

				// The pause is skipped once a stop is pending, since no further query will be
				// sent. In this synchronous version it blocks the calling thread.
				if (nodeSettings.InterQueryDelayMs > 0 && !shouldStop)
				{
					Thread.Sleep(nodeSettings.InterQueryDelayMs);
				}
			} while (!shouldStop);

			if (warnUnsortedListOfResults)
			{
				// Sorting happens only when an out-of-order OID was seen, using the same OID
				// comparison as the check.
				result.Sort((a, b) => SNMPHelper.CompareOIDs(a.OID, b.OID));
			}

			// return COIDs without errors
			return result;
		}

		// async version

		private static async Task<List<COID>> GetSubTreeInternalAsync(string oid, bool useBulk, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials,
			Func<COID, bool> stopFunc,
			Action<string, COID, Dictionary<string, object>> convertFunc, Dictionary<string, object> resultSet, int maxResults = 0)
		{
			// Mirrors GetSubTreeInternal step for step; only the query and the pause between
			// rounds are awaited instead of blocking.
			if (String.IsNullOrEmpty(oid))
				throw new ArgumentNullException("oid");

			string subTreeStartOid = oid.EndsWith(".", StringComparison.InvariantCulture) ? oid : string.Concat(oid, ".");
			List<COID> result = new List<COID>();

			SNMPRequest request = GetRequest(globalSettings, nodeSettings, credentials);
			request.QueryType = (useBulk ? SNMPQueryType.SNMPGetBulk : SNMPQueryType.SNMPGetNext);
			request.OIDs.Add(oid);

			if (useBulk)
			{
				request.MaxReps = globalSettings.MaxReplies;

			}

			// continue only if the stop function isn't defined or 
			// if there isn't any OID that meets the given condition
			bool subtreeStartOidFound = false, shouldStop = false, firstResponseArrived = false, warnUnsortedListOfResults = false;
			var seenOids = new HashSet<string>(StringComparer.Ordinal);
			seenOids.Add(subTreeStartOid);
			do
			{
				// Error handling, the GetNext fallback and the partial results on exceptions
				// follow the synchronous walk.
				SNMPResponse response = await QueryTaskAsync(request);

				if (response.ErrorNumber != 0)
				{
					if (useBulk && !firstResponseArrived)
					{
						// fallback to SNMP GetNext
						return await GetSubTreeInternalAsync(oid, false, globalSettings, nodeSettings, credentials, stopFunc, convertFunc,
							resultSet, maxResults);
					}
					if (nodeSettings.ProtocolVersion == SNMPVersion.SNMP1 && response.ErrorNumber == 31002)
					{
						// end of mib view, we can receive some results, need to return them
						return result;
					}
					throw new SnmpSubTreeResponseException(response, result);
				}

				firstResponseArrived = true;

				if (response.OIDs.Count <= 0)
				{
					// nothing more was returned
					break;
				}

				// looking for result that has oid prefixed with action oid
				// and also save last processed oid

				COID lastOid = null;
				var lastOidStr = (request.OIDs.Count > 0) ? request.OIDs[0].OID : null;
				var breakForError = false;
				foreach (COID currOid in response.OIDs)
				{
					if (seenOids.Contains(currOid.OID) && currOid.ValueType != SNMPValueType.SNMPEndOfMibViewValue)
					{
						// protection against cycles - if the device starts sending the same OIDs again
						// like when sending us data from the first OID of the device
						breakForError = true;
						log.WarnFormat("OID {0} was already seen in tree, stopped reading to prevent cycles.", currOid.OID);
						break;
					}
					seenOids.Add(currOid.OID);

					if (SNMPHelper.CompareOIDs(currOid.OID, lastOidStr) < 1 && currOid.ValueType != SNMPValueType.SNMPEndOfMibViewValue)
					{
						// the response OID should be after the request OID
						// just print a warning and sort it at the end
						warnUnsortedListOfResults = true;
						log.WarnFormat("OID {0} is not heigher that OID {1}.", currOid.OID, lastOidStr);
					}

					if (currOid.ValueType != SNMPValueType.SNMPEndOfMibViewValue &&
						currOid.OID.StartsWith(subTreeStartOid, StringComparison.InvariantCulture))
					{
						subtreeStartOidFound = true;

						if (currOid.ValueType != SNMPValueType.SNMPNoSuchInstanceValue
							&& currOid.ValueType != SNMPValueType.SNMPNoSuchObjectValue
							&& currOid.ValueType != SNMPValueType.SNMPNullValue)
						{
							// for 31002(end of mib view) we just skip call of stopFunc.
							//If we would return true, it would end loop.
							if (stopFunc != null)
							{
								shouldStop = shouldStop || stopFunc(currOid);
							}

							if (convertFunc != null && resultSet != null)
							{
								convertFunc(oid, currOid, resultSet);
							}
							else
							{
								result.Add(currOid);
							}
						}
					}

					lastOid = currOid;
					lastOidStr = lastOid.OID; // don't get field from the structure inside of the loop

					if (maxResults > 0 && result.Count >= maxResults)
					{
						shouldStop = true;
						break;
					}

				}

				if (breakForError || !subtreeStartOidFound || lastOid == null
					|| !lastOid.OID.StartsWith(subTreeStartOid, StringComparison.InvariantCulture) ||
					lastOid.ValueType == SNMPValueType.SNMPEndOfMibViewValue)
				{
					// we should end if last oid is end of mib view or isn't under subTreeStartOid
					break;
				}

				request.OIDs.Clear();
				request.OIDs.Add(lastOid.OID);

				if (useBulk)
				{
					request.MaxReps = globalSettings.MaxReplies;
				}

				if (nodeSettings.InterQueryDelayMs > 0 && !shouldStop)
				{
					// Task.Delay frees the thread during the pause between rounds.
					await Task.Delay(nodeSettings.InterQueryDelayMs);
				}
			} while (!shouldStop);

			if (warnUnsortedListOfResults)
			{
				result.Sort((a, b) => SNMPHelper.CompareOIDs(a.OID, b.OID));
			}

			// return COIDs without errors
			return result;
		}

		/// <summary>
		/// Appends a dot only when it is missing: "1.3" becomes "1.3." and "1.3." is returned
		/// unchanged. A null string throws on the EndsWith call.
		/// </summary>
		public static string CorrectMissingDotInOID(this string oid)
		{
			// for snmp get, missing "." at end of oid doesn't causing errors, but for snmpwalk, missing "."
			// causes error - when walk on root and first OID has length of 1 (e.g. it is "1" vs "1.3")
			if (!oid.EndsWith("."))
				return oid + ".";

			return oid;
		}

		/// <summary>
		/// Walks each column OID in order and then aligns the columns by row index. The result is
		/// column-major: rows[0] holds index headers and rows[i][r] is column i-1's value at row r.
		/// </summary>
		public static COID[][] GetTable(IEnumerable<string> columnOIDs, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings, SnmpCredentials credentials)
		{
			// Key for the Dictionary is the first part of the record's OID, Value is COID record.
			// Matching records in different columns MUST have identical OIDs as keys!!
			// For example - for a link (or SLA), the key is the index of the link
			// (beginning of the OID of the records in that column)

			Dictionary<string, COID>[] oids = new Dictionary<string, COID>[columnOIDs.Count()]; // container for the responses of walks
			// Walk failures do not stop the other columns; each column's partial data is kept, and
			// only the last failure is rethrown after all rows are composed.
			SnmpSubTreeResponseException lastException = null; // Last received exception, is only thrown when all walks complete
			int columnIdx = 0; // Which part of the array oids will get data on this iteration

			foreach (string culumnOID in columnOIDs)
			{
				oids[columnIdx] = new Dictionary<string, COID>(); // Prepare dictionary for this column
				// The dot is added before walking so the Substring below removes exactly the
				// column prefix.
				string culumnOIDwithDot = CorrectMissingDotInOID(culumnOID);
				List<COID> res = null;
				try
				{
					// The walk mode follows the node version, bulk unless v1.
					res = GetSubTree(culumnOIDwithDot, globalSettings, nodeSettings, credentials);
				}
				catch (SnmpSubTreeResponseException respEx)
				{
					res = respEx.PartialResult;
					lastException = respEx;
				}

				if (res != null)
				{
					foreach (COID oid in res)
					{
						// The key is the index suffix after the column prefix: column
						// "1.3.6.1.2.1.2.2.1.2." with OID "1.3.6.1.2.1.2.2.1.2.5" gives key "5".
						// If a suffix repeats, the first value wins.
						string key = oid.OID.Substring(culumnOIDwithDot.Length); // Key to neatly group records in the next step
						if (!oids[columnIdx].ContainsKey(key))
							oids[columnIdx].Add(oid.OID.Substring(culumnOIDwithDot.Length), oid);
					}
				}

				columnIdx++;
			} //foreach

			// Exceptions other than SnmpSubTreeResponseException propagate at once and skip this
			// composing step.
			COID[][] rows = ComposeGetTableResult(ref oids);
			if (lastException != null)
				throw new SnmpTableResponseException(lastException.ErrorNumber, lastException.Message, rows);

			return rows;
		}

		/// <summary>
		/// Async twin of GetTable; columns are still walked one after another, not concurrently.
		/// </summary>
		public static async Task<COID[][]> GetTableAsync(IEnumerable<string> columnOIDs, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings, SnmpCredentials credentials)
		{
			// Key for the Dictionary is the first part of the record's OID, Value is COID record.
			// Matching records in different columns MUST have identical OIDs as keys!!
			// For example - for a link (or SLA), the key is the index of the link
			// (beginning of the OID of the records in that column)

			Dictionary<string, COID>[] oids = new Dictionary<string, COID>[columnOIDs.Count()]; // container for the responses of walks
			SnmpSubTreeResponseException lastException = null; // Last received exception, is only thrown when all walks complete
			int columnIdx = 0; // Which part of the array oids will get data on this iteration

			foreach (string culumnOID in columnOIDs)
			{
				oids[columnIdx] = new Dictionary<string, COID>(); // Prepare dictionary for this column
				string culumnOIDwithDot = CorrectMissingDotInOID(culumnOID);
				List<COID> res = null;
				try
				{
					res = await GetSubTreeAsync(culumnOIDwithDot, globalSettings, nodeSettings, credentials);
				}
				catch (SnmpSubTreeResponseException respEx)
				{
					res = respEx.PartialResult;
					lastException = respEx;
				}

				if (res != null)
				{
					foreach (COID oid in res)
					{
						string key = oid.OID.Substring(culumnOIDwithDot.Length); // Key to neatly group records in the next step
						if (!oids[columnIdx].ContainsKey(key))
							oids[columnIdx].Add(oid.OID.Substring(culumnOIDwithDot.Length), oid);
					}
				}

				columnIdx++;
			} //foreach

			COID[][] rows = ComposeGetTableResult(ref oids);
			if (lastException != null)
				throw new SnmpTableResponseException(lastException.ErrorNumber, lastException.Message, rows);

			return rows;
		}

		/// <summary>
		/// Each column walk feeds its values into the matching converter, and every converter
		/// writes into the one shared resultSet that is returned. Converters get the dotted column
		/// OID, the value and the dictionary, and decide their own keys, so entries from different
		/// columns can overwrite each other.
		/// </summary>
		public static Dictionary<string, object> GetTable(List<string> columnOids, SnmpGlobalSettings globalSettings,
			SnmpSettings nodeSettings,
			SnmpCredentials credentials, List<Action<string, COID, Dictionary<string, object>>> convertFuncList)
		{
			// Columns and converters are paired by position, so the two lists must be the same
			// length; otherwise the call throws before any query, with null rows.
			if (columnOids.Count() != convertFuncList.Count())
			{
				string msg =
					string.Format("the size of columnOids:{0} is different from the size of convertFuncList:{1} ", columnOids.Count(),
						convertFuncList.Count());
				throw new SnmpTableResponseException(0, msg, null);
			}

			Dictionary<string, object> resultSet = new Dictionary<string, object>();
			SnmpSubTreeResponseException lastException = null; // Last received exception, is only thrown when all walks complete


			for (int columnIdx = 0; columnIdx < columnOids.Count(); columnIdx++)
			{
				string culumnOIDwithDot = CorrectMissingDotInOID(columnOids[columnIdx]);

				try
				{
					// Passes no stopFunc and no limit, so every column is walked to its end.
					GetSubTreeInternal(culumnOIDwithDot, nodeSettings.ProtocolVersion != SNMPVersion.SNMP1, globalSettings, nodeSettings, credentials,
						null, convertFuncList[columnIdx], resultSet);
				}
				catch (SnmpSubTreeResponseException respEx)
				{
					lastException = respEx;
				}
			}

			// On failure the exception carries an array of columnOids.Count + 1 null entries
			// instead of data; only what the converters already wrote into resultSet reflects the
			// partial walks, and that dictionary is not returned on this path.
			if (lastException != null)
				throw new SnmpTableResponseException(lastException.ErrorNumber, lastException.Message, new COID[columnOids.Count + 1][]);

			return resultSet;
		}

		/// <summary>
		/// Async twin of the converter-based GetTable with the same pairing, sequencing and failure
		/// rules.
		/// </summary>
		public static async Task<Dictionary<string, object>> GetTableAsync(List<string> columnOids, SnmpGlobalSettings globalSettings, SnmpSettings nodeSettings,
			SnmpCredentials credentials, List<Action<string, COID, Dictionary<string, object>>> convertFuncList)
		{
			if (columnOids.Count() != convertFuncList.Count())
			{
				string msg =
					string.Format("the size of columnOids:{0} is different from the size of convertFuncList:{1} ", columnOids.Count(),
						convertFuncList.Count());
				throw new SnmpTableResponseException(0, msg, null);
			}

			Dictionary<string, object> resultSet = new Dictionary<string, object>();
			SnmpSubTreeResponseException lastException = null; // Last received exception, is only thrown when all walks complete


			int columnIdx = 0;
			// Walks columns strictly one at a time, since all converters share one resultSet.
			while (columnIdx < columnOids.Count())
			{
				string culumnOIDwithDot = CorrectMissingDotInOID(columnOids[columnIdx]);

				try
				{
					await GetSubTreeInternalAsync(culumnOIDwithDot, nodeSettings.ProtocolVersion != SNMPVersion.SNMP1, globalSettings, nodeSettings, credentials,
						null, convertFuncList[columnIdx], resultSet);
				}
				catch (SnmpSubTreeResponseException respEx)
				{
					lastException = respEx;
				}

				columnIdx++;
			} //while

			if (lastException != null)
				throw new SnmpTableResponseException(lastException.ErrorNumber, lastException.Message, new COID[columnOids.Count + 1][]);

			return resultSet;
		}

		/// <summary>
		/// Uses the column with the most entries as the row source, taking the first such column on
		/// a tie. Each of its keys becomes one row, and every column contributes its value for that
		/// key or null. Keys present only in smaller columns are left out of the table.
		/// </summary>
		internal static COID[][] ComposeGetTableResult(ref Dictionary<string, COID>[] oids)
		{
			// Find the maximum dictionary to use as keys + assemble returning string
			int maxRecordsCount = -1; // Highest count of matching records
			int columnWithMaxRec = -1; //The column in the oids dictionary to use for keys

			// Example: column 0 has keys {1, 2} and column 1 has {1, 2, 3}; column 1 is chosen,
			// giving three rows where column 0's entry for key 3 is null.
			for (int i = 0; i < oids.Length; i++)
			{
				int recCount = oids[i].Count;
				if (recCount > maxRecordsCount)
				{
					columnWithMaxRec = i;
					maxRecordsCount = recCount;
				}
			}

			// Init return data
			COID[][] rows = new COID[oids.Length + 1][];
			// One array for the headers plus one per column, each sized to the largest column, so
			// every array has the same length.
			for (int i = 0; i <= oids.Length; i++)
				rows[i] = new COID[maxRecordsCount];

			// Combine to string
			int rowIdx = 0;
			// Row order follows the enumeration order of the chosen column's dictionary, which
			// here matches the order the walk added the keys.
			foreach (string key in oids[columnWithMaxRec].Keys) //Generate OID values (row headers)
			{
				// Header cells hold the index suffix as their OID, with an empty value and the
				// null value type.
				rows[0][rowIdx] = new COID() {OID = key, Value = "", ValueType = SNMPValueType.SNMPNullValue};

				// rows[i] belongs to column i-1, because rows[0] is taken by the headers.
				for (int i = 1; i <= oids.Length; i++) // foreach column i
					rows[i][rowIdx] = oids[i - 1].ContainsKey(key) ? oids[i - 1][key] : null; // Set empty values to null

				rowIdx++;
			}

			return rows;
		}
	}
}
