using System.Collections.Generic;

namespace ValteMex.VIM.Contract
{
    public interface IVimVmwarePollingExtension : IVimVmwareModuleExtension
    {
        /// <summary>
        /// Returns additional CIM XML properties that should be polled. If null or empty Poll method is not then called.
        /// </summary>
        /// <param name="context">Vmware job context</param>
        /// <returns>List of additional properties</returns>
        List<VMwareClassDescription> GetAdditionalProperties(VmwarePollingJobContext context);

        /// <summary>
        /// Polls data.
        /// </summary>
        /// <param name="context">Polling context.</param>
        /// <returns>Result. Null is possible as well.</returns>
        VmwarePollingExtensionResult Poll(VmwarePollingJobContext context);
    }
}
