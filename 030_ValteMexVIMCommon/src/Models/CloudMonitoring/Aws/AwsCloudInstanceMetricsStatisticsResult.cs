/*
 * Holds one timestamped set of instance metrics, each metric a DataPoint carrying minimum,
 * average, maximum, sum, sample count and its own timestamp. IsComplete reports whether all seven
 * metrics were filled in. The result's ToString builds log text that embeds each DataPoint's own
 * short summary.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models.CloudMonitoring.Aws
{
    [System.Serializable]
    [DataContract(Name = "AwsCloudInstanceMetricsStatisticsResult", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class AwsCloudInstanceMetricsStatisticsResult : ICloudStatisticsResult
    {
        [DataMember]
        public DateTime TimeStamp { get; set; }

        [DataMember]
        public DataPoint CpuUtilization { get; set; }

        [DataMember]
        public DataPoint NetworkIn { get; set; }

        [DataMember]
        public DataPoint NetworkOut { get; set; }

        [DataMember]
        public DataPoint DiskReadOps { get; set; }

        [DataMember]
        public DataPoint DiskWriteOps { get; set; }

        [DataMember]
        public DataPoint DiskReadBytes { get; set; }

        [DataMember]
        public DataPoint DiskWriteBytes { get; set; }

        /// <summary>
        /// True only when every one of the seven DataPoint properties is non-null, so a single
        /// missing metric makes the whole sample incomplete.
        /// </summary>
        public bool IsComplete
        {
            get { return this.CpuUtilization != null && this.NetworkIn != null && this.NetworkOut != null && this.DiskReadOps != null && this.DiskWriteOps != null && this.DiskReadBytes != null && this.DiskWriteBytes != null; }
        }

        public override string ToString()
        {
            // The "u" format writes the timestamp in universal sortable form without converting
            // its time zone. A null DataPoint prints as empty text, because string.Format renders
            // null arguments that way.
            return typeof(AwsCloudInstanceMetricsStatisticsResult).Name +
                string.Format(". TimeStamp: {0:u} IsComplete: {1} CpuUtilization: {2} NetworkIn: {3} NetworkOut: {4} DiskReadOps: {5} DiskWriteOps: {6} DiskReadBytes: {7} DiskWriteBytes: {8}", this.TimeStamp, this.IsComplete, this.CpuUtilization, this.NetworkIn, this.NetworkOut, this.DiskReadOps, this.DiskWriteOps, this.DiskReadBytes, this.DiskWriteBytes);
        }

    }

    [System.Serializable]
    [DataContract]
    public class DataPoint
    {
        [DataMember]
        public double Minimum { get; set; }

        [DataMember]
        public double Average { get; set; }

        [DataMember]
        public double Maximum { get; set; }

        [DataMember]
        public DateTime Timestamp { get; set; }

        [DataMember]
        public double SampleCount { get; set; }

        [DataMember]
        public double Sum { get; set; }

        public override string ToString()
        {
            // Doubled braces emit literal braces, giving text such as "{DataPoint:<timestamp>
            // Avg=12.5 SampleCount=5}". Minimum, Maximum and Sum are left out of this text.
            return string.Format("{{DataPoint:{0:u} Avg={1} SampleCount={2}}}", this.Timestamp, this.Average, this.SampleCount);
        }
    }
}
