using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Pollers.Framework.SNMP
{
	/// <summary>
	/// Given an IP address, DNS, serial number, or inputs and credentials, this class
	/// discovers an SNMP-capable device(s) on a network. 
	/// </summary>
	public abstract class SnmpInventoryAsyncBase : InventoryAsyncBase
	{
		#region Public Methods

		/// <summary>
		/// This is the main inventory method using SNMP.
		/// </summary>
		/// <param name="globalSettings">Global settings.</param>
		/// <param name="nodeSettings">Node specific settings.</param>
		/// <param name="inventorySettings">Inventory specific settings.</param>
		/// <param name="credentials">Node credentials.</param>
		/// <returns>Inventory results.</returns>
		public override async Task<InventoryResultBase> DoInventory(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, InventorySettingsBase inventorySettings, Credential credentials)
		{
			// Validation runs before the try block, so a rejected settings or credential object
			// escapes to the caller instead of becoming a failed result.
			this.Globals = SettingsHelper.ValidateGlobalSettings<SnmpGlobalSettings>(globalSettings);
			this.Settings = SettingsHelper.ValidateSettings<SnmpSettings>(nodeSettings);
			// All three values are stored on the instance, so one object must not run two
			// inventories at once or they overwrite each other's node.
			this.Credentials = SettingsHelper.ValidateCredentials<SnmpCredentials>(credentials);

			try
			{
				// Only SnmpResponseException is turned into a result here; any other exception
				// from the subclass propagates to the caller.
				return await this.DoInventory(inventorySettings);
			}
			catch (SnmpResponseException responseException)
			{
				// The subclass supplies the result type, so a failed SNMP response still returns
				// the concrete result its callers expect.
				InventoryResultBase result = this.CreateResultInstance();
				result.Outcome = ResultState.Failed;
				// The SNMP error number and formatted message are kept as they are, so callers can
				// tell the protocol error apart from a generic failure.
				result.Error = new ResultError(responseException.ErrorNumber, responseException.Message);
				return result;
			}
		}
		/// <summary>
		/// This is the main inventory method using SNMP.
		/// </summary>
		/// <param name="inventorySettings">Inventory specific settings.</param>
		/// <returns>Inventory results.</returns>
		protected abstract Task<InventoryResultBase> DoInventory(InventorySettingsBase inventorySettings);
		#endregion

		/// <summary>
		/// Gets the shared SNMP manager.
		/// </summary>
		public ISnmpManager Manager
		{
			get
			{
				// Every instance returns the same process-wide manager, so nothing here should
				// dispose it.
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

		/// <summary>
		/// Performs "Vulnerability Check" against SNMP OIDs.
		/// </summary>
		/// <param name="text">The string.</param>
		/// <returns>Cleaned string.</returns>
		public string SecureString(string text)
		{
			// With the check disabled the device text is returned unchanged, including null.
			return this.Globals.VulnerabilityCheckDisabled ? text : VulnerabilityHelper.GetSafeText(text);
		}

		/// <summary>
		/// Creates an empty SNMP request using current node SNMP settings and credentials.
		/// </summary>
		public SNMPRequest CreateRequest()
		{
			// The request is built from whatever the last DoInventory call stored, so it is only
			// valid after that call has set the three properties.
			return SnmpHelper.GetRequest(this.Globals, this.Settings, this.Credentials);
		}

		#region SNMP methods.

		/// <summary>
		/// Performs an SNMP v1/v2 GET request.
		/// </summary>
		/// <param name="oid">OID of interest.</param>
		/// <returns>COID from by SNMP request processing.</returns>
		public Task<COID> GetOid(string oid)
		{
			// These wrappers only pass on the current node's settings and credentials; errors from
			// the helper reach DoInventory, which turns SnmpResponseException into a failed
			// result.
			return SnmpHelper.GetOidAsync(oid, this.Globals, this.Settings, this.Credentials);
		}

		/// <summary>
		/// Performs an SNMP v1 GET request for each OID.
		/// </summary>
		/// <param name="oids">List of OIDs.</param>
		/// <returns>List of COIDs processed by SNMP request.</returns>
		public Task<List<COID>> GetOids(List<string> oids)
		{
			return SnmpHelper.GetOidsAsync(oids, this.Globals, this.Settings, this.Credentials);
		}

		/// <summary>
		/// Performs an SNMP v1 GET-NEXT request across a range of OIDs.
		/// </summary>
		/// <param name="oids">List of OIDs.</param>
		/// <returns>List of COIDs processed by SNMP request.</returns>
		public Task<List<COID>> GetNextOids(List<string> oids)
		{
			return SnmpHelper.GetNextOidsAsync(oids, this.Globals, this.Settings, this.Credentials);
		}

		/// <summary>
		/// Performs an SNMP GET request for each OID.
		/// This method will return partial results on random errors.
		/// noSuchInstance and noSuchObject are not considered as failures and exceptions will not be thrown.
		/// </summary>
		/// <param name="oids">List of OIDs.</param>
		/// <returns>List of COIDs processed by SNMP request.</returns>
		public Task<List<COID>> TryGetOids(List<string> oids)
		{
			return SnmpHelper.TryGetOidsAsync(oids, this.Globals, this.Settings, this.Credentials);
		}

		#endregion

		#region SNMP Subtree methods.

		/// <summary>
		/// Performs an SNMP v2 GET-BULK method to query large amounts of data from an SNMP datastore.
		/// </summary>
		/// <param name="oid">OID of interest.</param>
		/// <returns>List of COIDs processed by SNMP request.</returns>
		public Task<List<COID>> GetSubTree(string oid)
		{
			return SnmpHelper.GetSubTreeAsync(oid, this.Globals, this.Settings, this.Credentials);
		}

		/// <summary>
		/// Performs an SNMP v1 GET-NEXT method on a specific OID.
		/// </summary>
		/// <param name="oid">OID of interest.</param>
		/// <returns>List of COIDs processed by SNMP request.</returns>
		public Task<List<COID>> GetSubTreeGetNext(string oid)
		{
			return SnmpHelper.GetSubTreeGetNextAsync(oid, this.Globals, this.Settings, this.Credentials);
		}

		/// <summary>
		/// Performs an SNMP v2 GET-BULK method to query large amounts of data from an SNMP datastore.
		/// </summary>
		/// <param name="oid">OID of interest.</param>
		/// <returns>List of COIDs processed by SNMP request.</returns>
		public Task<List<COID>> GetSubTreeBulk(string oid)
		{
			return SnmpHelper.GetSubTreeBulkAsync(oid, this.Globals, this.Settings, this.Credentials);
		}

		#endregion

		#region Map out entire SNMP table methods.

		/// <summary>
		/// Gets an SNMP table.
		/// </summary>
		/// <param name="columnOIDs">columnOids parameter corresponds to the table column OIDs of interest including table index OID.
		/// For example ifTable.columns.ifIndex, ifTable.columns.ifPhysAddress, ifTable.columns.ifDescr, ifTable.columns.ifType, ifTable.columns.ifHighSpeed.
		/// </param>
		/// <returns>Result is jagged array. Jagged array specifies the enabled columns for each row.</returns>
		public Task<COID[][]> GetTable(IEnumerable<string> columnOIDs)
		{
			// Rows come back as a jagged array, so a row can hold fewer entries than columns were
			// requested.
			return SnmpHelper.GetTableAsync(columnOIDs, this.Globals, this.Settings, this.Credentials);
		}

		#endregion

		/// <summary>
		/// Sorts the pollers that are supported by the current network element.<br />
		/// When setting <i>detectAll</i> to <b>true</b> the method will update all available pollers; 
		/// when set to <b>false</b>, it will update only pollers marked in the inventorySettings as "isMonitored", "isNew" or "isEnabled" is set to <b>true</b>.
		/// </summary>
		/// <typeparam name="TInventory">Generic type implementing IPoller interface.</typeparam>
		/// <param name="pollers">A collection of poller objects.</param>
		/// <param name="inventorySettings">The inventory settings. The result of current runs <see cref="InventorySettingsBase"/>.</param>
		/// <param name="detectAll">If set to <b>true</b> all pollers are to be considered; when <b>false</b> only pollers marked can be used as a source of inventory.</param>
		/// <returns>The list of pollers which are found not to be supported.</returns>
		public async Task<InventoryPollersResult> DetectSupportedPollers<TInventory>(IEnumerable<TInventory> pollers, InventorySettingsBase inventorySettings, bool detectAll) where TInventory : IPollerAsync, IInventoryAsync
		{
			InventoryPollersResult result = new InventoryPollersResult();
			ResultError firstError = null;

			foreach (TInventory poller in pollers)
			{
				// Settings are looked up per poller, so each poller's own monitored, enabled or
				// new flags decide whether it runs.
				PollerSettingsBase pollerSettings = InventoryHelper.GetPollerSettings(inventorySettings, poller);
				// With detectAll false, pollers with none of the three flags set are not run and
				// appear in neither list.
				if (detectAll || pollerSettings.IsMonitored || pollerSettings.IsEnabled || pollerSettings.IsNew)
				{
					try
					{
						// Each poller is run with this object's already validated settings, so
						// DoInventory must have run first.
						InventoryResultBase pollResult = await poller.DoInventory(this.Globals, (SettingsBase)this.Settings, inventorySettings, this.Credentials);
						if (!pollResult.Success)
						{
							// A poller that ran but reported no success counts as skipped, which
							// means unsupported, not broken.
							result.Skipped.AddInPlace(poller.GetType().FullName);
							// Only the first error is kept; later ones are dropped so the result
							// reports a single cause.
							if (firstError == null)
								firstError = pollResult.Error;
						}
					}
					catch (Exception e)
					{
						// A poller that throws counts as failed, and its error takes number 1
						// because no SNMP code is available.
						result.Failed.AddInPlace(poller.GetType().FullName);
						if (firstError == null)
							firstError = new ResultError(1U, e.Message);
					}
				}
			}

			// The error is reported whenever any poller was skipped or threw, so the result
			// carries the first recorded cause.
			if (result.Failed.Count > 0 || result.Skipped.Count > 0)
				result.Error = firstError;

			return result;
		}
	}
}
