// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a virtual machine relocation

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class VirtualMachineRelocateSpec
    {
        public ManagedObjectReference datastore;
        public ManagedObjectReference host;
        public ManagedObjectReference pool;
        public VirtualMachineRelocateSpecDiskLocator[] disk;
    }
}
