using System;
using System.Runtime.Serialization;

using ValteMex.Orion.Core.Common;

namespace ValteMex.ConfigurationWizard.Common.Agent
{
    /// <summary>
    /// The agent download request.
    /// </summary>
    [DataContract]
    public class AgentDownloadRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AgentDownloadRequest"/> class. 
        /// </summary>
        /// <param name="hostname">
        /// The hostname.
        /// </param>
        /// <param name="ipAddress">
        /// The IP address.
        /// </param>
        /// <param name="isActiveAgent">
        /// The is Active Agent.
        /// </param>
        /// <exception cref="System.ArgumentNullException">Exception thrown when hostname is null.
        /// <para>Exception thrown when IP Address is null.</para>
        /// </exception>
        public AgentDownloadRequest(string hostname, string ipAddress, bool isActiveAgent)
        {
            // Empty strings are rejected as well as null, though both raise ArgumentNullException.
            if (string.IsNullOrEmpty(hostname))
            {
                throw new ArgumentNullException("hostname");
            }

            if (string.IsNullOrEmpty(ipAddress))
            {
                throw new ArgumentNullException("ipAddress");
            }

            this.Hostname = hostname;
            this.IpAddress = ipAddress;
            this.IsActiveAgent = isActiveAgent;
        }

        /// <summary>
        /// Gets or sets Hostname.
        /// </summary>
        [DataMember]
        public string Hostname { get; set; }

        /// <summary>
        /// Gets or sets IP Address.
        /// </summary>
        [DataMember]
        public string IpAddress { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Active Agent.
        /// </summary>
        [DataMember]
        public bool IsActiveAgent { get; set; }

        /// <summary>
        /// The serialize as json.
        /// </summary>
        /// <returns>
        /// The system.string.
        /// </returns>
        public string ToJson()
        {
            // All three data members go into the JSON that is embedded in the download link's
            // query string.
            return OrionSerializationHelper.ToJSON(this);
        }

        /// <summary>
        /// The build download url.
        /// </summary>
        /// <param name="websiteAddress">
        /// The website address.
        /// </param>
        /// <param name="isHttpsUsed">
        /// The is https used.
        /// </param>
        /// <returns>
        /// The system.string.
        /// </returns>
        public string GetDownloadUrl(string websiteAddress, bool isHttpsUsed)
        {
            // EscapeUriString leaves characters such as & and + that are legal elsewhere in a URI
            // unescaped, so the JSON goes into the query almost as written. The website address is
            // inserted as is, so any port or path it carries appears in the link.
            return string.Format(
                "{0}://{1}/api/AgentManagementDownloadAgent/DownloadWindowsOfflineInstaller?requestJson={2}", 
                                 isHttpsUsed ? "https" : "http", 
                                 websiteAddress,
                                 Uri.EscapeUriString(ToJson()));
        }

        /// <summary>
        /// The build download url.
        /// </summary>
        /// <param name="websiteAddress">
        /// The website address.
        /// </param>
        /// <returns>
        /// The system.string.
        /// </returns>
        public string GetDownloadUrl(string websiteAddress)
        {
            // Falls back to plain http when the caller does not say which scheme to use.
            return GetDownloadUrl(websiteAddress, false);
        }
    }
}
