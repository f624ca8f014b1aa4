// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the state of a task

namespace Vim25Api
{
    public enum TaskInfoState
    {
        queued,
        running,
        success,
        error
    }
}
