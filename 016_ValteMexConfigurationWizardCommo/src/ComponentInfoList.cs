using System.Collections.Generic;

namespace ValteMex.ConfigurationWizard.Common
{
    /// <summary>
    /// The configurable parts of one plugin.
    /// </summary>
    public class ComponentInfoList : List<IComponentInfo>
    {
    }
}
