// Stands in for System.Management.ManagementClass of the framework's System.Management (WMI).
using System.Linq;

namespace System.Management
{
    public class ManagementClass : ManagementObject
    {
        public ManagementClass(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
            : base(scope, path, options)
        {
        }

        public ManagementObjectCollection GetInstances()
        {
            Scope.EnsureConnected();
            return new ManagementObjectCollection(StandInHost.Instances(Scope.Namespace, Path.ClassName)
                .Select(i => (ManagementBaseObject)StandInHost.ToObject(Scope, i))
                .ToList());
        }
    }
}
