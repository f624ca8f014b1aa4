/*
 * Plain serializable holder for one Active Directory source used in discovery: host,
 * organizational unit lists, a selection count, a credential with its ID, and flags and counts.
 */
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.Discovery
{
    [Serializable]
    public class ActiveDirectoryAccess
    {
        public string HostName { get; set; }
        public List<OrganizationalUnitInfo> OrganizationalUnits { get; set; }
        public List<OrganizationalUnitInfo> OrganizationalUnitsToDisplayInGrid { get; set; }
        public int NumberOfSelectedOUs { get; set; }

        /// <summary>
        /// After a CoreDiscoveryPluginConfiguration is deserialized, this is replaced by the
        /// same-named UsernamePasswordCredential from its Credentials list, if one exists.
        /// </summary>
        public UsernamePasswordCredential Credential { get; set; }
        public int CredentialID { get; set; }
        public int ProfileIndex { get; set; }
        public bool ServersOnly { get; set; }
        public int DeviceCount { get; set; }
    }

  
}
