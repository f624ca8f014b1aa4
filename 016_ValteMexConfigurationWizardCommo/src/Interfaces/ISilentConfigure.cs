/*
 * Performs a silent configuration from the given parameter set.
 */
namespace ValteMex.ConfigurationWizard.Common.Interfaces
{
    public interface ISilentConfigure
    {
        void Configure(SilentConfigureParameters cfg);
    }
}
