// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the overall status of an entity

namespace Vim25Api
{
    public enum ManagedEntityStatus
    {
        gray,
        green,
        yellow,
        red
    }
}
