// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the service instance content

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class ServiceContent
    {
        public AboutInfo about;
        public ManagedObjectReference rootFolder;
        public ManagedObjectReference propertyCollector;
        public ManagedObjectReference setting;
        public ManagedObjectReference sessionManager;
        public ManagedObjectReference searchIndex;
        public ManagedObjectReference fileManager;
        public ManagedObjectReference perfManager;
    }
}
