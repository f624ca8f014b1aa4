using System.Security;

namespace ValteMex.Orion.Common.Models
{
    /// <summary>
    /// A Windows account to connect to the database with.
    /// </summary>
    public class Credential
    {
        public string UserName { get; set; }

        public SecureString Password { get; set; }
    }
}
