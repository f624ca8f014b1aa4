using System.Collections.Generic;

namespace ValteMex.VIM.Contract
{
    /// <summary>
    /// Dynamically loads VMware modules extensions and distributes polling results to plugins.
    /// </summary>
    public interface IVmwareResultProcessorLoader
    {
        /// <summary>
        /// Distributes polling results list to the loaded plugins accrdoding to the module name.
        /// </summary>
        /// <param name="vimJobResultContext">Result context</param>
        /// <param name="results">List of plugin results.</param>
        void DistributePollingResults(VmwareJobResultContext vimJobResultContext, List<VmwarePollingExtensionResult> results);
    }
}
