// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the DRS automation level of a cluster

namespace Vim25Api
{
    public enum DrsBehavior
    {
        manual,
        partiallyAutomated,
        fullyAutomated
    }
}
