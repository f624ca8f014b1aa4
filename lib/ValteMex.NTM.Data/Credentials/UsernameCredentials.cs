using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.NTM.Data.Credentials
{
    /// <summary>
    /// User name and password that the topology mapper's jobs log in with (WMI and other
    /// non-SNMP sources), carried in the job credential next to the SNMP credentials.
    /// </summary>
    [DataContract(Name = "UsernameCredentials", Namespace = "http://www.contracts.example/NTM/DataContract/2012/03")]
    [Serializable]
    public class UsernameCredentials : UsernamePasswordCredential
    {
    }
}
