/*
 * Holds a user name and password as two CredentialProperty values, which CredentialManager writes
 * as text rows and reads back into Username and Password.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.SharedCredentials.Credentials
{
    [DataContract(Name = "UsernamePasswordCredential", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class UsernamePasswordCredential : Credential
    {
        /// <summary>
        /// The parameterless constructor is required by CredentialManager's new() constraint when
        /// reading.
        /// </summary>
        public UsernamePasswordCredential()
        {
        }

        public UsernamePasswordCredential(string username, string password)
        {
            Username = username;
            Password = password;
        }

        [CredentialProperty]
        [DataMember]
        public string Username { get; set; }

        [CredentialProperty]
        [DataMember]
        public string Password { get; set; }
    }
}
