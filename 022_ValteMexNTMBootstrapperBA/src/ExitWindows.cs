using System;

namespace ValteMex.NTM.BootstrapperBA
{
    [Flags]
    internal enum ExitWindows : uint
    {
        Reboot = 0x00000002
    }
}
