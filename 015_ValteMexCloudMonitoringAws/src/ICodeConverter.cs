/*
 * Maps a raw numeric state code to an AwsVirtualMachineState.
 */
namespace ValteMex.CloudMonitoring.Aws
{
    internal interface ICodeConverter
    {
        AwsVirtualMachineState ConvertToAwsVirtualMachineState(int code);
    }
}
