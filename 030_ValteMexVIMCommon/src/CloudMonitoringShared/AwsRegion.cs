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

        /// <summary>
        /// When set, requests go to this address instead of the region's endpoint.
        /// </summary>
        [DataMember]
        public string AlternativeServiceUrl { get; set; }
    }
}
