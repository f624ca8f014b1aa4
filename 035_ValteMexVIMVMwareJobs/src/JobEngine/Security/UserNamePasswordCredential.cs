/*
 * A job-engine credential that holds a user name and password as a data contract. ToXmlString
 * serializes it through the shared serialization helper, and CredentialType returns the fixed URI
 * constant for this credential kind.
 */
using System.Runtime.Serialization;
using ValteMex.JobEngine.Serialization;

namespace ValteMex.JobEngine.Security
{
    [DataContract(Name = "UserNamePasswordCredential", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class UserNamePasswordCredential : CredentialBase
    {
        private const string CredentialsUri = "http://www.valtemex.com/orion/2008/03/jobCredentials#usernamepassword";

        [DataMember(Name = "UserName")]
        public string UserName { get; set; }

        [DataMember(Name = "Password")]
        public string Password { get; set; }

        public override string ToXmlString()
        {
            return SerializationHelper<UserNamePasswordCredential>.ToXmlString(this);
        }

        public override string CredentialType { get { return CredentialsUri; } }
    }
}
