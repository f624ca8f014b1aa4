// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the power state of a host

namespace Vim25Api
{
    public enum HostSystemPowerState
    {
        poweredOn,
        poweredOff,
        standBy,
        unknown
    }
}
