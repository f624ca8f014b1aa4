// Stands in for System.Management.ManagementScope of the framework's System.Management (WMI). Connect opens the
// namespace of the stand-in host file (see StandInHost); only this machine answers.
using System.Xml.Linq;

namespace System.Management
{
    public class ManagementScope
    {
        private ManagementPath path;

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
                Namespace = null;
            }
        }

        public ConnectionOptions Options { get; set; }

        public bool IsConnected
        {
            get { return Namespace != null; }
        }

        /// <summary>
        /// The namespace element of the host file, once connected.
        /// </summary>
        internal XElement Namespace { get; private set; }

        public void Connect()
        {
            Namespace = StandInHost.Connect(path);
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
