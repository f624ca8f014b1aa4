/*
 * Serializable credential that is either None or Windows with a user name. Empty is the shared
 * None instance.
 */
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// The older credential form of a job; newer jobs carry a <see cref="Credential"/>.
    /// </summary>
    [DataContract(Name = "JobCredential", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class JobCredential
    {
        public static readonly JobCredential Empty = new JobCredential();

        /// <summary>
        /// The constructor is private, so outside code gets a None credential only through Empty.
        /// </summary>
        private JobCredential()
        {
            CredentialType = JobCredentialType.None;
        }

        public JobCredential(UserNameCredential userName)
        {
            UserName = userName;
            CredentialType = JobCredentialType.Windows;
        }

        [DataMember]
        public JobCredentialType CredentialType { get; private set; }

        [DataMember]
        public UserNameCredential UserName { get; private set; }

        /// <summary>
        /// Two None credentials are equal whatever their UserName holds. Two Windows credentials
        /// are equal only when both point to the same UserNameCredential object, so identical user
        /// names held in separate objects compare unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as JobCredential;
            return other != null && CredentialType == other.CredentialType
                && (CredentialType == JobCredentialType.None || ReferenceEquals(UserName, other.UserName));
        }

        public override int GetHashCode()
        {
            // Hashes only the type. This agrees with Equals, because equal credentials always
            // share a type, but it puts every Windows credential in the same hash bucket.
            return CredentialType.GetHashCode();
        }

        public static bool operator ==(JobCredential left, JobCredential right)
        {
            // The reference check catches both operands being null; after it, a single null makes
            // them unequal before Equals is called.
            if (ReferenceEquals(left, right))
                return true;
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            return left.Equals(right);
        }

        public static bool operator !=(JobCredential left, JobCredential right)
        {
            return !(left == right);
        }
    }
}
