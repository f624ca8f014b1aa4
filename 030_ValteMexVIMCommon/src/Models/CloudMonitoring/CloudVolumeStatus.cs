using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models.CloudMonitoring
{
    /// <summary>
    /// Default contract name and namespace apply, unlike most sibling models.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class CloudVolumeStatus
    {
        /// <summary>
        /// Gets or sets the ID used by the Cloud platform to identify the disk instance.
        /// </summary>
        [DataMember]
        public string DiskIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the Cloud instance status sent from amazon API. 
        /// This is a string rather than an enum so that we can present in UI the state as received from the API, and not what we interpret. Option available to use Map if needed.
        /// </summary>
        [DataMember]
        public string Status { get; set; }
    }
}
