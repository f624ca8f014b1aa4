/*
 * Options for a channel proxy that combine as bit flags, so 3 sets both.
 */
using System;

namespace ValteMex.JobEngine.WCFUtils
{
    [Flags]
    public enum ChannelProxyBehavior
    {
        None = 0,
        RetryOnFailure = 1,
        WaitForOpenConnection = 2
    }
}
