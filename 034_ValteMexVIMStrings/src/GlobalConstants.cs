/*
 * Exposes one read-only date constant shared across the whole program.
 */
using System;

internal static class GlobalConstants
{
    /// <summary>
    /// No DateTime value compares later than this one.
    /// </summary>
    public static readonly DateTime DropDeadDate = DateTime.MaxValue;
}
