using System;

namespace ValteMex.NTM.BootstrapperBA
{
    [Flags]
    internal enum ShutdownReason : uint
    {
        MinorInstallation = 0x00000002
    }
}
