// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the connection state of a host

namespace Vim25Api
{
    public enum HostSystemConnectionState
    {
        connected,
        notResponding,
        disconnected
    }
}
