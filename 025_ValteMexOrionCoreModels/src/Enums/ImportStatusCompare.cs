/*
 * The Contains extension reports whether every bit of condition is set in status. For example,
 * bits 0110 with condition 0010 give true, and with 1001 give false. It is marked obsolete as an
 * error, so any use fails to compile.
 */
using System;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.Enums
{
    [Obsolete("Core-Split cleanup. If you need this member please contact Core team", true)]
    public static class ImportStatusCompare
    {
        public static bool Contains(this NetObjectStatus status, NetObjectStatus condition)
        {
            return (status & condition) == condition;
        }
    }

}
