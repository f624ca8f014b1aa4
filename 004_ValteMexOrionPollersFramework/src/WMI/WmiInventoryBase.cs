/*
 * Base for WMI inventory jobs. The public DoInventory validates the global settings, node settings
 * and credential and stores them in properties, then calls the subclass's protected DoInventory,
 * which reads them directly or through CreateWmiRequest. WMI exceptions become a Failed result
 * that carries the WMI error number and message; other exceptions propagate.
 * DetectSupportedPollers runs candidate pollers with the same stored values.
 */
using System;
using System.Collections.Generic;
using System.Management;
using ValteMex.Logging;
using ValteMex.Net.WMI;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.Orion.Pollers.Framework.WMI
{
	public abstract class WmiInventoryBase : InventoryBase
	{
		public IWmiManager Manager => WmiHelper.Manager;

		/// <summary>
		/// Each public DoInventory call sets these; they stay null before the first call.
		/// </summary>
		protected WmiGlobalSettings Globals { get; set; }

		protected WmiSettings Settings { get; set; }

		protected UsernamePasswordCredential Credentials { get; set; }

		protected abstract InventoryResultBase DoInventory(InventorySettingsBase inventorySettings);

		public override InventoryResultBase DoInventory(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, InventorySettingsBase inventorySettings, Credential credentials)
		{
			Globals = SettingsHelper.ValidateGlobalSettings<WmiGlobalSettings>(globalSettings);
			Settings = SettingsHelper.ValidateSettings<WmiSettings>(nodeSettings);
			Credentials = SettingsHelper.ValidateCredentials<UsernamePasswordCredential>(credentials);
			try
			{
				return DoInventory(inventorySettings);
			}
			catch (WmiHostNotRespondingException ex)
			{
				// Host-not-responding is logged only at Debug and other WMI errors at Error; both
				// return a failed result instead of throwing.
				if (InventoryBase.log.IsDebugEnabled)
				{
					InventoryBase.log.DebugFormat("WMI Inventory {0} on {1} failed: {2}", GetType().Name, Settings.TargetIP, ex.Message);
				}
				return CreateFailedResult(ex.ErrorNumber, ex.Message);
			}
			catch (WmiExceptionBase ex2)
			{
				if (InventoryBase.log.IsErrorEnabled)
				{
					InventoryBase.log.ErrorFormat("WMI Inventory {0} on {1} failed: {2}", GetType().Name, Settings.TargetIP, ex2.Message);
				}
				return CreateFailedResult(ex2.ErrorNumber, ex2.Message);
			}
		}

		/// <summary>
		/// Uses the subclass's CreateResultInstance, so the failed result has the concrete result
		/// type.
		/// </summary>
		protected InventoryResultBase CreateFailedResult(uint errorNumber, string errorMessage)
		{
			InventoryResultBase inventoryResultBase = CreateResultInstance();
			inventoryResultBase.Error = new ResultError(errorNumber, errorMessage);
			inventoryResultBase.Outcome = ResultState.Failed;
			return inventoryResultBase;
		}

		protected WmiRequest CreateWmiRequest(ObjectQuery query)
		{
			return WmiHelper.CreateWmiRequest(query, Globals, Settings, Credentials);
		}

		/// <summary>
		/// Outcome starts as Failed and becomes Success only if some poller returns Success with
		/// IsSupported. Without detectAll, the first supporting poller ends the loop, so the order
		/// of pollers sets priority. An exception from one poller is logged at Debug and the next
		/// poller is tried. Needs Globals, Settings and Credentials set by the public DoInventory.
		/// </summary>
		public InventoryPollersResult DetectSupportedPollers<TInventory>(IEnumerable<TInventory> pollers, InventorySettingsBase inventorySettings, bool detectAll = false) where TInventory : IPoller, IInventory
		{
			InventoryPollersResult inventoryPollersResult = new InventoryPollersResult();
			inventoryPollersResult.Outcome = ResultState.Failed;
			foreach (TInventory poller in pollers)
			{
				try
				{
					// A result of any other type becomes null through as and counts as not
					// supported.
					InventoryPollerResult inventoryPollerResult = poller.DoInventory(Globals, Settings, inventorySettings, Credentials) as InventoryPollerResult;
					if (inventoryPollerResult != null && inventoryPollerResult.Outcome == ResultState.Success && inventoryPollerResult.IsSupported)
					{
						inventoryPollersResult.PollerTypes.Add(poller.Description.PollerType);
						if (!detectAll)
						{
							break;
						}
					}
				}
				catch (WmiResponseException ex)
				{
					InventoryBase.log.Debug((object)string.Format("Failed to detect '{0}' poller support due to WMI exception", poller.Description.PollerType), (Exception)ex);
				}
				catch (Exception ex2)
				{
					InventoryBase.log.Debug((object)string.Format("Failed to detect '{0}' poller support due unexpected exception", poller.Description.PollerType), ex2);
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
