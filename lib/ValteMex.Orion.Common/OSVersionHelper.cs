/*
 * Each public check is one call of Compare against a fixed baseline, and the sign of the result
 * gives the answer.
 */
using System;

namespace ValteMex.Orion.Common
{
    /// <summary>
    /// Compares a Windows version (as WMI reports it, e.g. "6.1.7601") by its major and minor
    /// numbers; a missing version matches nothing.
    /// </summary>
    public static class OSVersionHelper
    {
        private static readonly Version Windows2000 = new Version(5, 0);
        private static readonly Version WindowsXP = new Version(5, 1);
        private static readonly Version WindowsVista = new Version(6, 0);

        public static bool IsWindows2000OrAbove(Version version)
        {
            return Compare(version, Windows2000) >= 0;
        }

        /// <summary>
        /// Compare returns -1 for null, which would pass a &lt;= 0 test, so null is rejected here
        /// first.
        /// </summary>
        public static bool IsWindows2000OrBelow(Version version)
        {
            return version != null && Compare(version, Windows2000) <= 0;
        }

        public static bool IsWindowsXPOrAbove(Version version)
        {
            return Compare(version, WindowsXP) >= 0;
        }

        public static bool IsWindowsVistaOrAbove(Version version)
        {
            return Compare(version, WindowsVista) >= 0;
        }

        /// <summary>
        /// Build and revision are dropped because Version 5.0.2195 compares above 5.0, which would
        /// make IsWindows2000OrBelow false for a 5.0 version that carries a build number. For
        /// example, 6.1.7601 becomes 6.1, which is above 6.0.
        /// </summary>
        private static int Compare(Version version, Version windows)
        {
            if (version == null)
                return -1;
            return new Version(version.Major, version.Minor).CompareTo(windows);
        }
    }
}
