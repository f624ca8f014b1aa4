/*
 * Lists the actions a cloud instance can receive, from power changes to polling.
 */
namespace ValteMex.VIM.Common.CloudMonitoring
{
    public enum CloudInstanceManagementAction
    {
        Start,
        Stop,
        ForceStop,
        Reboot,
        Terminate,
        TerminateAndRemoveNode,
        Unmanage,
        Remanage,
        PollNow,
    }
}
