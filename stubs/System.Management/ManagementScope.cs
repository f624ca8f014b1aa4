// Stands in for System.Management.ManagementScope of the framework's System.Management (WMI). Connect opens the
// namespace of the stand-in host file (see StandInHost); only this machine answers.
using System.Xml.Linq;

namespace System.Management
{
    public class ManagementScope
    {
        private ManagementPath path;
        private XElement ns;
        private int version;

        public ManagementScope(ManagementPath path, ConnectionOptions options)
        {
            this.path = path ?? new ManagementPath(ManagementPath.DefaultPath.Path);
            Options = options ?? new ConnectionOptions();
        }

        public ManagementPath Path
        {
            get { return path; }
            set
            {
                path = value;
                ns = null;
            }
        }

        public ConnectionOptions Options { get; set; }

        public bool IsConnected
        {
            get { return ns != null; }
        }

        /// <summary>
        /// The namespace element of the host file, once connected; read again after a method call changed the file.
        /// </summary>
        internal XElement Namespace
        {
            get
            {
                if (ns != null && version != StandInHost.Version)
                {
                    Connect();
                }
                return ns;
            }
        }

        public void Connect()
        {
            version = StandInHost.Version;
            ns = StandInHost.Connect(path);
        }

        internal void EnsureConnected()
        {
            if (!IsConnected)
            {
                Connect();
            }
        }
    }
}
