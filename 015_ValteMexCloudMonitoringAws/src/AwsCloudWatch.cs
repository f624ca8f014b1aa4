/*
 * Holds the CloudWatch namespace, dimension key and metric name strings for EBS volume statistics,
 * so callers pass these constants instead of literal text.
 */
namespace ValteMex.CloudMonitoring.Aws
{
    public static class AwsCloudWatch
    {
        /// <summary>
        /// Namespace string for the volume metrics below; pair it with a Metrics name as the
        /// metricNamespace and metricName arguments of a statistics request.
        /// </summary>
        public const string AwsEbs = "AWS/EBS";

        /// <summary>
        /// Dimension keys that narrow a metric to one volume or one instance.
        /// </summary>
        public static class  Dimensions
        {
            public const string VolumeId = "VolumeId";
            public const string InstanceId = "InstanceId";
        }

        public static class Metrics
        {
            public const string VolumeTotalWriteTime = "VolumeTotalWriteTime";
            public const string VolumeTotalReadTime = "VolumeTotalReadTime";
            public const string VolumeWriteOps = "VolumeWriteOps";
            public const string VolumeReadOps = "VolumeReadOps";
            public const string VolumeQueueLength = "VolumeQueueLength";
            public const string VolumeIdleTime = "VolumeIdleTime";
            public const string VolumeThroughputPercentage = "VolumeThroughputPercentage";
            public const string VolumeWriteBytes = "VolumeWriteBytes";
            public const string VolumeReadBytes = "VolumeReadBytes";
            public const string VolumeConsumedReadWriteOps = "VolumeConsumedReadWriteOps";
        }
    }
}
