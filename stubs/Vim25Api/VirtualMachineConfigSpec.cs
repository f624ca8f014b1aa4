// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a virtual machine reconfiguration

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class VirtualMachineConfigSpec
    {
        public int numCPUs;
        public bool numCPUsSpecified;
        public long memoryMB;
        public bool memoryMBSpecified;
    }
}
