/*
 * Builds a silent configurator from an XML configuration document.
 */
using System.Xml.Linq;

namespace ValteMex.ConfigurationWizard.Common.Interfaces
{
    public interface ISilentConfigureFactory
    {
        ISilentConfigure Create(XDocument cfgDoc);
    }
}
