/*
 * Pairs an instance ID with the name of its auto scaling group, as a serializable data contract.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models.CloudMonitoring
{
    [Serializable]
    [DataContract]
    public class AutoScalingInstanceResult
    {
        [DataMember]
        public string AutoScalingGroupName { get; set; }
        [DataMember]
        public string InstanceId { get; set; }
    }
}
