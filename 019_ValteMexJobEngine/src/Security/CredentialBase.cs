/*
 * Abstract data contract base for job credentials; each subclass supplies its credential type and
 * its XML form.
 */
using System.Runtime.Serialization;

namespace ValteMex.JobEngine.Security
{
    [DataContract(Name = "CredentialBase", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public abstract class CredentialBase : ICredential
    {
        public abstract string CredentialType { get; }

        public abstract string ToXmlString();
    }
}
