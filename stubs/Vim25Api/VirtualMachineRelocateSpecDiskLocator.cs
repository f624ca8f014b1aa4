// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the target datastore of one disk

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class VirtualMachineRelocateSpecDiskLocator
    {
        public int diskId;
        public ManagedObjectReference datastore;
    }
}
