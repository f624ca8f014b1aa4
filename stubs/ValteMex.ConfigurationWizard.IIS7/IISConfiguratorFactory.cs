// Stands in for the IIS configurator factory of the wizard's IIS7 assembly: the machine has no IIS.
using ValteMex.ConfigurationWizard.Common.Interfaces;

namespace ValteMex.ConfigurationWizard.IIS7
{
    public static class IISConfiguratorFactory
    {
        public static IIISConfigurator GetInstance()
        {
            return new IIS7Configurator();
        }
    }
}
