// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the power state of a virtual machine

namespace Vim25Api
{
    public enum VirtualMachinePowerState
    {
        poweredOff,
        poweredOn,
        suspended
    }
}
