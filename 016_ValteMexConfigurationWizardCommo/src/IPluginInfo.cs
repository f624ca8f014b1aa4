/*
 * Describes a plugin: its id and text, components, whether it needs or has had configuration, a
 * settable priority, and names of services that cannot be stopped.
 */
using System.Collections.Generic;

using ValteMex.ConfigurationWizard.Common.WinAuthentication;

namespace ValteMex.ConfigurationWizard.Common
{
    public interface IPluginInfo
    {
        int ModuleId { get; }
        string Name { get; }
        string Description { get; }
        ComponentInfoList Components { get; }
        bool NeedToConfigure { get; }
        bool IsConfigured { get; set; }
        int Priority { get; set; }
        List<string> ServicesWhichCantBeStopped { get; }
    }
}
