/*
 * Stores statistics for one volume at one timestamp: latencies, operation rates, queued
 * operations, idle and throughput percentages, bandwidth, average operation sizes and a weight.
 * The volume ID and timestamp live in a CloudVolumeStatisticsKey exposed through IGetIdentifier.
 * The VolumeId and TimeStamp properties read and write through that key, so it stays the only copy
 * of both.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.VIM.Common.Models.CloudMonitoring
{
    [Serializable]
    [DataContract(Name = "CloudVolumeStatistics", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class CloudVolumeStatistics : IGetIdentifier<CloudVolumeStatisticsKey>
    {
        /// <summary>
        /// Serialized under the name "ID" with order 1. VolumeId and TimeStamp are not data members
        /// themselves, so they travel only inside this key.
        /// </summary>
        [DataMember(Name = "ID", Order = 1)] 
        private CloudVolumeStatisticsKey _id;

        public CloudVolumeStatistics(int volumeId, DateTime timeStamp)
        {
            // The key is built here, so the forwarding properties below can dereference _id on any
            // instance created through this constructor.
            this._id = new CloudVolumeStatisticsKey(volumeId, timeStamp);
        }

        public CloudVolumeStatisticsKey ID
        {
            get { return _id; }
        }

        public int VolumeId
        {
            get { return _id.VolumeId; }
            set { _id.VolumeId = value; }
        }

        public DateTime TimeStamp
        {
            get { return _id.TimeStamp; }
            set { _id.TimeStamp = value; }
        }

        /// <summary>
        /// PollTime has no DataMember attribute, so under the data contract it is dropped when the
        /// object is serialized.
        /// </summary>
        public DateTime PollTime { get; set; }

        [DataMember]
        public double? ReadLatencyInMilliseconds { get; set; }

        [DataMember]
        public double? WriteLatencyInMilliseconds { get; set; }

        [DataMember]
        public double? ReadOperationsPerSecond { get; set; }

        [DataMember]
        public double? WriteOperationsPerSecond { get; set; }

        [DataMember]
        public double? QueuedOperations { get; set; }

        [DataMember]
        public double? IdleTimePercentage { get; set; }

        [DataMember]
        public double? ThroughputPercentage { get; set; }

        [DataMember]
        public double? ReadBandwidthInKibibytesPerSecond { get; set; }

        [DataMember]
        public double? WriteBandwidthInKibibytesPerSecond { get; set; }

        [DataMember]
        public double? AverageReadOperationSizeInKibibytes { get; set; }

        [DataMember]
        public double? AverageWriteOperationSizeInKibibytes { get; set; }

        [DataMember]
        public double? ConsumedReadWriteOperationsPerSecond { get; set; }

        [DataMember]
        public long Weight { get; set; }
    }
}
