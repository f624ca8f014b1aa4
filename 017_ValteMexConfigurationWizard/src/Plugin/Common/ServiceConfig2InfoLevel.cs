/*
 * Information levels passed to the service configuration query and change calls.
 */
namespace ValteMex.ConfigurationWizard.Plugin.Common
{
	internal enum ServiceConfig2InfoLevel
	{
		ServiceConfigDescription = 1,
		ServiceConfigFailureActions = 2
	}
}
