/*
 * Bundles a list of credentials with a password into one credential object that the job engine can
 * carry and serialize. The KnownType attributes let username and SNMP v2 and v3 credential objects
 * appear in its data contract graph. ToXmlString serializes the whole object through
 * SerializationHelper.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.JobEngine.Security;
using ValteMex.JobEngine.Serialization;
using ValteMex.NTM.Data.Credentials;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.NTM.JobSchedulingService.Contract
{
    [DataContract(
        Namespace = "http://www.contracts.example/NTM/DataContract/2012/03",
        Name = "NTMJobCredential")]
    [KnownType(typeof (UsernameCredentials))]
    [KnownType(typeof(SnmpCredentialsV2))]
    [KnownType(typeof(SnmpCredentialsV3))]
    public class NTMJobCredential : CredentialBase
    {
        [DataMember(Name = "Credentials")]
        public List<Credential> Credentials { get; set; }

        [DataMember(Name = "Password")]
        public String Password { get; set; }

        /// <summary>
        /// CredentialType reports this static value, so every instance identifies as the same
        /// credential type.
        /// </summary>
        public static String Type { get { return "NTMCredential"; } }

        /// <summary>
        /// Starts with an empty list and an empty password so that neither is null until a caller
        /// assigns one.
        /// </summary>
        public NTMJobCredential()
        {
            Credentials = new List<Credential>();
            Password = String.Empty;
        }

        #region Implementation of ICredential

        public override String ToXmlString()
        {
            return SerializationHelper<NTMJobCredential>.ToXmlString(this);
        }

        public override String CredentialType { get { return Type; } }

        #endregion
    }
}
