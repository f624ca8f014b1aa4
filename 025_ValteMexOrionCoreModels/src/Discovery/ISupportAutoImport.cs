namespace ValteMex.Orion.Core.Models.Discovery
{
	/// <summary>
	/// Plugins with this interface can be auto-imported by the discovery if a job profile
	/// was configured to auto-import. The plugin must implement FilterAutoImportItems
	/// to pick and return only those entries that it has determined have a reasonable chance of being successfully imported.
	/// </summary>
	public interface ISupportAutoImport
	{
		/// <summary>
		/// Gets the whole discovery result plus its configuration, but returns only a plugin-level
		/// result.
		/// </summary>
		DiscoveryPluginResultBase FilterAutoImportItems(DiscoveryResultBase discoveryResult, DiscoveryConfigurationBase config);
	}
}
