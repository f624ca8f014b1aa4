/*
 * Collects the result-processor plug-ins that PluginHelper loads from *JobExtension.dll files and
 * returns them as a list, with at most one per module name.
 */
using System.Collections.Generic;

namespace ValteMex.VIM.Contract
{
    public static class ExtensionHelper
    {
        public static List<IVimVmwareModuleExtension> GetExtensionModules()
        {
            var result = new List<IVimVmwareModuleExtension>();
            var processors = PluginHelper.LoadPlugins<IVimVmwareResultProcessor>("*JobExtension.dll");
            foreach (var processor in processors)
            {
                result.Add(processor.Value);
            }

            return result;
        }
    }
}
