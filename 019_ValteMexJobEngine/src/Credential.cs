using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Xml;
using ValteMex.JobEngine.Security;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Credential data a job carries. Data sent to the engine must be encrypted with the
    /// scheduler's public key; the engine decrypts it before the job runs.
    /// </summary>
    [DataContract(Name = "Credential", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class Credential
    {
        public static readonly Credential Empty = new Credential();

        public Credential()
        {
        }

        public Credential(XmlElement data, string credentialType)
        {
            Data = data;
            CredentialType = credentialType;
        }

        /// <summary>
        /// Encrypts the data with the given public key under the key name the engine expects.
        /// </summary>
        public Credential(XmlElement data, string credentialType, RSA publicKey)
            : this(XmlEncryptionHelper.RSAEncrypt(data, "rsaKey", publicKey), credentialType)
        {
        }

        [DataMember]
        public XmlElement Data { get; private set; }

        [DataMember]
        public string CredentialType { get; private set; }

        /// <summary>
        /// Credentials compare by content, so an empty credential that crossed the wire still
        /// equals <see cref="Empty"/>.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Credential;
            if (other == null)
                return false;
            return CredentialType == other.CredentialType
                && (Data == null ? other.Data == null : other.Data != null && Data.OuterXml == other.Data.OuterXml);
        }

        public override int GetHashCode()
        {
            return (CredentialType ?? string.Empty).GetHashCode() ^ (Data == null ? 0 : Data.OuterXml.GetHashCode());
        }

        public static bool operator ==(Credential left, Credential right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            return left.Equals(right);
        }

        public static bool operator !=(Credential left, Credential right)
        {
            return !(left == right);
        }
    }
}
