/*
 * Records what the probe job learned about a connected node that is not an ESX server: its
 * address, the service URI used, product details, infrastructure type, login outcome and
 * credential ids.
 */
using System.Collections.Generic;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.VMware.Jobs
{
    public class VMwareNodeInfo
    {
        private List<long> usedCredentialsIds = new List<long>();

        public int NodeID;
        public string IP;

        public long VMServiceURIID;
        public string ServiceURI;

        public string ProductName;
        public string ProductVersion;

        public InfrastructureType InfrastructureType;
        public bool SuccessfullyLogged;
        /// <summary>
        /// Set by the probe job only when login succeeded with a nonzero credential id; otherwise
        /// it is null.
        /// </summary>
        public long? CredentialPassedId;

        public List<long> UsedCredentialsIds
        {
            get { return usedCredentialsIds; }
            set { usedCredentialsIds = value; }
        }

        public List<VMwareCredential> InvalidCredentials { get; set; }
    }
}
