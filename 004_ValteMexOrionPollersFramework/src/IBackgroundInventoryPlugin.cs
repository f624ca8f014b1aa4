using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Pollers.Framework
{
	/// <summary>
	/// Inventory plugin keyed by a node flag; DoInventory collects data and ProcessResults stores
	/// it.
	/// </summary>
	public interface IBackgroundInventoryPlugin
	{
		/// <summary>
		/// Property using which will be stored flag name (booll property on the Nodes entity) for what is this inventory plugin responsible
		/// </summary>
		string FlagName
		{
			get;
		}

		/// <summary>
		/// Entry point of the inventory plugin.
		/// </summary>
		/// <param name="setting"></param>
		/// <param name="credential"></param>
		/// <param name="node"></param>
		/// <returns></returns>
		InventoryResultBase DoInventory(GlobalSettingsBase setting, Credential credential, Node node);

		/// <summary>
		/// After the plugin has done the work it will call the ProcessResults with the result.
		/// Then plugin should store the inventory result to database.
		/// </summary>
		/// <param name="result"></param>
		/// <param name="node"></param>
		/// <returns></returns>
		bool ProcessResults(InventoryResultBase result, Node node);
	}

	/// <summary>
	/// Same contract as IBackgroundInventoryPlugin, but keyed by a BackgroundInventoryObject
	/// instead of a Node.
	/// </summary>
	public interface IBackgroundInventoryPlugin2
	{
		/// <summary>
		/// Property using which will be stored flag name (booll property on the Nodes entity) for what is this inventory plugin responsible
		/// </summary>
		string FlagName
		{
			get;
		}

		/// <summary>
		/// Entry point of the inventory plugin.
		/// </summary>
		/// <param name="setting"></param>
		/// <param name="credential"></param>
		/// <param name="inventoryObject"></param>
		/// <returns></returns>
		InventoryResultBase DoInventory(GlobalSettingsBase setting, Credential credential, BackgroundInventoryObject inventoryObject);

		/// <summary>
		/// After the plugin has done the work it will call the ProcessResults with the result.
		/// Then plugin should store the inventory result to database.
		/// </summary>
		/// <param name="result"></param>
		/// <param name="inventoryObject"></param>
		/// <returns></returns>
		bool ProcessResults(InventoryResultBase result, BackgroundInventoryObject inventoryObject);
	}
}
