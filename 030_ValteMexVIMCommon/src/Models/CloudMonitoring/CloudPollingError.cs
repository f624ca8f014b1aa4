/*
 * Serializable record of one failure met while polling, as an unsigned numeric code and a message,
 * collected in AwsCloudVolumeMetricStatisticsResult.VolumePollingErrors.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models.CloudMonitoring
{

    [Serializable]
    [DataContract(Name = "CloudPollingError", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class CloudPollingError
    {
        [DataMember]
        public uint Code { get; set; }

        [DataMember]
        public string Message { get; set; }
    }
}
