using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Contract.Model
{
    /// <summary>
    /// The DataContract name and namespace define the serialized form, so renaming them breaks
    /// compatibility with data already stored or sent.
    /// </summary>
    [Serializable]
    [DataContract(Name = "VMwareVCenterInfo", Namespace = "http://schemas.vendor.example/2008/Virtualization")]
    public class VMwareVCenterInfo
    {
        /// <summary>
        /// Gets or sets the uuid.
        /// Typicaly it is VirtualCenter.InstanceUuid e.g '502212A6-FFAD-DC77-AA50-64AB86B73EC0'.
        /// </summary>
        /// <value>
        /// The uuid.
        /// </value>
        [DataMember(Name = "Uuid", Order = 1)]
        public Guid Uuid { get; set; }

        /// <summary>
        /// Gets or sets the name of the instance.
        /// </summary>
        /// <value>
        /// The name of the instance.
        /// </value>
        [DataMember(Name = "InstanceName", Order = 2)]
        public string InstanceName { get; set; }

        /// <summary>
        /// Gets or sets the VI API URL.
        /// This URL is used by VI SDK for communication with VCenter.
        /// </summary>
        /// <value>
        /// The VI API URL.
        /// </value>
        [DataMember(Name = "ApiUrl", Order = 3)]
        public string ApiUrl { get; set; }

        /// <summary>
        /// Gets or sets the web services URL.
        /// This URL is used by a client to access VCenter's services like web UI.
        /// </summary>
        /// <value>
        /// The web services URL.
        /// </value>
        [DataMember(Name = "WebServicesUrl", Order = 4)]
        public string WebServicesUrl { get; set; }

        public override string ToString()
        {
            // Uuid is always formatted, since a Guid cannot be null; null strings appear as empty
            // text.
            return string.Format("[VMwareVCenterInfo] Uuid: {0}, InstanceName: {1}, ApiUrl: {2}, WebServicesUrl: {3}", new[]
            {
                Uuid.ToString(),
                InstanceName,
                ApiUrl,
                WebServicesUrl
            });
        }
    }
}
