/*
 * Synchronous inventory contract: settings and credentials in, one inventory result out.
 */
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Pollers.Framework
{
	public interface IInventory
	{
		InventoryResultBase DoInventory(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, InventorySettingsBase inventorySettings, Credential credentials);
	}
}
