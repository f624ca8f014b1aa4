// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the priority of a migration

namespace Vim25Api
{
    public enum VirtualMachineMovePriority
    {
        lowPriority,
        highPriority,
        defaultPriority
    }
}
