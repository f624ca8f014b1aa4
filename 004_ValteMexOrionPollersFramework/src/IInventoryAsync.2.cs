/*
 * Task-returning counterpart of IInventory, keeping the DoInventory name and the same four
 * parameters.
 */
using System.Threading.Tasks;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Pollers.Framework
{
	public interface IInventoryAsync
	{
		Task<InventoryResultBase> DoInventory(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, InventorySettingsBase inventorySettings, Credential credentials);
	}
}
