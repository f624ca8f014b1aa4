// Stands in for System.Management.ManagementPath of the framework's System.Management (WMI).
namespace System.Management
{
    /// <summary>
    /// A WMI object path: \\server\namespace:Class.Key="value", each part optional.
    /// </summary>
    public class ManagementPath
    {
        private static ManagementPath defaultPath = new ManagementPath(@"\\.\root\cimv2");

        public ManagementPath()
        {
        }

        public ManagementPath(string path)
        {
            Path = path;
        }

        public static ManagementPath DefaultPath
        {
            get { return defaultPath; }
            set { defaultPath = value; }
        }

        public string Server { get; set; }

        public string NamespacePath { get; set; }

        public string RelativePath { get; set; }

        /// <summary>
        /// Read only here and worked out from RelativePath, whereas the framework's ClassName can
        /// also be set.
        /// </summary>
        public string ClassName
        {
            get
            {
                if (string.IsNullOrEmpty(RelativePath))
                {
                    return string.Empty;
                }
                int end = RelativePath.IndexOfAny(new[] { '.', '=' });
                return end < 0 ? RelativePath : RelativePath.Substring(0, end);
            }
        }

        public string Path
        {
            get
            {
                string path = string.IsNullOrEmpty(Server) ? NamespacePath ?? string.Empty : @"\\" + Server + @"\" + NamespacePath;
                if (string.IsNullOrEmpty(RelativePath))
                {
                    return path;
                }
                return path.Length == 0 ? RelativePath : path + ":" + RelativePath;
            }
            // Accepts any text without a check, whereas the framework rejects a malformed path
            // with an ArgumentOutOfRangeException.
            set
            {
                Server = null;
                NamespacePath = null;
                RelativePath = null;
                string rest = value ?? string.Empty;
                bool hasServer = rest.StartsWith(@"\\") || rest.StartsWith("//");
                if (hasServer)
                {
                    rest = rest.Substring(2);
                    int slash = rest.IndexOfAny(new[] { '\\', '/' });
                    Server = slash < 0 ? rest : rest.Substring(0, slash);
                    rest = slash < 0 ? string.Empty : rest.Substring(slash + 1);
                }
                // A colon ahead of the class part ends the namespace; a colon inside a key value does not.
                int colon = rest.IndexOf(':');
                int classEnd = rest.IndexOfAny(new[] { '.', '=' });
                if (colon >= 0 && (classEnd < 0 || colon < classEnd))
                {
                    NamespacePath = rest.Substring(0, colon);
                    RelativePath = rest.Substring(colon + 1);
                }
                else if (hasServer || (classEnd < 0 && rest.IndexOfAny(new[] { '\\', '/' }) >= 0))
                {
                    NamespacePath = rest;
                }
                else
                {
                    RelativePath = rest;
                }
                if (NamespacePath != null)
                {
                    NamespacePath = NamespacePath.Replace('/', '\\');
                }
            }
        }

        public override string ToString()
        {
            return Path;
        }
    }
}
