/*
 * Access key pair kept as a shared credential; both properties carry CredentialProperty as well as
 * DataMember, so both the credential code and the data contract serializer handle them.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.CloudMonitoring.Contract.Credentials
{
    [DataContract(Name = "AwsCredentials", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class AwsCredentials : Credential
    {
        [CredentialProperty]
        [DataMember]
        public string AccessKeyId { get; set; }

        [CredentialProperty]
        [DataMember]
        public string SecretAccessKey { get; set; }
    }
}
