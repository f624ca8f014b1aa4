using System;
using System.Collections.Generic;
using static ValteMex.Common.Diagnostics.PerformanceCounters;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Pollers.Framework.SNMP
{
	/// <summary>
	/// Sync base for SNMP pollers: validates the node settings, times the poll, and turns every
	/// exception into a failed result.
	/// </summary>
	public abstract class SnmpPollerBase : PollerBase
	{
		/// <summary>
		/// Contains specific poller logic. Extends the PollerBase implementation.
		/// SNMP provided helper methods and properties.
		/// </summary>
		protected abstract PollerResultBase DoPoll(PollerSettingsBase pollerSettings);

		/// <summary>
		/// Invokes SNMP pollers.
		/// </summary>
		/// <param name="globalSettings">Global settings are not node specific.</param>
		/// <param name="nodeSettings">Settings from designated node, e.g.: target address, RO community string, or SNMP version.</param>
		/// <param name="pollerSettings">Poller settings on per node basis.</param>
		/// <param name="credentials">Node credentials passed by the poller.</param>
		public override PollerResultBase DoPoll(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, PollerSettingsBase pollerSettings, Credential credentials)
		{
			// Validation runs outside the try block, so invalid settings or credentials throw to
			// the caller.
			this.Globals = SettingsHelper.ValidateGlobalSettings<SnmpGlobalSettings>(globalSettings);
			this.Settings = SettingsHelper.ValidateSettings<SnmpSettings>(nodeSettings);
			// Settings are stored on the instance, so one poller object must not poll two nodes at
			// once.
			this.Credentials = SettingsHelper.ValidateCredentials<SnmpCredentials>(credentials);

			try
			{
				// The duration is recorded only for polls that succeed; failed polls count toward
				// the error counter.
				using (var snmpCounter = PollerBasicPerfCounters.Instance.MeasureSnmpPollerDuration())
				{
					var result = DoPoll(pollerSettings);
					// The counter is stopped before returning so the subclass hook gets the
					// elapsed ticks.
					RecordDuration(snmpCounter.Stop());

					return result;
				}
			}
			catch (SnmpResponseException responseException)
			{
				// SNMP errors keep their protocol error number in the failed result.
				PollerBasicPerfCounters.Instance.IncrementSnmpPollerErrorCount();

				PollerResultBase result = CreateResultInstance();
				result.Outcome = ResultState.Failed;
				result.Error = new ResultError(responseException.ErrorNumber, responseException.Message);
				return result;
			}
			catch (Exception exception)
			{
				// Every other exception becomes a failed result with error number 1, so DoPoll
				// does not throw past validation.
				PollerBasicPerfCounters.Instance.IncrementSnmpPollerErrorCount();

				PollerResultBase result = CreateResultInstance();
				result.Outcome = ResultState.Failed;
				result.Error = new ResultError(1, exception.Message);
				return result;
			}
		}

		/// <summary>
		/// This hook does nothing by default; override it to receive the ticks of each successful
		/// poll.
		/// </summary>
		protected virtual void RecordDuration(long elapsedTicks)
		{
		}

		#region SnmpHelper properties.

		/// <summary>
		/// Gets the shared SNMP manager.
		/// </summary>
		public ISnmpManager Manager
		{
			get
			{
				return SnmpHelper.Manager;
			}
		}

		/// <summary>
		/// Global SNMP settings.
		/// </summary>
		protected SnmpGlobalSettings Globals { get; set; }

		/// <summary>
		/// SNMP settings of the node.
		/// </summary>
		protected SnmpSettings Settings { get; set; }

		/// <summary>
		/// SNMP credentials of the node.
		/// </summary>
		protected SnmpCredentials Credentials { get; set; }
		#endregion

		#region Logging methods.
		/// <summary>
		/// Log the poll when debug is enabled.
		/// </summary>
		protected void LogPoll()
		{
			// These logs read Settings, so call them only after DoPoll has stored the node
			// settings.
			if (log.IsDebugEnabled)
			{
				log.DebugFormat("DoPoll PollerType:{0} on IP:{1}, Port:{2}, ProtocolVersion:{3}", this.Description.PollerType,
					this.Settings.TargetIP, this.Settings.AgentPort, this.Settings.ProtocolVersion);
			}
		}

		/// <summary>
		/// Log the poll when debug is enabled.
		/// </summary>
		/// <param name="oid">SNMP OID</param>
		protected void LogPoll(string oid)
		{
			if (log.IsDebugEnabled)
			{
				log.DebugFormat("DoPoll PollerType:{0} on IP:{1}, Port:{2}, ProtocolVersion:{3}, OID:{4}", this.Description.PollerType,
					this.Settings.TargetIP, this.Settings.AgentPort, this.Settings.ProtocolVersion, oid);
			}
		}

		#endregion

		#region SNMP Methods.

		/// <summary>
		/// Performs "Vulnerability Check" against SNMP OIDs.
		/// </summary>
		/// <param name="text">The string.</param>
		/// <returns>Cleaned string.</returns>
		public string SecureString(string text)
		{
			// With the check disabled the device text is returned as is, null included.
			return this.Globals.VulnerabilityCheckDisabled ? text : VulnerabilityHelper.GetSafeText(text);
		}

		/// <summary>
		/// Creates an empty SNMP request using current node SNMP settings and credentials.
		/// </summary>
		public SNMPRequest CreateRequest()
		{
			// Built from the settings of the current poll, so it is valid only during or after
			// DoPoll.
			return SnmpHelper.GetRequest(this.Globals, this.Settings, this.Credentials);
		}

		#region SNMP GET methods.

		/// <summary>
		/// Performs an SNMP v1/v2 GET request.
		/// </summary>
		/// <param name="oid">OID of interest.</param>
		/// <returns>COID from by SNMP request processing.</returns>
		public COID GetOid(string oid)
		{
			return SnmpHelper.GetOid(oid, this.Globals, this.Settings, this.Credentials);
		}

		/// <summary>
		/// Performs an SNMP v1/v2 GET request.
		/// </summary>
		/// <param name="oid">OID of interest.</param>
		/// <returns>Response time for SNMP request + COID from by SNMP request processing.</returns>
		public System.Tuple<TimeSpan, COID> GetResponseTime(string oid)
		{
			// Blocking form; returns the round-trip time together with the value.
			return SnmpHelper.GetResponseTime(oid, this.Globals, this.Settings, this.Credentials);
		}

		/// <summary>
		/// Performs an SNMP v1/v2 GET request.
		/// </summary>
		/// <param name="oid">OID of interest.</param>
		/// <returns>Response time for SNMP request + COID from by SNMP request processing.</returns>
		public System.Threading.Tasks.Task<Tuple<TimeSpan, COID>> GetResponseTimeAsync(string oid)
		{
			return SnmpHelper.GetResponseTimeAsync(oid, this.Globals, this.Settings, this.Credentials);
		}

		/// <summary>
		/// Performs an SNMP v1 GET request for each OID.
		/// </summary>
		/// <param name="oids">List of OIDs.</param>
		/// <returns>List of COIDs processed by SNMP request.</returns>
		public List<COID> GetOids(List<string> oids)
		{
			return SnmpHelper.GetOids(oids, this.Globals, this.Settings, this.Credentials);
		}

		/// <summary>
		/// Performs an SNMP v1 GET-NEXT request across a range of OIDs.
		/// </summary>
		/// <param name="oids">List of OIDs.</param>
		/// <returns>List of COIDs processed by SNMP request.</returns>
		public List<COID> GetNextOids(List<string> oids)
		{
			return SnmpHelper.GetNextOids(oids, this.Globals, this.Settings, this.Credentials);
		}

		/// <summary>
		/// Performs an SNMP v1 GET-NEXT request across a range of OIDs.
		/// </summary>
		/// <param name="oid">OIDs of interest.</param>
		/// <returns>List of COIDs processed by SNMP request.</returns>
		public List<COID> GetNextOid(string oid)
		{
			return SnmpHelper.GetNextOid(oid, this.Globals, this.Settings, this.Credentials);
		}

		/// <summary>
		/// Performs an SNMP GET request for each OID.
		/// This method will return partial results on random errors.
		/// noSuchInstance and noSuchObject are not considered as failures and exceptions will not be thrown.
		/// </summary>
		/// <param name="oids">List of OIDs.</param>
		/// <returns>List of COIDs processed by SNMP request.</returns>
		public List<COID> TryGetOids(List<string> oids)
		{
			return SnmpHelper.TryGetOids(oids, this.Globals, this.Settings, this.Credentials);
		}

		#endregion

		#region SNMP Subtree methods.

		/// <summary>
		/// Performs an SNMP v2 GET-BULK method to query large amounts of data from an SNMP datastore.
		/// With no stop function. All data from SNMP datastore are gathered.
		/// </summary>
		/// <param name="oid">OID of interest.</param>
		/// <returns>all accessible COIDs after SNMP Bulk walk</returns>
		public List<COID> GetSubTree(string oid)
		{
			return SnmpHelper.GetSubTree(oid, this.Globals, this.Settings, this.Credentials);
		}

		/// <summary>
		/// Performs an SNMP v2 GET-BULK method to query large amounts of data from an SNMP datastore.
		/// Gather data from SNMP datastore until stopFunc return true.
		/// Recommends "coid.OID.StartsWith(startingOID)" as the stopFunc.
		/// </summary>
		/// <param name="oid">OID of interest.</param>
		/// <param name="stopFunc">function for determining when to stop data gathering</param>
		/// <returns> COIDs after SNMP Bulk walk, the last item in the returned list is the coid when stopFunc returns true</returns>
		public List<COID> GetSubTree(string oid, Func<COID, bool> stopFunc)
		{
			// The walk stops at the first COID for which stopFunc returns true, and that COID is
			// kept as the last list item.
			return SnmpHelper.GetSubTree(oid, this.Globals, this.Settings, this.Credentials, stopFunc);
		}

		/// <summary>
		/// Performs an SNMP v1 GET-NEXT method on a specific OID.
		/// </summary>
		/// <param name="oid">OID of interest.</param>
		/// <returns>List of COIDs processed by SNMP request.</returns>
		public List<COID> GetSubTreeGetNext(string oid)
		{
			return SnmpHelper.GetSubTreeGetNext(oid, this.Globals, this.Settings, this.Credentials);
		}

		/// <summary>
		/// Performs an SNMP v1 GET-NEXT method on a specific OID.
		/// Recommends "coid.OID.StartsWith(startingOID)" as the stopFunc.
		/// </summary>
		/// <param name="oid">OID of interest.</param>
		/// <param name="stopFunc">function for determining when to stop data gathering</param>
		/// <returns> COIDs after SNMP Bulk walk, the last item in the returned list is the coid when stopFunc returns true</returns>
		public List<COID> GetSubTreeGetNext(string oid, Func<COID, bool> stopFunc)
		{
			// Same stop rule: the COID that triggered the stop ends the returned list.
			return SnmpHelper.GetSubTreeGetNext(oid, this.Globals, this.Settings, this.Credentials, stopFunc);
		}

		/// <summary>
		/// Performs an SNMP v2 GET-BULK method to query large amounts of data from an SNMP datastore.
		/// With no stop function. All data from SNMP datastore are gathered.
		/// </summary>
		/// <param name="oid">OID of interest.</param>
		/// <returns>all accessible COIDs after SNMP Bulk walk</returns>
		public List<COID> GetSubTreeBulk(string oid)
		{
			return SnmpHelper.GetSubTreeBulk(oid, this.Globals, this.Settings, this.Credentials);
		}

		/// <summary>
		/// Performs an SNMP v2 GET-BULK method to query large amounts of data from an SNMP datastore.
		/// Gather data from SNMP datastore until stopFunc return true.
		/// Recommends "coid.OID.StartsWith(startingOID)" as the stopFunc.
		/// </summary>
		/// <param name="oid">OID of interest.</param>
		/// <param name="stopFunc">function for determining when to stop data gathering</param>
		/// <returns> COIDs after SNMP Bulk walk, the last item in the returned list is the coid when stopFunc returns true</returns>
		public List<COID> GetSubTreeBulk(string oid, Func<COID, bool> stopFunc)
		{
			// Same stop rule: the COID that triggered the stop ends the returned list.
			return SnmpHelper.GetSubTreeBulk(oid, this.Globals, this.Settings, this.Credentials, stopFunc);
		}

		#endregion

		#region Map out entire SNMP table methods.

		/// <summary>
		/// Walks a portion of an SNMP table looking for the provided columnOIDs
		/// list from it.
		/// </summary>
		/// <param name="columnOIDs"> ColumnOIDs parameter corresponds to the
		/// table column OIDs of interest including table index OID.
		/// For example ifTable.columns.ifIndex, ifTable.columns.ifPhysAddress,
		/// ifTable.columns.ifDescr, ifTable.columns.ifType,
		/// ifTable.columns.ifHighSpeed.
		/// </param>
		/// <returns> Result is jagged array. Jagged array specifies the enabled
		/// columns for each row.</returns>
		public COID[][] GetTable(IEnumerable<string> columnOIDs)
		{
			return SnmpHelper.GetTable(columnOIDs, this.Globals, this.Settings, this.Credentials);
		}

		/// <summary>
		/// Performs an SNMP table walk request.
		/// </summary>
		/// <param name="columnOIDs"> ColumnOIDs parameter corresponds to the
		/// table column OIDs of interest including table index OID.
		/// For example ifTable.columns.ifIndex, ifTable.columns.ifPhysAddress,
		/// ifTable.columns.ifDescr, ifTable.columns.ifType,
		/// ifTable.columns.ifHighSpeed.
		/// </param>
		/// <param name="convertFuncList">List of ConvertFunc to convert COID to
		/// pair in resulting dictionary. Key - OID, Value - Map of Index and
		/// column value.</param>
		/// <returns> Resulting dictionary.</returns>
		public Dictionary<string, object> GetTable(List<string> columnOIDs, List<Action<string, COID, Dictionary<string, object>>> convertFuncList)
		{
			// The callbacks fill one shared dictionary, so its contents depend on the callbacks
			// passed in.
			return SnmpHelper.GetTable(columnOIDs, this.Globals, this.Settings, this.Credentials, convertFuncList);
		}
		#endregion

		#endregion
	}
}
