using System;
using System.Collections.Generic;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.VMWareAPI;

namespace ValteMex.VIM.Contract
{
    /// <summary>
    /// Additional context data to be stored in purge queue, for proper purge.
    /// </summary>
    [Serializable]
    public class VmwareJobResultContext
    {
        /// <summary>
        /// Informative.
        /// </summary>
        public DateTime RetrieveTime { get; set; }

        /// <summary>
        /// InfrastructureType used to poll.
        /// </summary>
        public InfrastructureType PollingInfrastructureType { get; set; }

        /// <summary>
        /// NodeId of a node being polled.
        /// </summary>
        public int NodeId { get; set; }

        public PollingTask PollingTask { get; set; }
    }

    /// <summary>
    /// A processor receives the serialized result of a poll together with its job context.
    /// </summary>
    public interface IVimVmwareResultProcessor : IVimVmwareModuleExtension{
        void ProcessPollingResult(VmwareJobResultContext vimJobResultContext, VmwarePollingExtensionResult result);
    }

    public abstract class VimVmwareResultProcessor : MarshalByRefObject, IVimVmwareResultProcessor
    {
        public abstract string ModuleName { get; }

        public virtual IEnumerable<String> SupportedModules
        {
            get { return new String[] { }; }
        }

        public abstract void ProcessPollingResult(VmwareJobResultContext vimJobResultContext, VmwarePollingExtensionResult result);

        /// <summary>
        /// Never expires, for the same reason as the polling base class.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
