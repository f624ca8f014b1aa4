/*
 * Maps VMware API version strings to enum values and checks them against a required minimum.
 */
using System;

namespace ValteMex.VIM.Contract
{
    public static class VmwareApiVersionHelper
    {
        public static VmwareApiVersion Get(string value)
        {
            // The exact "2.5u2" check must come before the "2.5" prefix check, which would
            // otherwise claim it. For example, "4.0.1" gives Version40, "2.0" gives Earlier25, and
            // "3.5" and "5.0" give Newer.
            if (value.Equals("2.5u2", StringComparison.InvariantCultureIgnoreCase))
                return VmwareApiVersion.Version25u2;
            if (value.StartsWith("2.5", StringComparison.InvariantCultureIgnoreCase))
                return VmwareApiVersion.Version25;
            if (value.StartsWith("4.0", StringComparison.InvariantCultureIgnoreCase))
                return VmwareApiVersion.Version40;
            if (value.StartsWith("4.1", StringComparison.InvariantCultureIgnoreCase))
                return VmwareApiVersion.Version41;

            if (value.StartsWith("0.", StringComparison.InvariantCultureIgnoreCase)
                || value.StartsWith("1.", StringComparison.InvariantCultureIgnoreCase)
                || value.StartsWith("2.", StringComparison.InvariantCultureIgnoreCase))
                return VmwareApiVersion.Earlier25;

            return VmwareApiVersion.Newer;
        }

        public static bool IsSupported(VmwareApiVersion current, VmwareApiVersion required)
        {
            if (required == VmwareApiVersion.All)
                return true;

            // Compares the enums' underlying numbers, so support depends on their numeric values;
            // a requirement of All always passes.
            return (int) current >= (int) required;
        }
    }
}
