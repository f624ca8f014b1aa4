/*
 * Fixes the H3C base to the column pair 8 and 10 under the 2011 enterprise branch, with its own
 * poller type.
 */
using System;

using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
    public class MemoryH3CGen1 : MemoryH3CBase
    {
        public const string PollerType = "N.Memory.SNMP.H3CGen1";

        public MemoryH3CGen1() : base("1.3.6.1.4.1.2011.10.2.6.1.1.1.1.8.",
            "1.3.6.1.4.1.2011.10.2.6.1.1.1.1.10.", "N.Memory.SNMP.H3CGen1")
        {
        }
    }
}
