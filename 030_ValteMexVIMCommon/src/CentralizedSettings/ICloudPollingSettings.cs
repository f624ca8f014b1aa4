using System;

namespace ValteMex.VIM.Common.CentralizedSettings
{
    /// <summary>
    /// Read-only view of cloud polling settings. No member has a setter, so callers cannot change
    /// these values through this interface.
    /// </summary>
    public interface ICloudPollingSettings
    {
        /// <summary>
        /// The maximum number of instances which should be polled at once
        /// </summary>
        int InstanceLimitForStatisticsPollingPerJob { get; }

        /// <summary>
        /// AWS SDK max error retry setting
        /// http://docs.aws.amazon.com/sdkfornet1/latest/apidocs/html/P_Amazon_Runtime_ClientConfig_MaxErrorRetry.htm
        /// </summary>
        int AwsMaxErrorRetry { get; }

        /// <summary>
        /// CloudWatch metric current data age tolerance
        /// </summary>
        TimeSpan CloudWatchCurrentMetricAgeTolerance { get; }

        /// <summary>
        /// Indicates whether the polling engine should delete any instance nodes which 
        /// disappeared from the customer's AWS account
        /// </summary>
        bool AutomaticallyRemoveDisappearedInstances { get; }
    }
}
