/*
 * Bit flags for the overall discovery mode, one bit per member.
 */
using System;

namespace ValteMex.Orion.Discovery.Contract
{
    [Flags]
    public enum DiscoveryProcessFlags
    {
        ContinueEvenIfStopCriteriaAreMet = 0x00000001
    }
}
