// Stands in for System.Management.ConnectionOptions of the framework's System.Management (WMI). The stand-in host
// answers local connections only, so the credentials are kept but not checked.
namespace System.Management
{
    public class ConnectionOptions
    {
        public AuthenticationLevel Authentication { get; set; }

        public ImpersonationLevel Impersonation { get; set; } = ImpersonationLevel.Impersonate;

        public string Username { get; set; }

        public string Password { private get; set; }

        public string Authority { get; set; }
    }
}
