/*
 * StopForce and Restart are aliases that share the ForceStop and Reboot values.
 */
namespace ValteMex.VIM.Common.CloudMonitoring
{
    public enum CloudInstanceStateManagementAction
    {
        Start,
        Stop,
        ForceStop,
        Reboot,
        Terminate,
        StopForce = ForceStop,
        Restart = Reboot,
    }
}
