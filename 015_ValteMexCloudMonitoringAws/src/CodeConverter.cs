/*
 * Turns a raw numeric state code into an AwsVirtualMachineState by keeping only its low byte and
 * checking the result against the enum.
 */
using System;

namespace ValteMex.CloudMonitoring.Aws
{
    internal class CodeConverter : ICodeConverter
    {
        public AwsVirtualMachineState ConvertToAwsVirtualMachineState(int code)
        {
            if (code < 0)
            {
                return AwsVirtualMachineState.Unknown;
            }

            // Higher bits are dropped: 272 & 255 = 16, which maps to Running, while 300 & 255 = 44
            // is not defined and gives Unknown.
            int downToByte = TakeLowByteOfCode(code);

            if (!Enum.IsDefined(typeof(AwsVirtualMachineState), downToByte))
            {
                return AwsVirtualMachineState.Unknown;
            }

            return (AwsVirtualMachineState)downToByte;
        }

        private static int TakeLowByteOfCode(int code)
        {
            return code & 255;
        }
    }
}
