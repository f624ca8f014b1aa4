/*
 * Holds the CloudWatch namespace, dimension keys and metric name strings for EC2 instance
 * statistics, in the same layout that AwsCloudWatch uses for volumes.
 */
namespace ValteMex.CloudMonitoring.Aws
{
    public static class DimensionsAndMetricsEc2
    {
        /// <summary>
        /// Namespace under which every name in Metrics is requested.
        /// </summary>
        public const string AwsEc2 = "AWS/EC2";

        /// <summary>
        /// Keys that choose which instances a metric covers, from a single instance up to an image,
        /// an instance type or an auto scaling group.
        /// </summary>
        public static class Dimensions
        {
            public const string AutoScalingGroupName = "AutoScalingGroupName";
            public const string ImageId = "ImageId";
            public const string InstanceId = "InstanceId";
            public const string InstanceType = "InstanceType";
        }

        public static class Metrics
        {
            public const string CpuUtilization = "CPUUtilization";
            public const string DiskReadOps = "DiskReadOps";
            public const string DiskWriteOps = "DiskWriteOps";
            public const string DiskReadBytes = "DiskReadBytes";
            public const string DiskWriteBytes = "DiskWriteBytes";
            public const string NetworkIn = "NetworkIn";
            public const string NetworkOut = "NetworkOut";
            public const string StatusCheckFailed = "StatusCheckFailed";
            public const string StatusCheckFailedInstance = "StatusCheckFailed_Instance";
            public const string StatusCheckFailedSystem = "StatusCheckFailed_System";
        }
    }
}
