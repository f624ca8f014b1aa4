using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.VIM.Common.CloudMonitoring
{
    /// <summary>
    /// Translator EC2 cloud state to the common VM status.
    /// </summary>
    public class InstanceStatusTranslator : IInstanceStatusTranslator
    {
        #region IInstanceStatusTranslator Members

        /// <summary>
        /// Translates the cloud instance state to VimManagedStatus.
        /// </summary>
        /// <param name="cloudInstanceState">Cloud instance state.</param>
        /// <returns>VIM managed status of virtual machine.</returns>
        public VimManagedStatus TranslateInstanceState(CloudInstanceState cloudInstanceState)
        {
            // Only Running counts as Up; every transitional or stopped state is reported as
            // Shutdown.
            switch (cloudInstanceState)
            {
                case CloudInstanceState.Running:
                    return VimManagedStatus.Up;

                case CloudInstanceState.Pending:
                case CloudInstanceState.ShuttingDown:
                case CloudInstanceState.Terminated:
                case CloudInstanceState.Stopping:
                case CloudInstanceState.Stopped:
                    return VimManagedStatus.Shutdown;

                default:
                    // Covers Unknown and any state added later, so new enum members show as
                    // Unknown until mapped here.
                    return VimManagedStatus.Unknown;
            }
        }

        #endregion
    }
}
