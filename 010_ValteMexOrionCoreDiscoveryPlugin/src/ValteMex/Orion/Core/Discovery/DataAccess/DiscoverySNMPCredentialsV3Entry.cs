/*
 * Holds one stored SNMPv3 user as read from the database. The methods are stored as integers and
 * cast into the enums here.
 */
namespace ValteMex.Orion.Core.Discovery.DataAccess
{
    /// <summary>
    /// An SNMPv3 user kept by the old discovery profiles; methods are stored as their numbers.
    /// </summary>
    public class DiscoverySNMPCredentialsV3Entry
    {
        /// <summary>
        /// The numbers are the stored authentication method values, with 0 meaning none.
        /// </summary>
        public enum AuthenticationMethods
        {
            None = 0,
            MD5 = 1,
            SHA = 2
        }

        /// <summary>
        /// The numbers are the stored privacy method values.
        /// </summary>
        public enum EncryptionMethods
        {
            None = 0,
            DES = 1,
            AES128 = 2,
            AES192 = 3,
            AES256 = 4
        }

        public int ID { get; set; }

        public string UserName { get; set; }

        public string Context { get; set; }

        public AuthenticationMethods AuthenticationMethod { get; set; }

        public string AuthenticationPassword { get; set; }

        public bool IsAuthPasswordHashed { get; set; }

        public EncryptionMethods PrivacyMethod { get; set; }

        public string PrivacyPassword { get; set; }

        public bool IsPrivacyPasswordHashed { get; set; }
    }
}
