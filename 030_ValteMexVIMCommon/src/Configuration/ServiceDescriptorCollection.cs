/*
 * Collection of service descriptors keyed by interface name; the configuration system builds each
 * entry it reads through CreateNewElement.
 */
using System.Configuration;

namespace ValteMex.VIM.Common.Configuration
{
    public class ServiceDescriptorCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new ServiceDescriptor();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ServiceDescriptor)element).InterfaceName;
        }
    }
}
