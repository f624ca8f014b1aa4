// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the VMware Tools state of a guest

namespace Vim25Api
{
    public enum VirtualMachineToolsStatus
    {
        toolsNotInstalled,
        toolsNotRunning,
        toolsOld,
        toolsOk
    }
}
