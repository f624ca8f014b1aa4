namespace ValteMex.ConfigurationWizard.Common.Interfaces
{
	/// <summary>
	/// Class representing the parameters for the silent CLI configuration actions.
	/// </summary>
	public class SilentConfigureParameters
	{
		/// <summary>
		/// The configuration host.
		/// </summary>
		public IOrionConfigHost ConfigHost { get; private set; }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="configHost">
		/// The configuration host.
		/// </param>
		public SilentConfigureParameters(IOrionConfigHost configHost)
		{
			// Held for the silent command-line configuration actions.
			ConfigHost = configHost;
		}
	}
}
