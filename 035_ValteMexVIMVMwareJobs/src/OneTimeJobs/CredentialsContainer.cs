/*
 * Wraps one credential so it can travel with a job description and be restored in the job process.
 * It serializes as a data contract under the name CredentialContainer. The KnownType attribute
 * lets the Credentials member carry AwsCredentials instances. ToXmlString and FromXml form a round
 * trip through SerializationHelper, and OneTimeJobExecutor calls FromXml on the job description's
 * credential data.
 */
using ValteMex.CloudMonitoring.Contract.Credentials;
using ValteMex.JobEngine.Security;
using ValteMex.JobEngine.Serialization;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.VIM.VMware.Jobs.OneTimeJobs
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml;

    [KnownType(typeof(ValteMex.CloudMonitoring.Contract.Credentials.AwsCredentials))]
    [DataContract(Name = "CredentialContainer", Namespace = "http://schemas.valtemex.com/2008/03/jobengine")]
    public class CredentialsContainer : CredentialBase
    {
        public const String CredentialContainerUri = "http://www.valtemex.com/orion/2008/03/jobCredentials#container";

        [DataMember(Name = "Credentials")]
        public Credential Credentials { get; set; }
        

        public override string CredentialType
        {
            get { return CredentialContainerUri; }
        }

        public override string ToXmlString()
        {
            return SerializationHelper<CredentialsContainer>.ToXmlString(this);
        }

        public static CredentialsContainer FromXml(XmlElement xml)
        {
            return SerializationHelper<CredentialsContainer>.FromXml(xml);
        }
    }
}
