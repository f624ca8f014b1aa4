/*
 * States keyed by numeric code; CodeConverter maps negative or unmatched codes to Unknown.
 */
namespace ValteMex.CloudMonitoring.Aws
{
    public enum AwsVirtualMachineState
    {
        Unknown = -1,
        Pending = 0,
        Running = 16,
        ShuttingDown = 32,
        Terminated = 48,
        Stopping = 64,
        Stopped = 80
    }
}
