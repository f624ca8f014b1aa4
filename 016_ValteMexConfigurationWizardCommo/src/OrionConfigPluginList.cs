using System.Collections.Generic;

namespace ValteMex.ConfigurationWizard.Common
{
    /// <summary>
    /// The plugins the wizard runs, in the order they configure.
    /// </summary>
    public class OrionConfigPluginList : List<IOrionConfigPlugin>
    {
    }
}
