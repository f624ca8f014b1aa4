/*
 * Reports whether the operating system is 64-bit, even when the current process is 32-bit.
 */
using System;

namespace ValteMex.JobEngine
{
    internal static class X64Helper
    {
        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }
    }
}
