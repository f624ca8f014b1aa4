/*
 * Holds the AWS cloud polling settings under the "VIM.Common.Cloud" group as one shared instance.
 * Each property takes its default, description and server-override flag from its Setting
 * attribute.
 */
using System;
using ValteMex.Settings;

namespace ValteMex.VIM.Common.CentralizedSettings
{
    [SettingGroup("VIM.Common.Cloud")]
    public class CloudPollingSettings : SettingsBase, ICloudPollingSettings
    {
        /// <summary>
        /// Lazy builds the single instance on the first read of Instance, and the private
        /// constructor keeps other code from making more.
        /// </summary>
        private static readonly Lazy<CloudPollingSettings> LazyInstance = new Lazy<CloudPollingSettings>(() => new CloudPollingSettings());

        public static CloudPollingSettings Instance { get { return LazyInstance.Value; } }

        private CloudPollingSettings()
        {
        }

        [Setting(Default = 50,
            AllowServerOverride = true, Description = "Maximum number of instances per job for statistics polling in Cloud AWS.")]
        public int InstanceLimitForStatisticsPollingPerJob { get; set; }

        [Setting(Default = 4,
            AllowServerOverride = false, Description = "Number of retries before service fail due to server-side throttling or dropped connections in Cloud AWS.")]
        public int AwsMaxErrorRetry { get; set; }

        /// <summary>
        /// The default is TimeSpan text for fifteen minutes.
        /// </summary>
        [Setting(Default = "00:15:00",
            AllowServerOverride = false, Description = "Maximal age of CloudWatch metric sample that can be considered current.")]
        public TimeSpan CloudWatchCurrentMetricAgeTolerance { get; set; }

        [Setting(Default = true,
            AllowServerOverride = false, Description = "In case a Cloud AWS instance is no longer returned from AWS calls mark it as terminated.")]
        public bool AutomaticallyRemoveDisappearedInstances { get; set; }

    }
}
