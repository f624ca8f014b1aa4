// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): one snapshot of a virtual machine

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class VirtualMachineSnapshotTree
    {
        public ManagedObjectReference snapshot;
        public ManagedObjectReference vm;
        public string name;
        public string description;
        public System.DateTime createTime;
        public VirtualMachinePowerState state;
        public bool quiesced;
        public VirtualMachineSnapshotTree[] childSnapshotList;
    }
}
