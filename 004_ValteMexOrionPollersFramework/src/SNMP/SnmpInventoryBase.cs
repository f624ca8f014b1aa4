using System.Collections.Generic;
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
	public abstract class SnmpInventoryBase : InventoryBase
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
		public override InventoryResultBase DoInventory(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, InventorySettingsBase inventorySettings, Credential credentials)
		{
			// Validation runs outside the try block, so invalid settings or credentials throw to
			// the caller rather than returning a failed result.
			this.Globals = SettingsHelper.ValidateGlobalSettings<SnmpGlobalSettings>(globalSettings);
			this.Settings = SettingsHelper.ValidateSettings<SnmpSettings>(nodeSettings);
			// Settings are kept on the instance, so concurrent inventories on one object would
			// overwrite each other's node.
			this.Credentials = SettingsHelper.ValidateCredentials<SnmpCredentials>(credentials);

			try
			{
				// Only SnmpResponseException is converted below; other exceptions from the
				// subclass reach the caller.
				return this.DoInventory(inventorySettings);
			}
			catch (SnmpResponseException responseException)
			{
				// The subclass creates the result object, so the failed outcome still has the
				// concrete result type.
				InventoryResultBase result = this.CreateResultInstance();
				result.Outcome = ResultState.Failed;
				result.Error = new ResultError(responseException.ErrorNumber, responseException.Message);
				return result;
			}
		}
		/// <summary>
		/// This is the main inventory method using SNMP.
		/// </summary>
		/// <param name="inventorySettings">Inventory specific settings.</param>
		/// <returns>Inventory results.</returns>
		protected abstract InventoryResultBase DoInventory(InventorySettingsBase inventorySettings);
		#endregion

		/// <summary>
		/// Gets the shared SNMP manager.
		/// </summary>
		public ISnmpManager Manager
		{
			get
			{
				// The manager is shared across all instances and is not owned by this class.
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
			// When the check is disabled the text passes through unchanged, null included.
			return this.Globals.VulnerabilityCheckDisabled ? text : VulnerabilityHelper.GetSafeText(text);
		}

		/// <summary>
		/// Creates an empty SNMP request using current node SNMP settings and credentials.
		/// </summary>
		public SNMPRequest CreateRequest()
		{
			// Uses the values stored by the last DoInventory call, so it must not be called before
			// one.
			return SnmpHelper.GetRequest(this.Globals, this.Settings, this.Credentials);
		}

		#region SNMP methods.

		/// <summary>
		/// Performs an SNMP v1/v2 GET request.
		/// </summary>
		/// <param name="oid">OID of interest.</param>
		/// <returns>COID from by SNMP request processing.</returns>
		public COID GetOid(string oid)
		{
			// Wrappers pass the current node settings; SNMP response errors thrown here become a
			// failed result in DoInventory.
			return SnmpHelper.GetOid(oid, this.Globals, this.Settings, this.Credentials);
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
		/// </summary>
		/// <param name="oid">OID of interest.</param>
		/// <returns>List of COIDs processed by SNMP request.</returns>
		public List<COID> GetSubTree(string oid)
		{
			return SnmpHelper.GetSubTree(oid, this.Globals, this.Settings, this.Credentials);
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
		/// Performs an SNMP v2 GET-BULK method to query large amounts of data from an SNMP datastore.
		/// </summary>
		/// <param name="oid">OID of interest.</param>
		/// <returns>List of COIDs processed by SNMP request.</returns>
		public List<COID> GetSubTreeBulk(string oid)
		{
			return SnmpHelper.GetSubTreeBulk(oid, this.Globals, this.Settings, this.Credentials);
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
		public COID[][] GetTable(IEnumerable<string> columnOIDs)
		{
			// The jagged result lets a row have fewer entries than the requested columns.
			return SnmpHelper.GetTable(columnOIDs, this.Globals, this.Settings, this.Credentials);
		}

		#endregion

		/// <summary>
		/// Starts as Failed and becomes Success only if at least one poller reports support; with
		/// detectAll false it stops at the first.
		/// </summary>
		public InventoryPollersResult DetectSupportedPollers<TInventory>(IEnumerable<TInventory> pollers, InventorySettingsBase inventorySettings, bool detectAll = false) where TInventory : IPoller, IInventory
		{
			InventoryPollersResult inventoryPollersResult = new InventoryPollersResult();
			inventoryPollersResult.Outcome = ResultState.Failed;
			foreach (TInventory poller in pollers)
			{
				try
				{
					InventoryPollerResult inventoryPollerResult = poller.DoInventory(this.Globals, this.Settings, inventorySettings, this.Credentials) as InventoryPollerResult;
					if (inventoryPollerResult != null && inventoryPollerResult.Outcome == ResultState.Success && inventoryPollerResult.IsSupported)
					{
						inventoryPollersResult.PollerTypes.Add(poller.Description.PollerType);
						if (!detectAll)
						{
							break;
						}
					}
				}
				catch (SnmpResponseException ex)
				{
					log.Debug(string.Format("Failed to detect '{0}' poller support due to SNMP exception", poller.Description.PollerType), ex);
				}
				catch (System.Exception ex)
				{
					log.Debug(string.Format("Failed to detect '{0}' poller support due unexpected exception", poller.Description.PollerType), ex);
				}
			}
			if (inventoryPollersResult.PollerTypes.Count > 0)
			{
				inventoryPollersResult.Outcome = ResultState.Success;
			}
			return inventoryPollersResult;
		}
	}
}
