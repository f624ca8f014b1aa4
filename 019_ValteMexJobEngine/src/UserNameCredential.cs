using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// User name and password of the older job credential form.
    /// </summary>
    [DataContract(Name = "UserNameCredential", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class UserNameCredential
    {
        public UserNameCredential(string userName, string password)
        {
            UserName = userName;
            Password = password;
            SecurityType = SecurityType.Plain;
        }

        /// <summary>
        /// Copies a credential that carried only a user name, marking it as plain text to be
        /// handled by the engine.
        /// </summary>
        public UserNameCredential(UserNameCredential userName)
            : this(userName.UserName, userName.Password)
        {
        }

        [DataMember]
        public string UserName { get; private set; }

        [DataMember]
        public string Password { get; private set; }

        [DataMember]
        public SecurityType SecurityType { get; set; }
    }
}
