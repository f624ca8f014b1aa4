namespace ValteMex.VIM.Contract
{
    /// <summary>
    /// Receives the polling result whose module name matches this extension's key in the loader.
    /// </summary>
    public interface IVimVmwareResultProcessor : IVimVmwareModuleExtension
    {
        /// <summary>
        /// Processes polling result.
        /// </summary>
        /// <param name="vimJobResultContext">Polling job result.</param>
        /// <param name="result">Plugin result.</param>
        void ProcessPollingResult(VmwareJobResultContext vimJobResultContext, VmwarePollingExtensionResult result);
    }
}
