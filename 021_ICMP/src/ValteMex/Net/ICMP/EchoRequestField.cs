using System;

namespace ValteMex.Net.ICMP
{
    /// <summary>
    /// Names the parameters of an ICMP echo request; combined as flags for the changed and
    /// use-default sets of an EchoRequest.
    /// </summary>
    [Flags]
    public enum EchoRequestField
    {
        Payload = 1,
        SourceRoutes = 2,
        Timeout = 4,
        ToS = 8,
        TTL = 16,
        SourceAddressV6 = 32
    }
}
