using System;
using System.Runtime.Serialization;

namespace ValteMex.CloudMonitoring.Shared.AwsRegions
{
    [DataContract]
    [Serializable]
    public class AwsRegion
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
