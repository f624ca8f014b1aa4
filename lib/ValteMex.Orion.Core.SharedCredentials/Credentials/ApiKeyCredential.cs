/*
 * Declares no CredentialProperty members, so CredentialManager stores only its name and
 * description.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.SharedCredentials.Credentials
{
    [DataContract(Name = "ApiKeyCredential", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class ApiKeyCredential : Credential
    {
    }
}
