// Stands in for System.Management.ManagementObject of the framework's System.Management (WMI): an instance of the
// stand-in host file.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace System.Management
{
    public class ManagementObject : ManagementBaseObject
    {
        private XElement instance;

        public ManagementObject(string path)
            : this(null, new ManagementPath(path), (ObjectGetOptions)null)
        {
        }

        public ManagementObject(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
            : base(path.ClassName, new List<PropertyData>())
        {
            Scope = scope ?? new ManagementScope(new ManagementPath
            {
                Server = path.Server ?? ManagementPath.DefaultPath.Server,
                NamespacePath = path.NamespacePath ?? ManagementPath.DefaultPath.NamespacePath
            }, null);
            Path = path;
        }

        internal ManagementObject(ManagementScope scope, ManagementPath path, XElement instance)
            : base((string)instance.Attribute("class"), StandInHost.ReadProperties(instance))
        {
            Scope = scope;
            Path = path;
            this.instance = instance;
        }

        public ManagementScope Scope { get; set; }

        public ManagementPath Path { get; set; }

        /// <summary>
        /// Reads the object named by Path afresh from the host.
        /// </summary>
        public void Get()
        {
            Scope.EnsureConnected();
            instance = StandInHost.Find(Scope.Namespace, Path.RelativePath ?? string.Empty);
            if (instance == null)
            {
                throw new ManagementException(ManagementStatus.NotFound, "Not found ");
            }
            Load(StandInHost.ReadProperties(instance));
        }

        /// <summary>
        /// The parameters object returned here has no properties yet, whereas the framework's
        /// object already lists each in parameter of the method, set to null.
        /// </summary>
        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            Method(methodName);
            return new ManagementBaseObject("__PARAMETERS", new List<PropertyData>());
        }

        /// <summary>
        /// Answers with the out parameters the host file gives for the method on this instance; a Hyper-V method that
        /// they answer as done takes effect in the host file (see StandInMethods).
        /// </summary>
        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            // The answer comes from the host file whatever the in parameters hold, and options
            // goes unused, whereas the framework hands both to the provider that runs the method.
            ManagementBaseObject outParameters = new ManagementBaseObject("__PARAMETERS", StandInHost.ReadProperties(Method(methodName)));
            StandInMethods.Apply(this, methodName, inParameters, outParameters);
            return outParameters;
        }

        public ManagementObjectCollection GetRelated(string relatedClass)
        {
            Scope.EnsureConnected();
            XElement source = Instance();
            return new ManagementObjectCollection(StandInHost.Associators(Scope.Namespace, source, null, relatedClass)
                .Select(i => (ManagementBaseObject)StandInHost.ToObject(Scope, i))
                .ToList());
        }

        private XElement Instance()
        {
            if (instance == null)
            {
                Get();
            }
            return instance;
        }

        private XElement Method(string methodName)
        {
            XElement method = Instance().Elements("method")
                .FirstOrDefault(m => string.Equals((string)m.Attribute("name"), methodName, StringComparison.OrdinalIgnoreCase));
            if (method == null)
            {
                throw new ManagementException(ManagementStatus.InvalidMethod, "Invalid method ");
            }
            return method;
        }
    }
}
