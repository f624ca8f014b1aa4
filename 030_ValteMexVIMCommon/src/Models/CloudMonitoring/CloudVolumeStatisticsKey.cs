/*
 * Identifies one volume statistics sample by its volume ID and timestamp. CloudVolumeStatistics
 * keeps one as its identifier and forwards its own VolumeId and TimeStamp properties to it.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.VIM.Common.Models.CloudMonitoring
{
    [Serializable]
    [DataContract(Name = "CloudVolumeStatisticsKey", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class CloudVolumeStatisticsKey
    {
        [DataMember]
        public int VolumeId { get; set; }
        [DataMember]
        public DateTime TimeStamp { get; set; }

        public CloudVolumeStatisticsKey(int volumeId, DateTime timeStamp)
        {
            this.VolumeId = volumeId;
            this.TimeStamp = timeStamp;
        }
    }
}
