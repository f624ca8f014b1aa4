/*
 * Defines a VMware username and password credential as a data contract, so its four members
 * serialize to XML under the declared member names and namespace. The credential type it reports
 * is a fixed URI constant, which separates it from the set type.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.JobEngine.Security;
using ValteMex.JobEngine.Serialization;

namespace ValteMex.VIM.VMware.Jobs
{
    [DataContract(Name = "VMwareCredential", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class VMwareCredential : CredentialBase
    {
        private const string CredentialsUri = "http://www.valtemex.com/orion/2010/02/credentials#vmware";

        [DataMember(Name = "Username")]
        public string Username { get; set; }

        [DataMember(Name = "Password")]
        public string Password { get; set; }

        [DataMember(Name = "Description")]
        public string Description { get; set; }

        [DataMember(Name = "CredentialID")]
        public Int64 CredentialID { get; set; }

        /// <summary>
        /// A serialization failure returns null instead of throwing, so callers must check for null
        /// before storing the XML.
        /// </summary>
        public override string ToXmlString()
        {
            try
            {
                return SerializationHelper<VMwareCredential>.ToXmlString(this);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override string CredentialType { get { return CredentialsUri; } }
    }
}
