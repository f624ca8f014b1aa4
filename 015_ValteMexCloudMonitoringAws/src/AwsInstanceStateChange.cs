// ReSharper disable once CheckNamespace

namespace ValteMex.CloudMonitoring.Aws
{
    /// <summary>
    /// Instance ID with its current and previous state, both as AwsVirtualMachineState; nothing is
    /// validated.
    /// </summary>
    public class AwsInstanceStateChange
    {
        public string InstanceId { get; set; }

        public AwsVirtualMachineState CurrentState { get; set; }

        public AwsVirtualMachineState PreviousState { get; set; }
    }
}
