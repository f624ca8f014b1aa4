// Stands in for the IIS 6 configurator of the wizard's IIS7 assembly: the machine has no IIS 6 either.
namespace ValteMex.ConfigurationWizard.IIS7
{
    public class IIS6Configurator : IIS7Configurator
    {
    }
}
