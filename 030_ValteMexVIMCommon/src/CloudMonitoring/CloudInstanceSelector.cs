using System.Collections.Generic;
using System.Linq;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.VIM.Common.CloudMonitoring
{
    /// <summary>
    /// A selector which filters cloud instances to the required list type.
    /// </summary>
    public class CloudInstanceSelector : ICloudInstanceSelector
    {
        #region ICloudInstanceSelector Members

        /// <summary>
        /// Returns non terminated cloud instances.
        /// </summary>
        /// <param name="awsCloudInstances">Collection of cloud instances.</param>
        /// <returns>Collection of non terminated cloud instances.</returns>
        public IEnumerable<AwsCloudInstance> SelectNonTerminated(IEnumerable<AwsCloudInstance> awsCloudInstances)
        {
            // The filter is deferred, so the source is enumerated each time the result is, and a
            // null source only throws at that point.
            return awsCloudInstances.Where(instance => instance.Status != CloudInstanceState.Terminated);
        }

        /// <summary>
        /// Returns terminated cloud instances.
        /// </summary>
        /// <param name="awsCloudInstances">Collection of cloud instances.</param>
        /// <returns>Collection of terminated cloud instances.</returns>
        public IEnumerable<AwsCloudInstance> SelectTerminated(IEnumerable<AwsCloudInstance> awsCloudInstances)
        {
            // Only Terminated matches here; Unknown and every other state go to
            // SelectNonTerminated, so the two selectors split any input with no overlap.
            return awsCloudInstances.Where(instance => instance.Status == CloudInstanceState.Terminated);
        }

        /// <summary>
        /// Returns running cloud instances.
        /// </summary>
        /// <param name="awsCloudInstances">Collection of cloud instances.</param>
        /// <returns>Collection of running cloud instances.</returns>
        public IEnumerable<AwsCloudInstance> SelectRunning(IEnumerable<AwsCloudInstance> awsCloudInstances)
        {
            // Pending, Stopping and the other non-running states are left out even though they are
            // not terminated.
            return awsCloudInstances.Where(instance => instance.Status == CloudInstanceState.Running);
        }

        #endregion
    }
}
