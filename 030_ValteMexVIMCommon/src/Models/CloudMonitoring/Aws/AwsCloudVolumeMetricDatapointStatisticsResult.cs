/*
 * Carries per-volume metric statistics: one datapoint per sampling interval with nullable sums,
 * averages and sample counts, and a per-volume wrapper holding those datapoints plus any polling
 * errors. The nullable fields keep a metric that returned no data distinct from a real zero.
 * IsComplete checks only some of the fields, and HasPollingError lets callers test the wrapper
 * without their own null checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models.CloudMonitoring.Aws
{
    [System.Serializable]
    [DataContract]
    public class AwsCloudVolumeMetricDatapointStatisticsResult : ICloudStatisticsResult
    {
        [DataMember]
        public DateTime TimeStamp { get; set; }

        [DataMember]
        public TimeSpan Period { get; set; }

        [DataMember]
        public Nullable<double> VolumeTotalWriteTimeSum { get; set; }

        [DataMember]
        public Nullable<double> VolumeTotalReadTimeSum { get; set; }

        [DataMember]
        public Nullable<double> VolumeWriteOpsSum { get; set; }

        [DataMember]
        public Nullable<double> VolumeReadOpsSum { get; set; }

        [DataMember]
        public Nullable<double> VolumeQueueLengthAverage { get; set; }

        [DataMember]
        public Nullable<double> VolumeQueueLengthSampleCount { get; set; }

        [DataMember]
        public Nullable<double> VolumeIdleTimeSum { get; set; }

        [DataMember]
        public Nullable<double> VolumeThroughputPercentageSum { get; set; }

        [DataMember]
        public Nullable<double> VolumeThroughputPercentageSampleCount { get; set; }

        [DataMember]
        public Nullable<double> VolumeWriteBytesSum { get; set; }

        [DataMember]
        public Nullable<double> VolumeWriteBytesSampleCount { get; set; }

        [DataMember]
        public Nullable<double> VolumeReadBytesSum { get; set; }

        [DataMember]
        public Nullable<double> VolumeReadBytesSampleCount { get; set; }

        [DataMember]
        public Nullable<double> VolumeConsumedReadWriteOpsSum { get; set; }

        /// <summary>
        /// Requires only write ops, read ops, queue length average, queue length sample count and
        /// idle time. The byte, throughput, total-time and consumed-ops fields may still be null on
        /// a datapoint that counts as complete.
        /// </summary>
        public bool IsComplete 
        { 
            get 
            {
                return this.VolumeWriteOpsSum.HasValue && this.VolumeReadOpsSum.HasValue &&
                       this.VolumeQueueLengthAverage.HasValue && this.VolumeQueueLengthSampleCount.HasValue && this.VolumeIdleTimeSum.HasValue;
            } 
        }


        public override string ToString()
        {
            // Unlike the instance result, this uses "U", the universal full date/time format,
            // which converts the timestamp to UTC before printing. Null values print as empty
            // text.
            return typeof(AwsCloudVolumeMetricDatapointStatisticsResult).Name +
                string.Format(". TimeStamp: {0:U} Period: {1} IsComplete: {2}", this.TimeStamp, this.Period, this.IsComplete) +
                string.Format(" VolumeIdleTimeSum:{0} VolumeQueueLengthAverage:{1} VolumeQueueLengthSampleCount:{2} VolumeReadBytesSampleCount:{3} VolumeWriteBytesSampleCount:{4} VolumeReadBytesSum:{5} VolumeWriteBytesSum:{6} VolumeReadOpsSum:{7} VolumeWriteOpsSum:{8} VolumeThroughputPercentageSum:{9} VolumeTotalReadTimeSum:{10} VolumeTotalWriteTimeSum:{11} VolumeConsumedReadWriteOpsSum:{12} VolumeThroughputPercentageSampleCount:{13}", this.VolumeIdleTimeSum, this.VolumeQueueLengthAverage, this.VolumeQueueLengthSampleCount, 
                        this.VolumeReadBytesSampleCount, this.VolumeWriteBytesSampleCount, this.VolumeReadBytesSum, this.VolumeWriteBytesSum, 
                        this.VolumeReadOpsSum, this.VolumeWriteOpsSum, this.VolumeThroughputPercentageSum, this.VolumeTotalReadTimeSum,
                        this.VolumeTotalWriteTimeSum, this.VolumeConsumedReadWriteOpsSum, this.VolumeThroughputPercentageSampleCount);
        }

    }

    /// <summary>
    /// Groups all datapoints gathered for one volume with the errors raised while polling it.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class AwsCloudVolumeMetricStatisticsResult
    {
        [DataMember]
        public string VolumeId { get; set; }

        [DataMember]
        public List<AwsCloudVolumeMetricDatapointStatisticsResult> Datapoints { get; set; }

        [DataMember]
        public List<CloudPollingError> VolumePollingErrors { get; set; }

        /// <summary>
        /// True only when the error list exists and holds at least one entry; a null list and an
        /// empty list both mean no error.
        /// </summary>
        public bool HasPollingError()
        {
            return this.VolumePollingErrors != null && this.VolumePollingErrors.Any();
        }
    }
}
